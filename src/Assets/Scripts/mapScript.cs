/*
 * Hides this object's renderer when it starts, so it stays in the scene but is not drawn.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class mapScript : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
		((UnityEngine.Component)((UnityEngine.Component)this).transform).renderer.enabled = (bool)false;
	}
	
	public virtual void Update ()
	{
	}
}
