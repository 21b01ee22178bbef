/*
 * Each frame sets the object's x rotation to 90 and its z rotation to 0, leaving y as it is.
 */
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
		UnityEngine.Vector3 angles = transform.eulerAngles;
		angles.x = 90;
		transform.eulerAngles = angles;
		angles = transform.eulerAngles;
		angles.z = 0;
		transform.eulerAngles = angles;
	}
}
