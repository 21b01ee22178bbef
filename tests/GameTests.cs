/*
 * Plays the game through the example's levels and checks what the player would see and score. Each
 * test builds the prototype level through Menu, which first resets mainScript's statics. It then
 * drives frames with Engine.Run and Engine.Frame while holding keys, and reads GUI boxes from
 * Engine.screen, objects by name and mainScript's statics. Round and Judge encode the timing the
 * game needs: a five-second countdown after 'g', then a letter once whichWon is set.
 */
using System;
using UnityEngine;
using Xunit;
using static UnityEngine.GameObject;

// The game's jobs, played through the example's levels on the stand-in engine.
public class GameTests {
	mainScript main;

	// mainScript keeps its state and score in statics across levels, as Unity does: set them back first.
	static void Fresh () {
		mainScript.state = 0;
		mainScript.POINTS = 0;
		mainScript.started = false;
		mainScript.pauses = 3;
		Engine.quit = false;
		// Assigning into the levels dictionary replaces the same two entries, so calling this
		// again does no harm.
		Levels.Register ();
	}

	void Menu () {
		Fresh ();
		Engine.LoadLevel ("prototype");
		// One frame, so Update has applied the menu and OnGUI has filled Engine.screen.
		Engine.Run (0);
		main = Find ("main").GetComponent<mainScript> ();
	}

	static bool Shows (string text) {
		return Engine.screen.Exists (box => box.text.Contains (text));
	}

	/// <summary>
	/// Steps single frames, up to 100000 or 2000 seconds of game time, and fails if the condition
	/// still does not hold.
	/// </summary>
	static void Until (Func<bool> done) {
		for (int i = 0; i < 100000 && !done (); i++) {
			Engine.Frame ();
		}
		Assert.True (done ());
	}

	// Starts a round and waits out its countdown of five seconds.
	static void Round () {
		// The 'g' frame sets state 1 and pauses 5, and the same frame's OnGUI draws "Starting in
		// 5".
		Engine.Run (0, "g");
		Assert.True (Shows ("Starting in 5"));
		// 4.9 seconds is 245 frames and leaves about 0.1; ten more frames cross zero and are
		// snapped to exactly 0.
		Engine.Run (4.9f);
		Assert.True (mainScript.pauses > 0);
		Engine.Run (0.2f);
		Assert.Equal (0, mainScript.pauses);
	}

	// Plays rounds until each bird has reached the goal first once, announcing the right bird or the wrong one.
	void Judge (bool right) {
		// seen ORs in whichWon, 1 or 2, so the loop ends only after each bird has won a round.
		for (int seen = 0; seen != 3; seen |= main.whichWon) {
			// Leaves the previous verdict; on the first pass the state is already 0, where space
			// does nothing.
			Engine.Run (0, "space");
			Round ();
			Assert.InRange (mainScript.goal, main.totCh, main.totCh + 10);
			// Single frames, so the letter comes on the first frame after the goal, well inside
			// the window.
			Until (() => main.whichWon != 0);
			Assert.Equal (main.whichWon == 2, mainScript.bird01 >= mainScript.goal);
			// whichWon is set on the frame a count first reaches the goal, so the winner's count
			// equals the goal.
			Assert.Equal (mainScript.goal, main.whichWon == 2 ? mainScript.bird01 : mainScript.bird02);
			int points = mainScript.POINTS;
			// whichWon 2 means bird01, the 'l' bird, so right presses the matching letter and
			// wrong the other.
			Engine.Run (0, (main.whichWon == 2) == right ? "l" : "a");
			Assert.Equal (3, mainScript.state);
			Assert.Equal (!right, mainScript.missed);
			Assert.Equal (points + (right ? main.ROUNDINC : -main.ROUNDINC), mainScript.POINTS);
		}
	}

	[Fact]
	public void TitleScreenSpaceOpensTheMenu () {
		Fresh ();
		Engine.LoadLevel ("title");
		Engine.Run (0);
		Assert.Equal ("title screen", Engine.screen[0].style.name);
		Engine.Run (0, "space");
		Engine.Run (0);
		Assert.True (Shows ("Your role is as a judge."));
	}

	[Fact]
	public void MenuShowsRulesScoreAndCameras () {
		Menu ();
		mainScript.POINTS = 40;
		Find ("menuCam").GetComponent<Camera> ().backgroundColor = Color.red;
		Engine.Run (0);
		// With totCh 5 and gameSpeed 1, the stake is 175 + 5 × 5 = 200.
		Assert.True (Shows ("you gain 200 points") && Shows ("Score: 40"));
		foreach (string name in new string[] { "menuCam", "meterCam" }) {
			Assert.True (Find (name).GetComponent<Camera> ().enabled);
			Assert.Equal (Color.white, Find (name).GetComponent<Camera> ().backgroundColor);
		}
		Assert.False (Find ("Main Camera").GetComponent<Camera> ().enabled || Find ("playCam").GetComponent<Camera> ().enabled);
	}

	[Fact]
	public void ArrowsSetTheChirpCountWithinFiveToAHundred () {
		Menu ();
		Engine.Run (1, "right");
		Engine.Run (0);
		// Fifty frames at 0.2 chirps each add 10 to the starting 5. The tolerance absorbs float
		// drift.
		Assert.Equal (15, main.totCh, 3);
		Assert.Equal (72.908f + 0.50317f * main.totCh / 100, Find ("numChirp").transform.position.x, 4);
		// With gameSpeed 1, ROUNDINC equals BASEROUND: (int)(175 + 15 × 5) = 250.
		Assert.Equal ((int)(175 + main.totCh * 5), main.ROUNDINC);
		Assert.True (Shows ("you gain " + main.ROUNDINC + " points"));
		// Twenty seconds would remove 200, but the clamp stops totCh at 5.
		Engine.Run (20, "left");
		Assert.Equal (5, main.totCh);
		Engine.Run (20, "right");
		Assert.Equal (100, main.totCh);
	}

	[Fact]
	public void ArrowsSetTheChirpSpeed () {
		Menu ();
		Engine.Run (1, "up");
		Engine.Run (0);
		AudioSource audio = Find ("bird L").GetComponent<AudioSource> ();
		Assert.Equal (1.1f, audio.pitch, 3);
		Assert.Equal (audio.pitch, Find ("bird A").GetComponent<AudioSource> ().pitch);
		Assert.Equal (audio.pitch / 3, Find ("speedHolder").transform.localScale.x, 4);
		Assert.Equal (audio.pitch * 3, Find ("bird L").GetComponent<Animation> ()["Take 001"].speed, 4);
		Assert.Equal (Mathf.Round (main.BASEROUND * audio.pitch), main.ROUNDINC);
		Engine.Run (20, "down");
		Assert.Equal (0.1f, audio.pitch);
	}

	[Fact]
	public void BirdsChirpOutsideTheCountdown () {
		Menu ();
		Engine.Run (3);
		Assert.Equal (0, mainScript.bird01 + mainScript.bird02);
		Engine.Run (0, "g");
		Engine.Run (4.9f);
		Assert.Equal (0, mainScript.bird01 + mainScript.bird02);
		birdScript bird = Find ("bird L").GetComponent<birdScript> ();
		Until (() => mainScript.bird01 == 1);
		Assert.Contains (bird.audio.clip, bird.sounds);
		Assert.True (bird.audio.isPlaying && bird.animation.isPlaying);
		Until (() => mainScript.bird02 > 0);
	}

	[Fact]
	public void RoundWonByTheFirstBirdsLetter () {
		Menu ();
		Judge (true);
		Assert.True (Shows ("You got it!"));
		Assert.Equal (new Color (1, 1, 0.5f), Find ("Main Camera").GetComponent<Camera> ().backgroundColor);
	}

	[Fact]
	public void ResultWrongLetterMissesAndSpaceKeepsTheScore () {
		Menu ();
		Judge (false);
		Assert.True (Shows ("You missed it."));
		Assert.Equal (Color.red, Find ("Main Camera").GetComponent<Camera> ().backgroundColor);
		Engine.Run (0, "space");
		Engine.Run (0);
		Assert.Equal (0, mainScript.state);
		Assert.True (Shows ("Score: " + mainScript.POINTS));
	}

	[Fact]
	public void LettersBeforeTheGoalLoseAndSilenceMisses () {
		Menu ();
		Engine.Run (0, "g");
		// During the countdown, arrows and letters change nothing: the state stays 1, totCh 5 and
		// the pitch 1.
		Engine.Run (1, "a", "up", "right");
		Assert.Equal (1, mainScript.state);
		Assert.Equal (5, main.totCh);
		Assert.Equal (1, Find ("bird A").GetComponent<AudioSource> ().pitch);
		Engine.Run (4);
		// Five seconds have now passed, so the letter is judged, and with no winner yet it loses
		// the stake.
		Engine.Run (0, "a");
		Assert.Equal (0, main.whichWon);
		Assert.True (mainScript.missed);
		Assert.Equal (-main.ROUNDINC, mainScript.POINTS);
		Engine.Run (0, "space");
		Round ();
		// Without a letter the round ends on the frame a count passes goal + 5, that is goal + 6,
		// losing a second stake.
		Until (() => mainScript.state == 3);
		Assert.True (mainScript.missed);
		Assert.Equal (mainScript.goal + 6, Math.Max (mainScript.bird01, mainScript.bird02));
		Assert.Equal (-2 * main.ROUNDINC, mainScript.POINTS);
	}

	[Fact]
	public void EscapeQuits () {
		Menu ();
		Engine.Run (0, "escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void FogFollowsTheMainCamera () {
		Menu ();
		Find ("Main Camera").GetComponent<Camera> ().backgroundColor = Color.green;
		Engine.Run (0);
		// Update copies the main camera's background to the fog at its start.
		Assert.Equal (Color.green, RenderSettings.fogColor);
	}

	[Fact]
	public void BackCameraFollowsTheTrigger () {
		Menu ();
		Camera back = Find ("PCback").GetComponent<Camera> ();
		Assert.False (back.enabled);
		// Inside the trigger's reach, so the next frame sends OnTriggerEnter, and moving back out
		// sends OnTriggerExit.
		Find ("playerHit").transform.position = new Vector3 (0, 0, -10);
		Engine.Run (0);
		Assert.True (back.enabled);
		Find ("playerHit").transform.position = new Vector3 (0, 0, 0);
		Engine.Run (0);
		Assert.False (back.enabled);
	}

	[Fact]
	public void BirdsStayUpright () {
		Menu ();
		Find ("bird L").transform.eulerAngles = new Vector3 (10, 20, 30);
		Engine.Run (0);
		Assert.Equal (new Vector3 (90, 20, 0), Find ("bird L").transform.eulerAngles);
	}

	[Fact]
	public void MapHidesWhenTheLevelStarts () {
		Menu ();
		// Checked right after Menu, which has run Main, Start and one frame.
		Assert.False (Find ("map").GetComponent<Renderer> ().enabled);
	}
}
