/*
 * Runs the game's scripts scene by scene without the engine. Each scene first destroys what Make
 * built for the last one, then builds new objects and fills their fields directly or by
 * reflection. It then sends Start, Update, LateUpdate, OnGUI and mouse messages by hand, in frame
 * order. PlayerPrefs, Horse_Run's statics, Input, Screen and Time are never reset between scenes,
 * so earlier results carry into later ones. Input is set just before the messages that should see
 * it and cleared after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Plays the engine's part: builds each scene's objects in code as the scene files would, sets their
// inspector fields, feeds input and sends the engine's messages. The scripts' own logs and the
// stand-in's lines for drawn GUI, loaded levels and sounds are printed as they happen.
// Its helpers are public so that the tests build their scenes the same way.
public static class Program
{
	static readonly List<GameObject> scene = new List<GameObject>();

	public static T Make<T>(string name) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		scene.Add(gameObject);
		// GetComponent comes first because every GameObject already carries a Transform:
		// Make<Transform> hands back that one instead of adding a second, and any other type is
		// found missing and added.
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	public static Texture2D[] Images(params string[] names) { return Array.ConvertAll(names, n => new Texture2D { name = n }); }

	public static void Send(string message, params Component[] scripts)
	{
		// The message goes to the script's whole GameObject, so every component on it with a
		// parameterless method of that name runs, not only the script passed.
		foreach (Component script in scripts)
			script.SendMessage(message);
	}

	public static void Unload()
	{
		scene.ForEach(UnityEngine.Object.Destroy);
		scene.Clear();
	}

	static void Scene(string name)
	{
		Unload();
		Console.WriteLine("\n== " + name);
	}

	// A left click released at a screen point, y up, for one frame's messages.
	public static void Click(float x, float y, string message, params Component[] scripts)
	{
		// Stored y up; GUI.Button flips it with Screen.height - y, so Click(1100, 1536 - 430) on a
		// 1536-high screen hits a button drawn at GUI y 430.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtonsReleased.Add(0);
		Send(message, scripts);
		// Clearing right after the messages makes GetMouseButtonUp true for this one frame only.
		Input.mouseButtonsReleased.Clear();
	}

	public static T Toggle<T>(string name) where T : MonoBehaviour, new()
	{
		T toggle = Make<T>(name);
		toggle.gameObject.AddComponent<AudioSource>();
		GUITexture icon = toggle.gameObject.AddComponent<GUITexture>();
		// With the transform at the origin this puts the icon at x and y from 10 to 74 on screen,
		// which the Android tap at (40, 40) in Main falls inside.
		icon.pixelInset = new Rect(10, 10, 64, 64);
		// Fields are looked up by name among public fields, so any type passed here needs
		// menuSound, Sound_tex_on, Sound_tex_off and click; a missing one makes GetField return
		// null and SetValue throw.
		typeof(T).GetField("menuSound").SetValue(toggle, icon);
		typeof(T).GetField("Sound_tex_on").SetValue(toggle, Images(name + "_on"));
		typeof(T).GetField("Sound_tex_off").SetValue(toggle, Images(name + "_off"));
		typeof(T).GetField("click").SetValue(toggle, new AudioClip { name = "click" });
		return toggle;
	}

	// The menu music player that the toggles and screens look up.
	public static AudioSource StartUpSound()
	{
		// The AudioSource shares the script's object, whose soundVolumeInc and soundVolumeDec set
		// its volume to 1 or 0; it starts at 1.
		return Make<StartUpSoundController_Script>("StartUpSound").gameObject.AddComponent<AudioSource>();
	}

	// The showroom's five buttons, sharing the car image, lock, price and play images.
	public static Dictionary<CAR_GALLARY, GallaryCar> Showroom()
	{
		StartUpSound();
		// These six images are made once and given to every button, so what one button sets on
		// them the others see.
		GUITexture gallery = Make<GUITexture>("gallery"), lockImage = Make<GUITexture>("lock"), price = Make<GUITexture>("price");
		GUITexture buy = Make<GUITexture>("buy"), play = Make<GUITexture>("play"), playDisabled = Make<GUITexture>("play_dis");
		var buttons = new Dictionary<CAR_GALLARY, GallaryCar>();
		// One button per enum value, five in all, each with its own car_texture and its own up and
		// down images named after the action.
		foreach (CAR_GALLARY action in Enum.GetValues<CAR_GALLARY>())
		{
			GallaryCar button = Make<GallaryCar>(action.ToString());
			button.cargallary = action;
			button.car_texture = button.gameObject.AddComponent<GUITexture>();
			button.car_tex = Images("car0", "car1", "car2", "car3", "car4");
			button.car_tex2d = Images(action + "_up", action + "_down");
			button.car_gallery = gallery;
			button.lock_texture = lockImage;
			button.car_coins = price;
			button.buy_texture = buy;
			button.next_texture = play;
			button.next_texture_dis = playDisabled;
			buttons[action] = button;
		}
		return buttons;
	}

	// A camera, a path of four points above the floor for every level, the horse with a rider, and the pace buttons.
	public static Controller_MainMenu Gameplay()
	{
		Make<Camera>("Main Camera").transform.position = new Vector3(0, 135.6801f, -5);
		Transform[] path = new Transform[4];
		for (int i = 0; i < path.Length; i++)
		{
			path[i] = Make<Transform>("point" + i);
			path[i].position = new Vector3(i * 10, 1, i % 2 * 10);
		}
		Controller_MainMenu run = Make<Controller_MainMenu>("Controller");
		// All four level paths are the same array, so every level follows these points.
		run.controlPath = run.controlPath2 = run.controlPath3 = run.controlPath4 = path;
		run.character = Make<Transform>("Horse");
		// Setting the parent keeps the Rider's world position at the origin and makes it the
		// Horse's only child, which Main lists after Start.
		Make<Transform>("Rider").parent = run.character;
		run.PushTexture = Make<GUITexture>("push");
		// At the origin this is the screen rectangle x 600 to 700, y 20 to 120, which the held
		// mouse at (650, 70) in Main lies inside.
		run.PushTexture.pixelInset = new Rect(600, 20, 100, 100);
		run.PushTexture_Clicker = Make<GUITexture>("push_down");
		run.EasyTexture = Make<GUITexture>("easy");
		run.EasyTexture.pixelInset = new Rect(20, 20, 100, 100);
		run.EasyTexture_Clicker = Make<GUITexture>("easy_down");
		return run;
	}

	static void Main()
	{
		Scene("MainMenu_3D_Scene");
		AudioSource musicSource = StartUpSound();
		MenuMusic musicToggle = Toggle<MenuMusic>("Music");
		MenuSound soundToggle = Toggle<MenuSound>("Sound");
		Send("Start", musicToggle, soundToggle);
		Console.WriteLine("music volume " + musicSource.volume + ", icon " + musicToggle.menuSound.texture.name);
		Send("OnMouseUp", musicToggle);
		Console.WriteLine("after a click: music " + PlayerPrefs.GetInt("music") + ", volume " + musicSource.volume + ", icon " + musicToggle.menuSound.texture.name);
		Send("OnMouseEnter", soundToggle);
		Send("OnMouseUp", soundToggle);
		Send("OnMouseEnter", soundToggle);
		Console.WriteLine("after a click: sound " + PlayerPrefs.GetInt("sound") + ", icon " + soundToggle.menuSound.texture.name);
		// The platform stays Android through the showroom and is set back only after it.
		Application.platform = RuntimePlatform.Android;
		// One touch in its Began phase, inside the music icon, cleared after a single Update so it
		// counts once.
		Input.touches = new[] { new Touch { position = new Vector2(40, 40), phase = TouchPhase.Began } };
		Send("Update", musicToggle);
		Input.touches = new Touch[0];
		Console.WriteLine("after a tap on Android: music " + PlayerPrefs.GetInt("music") + ", volume " + musicSource.volume);

		Scene("Select_Level (car showroom)");
		Dictionary<CAR_GALLARY, GallaryCar> buttons = Showroom();
		GUITexture gallery = buttons[CAR_GALLARY.CAR_NEXT].car_gallery, lockImage = buttons[CAR_GALLARY.CAR_NEXT].lock_texture;
		Send("Start", buttons.Values.ToArray());
		Action show = () => Console.WriteLine("car " + GallaryCar.cur_car + " (" + gallery.texture?.name + "), locked " + lockImage.active + ", coins " + PlayerPrefs.GetInt("coins"));
		show();
		// Each press sends mouse down, prints the button's image while held, then sends mouse up
		// and one Update to that button alone.
		foreach (CAR_GALLARY action in new[] { CAR_GALLARY.CAR_NEXT, CAR_GALLARY.CAR_BUY, CAR_GALLARY.CAR_NEXT, CAR_GALLARY.CAR_NEXT, CAR_GALLARY.CAR_BUY, CAR_GALLARY.CAR_PREV })
		{
			Send("OnMouseDown", buttons[action]);
			Console.WriteLine(action + " pressed: " + buttons[action].car_texture.texture.name);
			Send("OnMouseUp", buttons[action]);
			Send("Update", buttons[action]);
			show();
		}
		Send("OnMouseUp", buttons[CAR_GALLARY.CAR_SELECT]);
		Console.WriteLine("levels " + Horse_Run.isLevel1 + " " + Horse_Run.isLevel2 + " " + Horse_Run.isLevel3 + " " + Horse_Run.isLevel4);
		// Escape counts as released for this one Update of the Back button only.
		Input.keysReleased.Add(KeyCode.Escape);
		Send("Update", buttons[CAR_GALLARY.CAR_Back]);
		Input.keysReleased.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;

		Scene("LoadingScene");
		AnimateLoadingSprite sprite = Make<AnimateLoadingSprite>("loading");
		Material sheet = sprite.gameObject.AddComponent<Renderer>().material;
		// Time.time is fixed, not advanced, so the printed cell is the one for exactly 2.35 s.
		Time.time = 2.35f;
		Send("Update", sprite);
		Console.WriteLine("loading cell at 2.35 s: offset " + sheet.GetTextureOffset("_MainTex") + ", scale " + sheet.GetTextureScale("_MainTex"));

		Scene("GamePlayScene");
		Controller_MainMenu run = Gameplay();
		stickTo follower = Make<stickTo>("shadow");
		follower.r = run.character;
		Send("Start", run, follower);
		foreach (Transform child in run.character)
			Console.WriteLine("child " + child.name + " on layer " + child.gameObject.layer);
		Horse_Run.gameStart = true;
		Time.deltaTime = 10;
		Input.mousePosition = new Vector3(650, 70, 0);
		Input.mouseButtonsHeld.Add(0);
		for (int frame = 0; frame < 3; frame++)
		{
			// The button is held for frames 0 and 1 and let go before frame 2; only the held set
			// is cleared, so no release is reported.
			if (frame == 2)
				Input.mouseButtonsHeld.Clear();
			Send("Update", run, follower);
			Send("LateUpdate", run);
			Send("OnGUI", run);
			Console.WriteLine("horse at " + run.character.position + " facing " + run.character.eulerAngles.y.ToString("0") + ", shadow at " + follower.transform.position + ", pace " + run.progress + ", push image " + (run.PushTexture_Clicker.enabled ? "pressed" : "up"));
		}
		// Sent once after the frames; Camera.main finds the Main Camera from Gameplay, the only
		// camera in this scene.
		Send("MoveCamera", run);
		Console.WriteLine("camera at " + Camera.main.transform.position);
		Send("OnDrawGizmos", run);
		// Paused for this one Update, then cleared so the end screens below run unpaused.
		PauseController_Script.paused = true;
		Send("Update", run);
		Console.WriteLine("paused: push shown " + run.PushTexture.enabled + ", easy shown " + run.EasyTexture.enabled);
		PauseController_Script.paused = false;

		Scene("GamePlayScene: game over on a 2048x1536 screen");
		Screen.width = 2048;
		Screen.height = 1536;
		GameOver_Script gameOver = Make<GameOver_Script>("GameOver");
		gameOver.LoadingTexture = new Texture2D { name = "loading" };
		Horse_Run.IsGameOver = true;
		Horse_Run.minutes = 3;
		Horse_Run.seconds = 7;
		Horse_Run.isFalutValue = 2;
		Horse_Run.currentCash = 1500;
		Send("Start", gameOver);
		Send("OnGUI", gameOver);
		Console.WriteLine("time scale " + Time.timeScale + ", H=" + PlayerPrefs.GetString("H"));
		// The tests press this same point and expect time to resume and LoadingScene to load.
		Click(1100, 1536 - 430, "OnGUI", gameOver);
		Console.WriteLine("time scale " + Time.timeScale + ", game over " + Horse_Run.IsGameOver);

		Scene("GamePlayScene: level complete on a 1024x768 screen");
		Screen.width = 1024;
		Screen.height = 768;
		Congrulation_Script complete = Make<Congrulation_Script>("Congrulation");
		complete.LoadingTexture = gameOver.LoadingTexture;
		Horse_Run.IsCongrulations = true;
		Send("Start", complete);
		// GUI y 420 on this 768-high screen, the point the tests press to move the level one step
		// and load Select_Level.
		Click(600, 768 - 420, "OnGUI", complete);
		Console.WriteLine("U=" + PlayerPrefs.GetString("U") + ", levels " + Horse_Run.isLevel1 + " " + Horse_Run.isLevel2 + " " + Horse_Run.isLevel3 + " " + Horse_Run.isLevel4);
	}
}
