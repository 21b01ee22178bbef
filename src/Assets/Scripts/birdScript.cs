/*
 * Drives one bird that chirps at random and scores the player's key presses against its chirps.
 * Each frame the up and down keys change the audio pitch, and that pitch sets the animation speed
 * and is copied to mainScript.gameSpeed. When the bird is silent and its wait has passed, it
 * either plays a random clip or sets a new wait. In state 2, a press of this bird's key during a
 * chirp adds points, while a missed chirp or a press in silence takes points away, and the bird's
 * colour shows the result. The chirp count is written to mainScript.bird01 or bird02.
 */
using System;
using UnityScript.Lang;
using System.Linq;
using Boo.Lang;

[Serializable]
public class birdScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] sounds;
	public int thisBird;
	public int numChirp;
	public float nextChirp;
	public bool thisHit;
	public bool missed;
	public bool justStopped;
	public bool lJustHit;
	public bool lHit;
	public bool aJustHit;
	public bool aHit;
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		((UnityEngine.Component)this).animation["Take 001"].speed = Math.Max ((float)((UnityEngine.Component)this).audio.pitch, 0.1f) * (float)3;
		mainScript.gameSpeed = (float)((UnityEngine.Component)this).audio.pitch;
		if (mainScript.state != 1) {
			if (UnityEngine.Input.GetKey ("down")) {
				((UnityEngine.Component)this).audio.pitch = (float)((UnityEngine.Component)this).audio.pitch - (float)0.1f*UnityEngine.Time.deltaTime;
				if (!(((UnityEngine.Component)this).audio.pitch >= 0.1f)) {
					((UnityEngine.Component)this).audio.pitch = (float)0.1f;
				}
			} else if (UnityEngine.Input.GetKey ("up")) {
				((UnityEngine.Component)this).audio.pitch = (float)((UnityEngine.Component)this).audio.pitch + (float)0.1f*UnityEngine.Time.deltaTime;
			}
		}
		// A new chirp is only tried once the clip has ended and nextChirp has passed.
		if (!((UnityEngine.Component)this).audio.isPlaying && !(nextChirp >= UnityEngine.Time.time)) {
			if (mainScript.pauses == 0 || !mainScript.started) {
				// chance lies in [0,2), so about half of the tries start a chirp and the rest set
				// a wait.
				float chance = UnityEngine.Random.value*2;
				if (!(chance >= 1)) {
					// Rounding can give Length itself, which wraps to 0; with 3 clips, 0.9 rounds
					// 2.7 to 3 and becomes index 0.
					float sound = UnityEngine.Mathf.Round (UnityEngine.Random.value*sounds.Length);
					if (sound == sounds.Length) {
						sound = 0;
					}
					audio.clip = sounds[(int)sound];
					audio.Play ();
					numChirp++;
					((UnityEngine.Component)((UnityEngine.Component)this).transform).animation.Play ();
					thisHit = (bool)false;
				} else {
					// The wait is random up to 3 minus the pitch in seconds, so at pitch 1 it is
					// at most 2 seconds.
					nextChirp = UnityEngine.Time.time + (float)UnityEngine.Random.value*((float)3 - (float)((UnityEngine.Component)this).audio.pitch);
				}
			}
		}
		if (mainScript.state == 2) {
			// lJustHit stays true for one frame only, the frame the key goes down, because lHit
			// blocks it until the key is released.
			if (lJustHit) {
				lJustHit = (bool)false;
			}
			if (UnityEngine.Input.GetKey ("l") && !lHit) {
				lHit = (bool)true;
				lJustHit = (bool)true;
			} else if (!UnityEngine.Input.GetKey ("l")) {
				lHit = (bool)false;
				lJustHit = (bool)false;
			}
			if (aJustHit) {
				aJustHit = (bool)false;
			}
			if (UnityEngine.Input.GetKey ("a") && !aHit) {
				aHit = (bool)true;
				aJustHit = (bool)true;
			} else if (!UnityEngine.Input.GetKey ("a")) {
				aHit = (bool)false;
				aJustHit = (bool)false;
			}
			if (((UnityEngine.Component)this).audio.isPlaying) {
				if (lJustHit && thisBird == 1 || aJustHit && thisBird == 2) {
					// thisHit, which is reset when each chirp starts, lets a chirp score only
					// once.
					if (!thisHit) {
						thisHit = (bool)true;
						missed = (bool)false;
						mainScript.POINTS += mainScript.POINTINC;
					}
				}
				// Marks that a chirp was playing, so the first silent frame can judge it.
				justStopped = (bool)true;
			} else if (!((UnityEngine.Component)this).audio.isPlaying) {
				// The chirp has just ended; if it was never hit, it costs POINTINC.
				if (justStopped && mainScript.pauses == 0) {
					if (!thisHit) {
						missed = (bool)true;
						mainScript.POINTS -= mainScript.POINTINC;
					}
					justStopped = false;
				} else if (lJustHit && thisBird == 1 || aJustHit && thisBird == 2) {
					if (!missed) {
						missed = (bool)true;
						mainScript.POINTS -= mainScript.POINTINC;
					}
				}
			}
			// Missed takes precedence over hit.
			if (missed) {
				((UnityEngine.Component)((UnityEngine.Component)this).transform).renderer.material.color = UnityEngine.Color.red;
			} else if (thisHit) {
				((UnityEngine.Component)((UnityEngine.Component)this).transform).renderer.material.color = UnityEngine.Color.green;
			} else {
				((UnityEngine.Component)((UnityEngine.Component)this).transform).renderer.material.color = UnityEngine.Color.white;
			}
		}
		if (mainScript.state == 0) {
			numChirp = (int)0;
		}
		if (thisBird == 1) {
			// Any thisBird other than 1 writes to bird02.
			mainScript.bird01 = (int)numChirp;
		} else {
			mainScript.bird02 = (int)numChirp;
		}
	}
}
