/*
 * Plays each job of the game through its scenes and checks what the scripts leave behind:
 * positions, sprite cells, sounds, colour looks, scene names and the values InfoCarrier carries.
 * Each case opens a scene with Play.Start, advances it with Play.Run, sometimes holding a key, and
 * moves characters directly with Play.Put so that long walks are skipped. State carried between
 * scenes, such as InfoCarrier fields, NPC.booTitle and Time.timeScale, is set by hand before the
 * steps that read it. The helpers at the top read the music source, the camera's colour effects
 * and a character's sprite cell so the cases can assert on them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the example's scenes.
/// </summary>
public class JobTests {
	/// <summary>
	/// The AudioSource on the Sound singleton; the music cases read its clip, pitch, volume and
	/// isPlaying through this.
	/// </summary>
	static AudioSource Music {
		get { return Sound.GetInstance().GetComponent<AudioSource>(); }
	}

	/// <summary>
	/// All AmplifyColorEffect components on the Main Camera, in the order GetComponents returns
	/// them; the cases rely on index 0 being the masked effect and index 1 the grading that blends
	/// between looks.
	/// </summary>
	static AmplifyColorEffect[] ColorEffects {
		get { return Play.Find<Camera>("Main Camera").GetComponents<AmplifyColorEffect>(); }
	}

	static Vector2 Cell(Character character) {
		Sprite sprite = character.GetComponent<Sprite>();
		// Turns the sprite's pixel offset into a cell index by dividing by one cell's size: a
		// lowerLeftPixel of (192, 96) with 32 by 32 cells reads as (6, 3), x being the column and
		// y the row.
		return new Vector2(sprite.lowerLeftPixel.x / sprite.pixelDimensions.x, sprite.lowerLeftPixel.y / sprite.pixelDimensions.y);
	}

	/// <summary>
	/// The hero punches the first person of the scene from close by until the person is hit.
	/// </summary>
	static NPC PunchFirstPerson(int health) {
		Play.Start("Home");
		Play.Run(1);
		NPC person = Play.Person(0);
		// Health is set so the caller decides whether one hit wounds (2 leaves 1) or kills (1
		// leaves 0).
		person.health = health;
		// Puts the person 0.6 away on the hero's right at the same height, close enough for a
		// punch to land.
		Play.Put(Play.Hero, person.x - 0.6f, person.y);
		Play.Run(1, KeyCode.Space);
		// Waits at most 30 more steps and stops on the first step where health differs; the person
		// is returned even if the hit never lands, so the caller's asserts fail instead.
		for (int i = 0; i < 30 && person.health == health; i++) {
			Play.Run(1);
		}
		return person;
	}

	/// <summary>
	/// The headline must be one of the two chosen for a run with screen count 2 and threat 3, and
	/// the paper must hold still until just before 7 * 60 steps and then rise within ten more.
	/// </summary>
	[Fact]
	public void TitleScreenTellsOfTheRunAndRestartsIt() {
		Play.Start("TitleScreen");
		InfoCarrier info = InfoCarrier.GetInstance();
		info.screenCount = 2;
		info.threatLevel = 3;
		NPC.booTitle = true;
		Play.Run(1);
		Assert.Contains(Play.Find<TextMesh>("MajorHeadline").text, new[] { "FATAL BREAD FRENZY LEADS TO SORROW.", "WEEPING PARENTS FIND PEACE IN BREAD." });
		Transform paper = Play.Find<NewsPaper>("NewsPaper").transform;
		float hidden = paper.position.y;
		Play.Run(7 * 60 - 5);
		Assert.Equal(hidden, paper.position.y);
		Play.Run(10);
		Assert.True(paper.position.y > hidden);
		// Space starts a new run: threat is cleared, the start cutscene is armed, booTitle is
		// lowered, and 90 steps later Home is loaded.
		Play.Run(1, KeyCode.Space);
		Assert.Equal(0, info.threatLevel);
		Assert.True(info.startCutscene);
		Assert.False(NPC.booTitle);
		Play.Run(90);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void ScenesFadeInFromBlackAndCircleOnTheHero() {
		Play.Start("Home");
		Sprite black = Play.Find<Sprite>("Black");
		CircleFader fader = Play.Find<CircleFader>("CircleFader");
		// An alpha between 0.4 and 0.6 after 9 steps shows the fade from black under way; by 21
		// steps the circle fader has switched itself off.
		Play.Run(9);
		Assert.InRange(black.color.a, 0.4f, 0.6f);
		Play.Run(12);
		Assert.False(fader.gameObject.activeSelf);
		// The circle closes on a point 0.3 above the hero; after the load the new scene has no
		// Black sprite and opens the circle again, centred on the hero, until the fader switches
		// off.
		CircleFader.FadeToScene("Street", true, true, 0.3f, 0f);
		Play.Run(30);
		Assert.InRange(fader.transform.localScale.x, 0.4f, 13f);
		Assert.Equal(Play.Hero.y + 0.3f, fader.transform.position.y, 3);
		Play.Run(60);
		Assert.Equal("Street", Application.loadedLevelName);
		fader = Play.Find<CircleFader>("CircleFader");
		Assert.Null(GameObject.Find("Black"));
		float scale = fader.transform.localScale.x;
		Play.Run(30);
		Assert.True(fader.transform.localScale.x > scale);
		Assert.Equal(Play.Hero.x, fader.transform.position.x, 3);
		Play.Run(90);
		Assert.False(fader.gameObject.activeSelf);
	}

	[Fact]
	public void StartCutsceneWalksUpThenDownThenGivesControl() {
		Play.Start("Home");
		// While startCutscene is set the hero walks up more than a unit and back down without
		// moving sideways, ignoring LeftArrow; once the flag clears the same key moves the hero
		// left.
		InfoCarrier.GetInstance().startCutscene = true;
		Play.Run(1);
		Character hero = Play.Hero;
		float x = hero.x, y = hero.y;
		Play.Run(50, KeyCode.LeftArrow);
		Assert.True(hero.y > y + 1f);
		Assert.Equal(x, hero.x);
		y = hero.y;
		Play.Run(60);
		Assert.True(hero.y < y - 1f);
		Play.Run(20);
		Assert.False(InfoCarrier.GetInstance().startCutscene);
		Play.Run(10, KeyCode.LeftArrow);
		Assert.True(hero.x < x);
	}

	[Fact]
	public void WalkingEasesInFlipsFacingAndStepsForBothPlayers() {
		Play.Start("Home");
		Play.Run(1);
		Character hero = Play.Hero;
		float x = hero.x;
		// One step of RightArrow moves only 0.05 to 0.1, which shows the ease-in; after 21 steps
		// the walking row (row 2) and exactly one Step sound are expected.
		Play.Run(1, KeyCode.RightArrow);
		Assert.InRange(hero.x - x, 0.05f, 0.1f);
		Play.Run(20, KeyCode.RightArrow);
		Assert.Equal(ActionState.Walking, hero.actionState);
		Assert.Equal(2f, Cell(hero).y);
		Assert.Equal(1, Play.Playing("Step"));
		// Turning left sets facingDirection to -1 and mirrors the sprite through a negative x
		// scale.
		Play.Run(2, KeyCode.LeftArrow);
		Assert.Equal(-1, hero.facingDirection);
		Assert.Equal(-1f, hero.transform.localScale.x);
		// With controllerID 1 the hero answers to the second player's keys, so arrows no longer
		// move it but D does.
		hero.GetComponent<CharacterAI>().controllerID = 1;
		x = hero.x;
		Play.Run(10, KeyCode.RightArrow);
		Assert.Equal(x, hero.x);
		Play.Run(10, KeyCode.D);
		Assert.True(hero.x > x);
	}

	[Fact]
	public void SpecialKeyShowsThePose() {
		Play.Start("Home");
		Play.Run(1);
		// X shows pose cell (6, 3), or (7, 3) once gotMcGuffin is set; the keyless step before
		// each press keeps X out of the previous step's keys, which GetKeyDown needs in order to
		// see a new press.
		Play.Run(1, KeyCode.X);
		Assert.Equal(new Vector2(6, 3), Cell(Play.Hero));
		InfoCarrier.GetInstance().gotMcGuffin = true;
		Play.Run(1);
		Play.Run(1, KeyCode.X);
		Assert.Equal(new Vector2(7, 3), Cell(Play.Hero));
	}

	[Fact]
	public void PunchLungesAndHitsWithItsEffects() {
		// One hit from health 2 leaves 1 and drops timeScale to 0.05; the next step should show
		// the punch cell (2, 3), positive xI on hero and person, blood, a red blob, a rightward
		// shake, one Hit sound and music pitched to 0.75.
		NPC person = PunchFirstPerson(2);
		Character hero = Play.Hero;
		Assert.Equal(1, person.health);
		Assert.Equal(0.05f, Time.timeScale, 4);
		Play.Run(1);
		Assert.Equal(ActionState.Punching, hero.actionState);
		Assert.Equal(new Vector2(2, 3), Cell(hero));
		Assert.True(hero.xI > 0f);
		Assert.True(person.jostleXI > 0f);
		Assert.NotEmpty(Play.Find<ParticleEmitter>("BloodParticles").particles);
		Assert.NotNull(GameObject.Find("BlobRed(Clone)"));
		Assert.True(Play.Find<ScreenShake>("Main Camera").transform.localPosition.x > 0f);
		Assert.Equal(1, Play.Playing("Hit"));
		Assert.Equal(0.75f, Music.pitch, 3);
	}

	[Fact]
	public void BumpingIntoSomeoneStopsHurtsAndCountsAJostle() {
		Play.Start("Home");
		// 3 * 60 steps let the scene settle; the hero is then set one unit left of the person and
		// walked right, for at most 30 steps, until a jostle is counted.
		Play.Run(3 * 60);
		Character hero = Play.Hero;
		NPC person = Play.Person(0);
		Play.Put(hero, person.x - 1f, person.y);
		InfoCarrier info = InfoCarrier.GetInstance();
		for (int i = 0; i < 30 && info.jostleCount == 0; i++) {
			Play.Run(1, KeyCode.RightArrow);
		}
		Assert.Equal(1, info.jostleCount);
		// The bump stops the hero at least 0.39 short of the person, hurts it, draws it with the
		// third hurt texture and parents a speech bubble to the person.
		Assert.True(person.x - hero.x >= 0.39f);
		Assert.Equal(ActionState.Hurt, hero.actionState);
		Assert.Same(hero.hurtColors[2], hero.renderer.material.mainTexture);
		Assert.Same(person.transform, Play.Find<SpeechBubble>("SpeechBubble(Clone)").transform.parent);
	}

	[Fact]
	public void PeoplePatrolByTurnsAndIdleWhenBumped() {
		Play.Start("Home");
		Play.Run(1);
		NPC person = Play.Person(0);
		float start = person.x, min = start, max = start;
		for (int i = 0; i < 600; i++) {
			Play.Run(1);
			// Clamp(min, -100, x) keeps min unless x is lower, so it tracks the running minimum:
			// min 2 with x 1.5 gives 1.5, while x 2.5 leaves 2. The next line tracks the maximum
			// the same way, both bounded by ±100.
			min = Mathf.Clamp(min, -100f, person.x);
			max = Mathf.Clamp(max, person.x, 100f);
		}
		// Over 600 steps the patrol must span between 1.5 and 2.3 units.
		Assert.InRange(max - min, 1.5f, 2.3f);
		float before = person.x;
		// Waits for the person to be moving before bumping, so the stop that follows comes from
		// Jostle rather than from a pause in the patrol.
		for (int i = 0; i < 300 && person.x == before; i++) {
			Play.Run(1);
		}
		person.Jostle(0f, 0f);
		Play.Run(12);
		float stopped = person.x;
		Play.Run(10);
		Assert.Equal(stopped, person.x);
	}

	[Fact]
	public void QueueStepsForwardAndFreesTheBread() {
		Play.Start("Street");
		Play.Run(1);
		NPC_LineAI first = Play.Find<NPC_LineAI>("InLine0"), second = Play.Find<NPC_LineAI>("InLine1"), third = Play.Find<NPC_LineAI>("InLine2");
		Assert.Equal(3, NPC_LineAI.numInLine);
		// After 10 * 60 + 5 steps the first person has left for a target at least 2 units from
		// every spot in the line, and the other two have each moved up one spot.
		Play.Run(10 * 60 + 5);
		Assert.False(first.inLine);
		foreach (Vector2 place in NPC_LineAI.linePositions) {
			Assert.True(Vector2.Distance(first.currentTarget, place) >= 2f);
		}
		Assert.Equal(NPC_LineAI.linePositions[0], second.currentTarget);
		Assert.Equal(NPC_LineAI.linePositions[1], third.currentTarget);
		// The second person leaves within the last 15 of a further 8 * 60 steps; freeMcGuffin
		// stays false until the third leaves 10 * 60 steps later, emptying the line.
		Play.Run(8 * 60 - 15);
		Assert.True(second.inLine);
		Play.Run(15);
		Assert.False(second.inLine);
		Assert.False(InfoCarrier.GetInstance().freeMcGuffin);
		Play.Run(10 * 60);
		Assert.False(third.inLine);
		Assert.Equal(0, NPC_LineAI.numInLine);
		Assert.True(InfoCarrier.GetInstance().freeMcGuffin);
	}

	[Fact]
	public void DoorOpensForWhoeverStandsThereAndTheFreeBreadIsTakenOnce() {
		Play.Start("Street");
		Play.Run(1);
		Transform open = GameObject.Find("ShopDoor_open").transform, closed = GameObject.Find("ShopDoor_closed").transform;
		Assert.Equal(1f, open.localScale.x);
		Assert.Equal(0f, closed.localScale.x);
		// Any character standing at (3, -2) works the door: the two door sprites swap their x
		// scales of 1 and 0.
		Play.Put(Play.Find<NPC>("InLine0"), 3f, -2f);
		Play.Run(1);
		Assert.Equal(0f, open.localScale.x);
		Assert.Equal(1f, closed.localScale.x);
		InfoCarrier.GetInstance().freeMcGuffin = true;
		// With freeMcGuffin set, standing on the Bread takes it at once; the hero then moves up
		// past it and ends in pose cell (7, 3), and reloading Street brings no Bread back.
		Vector3 door = GameObject.Find("Bread").transform.position;
		Play.Put(Play.Hero, door.x, door.y);
		Play.Run(1);
		Assert.True(InfoCarrier.GetInstance().gotMcGuffin);
		Play.Run(60);
		Assert.True(Play.Hero.y > door.y);
		Play.Run(150);
		Assert.Equal(new Vector2(7, 3), Cell(Play.Hero));
		Application.LoadLevel("Street");
		Play.Run(1);
		Assert.Null(GameObject.Find("Bread"));
	}

	[Fact]
	public void KillingRaisesTheThreatAndTurnsTheStreetRed() {
		// A kill leaves the person dead on row 4 with its collider off and moved to the Shadows
		// layer, raises threat to 1, turns the grading towards LutRed and plays one ShockAndHorror
		// sound.
		NPC person = PunchFirstPerson(1);
		Assert.Equal(ActionState.Dead, person.actionState);
		Assert.Equal(4f, Cell(person).y);
		Assert.Equal(1, Play.Playing("Death"));
		Assert.False(person.collider.enabled);
		// NameToLayer returns the same number for the same name on every call, so this comparison
		// holds whatever number Shadows was first given.
		Assert.Equal(LayerMask.NameToLayer("Shadows"), person.gameObject.layer);
		Assert.Equal(1, InfoCarrier.GetInstance().threatLevel);
		Assert.Equal("LutRed", ColorEffects[1].LutBlendTexture.name);
		Assert.Equal(1, Play.Playing("ShockAndHorror"));
		// The happy music is quieter a second after the kill, and about 5 * 60 steps after it the
		// fight music is playing.
		Play.Run(60);
		Assert.True(Music.volume < Sound.GetInstance().volumeMusic);
		Assert.Equal("HappyMusic", Music.clip.name);
		Play.Run(4 * 60);
		Assert.Equal("FightingMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void TheDeadRiseAsMonsters() {
		NPC person = PunchFirstPerson(1);
		float died = Time.time;
		Vector3 place = Vector3.zero;
		Monster risen = null;
		// The person's position is saved before each step because the person object is gone once
		// it rises; a Monster at exactly that x is taken as the risen one. The loop ends at the
		// first match or after 600 steps.
		for (int i = 0; i < 600 && risen == null; i++) {
			place = person.transform.position;
			Play.Run(1);
			foreach (Object o in Object.FindObjectsOfType(typeof(Monster))) {
				if (((Monster)o).transform.position.x == place.x) {
					risen = (Monster)o;
				}
			}
		}
		// Rising must take at least 2.5 seconds of game time; the monster starts Fallen, facing
		// the person's way, without a collider, and stands to Idle with its collider on within 60
		// steps.
		Assert.True(Time.time - died >= 2.5f);
		Assert.True(person == null);
		Assert.Equal(ActionState.Fallen, risen.actionState);
		Assert.Equal(person.facingDirection, risen.facingDirection);
		Assert.False(risen.collider.enabled);
		Play.Run(60);
		Assert.Equal(ActionState.Idle, risen.actionState);
		Assert.True(risen.collider.enabled);
	}

	[Fact]
	public void MonstersComeFromAlternateEdgesWhileThreatened() {
		Play.Start("Home");
		Play.Run(1);
		// Threat 30 brings monsters in: after 31 steps exactly one, more than 10 units right of
		// the camera, and 30 steps later a second, taken as the second found, more than 10 units
		// left.
		InfoCarrier.GetInstance().threatLevel = 30;
		Play.Run(31);
		float middle = Camera.main.transform.position.x;
		Object[] monsters = Object.FindObjectsOfType(typeof(Monster));
		Assert.Single(monsters);
		Assert.True(((Monster)monsters[0]).transform.position.x > middle + 10f);
		Play.Run(30);
		monsters = Object.FindObjectsOfType(typeof(Monster));
		Assert.Equal(2, monsters.Length);
		Assert.True(((Monster)monsters[1]).transform.position.x < middle - 10f);
	}

	[Fact]
	public void MonstersTurnAngryByTurnsAndHitTheHero() {
		Play.Start("Home");
		Play.Run(1);
		Character hero = Play.Hero;
		Character monster = Play.NewMonster(MonsterType.Penis, hero.x - 2f, hero.y);
		MonsterAI ai = monster.GetComponent<MonsterAI>();
		// calm is the seconds from the start to the first angry step, attack is the time of the
		// first punch, and angry is the seconds from that punch until anger ends; the loop ends
		// once angry is known or after 1200 steps.
		float start = Time.time, calm = -1f, attack = -1f, angry = -1f;
		for (int i = 0; i < 1200 && angry < 0f; i++) {
			Play.Run(1);
			if (calm < 0f && ai.isAngry) {
				calm = Time.time - start;
			}
			if (attack < 0f && monster.actionState == ActionState.Punching) {
				attack = Time.time;
			}
			if (attack >= 0f && !ai.isAngry) {
				angry = Time.time - attack;
			}
		}
		// Calm must last between 0.5 and 2.55 seconds, match the angry span to one decimal place,
		// and the punches must leave the hero below 5 health.
		Assert.InRange(calm, 0.5f, 2.55f);
		Assert.Equal(calm, angry, 1);
		Assert.True(hero.health < 5);
	}

	[Fact]
	public void DyingMonstersBurstOnThoseNear() {
		Play.Start("Home");
		Play.Run(1);
		Character hero = Play.Hero;
		// The hero stands 0.6 above the upright monster, inside its burst: the case expects one
		// health lost, two Puffs, at least 60 blood particles and one Explode sound.
		Monster upright = Play.NewMonster(MonsterType.Penis, 0f, -1f);
		Play.Put(hero, 0f, -0.4f);
		Play.Run(1);
		upright.Damage(DamageType.Punch, 0f, 0f);
		Play.Run(60);
		Assert.Equal(4, hero.health);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Puff)).Length);
		Assert.True(Play.Find<ParticleEmitter>("BloodParticles").particles.Length >= 60);
		Assert.Equal(1, Play.Playing("Explode"));
		// Then the hero stands 0.8 left of a sideways monster at the same height: another health
		// is lost and the horizontal guts are mirrored to an x scale of -1, towards the hero's
		// side.
		Monster sideways = Play.NewMonster(MonsterType.Vagina, 0f, -1f);
		Play.Put(hero, -0.8f, -1f);
		Play.Run(1);
		sideways.Damage(DamageType.Punch, 0f, 0f);
		Play.Run(30);
		Assert.Equal(3, hero.health);
		Assert.Equal(-1f, Play.Find<Puff>("GutsHorizontal(Clone)").transform.localScale.x);
	}

	[Fact]
	public void HeroDeathGreysTheStreetAndEndsTheRun() {
		Play.Start("Home");
		Play.Run(1);
		Character hero = Play.Hero;
		Transform follower = GameObject.Find("HeroFollower").transform;
		hero.health = 1;
		hero.Damage(DamageType.Punch, 0f, 0f);
		Play.Run(1);
		Assert.Equal(ActionState.Dead, hero.actionState);
		Assert.Equal("LutDesaturated", ColorEffects[1].LutBlendTexture.name);
		Assert.Equal(0.75f, Music.pitch, 3);
		// After death the follower stays put even when the hero is moved 5 units; the game-over
		// title shows within 2 * 60 steps, and 5 * 60 later the title screen opens with one of the
		// two expected headlines.
		Vector3 view = follower.position;
		Play.Put(hero, hero.x + 5f, hero.y);
		Play.Run(2 * 60);
		Assert.Equal(view.x, follower.position.x);
		Assert.NotNull(GameObject.Find("TitleGameOver"));
		Play.Run(5 * 60);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.Contains(Play.Find<TextMesh>("MajorHeadline").text, new[] { "FAR LESS FACE PUNCHING THAN USUAL.", "EVERYTHING THEY SAY ABOUT BREAD IS TRUE." });
	}

	[Fact]
	public void WalkingOverAnEdgeLoadsTheNextSceneBesideIt() {
		Play.Start("Home");
		Play.Run(1);
		// Starting one unit inside Home's right edge, the hero walks right, for at most 30 steps,
		// until the level changes.
		Play.Put(Play.Hero, Scenes.edgeX - 1f, 0f);
		for (int i = 0; i < 30 && Application.loadedLevelName == "Home"; i++) {
			Play.Run(1, KeyCode.RightArrow);
		}
		Play.Run(60);
		Assert.Equal("Street", Application.loadedLevelName);
		// Street places the hero one unit inside its left edge, at y -0.7, facing right.
		Assert.Equal(1 - Scenes.edgeX, Play.Hero.x, 3);
		Assert.Equal(-0.7f, Play.Hero.y, 3);
		Assert.Equal(1, Play.Hero.facingDirection);
		Vector3 view = GameObject.Find("HeroFollower").transform.position;
		// The view's left side sits 0.5 past the edge: aspect 1280 / 720 is about 1.778, so with
		// half-height 5 the half-width is about 8.89 and view.x is 0.5 - edgeX + 8.89; view.y of 5
		// - 2.85 = 2.15 puts the bottom at -2.85.
		Assert.Equal(0.5f - Scenes.edgeX + 5f * Camera.main.aspect, view.x, 1);
		Assert.Equal(5f - 2.85f, view.y, 2);
		// Walking left for up to 200 steps returns to Home, one unit inside its right edge, facing
		// left.
		for (int i = 0; i < 200 && Application.loadedLevelName == "Street"; i++) {
			Play.Run(1, KeyCode.LeftArrow);
		}
		Play.Run(1);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal(Scenes.edgeX - 1f, Play.Hero.x, 3);
		Assert.Equal(-1, Play.Hero.facingDirection);
	}

	[Fact]
	public void CarriedThreatLeavesPeopleDeadInTheNextScene() {
		Play.Start("Home");
		Play.Run(1);
		InfoCarrier.GetInstance().threatLevel = 3;
		Application.LoadLevel("Street");
		Play.Run(1);
		Object[] people = Object.FindObjectsOfType(typeof(NPC));
		int dead = 0;
		foreach (Object o in people) {
			dead += ((NPC)o).health <= 0 ? 1 : 0;
		}
		// Threat 3 carried in leaves 30% of the scene's people dead, rounded down: 10 people give
		// floor(3.0) = 3 and 7 give floor(2.1) = 2. The street also opens red, with fight music
		// playing.
		Assert.Equal(Mathf.FloorToInt(0.3f * people.Length), dead);
		Assert.Equal("LutRed", ColorEffects[1].LutBlendTexture.name);
		Assert.Equal("FightingMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void BringingTheBreadHomeWinsTheGame() {
		Play.Start("Street");
		Play.Run(1);
		InfoCarrier.GetInstance().gotMcGuffin = true;
		// 0.8 - edgeX is 0.2 inside Street's left edge, so a few steps left carry the bread into
		// Home; the win title and pose (7, 3) follow within 3 * 60 + 10 steps, and the title
		// screen 6 * 60 after that.
		Play.Put(Play.Hero, 0.8f - Scenes.edgeX, -0.7f);
		Play.Run(10, KeyCode.LeftArrow);
		Assert.Equal("Home", Application.loadedLevelName);
		Play.Run(3 * 60 + 10);
		Assert.NotNull(GameObject.Find("TitleWin"));
		Assert.Equal(new Vector2(7, 3), Cell(Play.Hero));
		Assert.True(InfoCarrier.GetInstance().wonGame);
		Play.Run(6 * 60);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void StutterEasesBackAndF1TogglesSlowMotion() {
		Play.Start("Home");
		Play.Run(1);
		// F1 sets timeScale to 0.1 and holds it there; a second press restores 1.
		Play.Run(1, KeyCode.F1);
		Play.Run(60);
		Assert.Equal(0.1f, Time.timeScale);
		Play.Run(1, KeyCode.F1);
		Assert.Equal(1f, Time.timeScale);
		// TimeStutter is given 2 / 40 = 0.05; 10 steps later the scale is between 0.1 and 0.9, and
		// after 60 more it is within 0.01 of 1.
		TimeController.TimeStutter(2 / 40f);
		Play.Run(10);
		Assert.InRange(Time.timeScale, 0.1f, 0.9f);
		Play.Run(60);
		Assert.InRange(Time.timeScale, 0.99f, 1f);
	}

	[Fact]
	public void MusicStartsAfterItsDelayAndFollowsTheOptions() {
		Play.Start("Home");
		// With a 0.5 second delay, music is silent after 20 steps and plays after 40; at a
		// sixtieth of a second a step those are about 0.33 and 0.67 seconds.
		Play.Find<Sound>("Sound").playDelay = 0.5f;
		Play.Run(20);
		Assert.False(Music.isPlaying);
		Play.Run(20);
		Assert.True(Music.isPlaying);
		Assert.Equal("HappyMusic", Music.clip.name);
		// F12 toggles the music; the keyless step between presses lets the second press count as
		// new.
		Play.Run(1, KeyCode.F12);
		Assert.False(Music.isPlaying);
		Play.Run(1);
		Play.Run(1, KeyCode.F12);
		Assert.True(Music.isPlaying);
		// Disabling music saves 0 under Options_MusicEnabled, and neither the fight-music fade nor
		// FadeInMusic starts playback until music is enabled again.
		Sound.MusicEnabled = false;
		Assert.False(Music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Options_MusicEnabled", 1));
		Sound.GetInstance().FadeToFightMusic();
		Play.Run(4 * 60);
		Assert.False(Music.isPlaying);
		Sound.GetInstance().FadeInMusic();
		Assert.False(Music.isPlaying);
		Sound.MusicEnabled = true;
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void ScreenShakesEachWayAndDiesAway() {
		Play.Start("Home");
		Play.Run(1);
		Transform view = Play.Find<ScreenShake>("Main Camera").transform;
		ScreenShake.Shake(ScreenShakeType.Right, 1f);
		Play.Run(3);
		Assert.True(view.localPosition.x > 0f);
		// Shakes add together: Left then Up move the camera to negative x and positive y at once,
		// and Rumble moves it off zero on both axes.
		ScreenShake.Shake(ScreenShakeType.Left, 1f);
		ScreenShake.Shake(ScreenShakeType.Up, 1f);
		Play.Run(3);
		Assert.True(view.localPosition.x < 0f);
		Assert.True(view.localPosition.y > 0f);
		Play.Run(30);
		ScreenShake.Shake(ScreenShakeType.Rumble, 1f);
		Play.Run(3);
		Assert.NotEqual(0f, view.localPosition.x);
		Assert.NotEqual(0f, view.localPosition.y);
		Play.Run(60);
		// Once every shake dies away the camera returns exactly to its rest offset (0, 0, -200).
		Assert.Equal(new Vector3(0f, 0f, -200f), view.localPosition);
	}

	[Fact]
	public void ColourGradingBlendsFromTheCurrentLookToTheNext() {
		Play.Start("Home");
		Play.Run(1);
		AmplifyColorEffect grading = ColorEffects[1];
		// Each change blends from the look on screen to the new one: GoRed starts at LutNormal
		// towards LutRed with blend 0, and GoGrey mid-blend makes LutRed the base and
		// LutDesaturated the target.
		ColorController.GoRed();
		Assert.Equal("LutNormal", grading.LutTexture.name);
		Assert.Equal("LutRed", grading.LutBlendTexture.name);
		Assert.Equal(0f, grading.BlendAmount);
		Play.Run(60);
		Assert.InRange(grading.BlendAmount, 0.5f, 0.99f);
		ColorController.GoGrey();
		Assert.Equal("LutRed", grading.LutTexture.name);
		Assert.Equal("LutDesaturated", grading.LutBlendTexture.name);
		ColorController.GoNormal();
		Assert.Equal("LutDesaturated", grading.LutTexture.name);
		Assert.Equal("LutNormal", grading.LutBlendTexture.name);
	}

	[Fact]
	public void EffectsShowAndRemoveThemselves() {
		Play.Start("Home");
		Play.Run(1);
		ParticleEmitter blood = Play.Find<ParticleEmitter>("BloodParticles");
		EffectsController.EmitBlood(1f, 2f, 0.1f, 0.4f, 24, 3f, 1f, 1.5f);
		Particle[] particles = blood.particles;
		Assert.Equal(24, particles.Length);
		// A z velocity is planted on one particle so the case can check that the next step
		// flattens it to zero.
		particles[0].velocity = new Vector3(1f, 1f, 5f);
		blood.particles = particles;
		Play.Run(1);
		Assert.Equal(0f, blood.particles[0].velocity.z);
		NPC person = Play.Person(0);
		EffectsController.CreateSpeechBubble(person);
		EffectsController.CreateRedBlob(1f, 2f);
		EffectsController.ExplodeGutsVertical(0f, 0f);
		EffectsController.ExplodeGutsHorizontal(-1, 0f, 0f);
		Transform bubble = GameObject.Find("SpeechBubble(Clone)").transform, blob = GameObject.Find("BlobRed(Clone)").transform;
		// The bubble sits 1.13 above the person, and three Puffs exist in all; every one of these
		// effects removes itself within the next 106 steps.
		Assert.Equal(person.transform.position.y + 1.13f, bubble.position.y, 3);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(Puff)).Length);
		Play.Run(6);
		Assert.True(blob.localScale.x > 1f);
		Play.Run(100);
		Assert.Null(GameObject.Find("SpeechBubble(Clone)"));
		Assert.Null(GameObject.Find("BlobRed(Clone)"));
		Assert.Empty(Object.FindObjectsOfType(typeof(Puff)));
	}

	[Fact]
	public void MaskedColourEffectGetsAScreenSizedTexture() {
		Play.Start("Home");
		Play.Run(1);
		// The masked effect gets a render texture of the screen's size, 1280 by 720, which is also
		// the MaskCamera's target; that effect stays at blend 1, and the grading effect has no
		// mask.
		RenderTexture mask = (RenderTexture)ColorEffects[0].MaskTexture;
		Assert.Equal(Screen.width, mask.width);
		Assert.Equal(Screen.height, mask.height);
		Assert.Equal(1f, ColorEffects[0].BlendAmount);
		Assert.Null(ColorEffects[1].MaskTexture);
		Assert.Same(mask, Play.Find<RenderTextureFullSize>("MaskCamera").camera.targetTexture);
	}

	[Fact]
	public void DepthFollowsHeight() {
		Play.Start("Home");
		Play.Run(1);
		// Depth follows height: the lamp's z is 1.8, and after one step of movement the hero's z
		// equals its y.
		Assert.Equal(1.8f, GameObject.Find("Lamp").transform.position.z);
		Play.Put(Play.Hero, 1f, -2f);
		Play.Run(1, KeyCode.UpArrow);
		Assert.Equal(Play.Hero.y, Play.Hero.transform.position.z);
	}

	[Fact]
	public void StateIsCarriedAcrossScenesUntilReset() {
		Play.Start("Home");
		Play.Run(1);
		InfoCarrier info = InfoCarrier.GetInstance();
		info.threatLevel = 2;
		info.jostleCount = 4;
		info.gotMcGuffin = info.freeMcGuffin = info.wonGame = true;
		Application.LoadLevel("Street");
		Play.Run(1);
		Assert.Same(info, InfoCarrier.GetInstance());
		// screenCount reads 2 after Home then Street, and the jostle count survives the load.
		Assert.Equal(2, info.screenCount);
		Assert.Equal(4, info.jostleCount);
		// Reset clears threat, jostles, both bread flags and the start side; startCutscene comes
		// out true, while wonGame and screenCount keep their values.
		info.Reset();
		Assert.Equal(0, info.threatLevel + info.jostleCount);
		Assert.False(info.gotMcGuffin || info.freeMcGuffin);
		Assert.Equal(SceneStartSide.none, info.sceneStartSide);
		Assert.True(info.startCutscene && info.wonGame);
		Assert.Equal(2, info.screenCount);
	}
}
