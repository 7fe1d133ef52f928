// The scenes of the game (../shared/scenes.md), built by the player in place of Unity's scene files: only the objects
// that the scripts look up by name or tag, with the scripts that run in each. No geometry or art: every Inspector
// texture, material, skin or curve left unset is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Scenes
{
	// The Inspector numbers that a scene needs to be other than zero, in one place.
	const float SplashFadeSeconds = 1f, SplashActiveSeconds = 2f, SplashAudioSeconds = 0.5f;
	const float TitleAppearSeconds = 1f;
	const float HeliEnginePower = 20f, HeliSteerPower = 1f, HeliSelfRightTorque = 10f, HeliDrag = 1f, RotorSpeed = 360f, RotorPowerFactor = 3f;
	const float PieceSpeed = 30f, PieceSeconds = 4f, PieceSize = 1f, SparkSeconds = 0.5f, SoundSeconds = 1f;
	// Curves whose zero would hide the screen's text and stars, or stop its time: a flat 1.
	const float ShownCurve = 1f;

	/// <summary>
	/// The chopper prefabs, each registered as a Resources asset under its own name. The title
	/// scene instantiates the first one.
	/// </summary>
	static readonly string[] s_heliPrefabs = { "HeliBeginnerPrefab", "HeliChinookBeginnerPrefab", "HeliProPrefab", "HeliSuperProPrefab", "HeliUfoPrefab", "HeliAttackPrefab" };
	/// <summary>
	/// Every object that Make creates during one Build. FillPlaceholders walks this list at the end
	/// of the build, and the next Build clears it.
	/// </summary>
	static readonly List<GameObject> s_built = new List<GameObject>();
	/// <summary>
	/// The objects of the current scene that count as trigger volumes for IsTrigger. The list is
	/// emptied at the start of every Build, so triggers from an earlier scene never count.
	/// </summary>
	static readonly HashSet<GameObject> s_triggers = new HashSet<GameObject>();

	// Gems and the bounds are trigger volumes; everything else is solid.
	internal static bool IsTrigger(GameObject go) { return s_triggers.Contains(go); }

	internal static void RegisterPrefabs()
	{
		// Each prefab is built once and stored under its name, so Resources.Load(name) returns it.
		// This must run after Engine.Reset, which clears s_assets.
		foreach (string name in s_heliPrefabs) Resources.s_assets[name] = Heli(name);
		LevelHandler.poke();
		for (int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
		{
			// One blank texture per level, keyed "LevelShots/" plus that level's shot name.
			string shot = "LevelShots/" + LevelHandler.getLevelShotName(i);
			Resources.s_assets[shot] = new Texture(shot);
		}
	}

	static GameObject Heli(string name)
	{
		GameObject root = new GameObject(name, true);
		// The drag slows the body in each Rigidbody.Step.
		root.AddComponent<Rigidbody>().m_drag = HeliDrag;
		root.AddComponent<Collider>();
		HeliController controller = root.AddComponent<HeliController>();
		controller.enginepower = HeliEnginePower;
		controller.steerpowerFactor = HeliSteerPower;
		controller.selfrightTorque = HeliSelfRightTorque;
		root.AddComponent<Renderer>().sharedMaterial = new Material("Body");
		// MikeCockpit and Rotor hang under the chopper's root through Child, which sets their
		// transform parent.
		GameObject mike = Child(new GameObject("MikeCockpit", true), root);
		mike.AddComponent<Renderer>().sharedMaterial = new Material("Canopy");
		GameObject rotor = Child(new GameObject("Rotor", true), root);
		RotorRotate spin = rotor.AddComponent<RotorRotate>();
		spin.rotorspeed = RotorSpeed;
		spin.rotorspeedpowerfactor = RotorPowerFactor;
		rotor.AddComponent<Renderer>().sharedMaterial = new Material("RotorMaterial");
		// The chopper and its parts are not in s_built, so they get their placeholders here
		// instead of at the end of Build.
		FillPlaceholders(new List<GameObject> { root, mike, rotor });
		return root;
	}

	static GameObject Child(GameObject child, GameObject parent)
	{
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Every object made here is recorded in s_built, so it gets placeholders when Build finishes.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		s_built.Add(go);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>
	/// A single-key curve: Evaluate returns that value at every time.
	/// </summary>
	static AnimationCurve Flat(float value)
	{
		AnimationCurve curve = new AnimationCurve();
		curve.AddKey(0f, value);
		return curve;
	}

	// The eased movement of a level piece: from 0 to 1 in a second.
	static AnimationCurve Ramp()
	{
		// Keys (0, 0) and (1, 1). Evaluate(0.25) gives 0.25, any time before 0 gives 0, and any
		// time after 1 gives 1.
		AnimationCurve curve = Flat(0f);
		curve.AddKey(1f, 1f);
		return curve;
	}

	// A music player: its AudioSource plays on awake, as the scene's does.
	static GameObject Music()
	{
		GameObject music = Make("Music", "MusicPlayer");
		// The clip length is left at zero, which counts as looping, so isPlaying stays true until
		// Stop is called.
		Add<AudioSource>(music).Play();
		return music;
	}

	// The title music: one player survives from scene to scene; the copy in each menu scene starts it again where
	// another scene's music took its place.
	static void TitleMusic() { Add<TitleMusicScript>(Music()); }

	static GameObject Sound(string name)
	{
		GameObject go = Make(name);
		// A one-shot sound: isPlaying turns false SoundSeconds (one second of real time) after
		// Play.
		Add<AudioSource>(go).m_clipSeconds = SoundSeconds;
		return go;
	}

	internal static void Build(string name)
	{
		// Both lists are cleared before anything is made, so the new scene starts from nothing of
		// the last build.
		s_built.Clear();
		s_triggers.Clear();
		switch (name)
		{
		case "Boot": Add<SuperCoreScript>(Make("SuperCore")); break;
		case "SplashScene": Splash(); break;
		case "TitleScreen": Title(); break;
		case "MenuScene":
			MenuCore();
			TitleMusic();
			Add<MainMenuSystem>(Make("MainMenuSystem"));
			Add<ChopperSelectMovementScript>(Make("ChopperMovementObject"));
			Make("Spawn", "Spawn");
			break;
		case "HowToPlayScene":
			MenuCore();
			TitleMusic();
			Add<HowToPlayMenuSystem>(Make("HowToPlayMenuSystem"));
			break;
		case "CreditsScene":
			MenuCore();
			Add<CreditsMenuSystem>(Make("CreditsMenuSystem"));
			Add<CreditsMusicScript>(Music());
			break;
		case "GameCompleteScene": GameComplete(); break;
		case "UnlockScene": Unlock(); break;
		default:
			// An unknown name only logs an error and returns before FillPlaceholders. The old
			// scene's objects were already destroyed by Engine.LoadScene, so the scene stays
			// empty.
			if (!IsLevel(name)) { Engine.log.WriteLine("error: the game has no scene named '" + name + "'"); return; }
			Level();
			break;
		}
		// This runs last and fills only null fields, so every value set by the builders above is
		// kept.
		FillPlaceholders(s_built);
	}

	static bool IsLevel(string name)
	{
		LevelHandler.poke();
		// A name is a level when it matches the scene name of any level index from 0 to
		// getNumberOfLevels() - 1.
		for (int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
			if (LevelHandler.getLevelSceneName(i) == name) return true;
		return false;
	}

	static void MenuCore() { Add<MenuCoreScript>(Make("MenuCore")); }

	static void Splash()
	{
		// The splash logo is a one-second sound object that also carries the drop script.
		GameObject logo = Sound("Logo");
		LogoDropControlScript drop = Add<LogoDropControlScript>(logo);
		drop.m_fadeInTime = SplashFadeSeconds;
		drop.m_fadeOutTime = SplashFadeSeconds;
		drop.m_activeTime = SplashActiveSeconds;
		drop.m_audioTime = SplashAudioSeconds;
	}

	static void Title()
	{
		Add<TitleScreenScript>(Make("TitleScreen"));
		TitleMusic();
		GameObject titles = Make("Titles");
		Add<AwesomeTitleDropper>(titles).m_appearDuration = TitleAppearSeconds;
		AwesomeMikeDropper mikeDropper = Add<AwesomeMikeDropper>(titles);
		mikeDropper.m_appearDuration = TitleAppearSeconds;
		mikeDropper.m_appearDelay = TitleAppearSeconds;
		GameObject logo = Make("Logo");
		LogoTilter tilter = Add<LogoTilter>(logo);
		// Both title sets are children of the Logo object, which the tilter works with.
		tilter.m_3dTitles = Make("3dTitles", "Untagged", logo);
		tilter.m_2dTitles = Make("2dTitles", "Untagged", logo);
		Add<Renderer>(logo);
		Add<RenderOrderForCapLogoScript>(logo);
		GameObject mike = Make("Mike");
		Add<TitleMikeMoverScript>(Make("Movers")).m_mike = mike;
		GameObject camera = Make("Main Camera", "MainCamera");
		Add<Camera>(camera);
		Add<TitleCameraScript>(camera).m_target = mike;
		// The title's chopper is a copy of the first prefab. Its controller is disabled, and
		// Engine.Running skips disabled behaviours, so the controller never updates.
		GameObject heli = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(s_heliPrefabs[0]), Vector3.zero, Quaternion.identity);
		heli.name = "TitleHeli";
		heli.GetComponent<HeliController>().enabled = false;
		// Instantiate does not go through Make, so the copy is added to s_built by hand.
		s_built.Add(heli);
		Add<LogoHelicopterManagerScript>(Make("TitleHeliManager")).m_heli = heli;
	}

	static void GameComplete()
	{
		Add<GameCompleteMenuSystem>(Make("GameCompleteMenuSystem")).g_appearAlphaCurve = Flat(ShownCurve);
		Add<GameCompleteMusicScript>(Music());
		Make("Spawn", "Spawn");
		GameObject firework = Make("Firework");
		Add<ParticleSystem>(Make("Burst1", "Untagged", firework));
		Add<ParticleSystem>(Make("Burst2", "Untagged", firework));
		Add<FireworkScript>(firework);
	}

	static void Unlock()
	{
		TitleMusic();
		UnlockMenuSystem menus = Add<UnlockMenuSystem>(Make("UnlockMenuSystem"));
		menus.g_appearAlphaCurve = Flat(ShownCurve);
		menus.g_timeBendCurve = Flat(ShownCurve);
		GameObject spawn = Make("Spawn", "Spawn");
		Add<ChopperUnlockMovementScript>(spawn);
		// The unlock sting is its own one-second sound object, handed to the spawner.
		Add<UnlockHeliSpawnerScript>(spawn).g_unlockStingGO = Sound("UnlockSting");
	}

	// One plain level serves every level scene. Its scripts start in the order they are made: the level's mode and
	// the chopper first, as the game's script order has them.
	static void Level()
	{
		Add<LevelDataScript>(Make("LevelData"));
		GameObject monitor = Make("GameMonitor");
		Add<GameMonitorScript>(monitor);
		GameObject pad = Make("landingpad");
		Add<Renderer>(pad);
		Add<Collider>(pad);
		Add<SuperHeliControllerScript>(Make("SuperHeliController"));
		// The chopper spawns one unit above the origin.
		Make("Spawn", "Spawn").transform.position = new Vector3(0f, 1f, 0f);
		Add<HeliSpawnerScript>(Make("HeliSpawner"));
		Add<FlowGO>(Make("Flow"));
		for (int i = 1; i <= 3; i++)
		{
			GameObject gem = Make("Gem" + i, "Gem");
			// The gems stand at x = 5, 10 and 15, all at height 3.
			gem.transform.position = new Vector3(i * 5f, 3f, 0f);
			Add<Collider>(gem);
			// Each gem is a trigger, so "touch Gem2" sends OnTriggerEnter to Gem2's scripts rather
			// than a collision.
			s_triggers.Add(gem);
			Add<PickupScript>(gem);
			// A child named "pickup" carries each gem's renderer.
			Add<Renderer>(Make("pickup", "Untagged", gem));
		}
		// Seven one-shot sound objects, each with a PlayAudio script.
		foreach (string sfx in new[] { "PickupSFXer", "LastPickupSFXer", "CollisionSFXer", "DeathSFXer", "OOBSFXer", "LevelCompleteSFXer", "LevelCompleteNewHighscoreSFXer" })
			Add<PlayAudio>(Sound(sfx));
		// The motor sound has no clip length, so once played it counts as looping.
		Add<AudioSource>(Make("MotorHighSFXer")).Play();
		Add<OOBWarning>(Make("OOBWarning", "OOBWarning"));
		// TimerScript hides its own object until play starts, so the goal display stands on an object of its own.
		Add<TimerScript>(Make("Timer"));
		Add<TargetTimeScript>(Make("TargetTime"));
		Add<PauseMenuSystem>(Make("PauseMenuSystem"));
		ResultsMenuSystem results = Add<ResultsMenuSystem>(Make("ResultsMenuSystem"));
		results.g_awardStingGO = Sound("AwardSting");
		results.m_starAppearCurve = Flat(ShownCurve);
		results.m_starAppearAlphaCurve = Flat(ShownCurve);
		Add<LevelMusicManagerScript>(Music());
		GameObject camera = Make("Main Camera", "MainCamera");
		Add<Camera>(camera);
		Add<CameraMover>(camera);
		GameObject sparks = Make("Sparks");
		Add<ParticleSystem>(Make("Spark1", "Untagged", sparks));
		Add<ParticleSystem>(Make("Spark2", "Untagged", sparks));
		Add<SparkerScript>(sparks).m_sparkDuration = SparkSeconds;
		GameObject gemSparks = Make("GemSparks");
		Add<ParticleSystem>(Make("GemSpark1", "Untagged", gemSparks));
		Add<ParticleSystem>(Make("GemSpark2", "Untagged", gemSparks));
		Add<GemPickupScript>(gemSparks).m_sparkDuration = SparkSeconds;
		Add<ParticleSystem>(Make("Stars", "StarParticleSystem"));
		Preview();
		// Preview, Bounds and Pieces run after the objects above, so their scripts start later in
		// the frame order.
		Bounds();
		Pieces();
		GameObject obstacle = Make("Obstacle");
		Add<Collider>(obstacle);
		GameObject deadly = Make("DeadlyObstacle");
		// The deadly obstacle differs from the plain one only by the name of its PhysicMaterial.
		Add<Collider>(deadly).sharedMaterial = new PhysicMaterial("DefaultBadPhysicsMaterial");
	}

	static void Preview()
	{
		Add<PreviewCameraHandler>(Make("PreviewCameraHandler"));
		Add<Camera>(Make("PreviewCamera", "PreviewCamera"));
		Make("GameSky", "GameSky");
		Make("PreviewSky", "PreviewSky");
		for (int i = 0; i < 2; i++)
		{
			PreviewCameraLocationData location = Add<PreviewCameraLocationData>(Make("PreviewCameraLocation" + (i + 1), "PreviewCameraLocation"));
			// The two preview locations get the orders 0 and 1, named PreviewCameraLocation1 and
			// PreviewCameraLocation2.
			location.m_order = i;
		}
	}

	static void Bounds()
	{
		GameObject bounds = Make("OutOfBounds");
		Add<Collider>(bounds);
		// Both bounds are triggers, so "leave OutOfBounds" sends OnTriggerExit to
		// OutOfBoundsScript.
		s_triggers.Add(bounds);
		Add<OutOfBoundsScript>(bounds);
		GameObject warning = Make("OutOfBoundsWarning");
		Add<Collider>(warning);
		s_triggers.Add(warning);
		Add<OutOfBoundsWarningScript>(warning);
	}

	// One of each level piece, so that each runs.
	static void Pieces()
	{
		GameObject flipper = Make("Flipper");
		FlipperScript flip = Add<FlipperScript>(flipper);
		// The flipper starts in its switched state and moves along the Ramp curve.
		flip.m_switched = true;
		flip.m_curve = Ramp();
		GameObject repeater = Make("SwitchRepeatDelay");
		// The repeater targets the flipper, and the switch below targets both of them.
		Add<SwitchRepeatDelayScript>(repeater).m_target = flipper;
		GameObject switchBase = Make("SwitchBase");
		GameObject button = Make("Switch", "Untagged", switchBase);
		// The switch button sits one unit along z from its base.
		button.transform.localPosition = new Vector3(0f, 0f, PieceSize);
		Add<Collider>(button).sharedMaterial = new PhysicMaterial("SwitchPhysicsMaterial");
		Add<AudioSource>(button).m_clipSeconds = SoundSeconds;
		SwitchScript hit = Add<SwitchScript>(button);
		hit.m_targets = new[] { flipper, repeater };
		hit.m_dipCurve = Ramp();
		BobbingPlatformScript bobbing = Add<BobbingPlatformScript>(Make("BobbingPlatform"));
		bobbing.m_amplitude = PieceSize;
		bobbing.m_frequencyIsh = 1f;
		GameObject pivot = Make("CirclingPivot");
		CirclingPlatformScript circling = Add<CirclingPlatformScript>(Make("CirclingPlatform"));
		circling.m_pivotGO = pivot;
		circling.m_radius = PieceSize;
		circling.m_timeForOneRevolution = PieceSeconds;
		GameObject expander = Make("Expander", "Untagged", Make("ExpanderBase"));
		// The expander sits one unit along x from its base.
		expander.transform.localPosition = new Vector3(PieceSize, 0f, 0f);
		Add<ExpanderScript>(expander).m_movementCurve = Ramp();
		RockInPlay rock = Add<RockInPlay>(Make("Rocker"));
		rock.speed = PieceSpeed;
		rock.m_maximumDeflection = PieceSpeed;
		Add<RotateInPlay>(Make("Rotator")).speed = PieceSpeed;
		Add<SimpleRotate>(Make("SimpleRotator")).speed = PieceSpeed;
		// The pieces are solid level geometry: touching one is a collision.
		foreach (string piece in new[] { "Flipper", "BobbingPlatform", "CirclingPlatform", "Expander", "Rocker", "Rotator", "SimpleRotator" })
			Add<Collider>(GameObject.Find(piece));
		GameObject shadow = Make("Shadow");
		Add<Renderer>(shadow);
		GameObject projector = Make("ShadowProjector");
		Add<Projector>(projector);
		Add<AttachScript>(shadow).m_projectorGO = projector;
		ShadowScaleAlphaWithHeight scale = Add<ShadowScaleAlphaWithHeight>(shadow);
		// The shadow scaler works on the shadow object itself, up to a height of PieceSpeed (30).
		scale.targetGO = shadow;
		scale.m_maximumY = PieceSpeed;
		scale.m_maximumAlpha = 1f;
		Add<SetShadowAlpha>(shadow);
		Add<CheapResetter>(Make("CheapResetter"));
	}

	// Every public texture, material, skin or curve that the scene leaves unset gets a blank placeholder, named after
	// its field; every renderer gets a plain material.
	static void FillPlaceholders(List<GameObject> objects)
	{
		foreach (GameObject go in objects)
			foreach (Component c in go.GetComponents<Component>())
			{
				Renderer renderer = c as Renderer;
				// A renderer without a material gets a plain one named after its object.
				if (renderer != null && renderer.sharedMaterial == null) renderer.sharedMaterial = new Material(go.name);
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					// Fields that are already set are left alone. Null fields of any other type
					// stay null.
					if (f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture(f.Name));
					else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(f.Name));
					else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin());
					else if (f.FieldType == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
				}
			}
	}
}
