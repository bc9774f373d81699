// The start program: plays the engine's part for the game. It builds the levels in code from the
// game's own classes, loads "start", then reads one command a line and shows the level as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Start only registers the levels and plays the first frame, so the start level's objects
		// exist before the first Show prints them.
		Start();
		Console.WriteLine(Show());
		// Each input line is one command; Command returns null when it worked, and then the level
		// is printed, otherwise its message is printed in place of the level. The loop ends when
		// ReadLine returns null at end of input.
		for (string line; (line = Console.ReadLine()) != null; ) Console.WriteLine(Command(line) ?? Show());
	}

	public static void Start()
	{
		Engine.levels["start"] = BuildStart;
		// Each pass of the foreach gets its own room variable, so each lambda builds its own room
		// and the four builders do not share the last name.
		foreach (string room in new string[] { "left", "right", "up", "down" }) Engine.levels[room] = () => BuildRoom(room);
		// LoadLevel only marks the level as pending, and the following Frame runs the builder and
		// then sends Awake, OnEnable and Start. When Start is called again on a loaded level, that
		// frame first updates the old objects and then clears them.
		Application.LoadLevel("start");
		Engine.Frame();
	}

	static GameObject Make(string name, float x = 0, float y = 0)
	{
		// The GameObject constructor adds the object to Engine.objects, so whatever a builder
		// makes joins the level that is loading.
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static void BuildStart()
	{
		Make("Main Camera").AddComponent<Camera>();
		Make("UI Root").AddComponent<UIPanel>().width = 640;
		GameObject top = Make("Top");
		top.AddComponent<UISprite>().SetDimensions(100, 80);
		top.AddComponent<TopWidth>();
		GameObject view = Make("Viewport");
		view.AddComponent<Camera>();
		UIViewport viewport = view.AddComponent<UIViewport>();
		// Through the main camera's WorldToScreenPoint (96 pixels a unit on the 640 by 960
		// screen), these corners land at (128, 768) and (512, 384). As screen fractions that is x
		// 0.2, y 0.4, width 0.6 and height 0.4, the rect the test expects.
		viewport.topLeft = Make("TopLeft", -2, 3).transform;
		viewport.bottomRight = Make("BottomRight", 2, -1).transform;
		viewport.fullSize = 5;
		Make("GameManager").AddComponent<GameManager>();
		Make("Play").AddComponent<Play>();
		Make("Rate").AddComponent<Rate>();
		Make("LeaderBoard").AddComponent<LeaderBoard>();
		GameObject loveit = Make("loveit");
		loveit.AddComponent<UISprite>().SetDimensions(300, 200);
		// GameObject.Find skips inactive objects, so loveit is found only once something activates
		// it.
		loveit.SetActive(false);
		Make("RateControl").AddComponent<RateControl>().loveit = loveit;
		foreach (string key in new string[] { "Best", "Last" }) {
			GameObject label = Make(key);
			label.AddComponent<UILabel>();
			// The keys Best and Last are also the PlayerPrefs keys that Show prints.
			label.AddComponent<ScoreStart>().wichInt = key;
		}
	}

	/// <summary>
	/// All four rooms are laid out the same way, and only compactDir, the room's own name, differs
	/// between them.
	/// </summary>
	static void BuildRoom(string room)
	{
		GameObject compactor = Make("Compactor");
		compactor.AddComponent<Animator>();
		Make("GameManager").AddComponent<GameManager>().compactor = compactor;
		GameObject player = Make("Player");
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		PlayerManager manager = player.AddComponent<PlayerManager>();
		manager.woosh1 = new AudioClip { name = "woosh1" };
		manager.woosh2 = new AudioClip { name = "woosh2" };
		manager.woosh3 = new AudioClip { name = "woosh3" };
		manager.woosh4 = new AudioClip { name = "woosh4" };
		manager.crush = new AudioClip { name = "crush" };
		manager.compactor = compactor;
		manager.compactDir = room;
		Make("TouchControl").AddComponent<TouchControl>();
		GameObject score = Make("Score");
		score.AddComponent<UILabel>();
		score.AddComponent<ScoreUpdate>();
		GameObject wall = Make("Wall");
		// With the layer table, Wall is layer 8 and the exit's RightDirection is layer 9.
		wall.layer = LayerMask.NameToLayer("Wall");
		wall.AddComponent<Collider2D>();
		GameObject exit = Make("Exit");
		exit.layer = LayerMask.NameToLayer("RightDirection");
		exit.AddComponent<Collider2D>();
	}

	static bool Number(string word, out float value)
	{
		// The invariant culture makes "0.02" parse the same way on any machine, and
		// NumberStyles.Float also takes a sign and an exponent.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// Gives one command's input and plays a frame; says what it could not do, or null.
	public static string Command(string line)
	{
		// Repeated spaces give no empty words, and an empty line gives the verb "", which ends in
		// "cannot read".
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		float x, y;
		if (verb == "wait" && words.Length == 2 && Number(words[1], out x)) {
			// Play runs its own frames, 20 ms each, so wait returns before the single frame the
			// other commands add. For example, "wait 0.26" plays 13 frames.
			Engine.Play(x);
			return null;
		}
		if (verb == "swipe" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y)) EasyTouch.RaiseDrag(x, y);
		else if ((verb == "click" || verb == "hit" || verb == "enter") && words.Length == 2) {
			GameObject target = GameObject.Find(words[1]);
			GameObject player = verb == "click" ? target : GameObject.Find("Player");
			// The && binds tighter than ||, so the collider check applies only to enter. A failed
			// command returns before any frame, so no time passes.
			if (target == null || player == null || verb == "enter" && target.GetComponent<Collider2D>() == null) return "cannot " + line + " in this level";
			if (verb == "click") target.SendMessage("OnClick");
			else if (verb == "hit") player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target, relativeVelocity = player.GetComponent<Rigidbody2D>().velocity });
			else player.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
		}
		else return "cannot read: " + line;
		// After a swipe, click, hit or enter, exactly one frame plays.
		Engine.Frame();
		return null;
	}

	static void Add<T>(List<string> seen, GameObject g, Func<T, string> what) where T : Component
	{
		T component = g.GetComponent<T>();
		// An object without a component of type T adds nothing to the list.
		if (component != null) seen.Add(what(component));
	}

	public static string Show()
	{
		// Best and Last are read from the prefs file each time, so values written during play show
		// up at once.
		string text = string.Format("level {0}, points {1}, Best {2}, Last {3}", Application.loadedLevelName, GameManager.points, PlayerPrefs.GetInt("Best"), PlayerPrefs.GetInt("Last"));
		// Objects are listed in the order they were made, and inactive ones are left out.
		foreach (GameObject g in Engine.objects.Where(o => o.activeSelf)) {
			List<string> seen = new List<string>();
			Add<UILabel>(seen, g, l => "label " + l.text);
			Add<UISprite>(seen, g, s => "sprite " + s.width + "x" + s.height);
			Add<Rigidbody2D>(seen, g, r => "velocity " + r.velocity);
			Add<Animator>(seen, g, a => "animator speed " + a.speed + string.Concat(a.bools.Select(b => " " + b.Key + "=" + b.Value)));
			Add<AudioSource>(seen, g, a => a.played == null ? "silent" : "played " + a.played.name);
			Add<Camera>(seen, g, c => "camera " + c.rect + " size " + c.orthographicSize);
			// An object with none of the listed components, such as GameManager, is not printed.
			if (seen.Count > 0) text += "\n  " + g.name + ": " + string.Join(", ", seen);
		}
		return Application.openedURL == null ? text : text + "\npage opened: " + Application.openedURL;
	}
}
