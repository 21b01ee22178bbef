/*
 * Switches on the camera of PCBack while the playerHit object is inside this trigger and switches
 * it off when it leaves. Both handlers compare against playerHit, so it must be set before a
 * trigger fires. Main can fill the fields by finding objects named playerHit, PCback and PCrotate.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class turnCam : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform playerHit;
	public UnityEngine.Transform PCBack;
	public UnityEngine.Transform PCrotate;
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnTriggerEnter (UnityEngine.Collider @object)
	{
		// Colliders other than playerHit's object are ignored.
		if (@object.gameObject == playerHit.gameObject) {
			((UnityEngine.Behaviour)((UnityEngine.Component)PCBack).camera).enabled = (bool)true;
		}
	}
	
	public virtual void OnTriggerExit (UnityEngine.Collider @object)
	{
		if (@object.gameObject == playerHit.gameObject) {
			((UnityEngine.Behaviour)((UnityEngine.Component)PCBack).camera).enabled = (bool)false;
		}
	}
	
	public virtual void Main ()
	{
		playerHit = (UnityEngine.Transform)UnityEngine.GameObject.Find ("playerHit").transform;
		PCBack = (UnityEngine.Transform)UnityEngine.GameObject.Find ("PCback").transform;
		PCrotate = (UnityEngine.Transform)UnityEngine.GameObject.Find ("PCrotate").transform;
	}
}
