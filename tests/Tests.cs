using UnityEngine;
using UnityEngine.UI;
using Xunit;

// one class: the tests share PlayerPrefs and the frame clock
public class Tests {
	static ObjectSciptter Level (int level) {
		PlayerPrefs.SetInt ("level", level);
		return Program.LoadScene ();
	}

	static void Frames (ObjectSciptter s, int count) {
		for (int i = 0; i < count; i++)
			s.Frame (1f / 30);
	}

	[Fact]
	public void LevelStartsFromStoredLevel () {
		ObjectSciptter s = Level (5);
		Assert.Equal ("Level 5", s.levelobj.GetComponent<Text> ().text);
		Assert.Equal (26f, s.second);
		Assert.Equal (2f - 4f / 100, s.DegismeHizi);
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
}
