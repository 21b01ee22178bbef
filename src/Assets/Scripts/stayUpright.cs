using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class stayUpright : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		int a = (int)90;
		UnityEngine.Vector3 b = (UnityEngine.Vector3)((UnityEngine.Component)this).transform.eulerAngles;
		int c;
		UnityEngine.Vector3 d;
		float e;
		float g;
		UnityEngine.Vector3 f, h;
		b.x = e = a;
		((UnityEngine.Component)this).transform.eulerAngles = f = b;
		c = (int)0;
		d = (UnityEngine.Vector3)((UnityEngine.Component)this).transform.eulerAngles;
		d.z = g = c;
		((UnityEngine.Component)this).transform.eulerAngles = h = d;
	}
}
