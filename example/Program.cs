// Plays the Unity host's part on the stand-in engine: builds the game's two levels, holds the keys typed
// on standard input and prints what a player would see. Lines: KEY [SECONDS], wait SECONDS, move NAME X Y Z.
using System;
using UnityEngine;

// Must precede LoadLevel, which looks the level's builder up by name in Engine.levels.
Levels.Register ();
Engine.LoadLevel ("title");
// Run with 0 seconds still runs exactly one frame, so Show prints the boxes of the first OnGUI.
Engine.Run (0);
Show ();
string line;
// Stops at the end of input or once a script has called Application.Quit.
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	// RemoveEmptyEntries lets extra spaces pass and turns a blank line into an empty array.
	string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) {
		continue;
	} else if (w[0] == "wait") {
		// No key is held. Run rounds seconds / 0.02, so "wait 1" runs 50 frames.
		Engine.Run (float.Parse (w[1]));
	} else if (w[0] == "move") {
		// Sets the position directly, for example to put playerHit inside the back trigger. A name
		// no object has makes Find return null and the line throw.
		GameObject.Find (w[1]).transform.position = new Vector3 (float.Parse (w[2]), float.Parse (w[3]), float.Parse (w[4]));
	} else {
		// The key is held for the given frames and then released: "g" alone holds g for one frame,
		// "right 1" holds right for 50.
		Engine.Run (w.Length > 1 ? float.Parse (w[1]) : 0, w[0]);
	}
	// The frame after the line is the one the player sees.
	Engine.Run (0);
	Show ();
}
if (Engine.quit) {
	Console.WriteLine ("The game quit.");
}

// Prints this frame's GUI boxes, then each enabled camera and renderer with its colour, the fog,
// and the meter positions.
static void Show () {
	foreach (var box in Engine.screen) {
		// Blank lines inside a box collapse to one, and continuation lines are indented two spaces
		// under the box's style name.
		Console.WriteLine ("[" + box.style.name + "] " + box.text.Replace ("\n\n", "\n").Replace ("\n", "\n  "));
	}
	foreach (GameObject o in Engine.objects) {
		Camera c = o.GetComponent<Camera> ();
		Renderer r = o.GetComponent<Renderer> ();
		if (c != null && c.enabled) {
			Console.WriteLine ("camera " + o.name + " " + Text (c.backgroundColor));
		}
		if (r != null && r.enabled) {
			Console.WriteLine ("visible " + o.name + " " + Text (r.material.color));
		}
	}
	Console.WriteLine ("fog " + Text (RenderSettings.fogColor));
	// Only the prototype level has the meter objects, so the title screen skips this line.
	if (GameObject.Find ("speedHolder") != null) {
		Console.WriteLine ("speedHolder scale x " + GameObject.Find ("speedHolder").transform.localScale.x.ToString ("0.###") + ", numChirp x " + GameObject.Find ("numChirp").transform.position.x.ToString ("0.###"));
	}
	Console.WriteLine ();
}

static string Text (Color c) {
	// Up to two decimals: 1 prints as "1" and 0.4 as "0.4".
	return "(" + c.r.ToString ("0.##") + ", " + c.g.ToString ("0.##") + ", " + c.b.ToString ("0.##") + ")";
}

// The two levels the game's scenes held, with the objects and settings the scripts expect.
public static class Levels {
	public static void Register () {
		Engine.levels["title"] = Title;
		Engine.levels["prototype"] = Prototype;
	}

	static void Title () {
		// One object carrying splashScript and the style its box is drawn with.
		new GameObject ("title").AddComponent<splashScript> ().introGUI = new GUIStyle { name = "title screen" };
	}

	static void Prototype () {
		// Five white cameras, of which only PCback starts disabled.
		foreach (string name in new string[] { "Main Camera", "menuCam", "playCam", "meterCam", "PCback" }) {
			Camera camera = new GameObject (name).AddComponent<Camera> ();
			camera.backgroundColor = Color.white;
			camera.enabled = name != "PCback";
		}
		new GameObject ("speedHolder");
		new GameObject ("numChirp");
		new GameObject ("PCrotate");
		// A non-trigger collider of size 1 that the back trigger can detect.
		new GameObject ("playerHit").AddComponent<Collider> ();
		// The birds come first, so that mainScript reads this frame's chirp speed. Bird 1 counts into bird01, which 'L' announces; bird 2 into bird02, which 'A' announces.
		for (int i = 1; i <= 2; i++) {
			GameObject bird = new GameObject (i == 1 ? "bird L" : "bird A");
			bird.AddComponent<AudioSource> ();
			// A one-second animation clip per bird.
			bird.AddComponent<Animation> ().AddClip ("Take 001", 1);
			bird.AddComponent<Renderer> ();
			bird.AddComponent<stayUpright> ();
			birdScript script = bird.AddComponent<birdScript> ();
			script.thisBird = i;
			// Three clips whose lengths set how long AudioSource.isPlaying stays true after Play.
			script.sounds = new AudioClip[] { new AudioClip { name = "short chirp", length = 0.2f }, new AudioClip { name = "chirp", length = 0.3f }, new AudioClip { name = "long chirp", length = 0.5f } };
		}
		mainScript main = new GameObject ("main").AddComponent<mainScript> ();
		main.scoreBox = new GUIStyle { name = "score" };
		main.instructionBox = new GUIStyle { name = "rules" };
		main.fadeEdges = new GUIStyle { name = "edges" };
		GameObject map = new GameObject ("map");
		map.AddComponent<Renderer> ();
		map.AddComponent<mapScript> ();
		// A trigger of size 4 overlaps a size-1 collider while each axis differs by under 2.5.
		// playerHit moved to (0, 0, -10) enters it; at the origin, 10 away, it is outside.
		GameObject back = new GameObject ("back trigger");
		back.transform.position = new Vector3 (0, 0, -10);
		Collider trigger = back.AddComponent<Collider> ();
		trigger.size = new Vector3 (4, 4, 4);
		trigger.isTrigger = true;
		back.AddComponent<turnCam> ();
	}
}
