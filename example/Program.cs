/*
 * Drives the game from standard input. Main registers the scene builders and starts the title
 * scene through Host. For each well-formed line it holds the given keys for that many
 * Host.RunFrame calls, then prints Status. Status reads the scene back through Find and
 * FindObjectsOfType: the time and level name, then either the TextMesh texts or the hero's state,
 * InfoCarrier's counters, the shown title and the music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game at the title screen and plays it from standard input: each line is "KEYS FRAMES",
/// KEYS being - or KeyCode names joined by + and FRAMES how many frames (60 to a second) to hold
/// them. A status line follows each input line.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Register();
		Host.Start("TitleScreen");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			List<KeyCode> keys = new List<KeyCode>();
			int frames;
			// A line passes only with exactly two words and a frame count of zero or more; "- 0"
			// runs no frame and just prints the status again.
			bool understood = words.Length == 2 && int.TryParse(words[1], out frames) && frames >= 0;
			if (understood && words[0] != "-") {
				foreach (string name in words[0].Split('+')) {
					KeyCode key;
					// With &=, one unknown name fails the whole line even when later names parse,
					// so "LeftArrow+Foo 10" is refused.
					understood &= Enum.TryParse(name, out key) && key != KeyCode.None;
					keys.Add(key);
				}
			}
			if (!understood) {
				Console.WriteLine("? expected KEYS FRAMES, KEYS being - or keys joined by + (" + string.Join(" ", Enum.GetNames(typeof(KeyCode))) + ")");
				continue;
			}
			// words[1] is parsed again because frames is not definitely assigned after the
			// short-circuited test; "- 60" holds no key for one second at timeScale 1.
			for (int i = int.Parse(words[1]); i > 0; i--) {
				Host.RunFrame(keys);
			}
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// What the screen shows now, on one line.
	/// </summary>
	public static string Status() {
		string status = string.Format("t={0:F2} {1}", Time.time, Application.loadedLevelName);
		GameObject hero = GameObject.Find("Hero");
		if (hero == null) {
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
				status += string.Format(" {0}=\"{1}\"", o.name, ((TextMesh)o).text.Replace("\n", " "));
			}
			return status;
		}
		Character character = hero.GetComponent<Character>();
		Sprite sprite = hero.GetComponent<Sprite>();
		// Gives the sheet cell index: a lower-left pixel of (512, 256) over 256-pixel cells prints
		// cell=(2,1).
		Vector2 cell = sprite.lowerLeftPixel;
		InfoCarrier info = InfoCarrier.GetInstance();
		int standing = 0;
		// Counts active Characters with health above zero, and the hero is one of them.
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Character))) {
			if (((Character)o).health > 0) {
				standing++;
			}
		}
		string title = "-";
		// Later TitleNames overwrite earlier ones, so the last name whose Title object is active
		// is shown, or "-" when none is.
		foreach (TitleName name in Enum.GetValues(typeof(TitleName))) {
			if (GameObject.Find("Title" + name) != null) {
				title = name.ToString();
			}
		}
		AudioSource music = Sound.GetInstance().GetComponent<AudioSource>();
		status += string.Format(" hero=({0:F2},{1:F2}) health={2} {3} facing={4} cell=({5},{6})",
		                        character.x, character.y, character.health, character.actionState,
		                        character.facingDirection, cell.x / sprite.pixelDimensions.x, cell.y / sprite.pixelDimensions.y);
		status += string.Format(" threat={0} jostles={1} bread={2}/free={3} characters={4} title={5}",
		                        info.threatLevel, info.jostleCount, info.gotMcGuffin ? "taken" : "no",
		                        info.freeMcGuffin ? "yes" : "no", standing, title);
		status += string.Format(" music={0}@{1:F2} timeScale={2:F2}",
		                        music.isPlaying ? music.clip.name : "-", music.pitch, Time.timeScale);
		return status;
	}
}
