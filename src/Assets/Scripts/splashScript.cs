/*
 * Shows the intro style across the whole screen and loads the "prototype" level when space is
 * pressed.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class splashScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIStyle introGUI;
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (UnityEngine.Input.GetKey ("space")) {
			UnityEngine.Application.LoadLevel ((string)"prototype");
		}
	}
	
	public virtual void OnGUI ()
	{
		// The box has no text and fills the screen, so only introGUI's look is seen.
		UnityEngine.GUI.Box (new UnityEngine.Rect ((float)0, (float)0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), (string)"", introGUI);
	}
}
