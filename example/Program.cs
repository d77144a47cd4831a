// The host's part: what the engine's editor and player would do for these scripts. It builds the
// scenes and prefabs in code (Scenes*.cs), starts the game-server stand-in, loads the first scene,
// then reads commands from standard input and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	public static void Main(string[] args)
	{
		Start();
		EngineHost.LoadScene(args.Length > 0 ? args[0] : "Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	/// <summary>Starts the server stand-in and registers the scenes and prefabs (once a process).</summary>
	public static void Start()
	{
		if (started) return;
		started = true;
		NDatabase.serverUrl = GameServer.Start(Environment.GetEnvironmentVariable("WORDGAME_SERVER_DATA") ?? Path.Combine(Environment.CurrentDirectory, "server-data", "players.json"));
		// The sign-in stand-in's picture, unless set: the server's placeholder image.
		if (Environment.GetEnvironmentVariable("WORDGAME_FB_PICTURE") == null) Environment.SetEnvironmentVariable("WORDGAME_FB_PICTURE", NDatabase.serverUrl + "avatar.png");
		RegisterScenes();
	}

	static bool started;

	static void RegisterScenes()
	{
		RegisterStart();
		RegisterMenu();
		RegisterGame();
	}

	public static void Command(string line)
	{
		string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "send":
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
				break;
			case "click":
				Button button = Find(w[1]).GetComponent<Button>();
				// The engine's input reaches only an interactable button that is active in the hierarchy.
				if (button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
				else Console.WriteLine(w[1] + " can't be tapped");
				break;
			case "key":
				EngineHost.PressKey(Enum.Parse<KeyCode>(w[1], true));
				break;
			case "net":
				EngineHost.Online = w[1] == "on";
				break;
			case "scene":
				EngineHost.LoadScene(w[1]);
				break;
			case "dump":
				foreach (GameObject g in w.Length > 1 ? Find(w[1]).GetComponentsInChildren<Transform>(true).Select(t => t.gameObject) : EngineHost.SceneObjects)
				{
					Console.WriteLine(Describe(g));
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static object Arg(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	/// <summary>An object of the scene by its name or its path ("Parent/Child"), inactive ones too.</summary>
	public static GameObject Find(string nameOrPath)
	{
		GameObject g = EngineHost.SceneObjects.FirstOrDefault(o => o.name == nameOrPath || PathOf(o) == nameOrPath);
		if (g == null) throw new ArgumentException("no object " + nameOrPath);
		return g;
	}

	static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

	static string Describe(GameObject g)
	{
		Transform t = g.transform;
		string s = string.Format(CultureInfo.InvariantCulture, "{0} active={1} pos=({2:0.##},{3:0.##}) scale={4:0.##} rotZ={5:0.#}", PathOf(g), g.activeInHierarchy, t.localPosition.x, t.localPosition.y, t.localScale.x, t.localEulerAngles.z);
		if (t is RectTransform r) s += string.Format(CultureInfo.InvariantCulture, " size=({0:0.##},{1:0.##})", r.sizeDelta.x, r.sizeDelta.y);
		// The mesh that the UI built: its first and last vertex (draw order), its lowest and highest.
		if (g.GetComponent<Graphic>() is Graphic m && m.mesh.Count > 0)
		{
			List<UIVertex> v = m.mesh.OrderBy(x => x.position.y).ToList();
			s += $" mesh={v.Count} first={m.mesh[0].color} last={m.mesh[^1].color} bottom={v[0].color} top={v[^1].color}";
		}
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Text x) s += " text=\"" + x.text.Replace("\n", "\\n") + "\"";
			if (c is Image i) s += string.Format(CultureInfo.InvariantCulture, " sprite={0} color={1} fill={2:0.##}", i.sprite ? i.sprite.name : "-", i.color, i.fillAmount);
			if (c is CanvasGroup cg) s += string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", cg.alpha);
			if (c is AudioSource a) s += string.Format(CultureInfo.InvariantCulture, " clip={0} volume={1:0.##} playing={2}", a.clip ? a.clip.name : "-", a.volume, a.isPlaying);
		}
		return s;
	}

	// Builders for the scenes: objects are UI objects (RectTransform) as in a canvas.
	public static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	public static T Make<T>(string name, Transform parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();
	public static Text Label(string name, Transform parent, string text = "") { Text t = Make<Text>(name, parent); t.text = text; return t; }
	public static Image Img(string name, Transform parent) => Make<Image>(name, parent);
	public static Button Btn(string name, Transform parent) => Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
	/// <summary>An object outside the scene that Instantiate copies; build its children with Make.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject g = EngineHost.NewPrefab(name);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	/// <summary>A blank placeholder for missing art.</summary>
	public static Sprite Blank(string name)
	{
		if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), Vector2.zero);
		return s;
	}

	/// <summary>A silent clip of the given length standing for a sound asset.</summary>
	public static AudioClip Clip(string name, float seconds = 2f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
}
