// The host's part, as the engine and the editor's saved scenes would do it: builds the prefabs and the menu and
// game scenes in code, runs the frame loop from typed commands and prints what the screen shows.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	static Texture2D emptyTex = new Texture2D(), fullTex = new Texture2D();
	static bool loaded;
	const string usage = "commands: click LABEL, axis Vertical|Horizontal VALUE, key NAME, tilt X Y, touch X Y, lift, wait SECONDS";

	public static void Main(string[] args)
	{
		// A phone reads touches and tilt, a desktop the keyboard.
		if (args.Length > 0 && args[0] == "phone") settings.platformVersion = 1;
		Start();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				Command(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(usage);
			}
			Show();
		}
	}

	// Builds the prefabs once and opens the menu, as the engine opens the first scene.
	public static void Start()
	{
		if (Resources.prefabs.Count == 0) Prefabs();
		Engine.build = Scene;
		Input.axes.Clear();
		Input.touches = new Touch[0];
		// The phone held at the angle the game takes as level.
		Input.acceleration = new Vector3(0, -0.5f, 0);
		Engine.Load("menu");
		Engine.Frame();
	}

	// Each command but wait runs one frame, wait that much game time; a frame that loads a scene is followed by
	// one that shows it.
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		int frames = 1;
		switch (w[0])
		{
		case "click":
			foreach ((Rect rect, Texture image, string text) d in GUI.drawn)
				if (d.text != null && d.text.StartsWith(string.Join(" ", w, 1, w.Length - 1))) GUI.click = d.rect.center;
			break;
		case "axis":
			Input.axes[w[1]] = Number(w[2]);
			break;
		case "key":
			Input.keysDown.Add(w[1]);
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0);
			break;
		case "touch":
			Input.touches = new Touch[] { new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = TouchPhase.Began } };
			break;
		case "lift":
			for (int i = 0; i < Input.touches.Length; i++) Input.touches[i].phase = TouchPhase.Ended;
			break;
		case "wait":
			frames = (int)Math.Round(Number(w[1]) / 0.02f);
			break;
		default:
			Console.WriteLine(usage);
			return;
		}
		for (int i = 0; i < frames || loaded; i++)
		{
			loaded = false;
			Engine.Frame();
			Input.keysDown.Clear();
			Input.touches = Array.FindAll(Input.touches, t => t.phase != TouchPhase.Ended);
			for (int j = 0; j < Input.touches.Length; j++) Input.touches[j].phase = TouchPhase.Stationary;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// A blank placeholder for the art: a box collider of the given size, if any, and a renderer.
	static GameObject Part(string name, string tag, Vector3? size)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		if (size != null)
		{
			g.transform.localScale = size.Value;
			g.AddComponent<Collider>();
		}
		g.AddComponent<Renderer>();
		return g;
	}

	static void Prefabs()
	{
		GameObject rocket = Part("rocket", "rocket", new Vector3(0.2f, 0.2f, 0.2f));
		rocket.GetComponent<Collider>().isTrigger = true;
		rocket.AddComponent<Rigidbody>().useGravity = false;
		rocket.AddComponent<rocketScript>().explosion = Part("explosion", "Untagged", null);
		Part("firelight", "Untagged", null);
		Part("crate", "target", new Vector3(1, 1, 1));
		Part("bigcrate", "target", new Vector3(1, 1, 4));
		Part("wall", "wall", new Vector3(3, 1, 0.4f));
		Part("mWall", "wall", new Vector3(1, 2, 0.4f));
		Part("ramp", "Untagged", new Vector3(2, 0.5f, 3));
		Part("mine", "mine", new Vector3(0.6f, 0.2f, 0.6f));
		Part("health", "Untagged", new Vector3(0.4f, 0.4f, 0.4f));
		for (int i = 1; i <= 3; i++)
			Part("enemyTank" + i, "enemy", new Vector3(1, 1, 1)).AddComponent<enemytank>().rocket = rocket.GetComponent<Rigidbody>();
		// Prefabs are assets: out of the scene, held by name.
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) Resources.Register(t.gameObject);
	}

	static void Scene(string name)
	{
		Console.WriteLine("scene: " + name);
		loaded = true;
		if (name == "menu")
		{
			new GameObject("menu").AddComponent<menu>();
			return;
		}
		GameObject ground = Part("ground", "Untagged", new Vector3(20, 1, 20));
		ground.transform.position = new Vector3(0, -0.5f, 0);

		// The tank is built unturned at the origin; setupscene places it.
		GameObject tank = Part("player tank", "Player", new Vector3(1, 1, 1));
		tank.AddComponent<Rigidbody>().drag = 4;
		GameObject firePos = new GameObject("firePos");
		// Ahead of the barrel, outside the tank's collider and clear of the ground.
		firePos.transform.position = new Vector3(1.3f, 0, 0.3f);
		firePos.transform.parent = tank.transform;
		playercontroller player = tank.AddComponent<playercontroller>();
		player.firePos = firePos;
		player.rocket = Resources.prefabs["rocket"].GetComponent<Rigidbody>();
		player.firelight = Resources.prefabs["firelight"];
		player.explosion = Resources.prefabs["explosion"];
		player.emptyTex = emptyTex;
		player.fullTex = fullTex;
		player.fireButton = Pad("fireButton", 0.85f, 96);
		player.joyOuter = Pad("joyOuter", 0.15f, 128);
		player.joyInner = Pad("joyInner", 0.15f, 48);

		GameObject eye = new GameObject("Main Camera");
		eye.transform.position = new Vector3(0, 8, -10);
		camerascript follow = eye.AddComponent<camerascript>();
		follow.ground = ground;
		follow.player = tank;

		Text("exit", "Exit");
		Text("Score", "");
		setupscene setup = new GameObject("setup").AddComponent<setupscene>();
		setup.levelClear = Text("levelClear", "");
		setup.gameOver = Text("gameOver", "Game Over");
		setup.high = Text("high", "New High Score");
		setup.myTank = tank;
		// Every prefab field, by its name.
		foreach (FieldInfo f in typeof(setupscene).GetFields())
			if (Resources.prefabs.ContainsKey(f.Name)) f.SetValue(setup, Resources.prefabs[f.Name]);
	}

	static GUIText Text(string name, string text)
	{
		GUIText t = new GameObject(name).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	// An on-screen control, placed in screen fractions a fifth of the way up.
	static GUITexture Pad(string name, float x, float size)
	{
		GUITexture t = new GameObject(name).AddComponent<GUITexture>();
		t.transform.position = new Vector3(x, 0.2f, 0);
		t.pixelInset = new Rect(-size / 2, -size / 2, size, size);
		return t;
	}

	// Stands in for the renderer: prints what the screen shows.
	public static void Show()
	{
		string s = "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "\n";
		foreach (GUIText t in Object.FindObjectsOfType<GUIText>())
			if (t.enabled) s += "text: " + t.text + "\n";
		float empty = 0, full = 0;
		foreach ((Rect rect, Texture image, string text) d in GUI.drawn)
		{
			if (d.text != null) s += "button: [" + d.text + "]\n";
			if (d.image == emptyTex) empty = d.rect.width;
			if (d.image == fullTex) full = d.rect.width;
		}
		foreach (GUITexture t in Object.FindObjectsOfType<GUITexture>())
		{
			Rect r = t.GetScreenRect();
			if (t.enabled) s += t.gameObject.name + " at " + r.x + "," + r.y + " size " + r.width + "x" + r.height + "\n";
		}
		GameObject tank = GameObject.Find("player tank");
		if (tank != null)
		{
			Vector3 r = tank.transform.right;
			s += "level " + settings.gameLevel + "  damage bar " + (empty > 0 ? full / empty : 0).ToString("0.00", CultureInfo.InvariantCulture) + " full\n";
			s += "player " + tank.transform.position + " heading " + (Math.Round(Math.Atan2(r.x, r.z) * 180 / Math.PI) + 0) + "\n";
			foreach (enemytank e in Object.FindObjectsOfType<enemytank>()) s += "enemy " + e.transform.position + "\n";
			s += "crates " + GameObject.FindGameObjectsWithTag("target").Length + "  walls " + GameObject.FindGameObjectsWithTag("wall").Length
				+ "  mines " + GameObject.FindGameObjectsWithTag("mine").Length
				+ "  rockets " + (GameObject.FindGameObjectsWithTag("rocket").Length + GameObject.FindGameObjectsWithTag("myRocket").Length) + "\n";
			s += "camera " + GameObject.Find("Main Camera").transform.position + "\n";
		}
		Console.Write(s + "volume " + AudioListener.volume + "\n");
	}
}
