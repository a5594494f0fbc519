/*
 * Checks the game's rules by running its own scene code through the Play helper. Each test first
 * calls Play.Start, which restores every static field and reseeds the random generator. It then
 * advances whole frames with Play.Run and reads health, action states, InfoCarrier counters, named
 * scene objects and audio sources. Because that reset is shared, the tests depend on starting a
 * level before touching anything and on running one at a time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests {
	/// <summary>
	/// Runs one frame after loading so the scene's objects exist and can be found by name before a
	/// test moves or damages them.
	/// </summary>
	static Character StartHome() {
		Play.Start("Home");
		Play.Run(1);
		return Play.Hero;
	}

	[Fact]
	public void PunchHitsInsideTheBoxAndSkipsThePuncher() {
		Character hero = StartHome();
		NPC person = Play.Person(0);
		person.health = 3;
		Play.Put(hero, 0f, 0f);
		Play.Put(person, 0.44f, 0.24f);
		// With the hero at the origin and these arguments, a person at (0.44, 0.24) is hit, while
		// (0.46, 0) and (0, 0.26) are missed. The hero keeping health 5 shows the puncher is not
		// hit.
		Assert.True(BattleField.Punch(hero, DamageType.Punch, 0f, 0f, 0.3f, 0.15f, 1f, 0f));
		Assert.Equal(2, person.health);
		Assert.Equal(5, hero.health);
		Play.Put(person, 0.46f, 0f);
		Assert.False(BattleField.Punch(hero, DamageType.Punch, 0f, 0f, 0.3f, 0.15f, 1f, 0f));
		Play.Put(person, 0f, 0.26f);
		Assert.False(BattleField.Punch(hero, DamageType.Punch, 0f, 0f, 0.3f, 0.15f, 1f, 0f));
		Assert.Equal(2, person.health);
	}

	[Fact]
	public void JostleClipsTheStepAtWallsAndPeople() {
		Character hero = StartHome();
		Vector3 towards = Vector3.zero;
		float nx = 0f, ny = 0.5f;
		Play.Put(hero, 0f, Scenes.streetTop - 0.5f);
		Play.Run(1);
		// A 0.5 step up, starting 0.5 below Scenes.streetTop, is expected to shrink to 0.1 and
		// report no person touched.
		Assert.False(BattleField.Jostle(hero, true, false, ref nx, ref ny, 0f, 30f, ref towards));
		Assert.Equal(0.1f, ny, 3);
		NPC person = Play.Person(0);
		Play.Put(hero, 0f, 0f);
		Play.Put(person, 0.6f, 0f);
		Play.Run(1);
		nx = 0.3f;
		ny = 0f;
		// A person 0.6 away cuts the 0.3 step to 0.2, is set to Hurt and turns towards.x positive.
		Assert.True(BattleField.Jostle(hero, true, false, ref nx, ref ny, 30f, 0f, ref towards));
		Assert.Equal(0.2f, nx, 3);
		Assert.Equal(ActionState.Hurt, person.actionState);
		Assert.True(towards.x > 0f);
		nx = 0.3f;
		// With the fourth argument true, the person is still reported but the step stays whole.
		Assert.True(BattleField.Jostle(hero, true, true, ref nx, ref ny, 30f, 0f, ref towards));
		Assert.Equal(0.3f, nx);
	}

	/// <summary>
	/// Sets the counters before the title screen's first frame, so the newspaper headlines are
	/// picked from them.
	/// </summary>
	static string[] Headlines(int screens, int threat, int jostles) {
		Play.Start("TitleScreen");
		InfoCarrier info = InfoCarrier.GetInstance();
		info.screenCount = screens;
		info.threatLevel = threat;
		info.jostleCount = jostles;
		Play.Run(1);
		return new[] { Play.Find<TextMesh>("MajorHeadline").text, Play.Find<TextMesh>("MinorHeadline").text };
	}

	[Fact]
	public void HeadlinesPutFirstVisitThenPeaceThenKillsThenJostles() {
		// Each pattern accepts either of two wordings. Screen count 0 wins over kills and jostles,
		// and threat 0 wins over jostles.
		string[] lines = Headlines(0, 6, 30);
		Assert.Matches("BREAD VOTED|BAKERIES", lines[0]);
		Assert.Matches("TOAST|BREAD SUPPLY", lines[1]);
		lines = Headlines(1, 0, 30);
		Assert.Matches("FAR LESS|EVERYTHING THEY SAY", lines[0]);
		Assert.Matches("COURAGEOUS|SCIENTISTS", lines[1]);
		lines = Headlines(1, 6, 21);
		Assert.Matches("6 CORPSES|MURDERS 6", lines[0]);
		Assert.Contains("21 JOSTLED", lines[1]);
		// One fewer kill and jostle than the case above leaves the numbered lines out.
		lines = Headlines(1, 5, 20);
		Assert.Matches("FATAL|WEEPING", lines[0]);
		Assert.Matches("MYSTERY|JOSTLER RUNS AMOK", lines[1]);
	}

	[Fact]
	public void FireDuringTheNewspapersWaitOnlySkipsIt() {
		Play.Start("TitleScreen");
		InfoCarrier.GetInstance().threatLevel = 2;
		Play.Run(60);
		Transform paper = Play.Find<NewsPaper>("NewsPaper").transform;
		float hidden = paper.position.y;
		// Pressing Space after 60 frames must neither change level nor reset the threat. It only
		// moves the paper above where it sat.
		Play.Run(1, KeyCode.Space);
		Play.Run(90);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.Equal(2, InfoCarrier.GetInstance().threatLevel);
		Assert.True(paper.position.y > hidden);
	}

	[Fact]
	public void DoorPushesCuttersBackWithABooAndGivesBreadOnlyWhenFreeAndPeaceful() {
		Play.Start("Street");
		Play.Run(40);
		// Deactivating InLine0 lets the hero reach the door.
		Play.Find<NPC>("InLine0").gameObject.SetActive(false);
		Character hero = Play.Hero;
		Vector3 door = GameObject.Find("Bread").transform.position;
		Play.Put(hero, door.x, door.y);
		Play.Run(1);
		Assert.True(hero.jostleYI < 0f);
		Assert.Equal(1, Play.Playing("Boo"));
		Assert.NotNull(GameObject.Find("TitleBackOfTheLine"));
		// The back-of-the-line title is gone after 4 * 60 frames and is not shown on the second
		// push. The Boo still plays once.
		Play.Run(4 * 60);
		Assert.Null(GameObject.Find("TitleBackOfTheLine"));
		Play.Put(hero, door.x, door.y);
		Play.Run(1);
		Assert.Equal(1, Play.Playing("Boo"));
		Assert.Null(GameObject.Find("TitleBackOfTheLine"));
		InfoCarrier info = InfoCarrier.GetInstance();
		info.freeMcGuffin = true;
		// Bread is withheld at threat 1 even when freeMcGuffin is set.
		info.threatLevel = 1;
		Play.Put(hero, door.x, door.y);
		Play.Run(1);
		Assert.False(info.gotMcGuffin);
		info.threatLevel = 0;
		Play.Put(hero, door.x, door.y);
		Play.Run(1);
		Assert.True(info.gotMcGuffin);
	}

	[Fact]
	public void DamageCountsOnlyOnTheLivingAndOnlyThePeoplesDeathsRaiseTheThreat() {
		Character hero = StartHome();
		NPC person = Play.Person(0);
		// One punch is expected to kill a person here, raising the threat to 1. A second punch on
		// the dead person adds nothing, while killing Person(1) makes 2.
		person.Damage(DamageType.Punch, 0f, 0f);
		Assert.Equal(1, InfoCarrier.GetInstance().threatLevel);
		// Second AmplifyColorEffect on the camera. Its lookup texture is expected to stay
		// LutNormal at threat 2.
		AmplifyColorEffect grading = Play.Find<ColorController>("Main Camera").GetComponents<AmplifyColorEffect>()[1];
		person.Damage(DamageType.Punch, 0f, 0f);
		Play.Person(1).Damage(DamageType.Punch, 0f, 0f);
		Assert.Equal(0, person.health);
		Assert.Equal(2, InfoCarrier.GetInstance().threatLevel);
		Assert.Equal("LutNormal", grading.LutTexture.name);
		hero.health = 1;
		// The hero's death leaves the threat unchanged.
		hero.Damage(DamageType.Punch, 0f, 0f);
		Assert.Equal(2, InfoCarrier.GetInstance().threatLevel);
		Play.Put(hero, Scenes.edgeX, 0f);
		Play.Run(2);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void SwingBuffersAPressAndStopsOnlyWhenTurningWhilePunching() {
		Character hero = StartHome();
		Play.Run(1, KeyCode.Space);
		Play.Run(20);
		Assert.Equal(ActionState.Idle, hero.actionState);
		Play.Run(1, KeyCode.Space);
		// A press two frames into a punch is buffered, so the hero is still Punching 20 frames
		// later.
		Play.Run(2);
		Play.Run(1, KeyCode.Space);
		Play.Run(20);
		Assert.Equal(ActionState.Punching, hero.actionState);
		Play.Run(20);
		Play.Run(1, KeyCode.Space);
		Play.Run(3);
		// Turning three frames into a punch switches to Walking at once, facing -1. A turn while
		// Hurt is ignored.
		Play.Run(1, KeyCode.LeftArrow);
		Assert.Equal(ActionState.Walking, hero.actionState);
		Assert.Equal(-1, hero.facingDirection);
		hero.Jostle(0f, 0f);
		Play.Run(1, KeyCode.RightArrow);
		Assert.Equal(ActionState.Hurt, hero.actionState);
	}

	[Fact]
	public void HurtReactionWaitsOutAShortInvulnerability() {
		Character hero = StartHome();
		hero.Jostle(0f, 0f);
		Assert.Equal(ActionState.Hurt, hero.actionState);
		Play.Run(10);
		Assert.Equal(ActionState.Idle, hero.actionState);
		// A jostle 10 frames after the first is ignored, but one 16 frames after is taken.
		hero.Jostle(0f, 0f);
		Assert.Equal(ActionState.Idle, hero.actionState);
		Play.Run(6);
		hero.Jostle(0f, 0f);
		Assert.Equal(ActionState.Hurt, hero.actionState);
	}

	[Fact]
	public void JostledPeopleCountOncePerSpeechBubble() {
		StartHome();
		Play.Run(200);
		NPC person = Play.Person(0);
		person.Jostle(0f, 0f);
		// The second jostle falls within the same speech bubble and is not counted. After 250 more
		// frames it counts again.
		person.Jostle(0f, 0f);
		Assert.Equal(1, InfoCarrier.GetInstance().jostleCount);
		Play.Run(250);
		person.Jostle(0f, 0f);
		Assert.Equal(2, InfoCarrier.GetInstance().jostleCount);
	}

	[Fact]
	public void QueueCountsAgainWhenTheStreetIsLoadedAgain() {
		Play.Start("Street");
		Play.Run(60);
		Application.LoadLevel("Street");
		Play.Run(1);
		// Reloading must reset the queue's static count back to 3. The bread is then freed within
		// 28 * 60 + 5 frames.
		Assert.Equal(3, NPC_LineAI.numInLine);
		Play.Run(28 * 60 + 5);
		Assert.True(InfoCarrier.GetInstance().freeMcGuffin);
	}

	[Fact]
	public void OppositeKeysCancel() {
		Character hero = StartHome();
		float x = hero.x, y = hero.y;
		Play.Run(10, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
		Assert.Equal(x, hero.x);
		Assert.Equal(y, hero.y);
		Assert.Equal(ActionState.Idle, hero.actionState);
	}

	/// <summary>
	/// Places an angry monster half a unit left of the hero and waits up to 600 frames for its
	/// punch. Returns the seconds until the sprite's lowerLeftPixel.x leaves 0, capped at 120
	/// frames.
	/// </summary>
	static float WindUp(int threat) {
		Character hero = StartHome();
		Character monster = Play.NewMonster(MonsterType.Penis, hero.x - 0.5f, hero.y);
		monster.GetComponent<MonsterAI>().isAngry = true;
		InfoCarrier.GetInstance().threatLevel = threat;
		for (int i = 0; i < 600 && monster.actionState != ActionState.Punching; i++) {
			Play.Run(1);
		}
		float start = Time.time;
		for (int i = 0; i < 120 && monster.GetComponent<Sprite>().lowerLeftPixel.x == 0f; i++) {
			Play.Run(1);
		}
		return Time.time - start;
	}

	[Fact]
	public void MonstersWindUpSlowerPastThreatThirty() {
		// Threat 0 takes 0.3 to 0.4 seconds and threat 31 takes 0.45 to 0.55.
		Assert.InRange(WindUp(0), 0.3f, 0.4f);
		Assert.InRange(WindUp(31), 0.45f, 0.55f);
	}

	[Fact]
	public void DimmedMusicDropsAndComesBack() {
		StartHome();
		AudioSource music = Sound.GetInstance().GetComponent<AudioSource>();
		float full = Sound.GetInstance().volumeMusic;
		Sound.GetInstance().Dimmusic(6);
		Play.Run(3 * 60);
		// After 3 * 60 frames the music is below 60% of full volume. After 4 * 60 more it is back
		// to full.
		Assert.True(music.volume < 0.6f * full);
		Play.Run(4 * 60);
		Assert.Equal(full, music.volume);
		Sound.GetInstance().FadeMusic();
		Play.Run(10);
		Assert.False(music.isPlaying);
		Sound.GetInstance().FadeInMusic();
		// FadeInMusic restarts playback at once and reaches full volume within 10 frames.
		Assert.True(music.isPlaying);
		Play.Run(10);
		Assert.Equal(full, music.volume);
	}

	[Fact]
	public void PitchGlidesWithTheLowPassFilterAndOneShotsFollowIt() {
		StartHome();
		AudioSource music = Sound.GetInstance().GetComponent<AudioSource>();
		AudioLowPassFilter filter = Sound.GetInstance().GetComponent<AudioLowPassFilter>();
		Sound.SetPitch(0.5f, 2f);
		Play.Run(30);
		// The pitch reaches 0.875 after 30 frames and 0.75 after 90. Meanwhile the filter cutoff
		// reaches 312.5.
		Assert.Equal(0.875f, music.pitch, 2);
		Assert.True(filter.enabled);
		Play.Run(60);
		Assert.Equal(0.75f, music.pitch, 3);
		Assert.Equal(312.5f, filter.cutoffFrequency, 0);
		// A half-second clip (22050 samples at 44100 Hz) starts at pitch 0.5 rather than the
		// music's 0.75. Its source still exists after 70 frames and is destroyed by 80.
		AudioSource shot = Sound.GetInstance().PlayAudioClip(AudioClip.Create("Shot", 44100 / 2, 1, 44100, false), Vector3.zero, 1f, 1f, true, 0.25f);
		Assert.Equal(0.5f, shot.pitch);
		Play.Run(70);
		Assert.False(shot == null);
		Play.Run(10);
		Assert.True(shot == null);
		Play.Run(3 * 60);
		// Once the glide ends, the pitch returns to 1 and the filter turns off with a cutoff of
		// 10000.
		Assert.Equal(1f, music.pitch);
		Assert.False(filter.enabled);
		Assert.Equal(10000f, filter.cutoffFrequency);
	}
}
