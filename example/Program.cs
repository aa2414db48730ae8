// Console host: does Unity's part for the game's scene, runs its frames and passes the player's taps on.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Program {
	// the scene every level loads, filled as the editor fills it
	public static ObjectSciptter LoadScene () {
		GameObject camera = new GameObject ();
		camera.AddComponent<Camera> ();
		ObjectSciptter s = camera.AddComponent<ObjectSciptter> ();
		s.second = 30f;
		s.DegismeHizi = 2f;
		s.DesiredEnemyQuantity = 5;
		s.objs = new GameObject[9];
		for (int i = 0; i < s.objs.Length; i++)
			(s.objs[i] = new GameObject ()).AddComponent<Image> ();
		// Print tells tiles apart by comparing to fire by reference, so any other sprite, null
		// too, prints as W.
		s.fire = new Sprite ();
		s.water = new Sprite ();
		(s.levelobj = new GameObject ()).AddComponent<Text> ();
		(s.timeui = new GameObject ()).AddComponent<Text> ();
		// Main reads the panels' activeSelf to decide which commands count.
		s.playobj = Hidden ();
		s.wonobj = Hidden ();
		s.failobj = Hidden ();
		s.lerpColor = new Color (1f, 1f, 1f);
		s.red = Color.red;
		s.gren = new Color (0f, 1f, 0f);
		// Start goes last so it sees every field set above.
		s.SendMessage ("Start");
		return s;
	}

	static GameObject Hidden () {
		GameObject o = new GameObject ();
		o.SetActive (false);
		return o;
	}

	static void Main () {
		ObjectSciptter s = LoadScene ();
		Print (s);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Cleared first so that a name found afterwards means this command called
			// Application.LoadLevel.
			Application.loadedLevelName = null;
			int tile;
			if (int.TryParse (line, out tile) && tile >= 0 && tile < s.objs.Length && s.playobj.activeSelf)
				s.press (s.objs[tile]);
			else if (line == "next" && s.wonobj.activeSelf)
				s.NextLevel ();
			else if (line == "retry" && s.failobj.activeSelf)
				s.tekrar ();
			// Every level name rebuilds the same scene, after OnDestroy runs on the old script;
			// only End quits.
			if (Application.loadedLevelName != null) {
				Console.WriteLine ("scene " + Application.loadedLevelName);
				if (Application.loadedLevelName == "End")
					return;
				s.SendMessage ("OnDestroy");
				s = LoadScene ();
			}
			// An empty line runs 30 frames, one second; any other line runs one.
			for (int i = 0; i < (line == "" ? 30 : 1); i++)
				s.Frame (1f / 30);
			Print (s);
		}
	}

	static void Print (ObjectSciptter s) {
		// Fail is shown whenever none of the banner, play or won is active.
		string shown = s.levelobj.activeSelf ? s.levelobj.GetComponent<Text> ().text
			: s.playobj.activeSelf ? "play" : s.wonobj.activeSelf ? "won" : "fail";
		string tiles = "";
		for (int i = 0; i < s.objs.Length; i++)
			tiles += " " + i + (s.objs[i].GetComponent<Image> ().overrideSprite == s.fire ? "F" : "W");
		Console.WriteLine (shown + " | " + s.timeui.GetComponent<Text> ().text + " |" + tiles + " | " + s.GetComponent<Camera> ().backgroundColor);
	}
}
