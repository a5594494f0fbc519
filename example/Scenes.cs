/*
 * Builds each scene in code and registers it with Host by name, so Host.Start and later loads can
 * run the matching builder. Builders create GameObjects through Make, and then add components and
 * set their fields. During a load, Host holds every Awake until the builder returns, so a field
 * set just after AddComponent is already in place when Awake runs. PlayScene holds what both play
 * scenes share. Person, Drawn, Art and Clip give each object its layer, size, texture and sounds.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code as the engine would load them. Art is a blank placeholder texture and
/// sounds are clips with a name and a length.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The walls sit one unit beyond streetTop and streetBottom, and the scene edges stand at plus
	/// and minus edgeX.
	/// </summary>
	public const float streetTop = 2f, streetBottom = -3.2f, edgeX = 14f;

	/// <summary>
	/// Must run before Host.Start, because a load looks its builder up by name in a dictionary.
	/// </summary>
	public static void Register() {
		Host.AddLevel("TitleScreen", TitleScreen);
		Host.AddLevel("Home", Home);
		Host.AddLevel("Street", Street);
	}

	static void TitleScreen() {
		Make("Main Camera", 0f, 0f).AddComponent<Camera>();
		GameObject paper = Make("NewsPaper", 0f, 0f);
		paper.AddComponent<NewsPaper>();
		// The headlines are children of the paper at y 1.5 and -1; the TextMesh is added before
		// the headline script.
		Headline<NewsPaperMajorHeadline>("MajorHeadline", paper, 1.5f);
		Headline<NewsPaperMinorHeadline>("MinorHeadline", paper, -1f);
		Fader();
	}

	static void Home() {
		PlayScene(0f, -1.5f);
		// Home's exit at x = 14 leads to Street, and Street's exit at x = -14 leads back; this
		// pairs right edges with a left start and left edges with a right start.
		Edge(edgeX, "Street", SceneStartSide.left);
		Wanderer(-6f, -1.5f);
		Wanderer(6f, -2f);
	}

	static void Street() {
		PlayScene(-10f, -0.7f);
		Edge(-edgeX, "Home", SceneStartSide.right);
		// The bakery door stands at the front place of the queue.
		Vector2 front = NPC_LineAI.linePositions[0];
		Make("ShopDoor_closed", front.x, streetTop + 0.5f);
		Make("ShopDoor_open", front.x, streetTop + 0.5f);
		Make("Bread", front.x, front.y).AddComponent<McGuffin>();
		// Queue place i and linePos i match, so the three queuers stand at places 0 to 2, with the
		// bread at place 0.
		for (int i = 0; i < 3; i++) {
			Vector2 place = NPC_LineAI.linePositions[i];
			GameObject go = Make("InLine" + i, place.x, place.y);
			Person<NPC>(go, 0.15f, 0.1f);
			go.AddComponent<NPC_LineAI>().linePos = i;
		}
		Wanderer(-8f, -1.5f);
		Wanderer(5f, -2f);
		Wanderer(8f, -0.5f);
	}

	/// <summary>
	/// What every play scene has, the hero standing at heroX, heroY.
	/// </summary>
	static void PlayScene(float heroX, float heroY) {
		// Objects from Host.Prefab are kept out of the scene, so they get no Awake or Update and
		// are not found until copied with Instantiate.
		EffectsController effects = Make("EffectsController", 0f, 0f).AddComponent<EffectsController>();
		GameObject blood = Make("BloodParticles", 0f, 0f);
		effects.bloodParticles = blood.AddComponent<ParticleEmitter>();
		blood.AddComponent<ConstrainParticlesToXY>();
		effects.blobRed = Drawn(Host.Prefab("BlobRed"), 0.5f, 0.5f).AddComponent<DistortionGrow>();
		effects.verticalGutsPrefab = Drawn(Host.Prefab("GutsVertical"), 1f, 2f).AddComponent<Puff>();
		effects.horizontalGutsPrefab = Drawn(Host.Prefab("GutsHorizontal"), 2f, 1f).AddComponent<Puff>();
		effects.speechBubblePrefab = Drawn(Host.Prefab("SpeechBubble"), 1f, 0.6f).AddComponent<SpeechBubble>();

		MonsterController monsters = Make("MonsterController", 0f, 0f).AddComponent<MonsterController>();
		monsters.monsterPenisPrefab = Monster("MonsterPenis", MonsterType.Penis);
		monsters.monsterVaginaPrefab = Monster("MonsterVagina", MonsterType.Vagina);

		GameObject music = Make("Sound", 0f, 0f);
		Sound sound = music.AddComponent<Sound>();
		// These fields are set after AddComponent but before Sound's Awake, which the load holds
		// until this builder ends.
		sound.playAutomatically = true;
		sound.happyMusic = Clip("HappyMusic", 60f);
		sound.fightingMusic = Clip("FightingMusic", 60f);
		sound.epicMusic = Clip("EpicMusic", 60f);
		sound.shockAndHorrorClip = Clip("ShockAndHorror", 2f);
		sound.audioLowPass = music.AddComponent<AudioLowPassFilter>();
		// After the music starts, so that the field's fight music for a carried-on threat wins.
		Make("BattleField", 0f, 0f).AddComponent<BattleField>();

		Make("TimeController", 0f, 0f).AddComponent<TimeController>();
		GameObject titleHolder = Make("TitleController", 0f, 0f);
		TitleController titles = titleHolder.AddComponent<TitleController>();
		// The three titles follow TitleName order and are named TitleGameOver, TitleWin and
		// TitleBackOfTheLine, which are the names Program.Status looks for.
		titles.titles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			titles.titles[i] = Drawn(Make("Title" + (TitleName)i, 0f, 0f), 8f, 2f);
			titles.titles[i].transform.parent = titleHolder.transform;
		}
		Fader();

		// The camera is a child of this follower, so moving the follower moves the view.
		GameObject follower = Make("HeroFollower", heroX, 2.15f);
		follower.AddComponent<CameraController>();
		GameObject mainCamera = Make("Main Camera", 0f, 0f);
		mainCamera.transform.parent = follower.transform;
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<ScreenShake>();
		AmplifyColorEffect masked = mainCamera.AddComponent<AmplifyColorEffect>();
		masked.MaskTexture = Art("Mask");
		AmplifyColorEffect grading = mainCamera.AddComponent<AmplifyColorEffect>();
		ColorController colors = mainCamera.AddComponent<ColorController>();
		colors.normalColors = Art("LutNormal");
		colors.redColors = Art("LutRed");
		colors.desaturatedColors = Art("LutDesaturated");
		// All three look-up texture fields start on the normal colours.
		masked.LutTexture = grading.LutTexture = grading.LutBlendTexture = colors.normalColors;
		GameObject maskCamera = Make("MaskCamera", 0f, 0f);
		maskCamera.transform.parent = mainCamera.transform;
		// The mask camera is disabled; it gets the main camera's transform instead.
		maskCamera.AddComponent<Camera>().enabled = false;
		maskCamera.AddComponent<RenderTextureFullSize>().anplifyColorsTransform = mainCamera.transform;

		GameObject hero = Make("Hero", heroX, heroY);
		// Radii of 0.15 and 0.3 give the hero a renderer and a collider of 0.3 by 0.6.
		Character character = Person<Character>(hero, 0.15f, 0.3f);
		character.isHero = true;
		character.canJostle = true;
		character.health = 5;
		hero.AddComponent<CharacterAI>();
		hero.AddComponent<Hero>();

		// A wall 2 tall centred at 3 spans 2 to 4, and one centred at -4.2 spans -5.2 to -3.2, so
		// their inner faces meet streetTop and streetBottom. Both are 56 wide (4 × 14), spanning
		// -28 to 28.
		Wall("WallTop", streetTop + 1f);
		Wall("WallBottom", streetBottom - 1f);
		Make("Lamp", -4f, 1.8f).AddComponent<ObjectInZ>();
		Make("Bin", 3f, -3f).AddComponent<ObjectInZ>();
	}

	static void Fader() {
		GameObject holder = Make("CircleFader", 0f, 0f);
		CircleFader fader = holder.AddComponent<CircleFader>();
		// Both parts are 40 by 40 children of the fader, each drawn with a texture named after it.
		fader.black = Part("Black", holder).AddComponent<Sprite>();
		fader.circleSprites = new Sprite[] { Part("Circle", holder).AddComponent<Sprite>() };
	}

	static GameObject Part(string name, GameObject holder) {
		GameObject part = Drawn(Make(name, 0f, 0f), 40f, 40f);
		part.transform.parent = holder.transform;
		return part;
	}

	static void Headline<T>(string name, GameObject paper, float y) where T : MonoBehaviour {
		GameObject line = Make(name, 0f, y);
		line.transform.parent = paper.transform;
		line.AddComponent<TextMesh>();
		line.AddComponent<T>();
	}

	static void Edge(float x, string sceneName, SceneStartSide startSide) {
		// An edge is a strip 1 wide and 20 tall named after its target, for example EdgeStreet.
		ScreenTransition edge = Drawn(Make("Edge" + sceneName, x, 0f), 1f, 20f).AddComponent<ScreenTransition>();
		edge.sceneName = sceneName;
		edge.startSide = startSide;
	}

	static void Wall(string name, float y) {
		GameObject wall = Make(name, 0f, y);
		wall.layer = LayerMask.NameToLayer("Walls");
		wall.AddComponent<Collider>().size = new Vector3(4f * edgeX, 2f, 0f);
	}

	static void Wanderer(float x, float y) {
		GameObject go = Make("Passer-by", x, y);
		Person<NPC>(go, 0.15f, 0.1f);
		go.AddComponent<NPCAI>();
	}

	static Character Monster(string name, MonsterType type) {
		GameObject go = Host.Prefab(name);
		Monster monster = Person<Monster>(go, 0.15f, 0.1f);
		monster.xSpeed = 4f;
		// The type sets exactly one of the two explosion flags.
		monster.verticalExplosion = type == MonsterType.Penis;
		monster.horizontalExplosion = type == MonsterType.Vagina;
		go.AddComponent<MonsterAI>().canBecomeMonster = false;
		return monster;
	}

	/// <summary>
	/// A fighter on the Characters layer: its collider and renderer match its radii.
	/// </summary>
	static T Person<T>(GameObject go, float xRadius, float yRadius) where T : Character {
		go.layer = LayerMask.NameToLayer("Characters");
		Sprite sprite = go.AddComponent<Sprite>();
		sprite.pixelDimensions = new Vector2(256f, 256f);
		SoundHolder sounds = go.AddComponent<SoundHolder>();
		sounds.footStepsSounds = new AudioClip[] { Clip("Step", 0.2f) };
		sounds.attackSounds = new AudioClip[] { Clip("Swing", 0.3f) };
		sounds.punchHitSounds = new AudioClip[] { Clip("Hit", 0.3f) };
		sounds.defendSounds = new AudioClip[] { Clip("Defend", 0.3f) };
		sounds.deathSounds = new AudioClip[] { Clip("Death", 1f) };
		sounds.effortSounds = new AudioClip[] { Clip("Boo", 1f) };
		sounds.explodeSounds = new AudioClip[] { Clip("Explode", 1f) };
		T character = go.AddComponent<T>();
		// NPCs move at 3; other kinds keep their own default, and Monster sets 4 after this
		// returns.
		if (character is NPC) {
			character.xSpeed = 3f;
		}
		character.xRadius = xRadius;
		character.yRadius = yRadius;
		character.soundHolder = sounds;
		character.hurtColors = new Texture[] { Art("HurtLight"), Art("HurtMid"), Art("HurtDark") };
		// The renderer and the collider both take the full size, twice each radius.
		Drawn(go, 2f * xRadius, 2f * yRadius);
		go.AddComponent<Collider>().size = new Vector3(2f * xRadius, 2f * yRadius, 0f);
		return character;
	}

	static GameObject Drawn(GameObject go, float width, float height) {
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.size = new Vector3(width, height, 0f);
		// The texture takes the object's name, so renaming an object before Drawn changes its
		// art's name.
		renderer.material = new Material(Art(go.name));
		return go;
	}

	static GameObject Make(string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	static Texture2D Art(string name) {
		Texture2D texture = new Texture2D(256, 256);
		texture.name = name;
		return texture;
	}

	static AudioClip Clip(string name, float seconds) {
		// Mono at 44100 samples a second: 0.3 seconds gives 13230 samples, which is read back as a
		// length of 0.3.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}
}
