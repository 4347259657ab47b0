// The engine's part for a run of the game, and no more: builds each scene's objects when that
// level loads, plays the frames, and turns typed actions into a player's clicks and keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Runs the game from the console: after the opening view, each input line is one action
	/// followed by a fresh view. A failing action prints its message and the loop goes on. The loop
	/// ends at end of input, on "quit", or once Application.Quit has set Application.quit.
	/// </summary>
	public static void Main()
	{
		Start();
		Console.WriteLine(View());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Do(line); }
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
			Console.WriteLine(View());
		}
	}

	/// <summary>
	/// Starts the game on MainMenu.
	/// </summary>
	public static void Start()
	{
		// Engine.Load calls build, so build has to be set before the first Load.
		Engine.build = Build;
		Application.quit = false;
		// timeScale is static and outlives a run; if it were left at 0, deltaTime would stay 0 and
		// no coroutine wait would ever finish.
		Time.timeScale = 1;
		Engine.Load("MainMenu");
		// Two frames, the same as after each action, so behaviours have awoken, started and
		// updated before the first view.
		Play(2);
	}

	static void Play(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Every scene that Build makes has an active GameManager with a timer. If Find gives null,
	/// this throws.
	/// </summary>
	public static timer Manager() { return GameObject.Find("GameManager").GetComponent<timer>(); }

	/// <summary>
	/// One action of the player, then the frames that show what it did.
	/// </summary>
	public static void Do(string line)
	{
		// Splitting into at most two parts lets the argument keep its spaces: "click play" gives
		// "click" and "play". An empty line gives "", which falls to the default case.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		timer t = Manager();
		switch (words[0])
		{
			case "click": t.btnAction(arg); break;
			// In SceneSelection (build index 1), the message goes to AnimalSelection; in every
			// other scene it goes to GameManager, which carries LevelSelection there. The argument
			// is the active object of that name, or null if there is none.
			case "pick": GameObject.Find(Application.loadedLevel == 1 ? "AnimalSelection" : "GameManager").SendMessage("OnMyClick", GameObject.Find(arg)); break;
			// isOn is flipped first because the handler is called after it and is expected to act
			// on the new value.
			case "music": t.music.isOn = !t.music.isOn; t.ToggleMusic(); break;
			case "sound": t.sound.isOn = !t.sound.isOn; t.ToggleSound(); break;
			// Input.down is cleared at the end of every frame, so only the Updates of the next
			// frame see this key.
			case "escape": Input.down.Add(KeyCode.Escape); break;
			case "zoom": GameObject.Find("M24_Gun").GetComponent<Gun>().zomm(); break;
			case "shoot": GameObject.Find("M24_Gun").GetComponent<Gun>().Fire(GameObject.Find(arg)); break;
			// Seconds become frames at 60 per second: "wait 0.3" plays 18 frames. The invariant
			// culture parses the dot on any locale. This case returns without the usual two extra
			// frames.
			case "wait": Play((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60)); return;
			default: Console.WriteLine("Unknown action: " + line); return;
		}
		Play(2);
	}

	/// <summary>
	/// A short view of the screen: the scene and what is shown in it.
	/// </summary>
	public static string View()
	{
		timer t = Manager();
		// "frozen" marks a timeScale of 0, as set by pause or the end of a level.
		string view = "[" + Application.loadedLevelName + "]" + (Time.timeScale == 0 ? " frozen" : "") + (t.BackgroundMusic.isPlaying ? " (music playing)" : "");
		string positions = "";
		foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
		{
			// The checks run in order, so an object whose name ends in Panel is listed by name
			// only, even if it has a Text.
			if (o.name.EndsWith("Panel") || o.name == "Scope" || o.name == "hitPlayer" || o.name == "M24_Gun")
				view += " " + o.name;
			else if (o.GetComponent<Text>() != null)
				view += " " + o.name + "=\"" + o.GetComponent<Text>().text + "\"";
			else if (o.GetComponent<Toggle>() != null)
				view += " " + o.name + (o.GetComponent<Toggle>().isOn ? "=on" : "=off");
			else if (o.GetComponent<Button>() != null)
				view += " " + o.name + "=" + o.GetComponent<Button>().image.sprite.name;
			else if (o.GetComponent<wayPoints1>() != null || o.name == "Player")
				positions += "\n  " + o.name + o.transform.position + (o.name == "Player" ? " hp " + t.Player_hp : "");
		}
		return view + positions;
	}

	/// <summary>
	/// Because it is inactive from the start, Find cannot see it and its behaviours do not awaken
	/// until it is turned on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static GameObject At(string name, float x, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>
	/// Nine hidden animals of one kind near that kind's player spot, each walking two waypoints.
	/// </summary>
	static GameObject[] Animals(string name, int kind, timer t)
	{
		return Enumerable.Range(0, 9).Select(i =>
		{
			// The animals are spread 4 apart from 16 left of their kind's spot. For FOX (kind 1),
			// i = 0 gives 184 and i = 8 gives 216, around the spot at 200.
			float x = kind * 200 + i * 4 - 16;
			GameObject animal = At(name, x, 20);
			animal.SetActive(false);
			// Rabbits get no Animation.
			if (name != "RABBIT")
				animal.AddComponent<Animation>();
			wayPoints1 walk = animal.AddComponent<wayPoints1>();
			walk.time = t;
			// Each animal patrols between two points, 10 and 5 ahead of its row at z 20; the
			// second point is 5 to the right.
			walk.Points = new[] { At("wayPoint", x, 30), At("wayPoint", x + 5, 25) };
			return animal;
		}).ToArray();
	}

	/// <summary>
	/// The objects of a scene, as ../shared/JOBS.md lists them.
	/// </summary>
	static void Build(string scene)
	{
		new GameObject(scene == "level1" ? "Hood" : scene);
		GameObject manager = new GameObject("GameManager");
		timer t = manager.AddComponent<timer>();
		t.BackgroundMusic = manager.AddComponent<AudioSource>();
		t.CSound = new AudioClip { name = "CSound" };
		if (scene == "MainMenu")
		{
			t.music = Add<Toggle>("music");
			t.sound = Add<Toggle>("sound");
			t.hunts = Add<Text>("hunts");
			// ExitPanel goes at index 3. The first three slots stay null in the menu.
			t.panel = new[] { null, null, null, Hidden("ExitPanel") };
		}
		else if (scene == "SceneSelection")
		{
			new GameObject("AnimalSelection").AddComponent<AnimalSelection>();
			// Objects named 1 to 3 are the targets of "pick" in this scene.
			for (int i = 1; i <= 3; i++)
				new GameObject(i.ToString());
		}
		else if (scene == "LevelSelection")
		{
			LevelSelection levels = manager.AddComponent<LevelSelection>();
			levels.myLockedTexture = new Sprite { name = "lock" };
			levels.myAnimalTexures = new[] { "bear", "fox", "rabbit" }.Select(n => new Sprite { name = n }).ToArray();
			new GameObject("Admob").AddComponent<GoogleMobileAdsDemoScript>();
			// Buttons 1 to 8 each get an Image, whose sprite is left for LevelSelection to set.
			for (int i = 1; i <= 8; i++)
				Add<Button>(i.ToString()).gameObject.AddComponent<Image>();
		}
		else
		{
			new GameObject("Admob").AddComponent<GoogleMobileAdsDemoScript>();
			new GameObject("Player");
			t.myTarget = Add<Text>("myTarget");
			t.myTime = Add<Text>("myTime");
			t.text1 = Add<Text>("text_btn");
			t.text_btn = t.text1.gameObject;
			t.gun = Hidden("M24_Gun");
			t.gun.AddComponent<Gun>().scope = Hidden("Scope");
			t.hitPlayer = Hidden("hitPlayer");
			// The order is pause, level, game over.
			t.panel = new[] { Hidden("pausePanel"), Hidden("levelPanel"), Hidden("GameOverPanel") };
			// The spots lie 200 apart, with index 0, 1 and 2 matching the kind numbers that
			// Animals uses.
			t.player_Pos = new[] { At("spot", 0, 0), At("spot", 200, 0), At("spot", 400, 0) };
			t.bears = Animals("Bear", 0, t);
			t.Fox = Animals("FOX", 1, t);
			t.Rabbit = Animals("RABBIT", 2, t);
		}
	}
}
