using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example joins it: its scene builders, frames through the engine stand-in.
/// </summary>
static class Play {
	public static void Start(string level) {
		Scenes.Register();
		UnityEngine.Random.seed = 7;
		NPC_LineAI.numInLine = 0;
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
}
