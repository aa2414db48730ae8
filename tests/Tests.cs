/*
 * Drives ObjectSciptter through the host's LoadScene at 1/30 s per frame on the stub clock. Each
 * test stores a level in PlayerPrefs and builds a fresh scene, then runs frames and taps. It
 * checks the panels, timer text, camera colour and saved prefs. PlayerPrefs and Time.time are
 * static, so what one test stores remains for the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// one class: the tests share PlayerPrefs and the frame clock
public class Tests {
	/// <summary>
	/// Stored before LoadScene, which runs Start. Clearing the name keeps an earlier test's scene
	/// out of later checks.
	/// </summary>
	static ObjectSciptter Level (int level) {
		PlayerPrefs.SetInt ("level", level);
		Application.loadedLevelName = null;
		return Program.LoadScene ();
	}

	static void Frames (ObjectSciptter s, int count) {
		for (int i = 0; i < count; i++)
			s.Frame (1f / 30);
	}

	static GameObject Tile (ObjectSciptter s, Sprite sprite) {
		return s.objs.FirstOrDefault (o => o.GetComponent<Image> ().overrideSprite == sprite);
	}

	[Fact]
	public void LevelStartsFromStoredLevel () {
		ObjectSciptter s = Level (5);
		Assert.Equal ("Level 5", s.levelobj.GetComponent<Text> ().text);
		Assert.Equal (26f, s.second);
		Assert.Equal (2f - 4f / 100, s.DegismeHizi);
		// 27 frames, 0.9 s, leave the banner up and the clock unchanged; 32 frames pass one
		// second.
		Frames (s, 27);
		Assert.Equal (26f, s.second);
		Assert.True (s.levelobj.activeSelf);
		Frames (s, 5);
		Assert.False (s.levelobj.activeSelf);
		Assert.True (s.playobj.activeSelf);
		s = Level (17);
		Assert.Equal (24f, s.second);
		Assert.Equal (2f - 7f / 85, s.DegismeHizi);
	}

	[Fact]
	public void ShuffleDealsOwedFiresEachInterval () {
		ObjectSciptter s = Level (1);
		s.objs = new[] { s.objs[0], s.objs[1] }; // two tiles: a deal of water alone comes often
		s.DesiredEnemyQuantity = 1;
		s.DegismeHizi = 0.1f;
		Frames (s, 31);
		for (int deal = 0; deal < 100; deal++) {
			Assert.All (s.objs, o => Assert.NotNull (o.GetComponent<Image> ().overrideSprite));
			Assert.Single (s.objs, o => o.GetComponent<Image> ().overrideSprite == s.fire);
			// Cleared so the next check sees only the next deal. Four frames, about 0.13 s,
			// outlast the 0.1 s interval.
			foreach (GameObject o in s.objs)
				o.GetComponent<Image> ().overrideSprite = null;
			Frames (s, 4);
		}
	}

	[Fact]
	public void CountdownShowsWholeSecondsThenFails () {
		ObjectSciptter s = Level (11); // 20 s
		Text timer = s.timeui.GetComponent<Text> ();
		Frames (s, 30 + 45); // the banner, then 18.5 s left
		// 18.5 rounds up to 19; green falls with time used, 1 - 1.5/20 = 0.925.
		Assert.Equal ("19 secs", timer.text);
		Assert.NotEqual (Color.red, timer.color);
		Assert.Equal (1f - 1.5f / 20, s.GetComponent<Camera> ().backgroundColor.g, 0.01f);
		// 270 frames are 9 s: the text rounds up to 10 and turns red, and green is 1 - 10.5/20 =
		// 0.475.
		Frames (s, 270); // 9.5 s left
		Assert.Equal ("10 secs", timer.text);
		Assert.Equal (Color.red, timer.color);
		Assert.Equal (1f - 10.5f / 20, s.GetComponent<Camera> ().backgroundColor.g, 0.01f);
		Frames (s, 240);
		Assert.Equal ("2 secs", timer.text);
		// One more second leaves 0.5, shown in the singular; the next second reaches zero and
		// fails.
		Frames (s, 30);
		Assert.Equal ("1 sec", timer.text);
		Frames (s, 30);
		Assert.True (s.failobj.activeSelf);
	}

	[Fact]
	public void TappingEveryFireWins () {
		ObjectSciptter s = Level (1);
		// Runs at most 900 frames, 30 s, tapping the first fire until none is owed.
		for (int frame = 0; frame < 900 && s.DesiredEnemyQuantity > 0; frame++) {
			Frames (s, 1);
			GameObject fire = Tile (s, s.fire);
			if (fire == null)
				continue; // the banner, or all tapped: wait for the next deal
			int owed = s.DesiredEnemyQuantity;
			s.press (fire);
			Assert.Equal (s.water, fire.GetComponent<Image> ().overrideSprite);
			Assert.Equal (owed - 1, s.DesiredEnemyQuantity);
		}
		// The win shows only on the frame after the last tap.
		Frames (s, 1);
		Assert.True (s.wonobj.activeSelf);
		Assert.False (s.playobj.activeSelf);
		Assert.Equal (s.gren, s.GetComponent<Camera> ().backgroundColor);
	}

	[Theory]
	[InlineData (3, 4, false)]
	[InlineData (14, 1, true)] // the fifteenth death shows an ad
	public void TapOnWaterFailsAndCountsDeaths (int deaths, int after, bool ad) {
		PlayerPrefs.SetInt ("olum", deaths);
		ObjectSciptter s = Level (1);
		Frames (s, 31);
		StringWriter output = new StringWriter ();
		// Captured to catch the line the stub ad prints.
		Console.SetOut (output);
		s.press (Tile (s, s.water));
		Assert.True (s.failobj.activeSelf);
		Assert.Equal (s.red, s.GetComponent<Camera> ().backgroundColor);
		Assert.Equal (after, PlayerPrefs.GetInt ("olum"));
		Assert.Equal (ad, output.ToString ().Contains ("YOUR_AD_UNIT_ID"));
	}

	[Theory]
	[InlineData (1, 2, "level1")]
	[InlineData (3, 4, "level2")]
	[InlineData (10, 11, "level3")]
	[InlineData (16, 17, "level4")]
	[InlineData (20, 21, "level5")]
	[InlineData (24, 25, "level6")]
	[InlineData (31, 32, "End")]
	[InlineData (40, 8, "level2")] // 41 wraps to 41 / 5
	public void NextLevelSavesAndLoadsItsScene (int level, int next, string scene) {
		// Each row gives the stored level, the level NextLevel should save, and the scene it
		// should load.
		Level (level).NextLevel ();
		Assert.Equal (next, PlayerPrefs.GetInt ("level"));
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void RetryLoadsTheSavedLevelsScene () {
		// Retry keeps the saved 12 and loads level3, the scene NextLevel gives from 10.
		Level (12).tekrar ();
		Assert.Equal (12, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("level3", Application.loadedLevelName);
	}
}
