using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example joins it: its scene builders, frames through the engine stand-in.
/// </summary>
static class Play {
	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>
	/// A fresh run at the level: the game's static fields back to their first values, no cutscene.
	/// </summary>
	public static void Start(string level) {
		if (firstValues == null) {
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(Character).Assembly.GetTypes()) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!field.IsLiteral && !field.IsInitOnly) {
						firstValues[field] = field.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
			first.Key.SetValue(null, first.Value);
		}
		Scenes.Register();
		UnityEngine.Random.seed = 7;
		Host.Start(level);
		InfoCarrier.GetInstance().startCutscene = false;
	}

	public static void Run(int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) {
			Host.RunFrame(keys);
		}
	}

	public static Character Hero {
		get { return GameObject.Find("Hero").GetComponent<Character>(); }
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// The index-th person of the scene, in the order the scene lists them.
	/// </summary>
	public static NPC Person(int index) {
		return (NPC)UnityEngine.Object.FindObjectsOfType(typeof(NPC))[index];
	}

	/// <summary>
	/// A monster from the scene's MonsterController's prefab, put into the scene as the game does.
	/// </summary>
	public static Monster NewMonster(MonsterType type, float x, float y) {
		MonsterController controller = Find<MonsterController>("MonsterController");
		Character prefab = type == MonsterType.Penis ? controller.monsterPenisPrefab : controller.monsterVaginaPrefab;
		return (Monster)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
	}

	public static void Put(Character character, float x, float y) {
		character.x = x;
		character.y = y;
		character.transform.position = new Vector3(x, y, y);
	}

	/// <summary>
	/// How many one-shot sounds of that clip are playing.
	/// </summary>
	public static int Playing(string clip) {
		int count = 0;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))) {
			AudioSource source = (AudioSource)o;
			if (source.name == "One shot audio" && source.clip.name == clip && source.isPlaying) {
				count++;
			}
		}
		return count;
	}
}
