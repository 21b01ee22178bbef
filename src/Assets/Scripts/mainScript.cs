/*
 * Runs the judging game as a state machine driven from Update. In the menu (state 0) the arrow
 * keys set the total chirp count and 'g' starts a round. In a round (state 1) a countdown runs,
 * then the player presses 'l' or 'a' to name the bird whose count reached the goal first, and
 * state 3 shows the verdict until space returns to the menu. State, goal, score and the counts
 * bird01 and bird02 are public statics, so they outlive any one instance or level. Main must run
 * before the first Update, which dereferences the transforms Main looks up by name.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class mainScript : UnityEngine.MonoBehaviour
{
	public static int goal;
	public UnityEngine.GUIStyle scoreBox;
	public UnityEngine.GUIStyle instructionBox;
	public UnityEngine.GUIStyle fadeEdges;
	public static bool ended;
	/// <summary>
	/// The last round's verdict: true for a wrong letter, a letter before any bird reached the
	/// goal, or no letter before a count passed goal + WR.
	/// </summary>
	public static bool missed;
	public static bool started;
	/// <summary>
	/// The round reads these two statics as the birds' chirp counts but never changes them. 'l'
	/// names bird01 and 'a' names bird02, as the state-2 boxes also show.
	/// </summary>
	public static int bird01;
	public static int bird02;
	/// <summary>
	/// Stays 0 until a count reaches the goal, then becomes 2 if bird01 got there first and 1 if
	/// bird02 did, so 'l' is right exactly when it is 2.
	/// </summary>
	public int whichWon;
	/// <summary>
	/// Chirps allowed past the goal: once a count exceeds goal + WR, a round with a winner but no
	/// letter is lost. With goal 12, that is the frame a count reaches 18.
	/// </summary>
	public int WR;
	/// <summary>
	/// 0 is the menu, 1 a judged round, 2 a round that names the first bird past goal + WR, and 3
	/// the result. Being static, it carries over into a newly loaded level.
	/// </summary>
	public static int state;
	public UnityEngine.Transform myCamera;
	public UnityEngine.Transform menuCam;
	public UnityEngine.Transform playCam;
	public UnityEngine.Transform meterCam;
	public static int POINTS;
	public int BASEROUND;
	public int ROUNDINC;
	public int winner;
	public static float gameSpeed;
	public UnityEngine.Transform speedHolder;
	public UnityEngine.Transform numChirp;
	public float totCh;
	/// <summary>
	/// Countdown seconds before letters count. The menu sets it to 5 on every frame, so this
	/// initial 3 lasts only until the menu runs.
	/// </summary>
	public static float pauses = (float)3;
	public static int BASEINC = (int)5;
	public static int POINTINC = (int)5;
	public mainScript ()
	{
		WR = (int)5;
		BASEROUND = (int)200;
		ROUNDINC = (int)200;
		totCh = (float)5;
	}

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		// Read at the top of Update, so a colour set later in the frame, including by OnGUI in
		// state 3, reaches the fog one frame later.
		UnityEngine.RenderSettings.fogColor = (UnityEngine.Color)((UnityEngine.Component)myCamera).camera.backgroundColor;
		UnityEngine.Vector3 scale = speedHolder.localScale;
		// The meter bar's width tracks gameSpeed: a speed of 3 gives scale 1.
		scale.x = gameSpeed/3;
		speedHolder.localScale = scale;
		POINTINC = (int)UnityEngine.Mathf.Round ((float)BASEINC*gameSpeed);
		POINTINC = (int)((float)POINTINC + (float)UnityEngine.Mathf.Round (totCh/(float)10));
		// The stake is recomputed every frame from totCh and gameSpeed, so a verdict uses that
		// frame's value. totCh 5 and gameSpeed 1 give BASEROUND 175 + 25 = 200 and ROUNDINC 200;
		// totCh 100 gives 675.
		BASEROUND = (int)((float)175 + totCh*(float)5);
		ROUNDINC = (int)UnityEngine.Mathf.Round ((float)BASEROUND*gameSpeed);
		// Cameras and colours are reapplied on every menu frame: menu and meter cameras on, main
		// and play cameras off, both backgrounds white.
		if (state == 0) {
			((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)1, (float)1);
			((UnityEngine.Behaviour)((UnityEngine.Component)myCamera).camera).enabled = (bool)false;
			((UnityEngine.Behaviour)((UnityEngine.Component)menuCam).camera).enabled = (bool)true;
			((UnityEngine.Component)menuCam).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)1, (float)1);
			((UnityEngine.Behaviour)((UnityEngine.Component)meterCam).camera).enabled = (bool)true;
			((UnityEngine.Behaviour)((UnityEngine.Component)playCam).camera).enabled = (bool)false;
			// The rest of this branch still runs in the same frame after state becomes 1. It sets
			// pauses to 5 and winner to 0, which is what starts every round with a five-second
			// countdown.
			if (UnityEngine.Input.GetKey ("g")) {
				started = (bool)true;
				ended = (bool)false;
				// Random.value lies in [0, 1], so the goal lies between totCh and totCh + 10. With
				// totCh 5 it is between 5 and 15.
				goal = (int)UnityEngine.Mathf.Round ((float)UnityEngine.Random.value*(float)10 + totCh);
				whichWon = (int)0;
				state = (int)1;
				((UnityEngine.Behaviour)((UnityEngine.Component)myCamera).camera).enabled = (bool)true;
				((UnityEngine.Behaviour)((UnityEngine.Component)menuCam).camera).enabled = (bool)false;
			}
			if (UnityEngine.Input.GetKey ("right")) {
				// Ten chirps per second held: one second of 0.02-second frames is 50 frames,
				// taking totCh from 5 to 15.
				totCh += (float)10*UnityEngine.Time.deltaTime;
			} else if (UnityEngine.Input.GetKey ("left")) {
				totCh -= (float)10*UnityEngine.Time.deltaTime;
			}
			// The tests are negated, so a NaN also falls to 5.
			if (!(totCh >= 5)) {
				totCh = (float)5;
			} else if (!(totCh <= 100)) {
				totCh = (float)100;
			}
			UnityEngine.Vector3 position = numChirp.position;
			// Maps totCh 5 through 100 onto x from about 72.933 to 73.411.
			position.x = 72.908f + 0.50317f*totCh/100;
			numChirp.position = position;
			pauses = (float)5;
			winner = (int)0;
		} else if (state == 1) {
			((UnityEngine.Behaviour)((UnityEngine.Component)meterCam).camera).enabled = (bool)false;
			((UnityEngine.Behaviour)((UnityEngine.Component)playCam).camera).enabled = (bool)true;
			if (!(pauses <= 0)) {
				pauses -= UnityEngine.Time.deltaTime;
				// Repeatedly subtracting the frame time leaves float dust near zero. Snapping
				// anything under 0.001 to 0 ends the countdown on the expected frame with pauses
				// exactly 0.
				if (!(pauses >= 0.001f)) {
					pauses = (float)0;
				}
			} else {
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)0.4f, (float)1, (float)0.6f);
				// Letters are judged before whichWon is updated below. A letter pressed on the
				// very frame a count reaches the goal is therefore judged against 0 and counts as
				// a miss.
				if (UnityEngine.Input.GetKey ("l")) {
					ended = (bool)true;
					started = (bool)false;
					state = (int)3;
					if (whichWon == 2) {
						missed = (bool)false;
						POINTS += ROUNDINC;
					} else {
						missed = (bool)true;
						POINTS -= ROUNDINC;
					}
				} else if (UnityEngine.Input.GetKey ("a")) {
					state = (int)3;
					ended = (bool)true;
					started = (bool)false;
					if (whichWon == 1) {
						missed = (bool)false;
						POINTS += ROUNDINC;
					} else {
						missed = (bool)true;
						POINTS -= ROUNDINC;
					}
				}
				// If both counts reach the goal in the same frame, bird01 is tested first and
				// takes the win.
				if (whichWon == 0) {
					if (bird01 >= goal) {
						whichWon = (int)2;
					} else if (bird02 >= goal) {
						whichWon = (int)1;
					}
				} else if (bird01 > goal + WR || bird02 > goal + WR) {
					ended = (bool)true;
					missed = (bool)true;
					started = (bool)false;
					state = (int)3;
					POINTS -= ROUNDINC;
				}
			}
		} else if (state == 2) {
			((UnityEngine.Behaviour)((UnityEngine.Component)meterCam).camera).enabled = (bool)false;
			((UnityEngine.Behaviour)((UnityEngine.Component)playCam).camera).enabled = (bool)true;
			// Same countdown as state 1, but the end test below runs during the countdown as well.
			if (!(pauses <= 0)) {
				pauses -= UnityEngine.Time.deltaTime;
				if (!(pauses >= 0.001f)) {
					pauses = (float)0;
				}
			} else {
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)0.4f, (float)0.6f);
			}
			// No letter is judged and the score is untouched here; the first count past goal + WR,
			// bird01 tested first, sets winner.
			if (bird01 > goal + WR) {
				ended = (bool)true;
				started = (bool)false;
				state = (int)3;
				winner = (int)1;
			} else if (bird02 > goal + WR) {
				ended = (bool)true;
				started = (bool)false;
				winner = (int)2;
				state = (int)3;
			}
		} else if (state == 3) {
			// Returns to the menu with POINTS kept; the next 'g' resets the round values.
			if (UnityEngine.Input.GetKey ("space")) {
				state = (int)0;
			}
		}
		// Tested in every state, after the state's own work for the frame.
		if (UnityEngine.Input.GetKey ("escape")) {
			UnityEngine.Application.Quit ();
		}
	}
	
	public virtual void OnGUI ()
	{
		if (state == 0) {
			// The stake in the text is this frame's ROUNDINC, so it changes while the arrows move
			// totCh.
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)0, (float)0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), "Your role is as a judge.  The computer will choose a goal number of chirps and you decide which bird reaches the goal first.  Announce the winner by hitting the bird's letter ('A' or 'L') within five chirps after the winning chirp." + "\n" + "\n" + "If you are correct you gain " + ROUNDINC + " points and if you are wrong you lose that amount." + "\n" + "\n" + "Up and Down arrow keys change the chirp speed." + "\n" + "Left and right arrows change the total number of chirps." + "\n" + "\n" + "Hit 'g' to begin the next round." + "\n" + "\n" + "Score: " + POINTS + "", instructionBox);
			// Drawn second over the same full-screen rectangle with no text, so the edge style
			// lies over the rules.
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)0, (float)0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), (string)"", fadeEdges);
		} else if (state == 1) {
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/10), (float)(UnityEngine.Screen.height/10), (float)125, (float)45), "Goal: " + goal, scoreBox);
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width - UnityEngine.Screen.width/3), (float)(UnityEngine.Screen.height/10), (float)300, (float)45), "Points Gambled: " + ROUNDINC, scoreBox);
			if (pauses > 0) {
				// Rounded to the nearest whole number: pauses 4.6 shows 5 and 0.4 shows 0.
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/3), (float)(UnityEngine.Screen.height/10), (float)235, (float)50), "Starting in " + UnityEngine.Mathf.Round (pauses) + ". . .", scoreBox);
			}
		} else if (state == 2) {
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/(float)2.5f), (float)(UnityEngine.Screen.height - UnityEngine.Screen.height/6), (float)125, (float)50), "Goal: " + goal, scoreBox);
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/5), (float)(UnityEngine.Screen.height - UnityEngine.Screen.height/6), (float)75, (float)50), "A: " + bird02, scoreBox);
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width - UnityEngine.Screen.width/3), (float)(UnityEngine.Screen.height - UnityEngine.Screen.height/6), (float)75, (float)50), "L: " + bird01, scoreBox);
			if (pauses > 0) {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/5), (float)(UnityEngine.Screen.height/5), (float)235, (float)50), "Starting in " + UnityEngine.Mathf.Round (pauses) + ". . .", scoreBox);
			} else {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/(float)2.5f), (float)(UnityEngine.Screen.height - UnityEngine.Screen.height/2), (float)150, (float)50), "Score: " + POINTS, scoreBox);
			}
		}
		// A separate if rather than part of the chain above. Winner is tested before missed, and
		// the menu zeroes winner on every frame, so a round begun with 'g' always reaches the
		// missed test.
		if (state == 3) {
			// The verdict's colour is set here on the main camera; Update copies it to the fog on
			// the next frame.
			if (winner == 1) {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/(float)2.5f), (float)(UnityEngine.Screen.height/10), (float)165, (float)50), (string)"Bird #1 Wins", scoreBox);
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)1, (float)0);
			} else if (winner == 2) {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/(float)2.5f), (float)(UnityEngine.Screen.height/10), (float)165, (float)50), (string)"Bird #2 Wins", scoreBox);
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)1, (float)0);
			} else if (missed) {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/10), (float)(UnityEngine.Screen.height/10), (float)200, (float)50), (string)"You missed it.", scoreBox);
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)0, (float)0);
			} else {
				UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width/10), (float)(UnityEngine.Screen.height/10), (float)200, (float)50), (string)"You got it!", scoreBox);
				((UnityEngine.Component)myCamera).camera.backgroundColor = new UnityEngine.Color ((float)1, (float)1, (float)0.5f);
			}
			UnityEngine.GUI.Box (new UnityEngine.Rect ((float)(UnityEngine.Screen.width - UnityEngine.Screen.width/3), (float)(UnityEngine.Screen.height/10), (float)400, (float)50), (string)"Hit 'SPACE' to continue", scoreBox);
		}
	}
	
	/// <summary>
	/// Looks the scene objects up by name. GameObject.Find gives null for a name not in the level,
	/// and .transform then throws. The engine in this program sends Main before Start when a level
	/// loads.
	/// </summary>
	public virtual void Main ()
	{
		myCamera = (UnityEngine.Transform)UnityEngine.GameObject.Find ("Main Camera").transform;
		menuCam = (UnityEngine.Transform)UnityEngine.GameObject.Find ("menuCam").transform;
		playCam = (UnityEngine.Transform)UnityEngine.GameObject.Find ("playCam").transform;
		meterCam = (UnityEngine.Transform)UnityEngine.GameObject.Find ("meterCam").transform;
		speedHolder = (UnityEngine.Transform)UnityEngine.GameObject.Find ("speedHolder").transform;
		numChirp = (UnityEngine.Transform)UnityEngine.GameObject.Find ("numChirp").transform;
	}
}
