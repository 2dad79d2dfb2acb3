/*
 * Builds each level's objects in code and wires the game's scripts to them. Start clears the
 * engine, registers level 0 as the menu and levels 1-3 as one shared hunt build, then runs frames
 * until the menu scripts have started. Each build empties Shown, makes objects with Obj, and
 * attaches scripts with Script, which uses reflection to fill their clip, sound, texture and style
 * fields. BuildHunt then makes three hidden stages of six waves each. In each wave, Predator
 * places predator and prey pairs on two circles around the origin, one pair per kill of that
 * wave's target.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of the game: builds each level's objects as its scene would, every field set,
/// and registers the levels that the menus load: 0 the menu, 1-3 the hunting grounds.
/// </summary>
public static class Levels
{
	/// <summary>
	/// BuildMenu tests only for "MainMenuScript2" and "MenueController". Any other string builds
	/// the MainMenuScript menu on a host object that carries that string as its name.
	/// </summary>
	public static readonly string[] Menus = { "MainMenuScript", "MainMenuScript2", "MenueController" };
	/// <summary>The kill target of each wave, as the wave starts set it.</summary>
	static readonly int[] waveKills = { 3, 5, 6, 7, 7, 7 };
	/// <summary>
	/// Indexed by stage - 1, these strings only prefix predator object names. Stage 3 gets a
	/// LionScript and stages 1 and 2 get a MyWolfScript, whatever the name.
	/// </summary>
	static readonly string[] predatorNames = { "STANDARD_WOLF", "BEAR", "LION" };
	/// <summary>
	/// This array is parallel to preyTags. Predator picks both with the same index, so a type and
	/// its tag must stay at the same position.
	/// </summary>
	static readonly Type[] preyTypes = { typeof(MyGoatScript), typeof(SheepScript), typeof(StagScript), typeof(zebraScrpt), typeof(cowScript) };
	static readonly string[] preyTags = { "Goat", "Sheep", "Stag", "zebra", "cow" };

	/// <summary>The objects whose showing the screen lists: panels, terrains, models, stages.</summary>
	public static readonly List<GameObject> Shown = new List<GameObject>();

	/// <summary>Starts the game afresh as the player would on Android, with level 0 carrying the named menu.</summary>
	public static void Start(string menu)
	{
		// Reset must come first because it also clears the level table that the AddLevel calls
		// below fill.
		Engine.Reset();
		SceneManager.checkLevel = 0;
		// Sets the invariant culture so that number formatting and parsing in the run do not
		// depend on the machine's locale.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		// Set explicitly because the engine's default platform is WindowsEditor.
		Application.platform = RuntimePlatform.Android;
		// The lambda captures menu, so BuildMenu receives it only when level 0 is actually loaded.
		Engine.AddLevel(0, "menu", () => BuildMenu(menu));
		Engine.AddLevel(1, "grass", BuildHunt);
		Engine.AddLevel(2, "snow", BuildHunt);
		Engine.AddLevel(3, "desert", BuildHunt);
		// LoadLevel only records the index. The first Frame builds the menu at its end, and the
		// second Frame runs Awake and Start on the new scripts.
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// The parent is assigned before the position, so x, y and z are world coordinates that the
	/// position setter converts into the parent's space. An inactive object's scripts get no Awake
	/// or Start until the object is active in the hierarchy.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns its argument, so it can wrap an Obj call inline.
	/// </summary>
	static GameObject Show(GameObject go)
	{
		Shown.Add(go);
		return go;
	}

	/// <summary>
	/// Only the name is set. Everything else keeps the value the parameterless constructor gives
	/// it.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}

	/// <summary>
	/// Makes one custom style per name, in the order given.
	/// </summary>
	static GUISkin Skin(params string[] styles)
	{
		GUISkin skin = Asset<GUISkin>("skin");
		skin.customStyles = Array.ConvertAll(styles, s => new GUIStyle { name = s });
		return skin;
	}

	static Camera AddCamera(GameObject go, bool main)
	{
		// Only main cameras get the tag. FindWithTag returns the first active tagged object, so an
		// inactive tagged camera is skipped.
		if (main)
			go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Fills the script's public fields as the scene does: a clip named after each *Anim field in
	/// the object's Animation, a sound after each *Sound field, a blank texture or style after each
	/// texture or style field.
	/// </summary>
	static Component Script(GameObject go, Type type, Animation anim = null)
	{
		// The scripts get clips, sounds, textures and styles here, when the component is added,
		// before any engine frame runs their Awake or Start.
		Component script = go.AddComponent(type);
		foreach (FieldInfo f in type.GetFields()) {
			// For example, a field named howlAnim gives the clip name "howl", while a walkAnim
			// field gives "walk".
			string name = f.Name.Replace("Anim", "");
			if (f.FieldType == typeof(AnimationClip)) {
				AnimationClip clip = Asset<AnimationClip>(name);
				// The howl, roar and die clips last 2 seconds, and every other clip lasts 1.
				clip.length = (name == "howl" || name == "roar" || name == "die") ? 2 : 1;
				(anim ?? go.GetComponent<Animation>()).AddClip(clip, name);
				f.SetValue(script, clip);
			}
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, Asset<AudioClip>(f.Name));
			else if (f.FieldType == typeof(Texture2D))
				f.SetValue(script, Asset<Texture2D>(f.Name));
			else if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle { name = f.Name });
		}
		return script;
	}

	static T Script<T>(GameObject go, Animation anim = null) where T : Component
	{
		return (T)Script(go, typeof(T), anim);
	}

	/// <summary>An animal walking a loop of three waypoints round its start, with its clips and sounds.</summary>
	static Component Walker(Type type, string name, float x, float z, Transform parent = null)
	{
		// The animal stands on the ground (y = 0) at (x, z).
		GameObject go = Obj(name, x, 0, z, parent);
		go.AddComponent<Animation>().AddClip(Asset<AnimationClip>("walk"), "walk");
		go.AddComponent<AudioSource>();
		Component script = Script(go, type);
		// The type must declare a public field named targets. Starting from (6, 4), the waypoints
		// are (9, 4), (6, 7) and (3, 4). They share the animal's parent rather than being its
		// children, so they stay put while the animal moves.
		type.GetField("targets").SetValue(script, new Transform[] {
			Obj(name + "_point1", x + 3, 0, z, parent).transform,
			Obj(name + "_point2", x, 0, z + 3, parent).transform,
			Obj(name + "_point3", x - 3, 0, z, parent).transform });
		return script;
	}

	static SceneManager StageManager()
	{
		return new GameObject("StageManager").AddComponent<SceneManager>();
	}

	static void BuildMenu(string menu)
	{
		// Clearing Shown first leaves it listing only the objects of the level being built.
		Shown.Clear();
		SceneManager sceneManager = StageManager();
		GameObject cam = Obj("MenuCamera", 0, 3, -12);
		AddCamera(cam, true);
		Transform[] animals = {
			Walker(typeof(MainMenuGoat), "MenuGoat", 6, 4).transform,
			Walker(typeof(MainMenuSheep), "MenuSheep", -6, 4).transform,
			Walker(typeof(MainMenuStag), "MenuStag", 10, 10).transform,
			Walker(typeof(MainmenueZebra), "MenuZebra", -10, 10).transform,
			Walker(typeof(cowMainmenu), "MenuCow", 0, 14).transform };
		// Only the wolf starts visible. The bear and lion models are created hidden.
		GameObject wolf = Show(Obj("wolf", 0, 0, 0)), bear = Show(Obj("bear", 0, 0, 0, null, false)), lion = Show(Obj("lion", 0, 0, 0, null, false));
		GUISkin skin = Skin("btnPlay", "btnSoundOn", "btnSoundOff", "btnMoreGames", "btnBack", "btnPreLevel", "btnNextLevel",
			"btnPlayLocked", "btnPlayStage", "btnYes", "btnNo", "btnHelp", "btnLevel1", "btnLevel2", "btnLevel3");
		GameObject host = new GameObject(menu);
		if (menu == "MainMenuScript2") {
			MainMenuScript2 m = Script<MainMenuScript2>(host);
			m.mainCamera = cam.transform;
			m.animals = animals;
			m.camduration = 8;
			m.camSpeed = 5;
			m.guiSkin = skin;
		}
		else if (menu == "MenueController") {
			host.AddComponent<AudioSource>();
			MenueController m = Script<MenueController>(host);
			m.mainMenue = Show(Obj("mainMenue", 0, 0, 0));
			m.EnvirSelect = Show(Obj("EnvirSelect", 0, 0, 0));
			m.huntSelect = Show(Obj("huntSelect", 0, 0, 0, null, false));
			m.lockImage = Show(Obj("lockImage", 0, 0, 0, null, false));
			m.Loading = Show(Obj("Loading", 0, 0, 0));
			m.junglePress = Show(Obj("junglePress", 0, 0, 0));
			m.desertPress = Show(Obj("desertPress", 0, 0, 0));
			m.wolf = wolf;
			m.bear = bear;
			m.lion = lion;
			// These are empty arrays rather than null, so code that loops over them finds nothing
			// to do.
			m.Locked = new GameObject[0];
			m.unLocked = new GameObject[0];
			m.sceneManeger = sceneManager;
			m.clickSound = Asset<AudioClip>("clickSound");
		}
		else {
			MainMenuScript m = Script<MainMenuScript>(host);
			m.mainMenuContainer = Show(Obj("mainMenuContainer", 0, 0, 0));
			m.stageMenuContainer = Show(Obj("stageMenuContainer", 0, 0, 0));
			m.stageCam = cam.AddComponent<CameraRotate>();
			// Made a child of the stage menu container, so the text is inactive whenever that
			// container is.
			m.txtStage = Obj("txtStage", 0, 0, 0, m.stageMenuContainer.transform).AddComponent<GUIText>();
			m.wolf = wolf;
			m.bear = bear;
			m.lion = lion;
			m.sceneManeger = sceneManager;
			m.guiSkin = skin;
			m.grassTerrain = Show(Obj("grassTerrain", 0, 0, 0));
			// Of the three terrains, only the grass terrain starts active.
			m.snowTerrain = Show(Obj("snowTerrain", 0, 0, 0, null, false));
			m.DesertTerrian = Show(Obj("DesertTerrian", 0, 0, 0, null, false));
			m.bgSkyBox1 = Asset<Material>("bgSkyBox1");
			m.bgSkyBox2 = Asset<Material>("bgSkyBox2");
		}
	}

	static void BuildHunt()
	{
		Shown.Clear();
		SceneManager sceneManager = StageManager();
		GameObject manager = new GameObject("GameManager");
		// Tagging the manager "Player" lets FindWithTag("Player") return it.
		manager.tag = "Player";
		GameManagerScript gm = Script<GameManagerScript>(manager);
		gm.sceneManeger = sceneManager;
		gm.guiSkin = Skin("hud", "btnPause", "btnResume", "btnRetry", "btnMenu");
		gm.customFont = Asset<Font>("customFont");
		// Both the helicopter's rotation script and the orbiting camera turn around this one
		// origin point.
		Transform centre = Obj("HeliTarget", 0, 0, 0).transform;

		// There are 3 stages × 6 waves = 18 wave objects, all starting inactive. Each stage holds
		// 3+5+6+7+7+7 = 35 predator and prey pairs.
		for (int s = 1; s <= 3; s++) {
			GameObject stage = Show(Obj("stage" + s, 0, 0, 0, null, false));
			// GameManagerScript must declare public fields stage1 to stage3 and stage1Wave1 to
			// stage3Wave6, or GetField returns null and this call throws.
			typeof(GameManagerScript).GetField("stage" + s).SetValue(gm, stage);
			for (int w = 1; w <= 6; w++) {
				GameObject wave = Show(Obj("stage" + s + "Wave" + w, 0, 0, 0, stage.transform, false));
				typeof(GameManagerScript).GetField("stage" + s + "Wave" + w).SetValue(gm, wave);
				for (int i = 1; i <= waveKills[w - 1]; i++)
					Predator(s, i, waveKills[w - 1], wave.transform);
			}
		}

		GameObject heli = Obj("heliPlayer", 0, 15, -60);
		// The main camera is a child of heliPlayer at the same point, so it moves with the
		// helicopter.
		AddCamera(Obj("MainCamera", 0, 15, -60, heli.transform), true);
		GunHanddle gun = heli.AddComponent<GunHanddle>();
		gun.CurrentGun = Show(Obj("Gun", 0, 14, -59, heli.transform));
		MyCameraRotation rotation = heli.AddComponent<MyCameraRotation>();
		rotation.target = centre;
		// The chained assignment gives the rotation script and the game manager the same
		// transform. The next line does the same for the gun.
		rotation.helipos1 = gm.helipos1 = Obj("helipos1", 0, 15, -40).transform;
		rotation.gunHanddle = gm.gunHanddle = gun;
		gm.heliPlayer = Show(heli);

		// This camera is also tagged MainCamera but starts inactive, so until it is shown, the tag
		// lookup finds the helicopter's camera.
		GameObject intro = Show(Obj("StartActionCamera", 0, 8, -20, null, false));
		AddCamera(intro, true);
		gm.startActionCam = intro.AddComponent<StartActionCamera>();

		GameObject orbit = Obj("CameraRotation", 0, 5, -15);
		AddCamera(orbit, false);
		orbit.AddComponent<CameraRotation>().target = centre;

		GameObject goat = Obj("Goat", 30, 0, 0);
		goat.AddComponent<Rigidbody>();
		// The goat's Animation sits on its child model, not on the goat itself. That is why it is
		// passed to Script, which would otherwise look for one on the goat.
		GameObject model = Obj("GoatModel", 30, 0, 0, goat.transform);
		GoatScript goatScript = Script<GoatScript>(goat, model.AddComponent<Animation>());
		goatScript.model = model.transform;
		goatScript.position1 = Obj("position1", 30, 0, 20).transform;
	}

	/// <summary>Predator i of n in a wave: a wolf, bear or lion with a collider, hunting a prey of the wave.</summary>
	static void Predator(int stage, int i, int n, Transform wave)
	{
		// The pairs are spaced evenly by i/n, and the last one (i = n) sits at angle 2π, which is
		// the same as 0. For example, with n = 3 and i = 1 the angle is 120°, so x = 0.87 and z =
		// -0.5. The prey lands at (20.8, -12) and the predator at (4.3, -2.5).
		double angle = 2 * Math.PI * i / n;
		float x = (float)Math.Sin(angle), z = (float)Math.Cos(angle);
		// The prey species cycle through the five kinds. A wave of 7 gets kinds 0, 1, 2, 3, 4, 0,
		// 1.
		int kind = (i - 1) % preyTypes.Length;
		// Prey are named by tag and index, for example "Goat1", and placed on a circle of radius
		// 24, outside the predators' circle of radius 5.
		GameObject prey = Walker(preyTypes[kind], preyTags[kind] + i, x * 24, z * 24, wave).gameObject;
		prey.tag = preyTags[kind];
		prey.AddComponent<SphereCollider>();

		// The predator's name is the stage's name plus the index, for example "BEAR3" in stage 2.
		GameObject predator = Obj(predatorNames[stage - 1] + i, x * 5, 0, z * 5, wave);
		// The Animation is added before Script so that Script puts this predator's clips into it.
		predator.AddComponent<Animation>();
		predator.AddComponent<SphereCollider>().radius = 1;
		if (stage == 3) {
			LionScript lion = Script<LionScript>(predator);
			lion.target = prey.transform;
			// Roars are staggered by index, so the first lion roars after 3 seconds and the second
			// after 4. Every predator runs after 10 seconds.
			lion.roarAfterSeconds = 2 + i;
			lion.runAfterSeconds = 10;
		}
		else {
			MyWolfScript wolf = Script<MyWolfScript>(predator);
			wolf.target = prey.transform;
			// Howls are staggered the same way as the lions' roars.
			wolf.howlAfterSeconds = 2 + i;
			wolf.runAfterSeconds = 10;
		}
	}
}
