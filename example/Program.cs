// The host's part of the game, which Unity's scenes and player do in the game: it builds the three
// levels in code, runs the frames and takes typed commands (wait S, tap NAME, drag DX, back, quit).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Level 0 is a single object named logo carrying LogoScript. Engine.Load calls the entry for
	/// the index it is given, so an index not set here throws there. The platform is set once,
	/// before Main loads the first level.
	/// </summary>
	public static void Register()
	{
		Engine.Levels[0] = () => Make("logo").AddComponent<LogoScript>();
		Engine.Levels[1] = Runner;
		Engine.Levels[2] = Tree;
		Application.platform = RuntimePlatform.Android;
	}

	/// <summary>
	/// With no parent, the object stays at the root. During a level build, SetActive only stores
	/// the flag, and Engine.Load wakes the active behaviours once the builder returns, so the
	/// references assigned after AddComponent are in place before Awake runs.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	/// <summary>
	/// The sprite shows the art named like its object, so the printed sprite= value starts as the
	/// object's name.
	/// </summary>
	static T Sprite<T>(string name, GameObject parent = null, bool active = true) where T : tk2dBaseSprite, new()
	{
		var sprite = Add<T>(name, parent, active);
		sprite.SetSprite(name);
		return sprite;
	}

	/// <summary>A button is named after the handler it calls on the target.</summary>
	static tk2dUIItem Button(string handler, GameObject parent, GameObject target)
	{
		// The collider matters because a frame sends OnMouseDown only to a hit object that has
		// one. tk2dUIItem then sends the handler name to every component of the target.
		var item = Add<tk2dUIItem>(handler, parent);
		item.gameObject.AddComponent<BoxCollider>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = handler;
		return item;
	}

	static Transform At(string name, GameObject parent, float x, float y)
	{
		var t = Make(name, parent).transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	static void Runner()
	{
		// The MainCamera tag makes this Camera.main, which both Drag and the drag command need.
		var camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		// The three sources are shared: the same objects go to StartGUI and GUIManager further
		// down.
		AudioSource startMusic = Add<AudioSource>("startMusic"), gameMusic = Add<AudioSource>("gameMusic"), overMusic = Add<AudioSource>("overMusic");

		var title = Sprite<tk2dSprite>("GameStart").gameObject;
		// As a child of the title, the best score text is printed and found only while the title
		// is active.
		var bestScore = Add<tk2dTextMesh>("bestScore", title);
		var menu = Make("startGUI");
		var start = menu.AddComponent<StartGUI>();
		// Each of these buttons targets the menu itself, so its message reaches StartGUI.
		foreach (var handler in new[] { "newGame", "help", "ShareButton", "fankui" })
			Button(handler, menu, menu);
		start.musicbutton = Button("musicButton", menu, menu).gameObject.AddComponent<tk2dSlicedSprite>();
		var helpBG = Sprite<tk2dSprite>("helpBG", null, false).gameObject;
		helpBG.AddComponent<BoxCollider>();
		var help = helpBG.AddComponent<Help>();
		help.helpBG = helpBG;
		help.startGUI = menu;

		var main = Make("MainGame");
		var gui = main.AddComponent<GUIManager>();
		gui.PauseButton = Button("PauseOnClik", main, main);
		gui.pauseBG = Sprite<tk2dSprite>("pauseBG", main, false);
		// These buttons hang under panels built inactive, so tap cannot find them until their
		// panel is shown.
		Button("PauseContinue", gui.pauseBG.gameObject, main);
		Button("PauseToStart", gui.pauseBG.gameObject, main);
		gui.OverBG = Sprite<tk2dSprite>("OverBG", main, false);
		var over = gui.OverBG.gameObject;
		gui.score = Add<tk2dTextMesh>("score", over);
		gui.bestScore2 = Add<tk2dTextMesh>("bestScore2", over);
		gui.newRecord = Sprite<tk2dSprite>("newRecord", over).gameObject;
		gui.Record = Add<tk2dSpriteAnimator>("Record", gui.newRecord).gameObject;
		Button("ReStartOnClik", over, main);
		Button("returnStartBG", over, main);
		gui.QiutBG = Make("QiutBG", main, false);
		Button("quitButton", gui.QiutBG, main);
		Button("noButton", gui.QiutBG, main);
		gui.Score = Add<tk2dTextMesh>("Score", main);
		// Chained assignments hand both managers the very same objects.
		gui.bestScore = start.bestScore = bestScore;
		gui.gameStart = start.GameStart = title;
		gui.startGUI = start.startGUI = menu;
		start.helpBG = helpBG;
		start.MainGame = main;
		gui.startMusic = start.startMusic = startMusic;
		gui.gameMusic = start.gameMusic = gameMusic;
		gui.overMusic = start.overMusic = overMusic;

		var player = Sprite<tk2dSprite>("player", main).gameObject.AddComponent<PlayerController>();
		player.transform.position = new Vector3(0, -250, 0);
		player.gameObject.AddComponent<tk2dSpriteAnimator>();
		// The overlap test halves the summed box sizes. A 60 by 60 player therefore meets a wall
		// of width 176 when their centres are less than 118 apart in x and less than 60 apart in
		// y.
		player.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		// Left and right just inside the widest row of walls, which spans -440 to 440.
		player.border_left = At("border_left", main, -430, 0);
		player.border_right = At("border_right", main, 430, 0);
		// Up and down sit at ±720, half the camera's 1440-pixel height, so with the camera at y 0
		// they mark the screen's top and bottom edges.
		player.border_up = At("border_up", main, 0, 720);
		player.border_down = At("border_down", main, 0, -720);
		player.effect = Add<tk2dSpriteAnimator>("effect", player.gameObject, false);
		// Each loaded clip carries its path as its name, which is what the sounds= list prints.
		player.jump = (AudioClip)Resources.Load("jump");
		player.dowm = (AudioClip)Resources.Load("dowm");
		player.wall = (AudioClip)Resources.Load("wall");
		player.enter = (AudioClip)Resources.Load("enter");

		gui.StartBG = Sprite<tk2dSprite>("StartBG", main);
		// A box as large as the camera's screen, 960 by 1440, so the start background can be hit
		// anywhere.
		gui.StartBG.gameObject.AddComponent<BoxCollider>().size = new Vector3(camera.pixelWidth, camera.pixelHeight, 1);
		var startBG = gui.StartBG.gameObject.AddComponent<StartBG>();
		startBG.tapColor = Sprite<tk2dSprite>("tapColor", gui.StartBG.gameObject).gameObject;
		startBG.player = player.gameObject;

		// Nine templates: three lane widths (L 176, M 146, S 117), each as a mainwall, a wall2 and
		// a wall1.
		var walls = Add<GameController>("GameController", main);
		walls.mainWallL = Wall("mainWallL", "mainwall", 176);
		walls.downWallL = Wall("downWallL", "wall2", 176);
		walls.upWallL = Wall("upWallL", "wall1", 176);
		walls.mainWallM = Wall("mainWallM", "mainwall", 146);
		walls.downWallM = Wall("downWallM", "wall2", 146);
		walls.upWallM = Wall("upWallM", "wall1", 146);
		walls.mainWallS = Wall("mainWallS", "mainwall", 117);
		walls.downWallS = Wall("downWallS", "wall2", 117);
		walls.upWallS = Wall("upWallS", "wall1", 117);
		Sprite<tk2dSprite>("background", main).gameObject.AddComponent<BGMove>();
		Sprite<tk2dSprite>("cloud", main).gameObject.AddComponent<CloudMove>();
	}

	/// <summary>An inactive template that the pool clones, its collider as wide as its lane.</summary>
	static WallMove Wall(string name, string tag, float width)
	{
		// Built inactive and at the root, a template takes part in neither frames nor overlap
		// tests. Instantiate copies activeSelf, so clones of it also start inactive.
		var wall = Sprite<tk2dSprite>(name, null, false).gameObject.AddComponent<WallMove>();
		wall.tag = tag;
		wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(width, 60, 1);
		return wall;
	}

	static void Tree()
	{
		AudioSource startMusic = Add<AudioSource>("startMusic"), gameMusic = Add<AudioSource>("gameMusic");
		var menu = Make("menu");
		var gui = menu.AddComponent<TreeGUIManager>();
		foreach (var handler in new[] { "help", "book", "newGame", "retrunStart" })
			Button(handler, menu, menu);
		gui.gameStart = Sprite<tk2dSprite>("gameStart").gameObject;
		gui.startMusic = startMusic;
		gui.gameMusic = gameMusic;

		// The play area starts hidden, with a 400 by 600 box, and its children, built active,
		// appear with it.
		gui.Maingame = Make("Maingame", null, false);
		gui.Maingame.AddComponent<BoxCollider>().size = new Vector3(400, 600, 1);
		var game = gui.Maingame.AddComponent<TreeBGController>();
		game.Kettle = Add<tk2dSpriteAnimator>("Kettle", gui.Maingame, false).gameObject;
		game.growp = Sprite<tk2dClippedSprite>("growp", gui.Maingame);
		game.water = Sprite<tk2dClippedSprite>("water", gui.Maingame);
		game.tree = Add<tk2dSpriteAnimator>("tree", gui.Maingame);
		game.Bomb = Add<tk2dSpriteAnimator>("Bomb", gui.Maingame, false);
		// Setting the clip name lets a later Play() without arguments play the bomb.
		game.Bomb.clipName = "Bomb";
		game.endBG = Sprite<tk2dSprite>("endBG", gui.Maingame).gameObject;
		// This button lies on the end panel but sends to the play area, where TreeBGController
		// receives it.
		Button("newTree", game.endBG, gui.Maingame);

		gui.helpBG = Make("helpBG", null, false);
		gui.helpBG.AddComponent<BoxCollider>();
		gui.helpBG.AddComponent<HelpController>().help = Sprite<tk2dSprite>("helpPage", gui.helpBG);

		gui.bookBG = Make("bookBG", null, false);
		var book = gui.bookBG.AddComponent<BookController>();
		// The book's buttons target the book panel, where BookController receives them.
		book.before = Button("beforeButton", gui.bookBG, gui.bookBG);
		book.next = Button("nextButton", gui.bookBG, gui.bookBG);
		Button("colse", gui.bookBG, gui.bookBG);
		book.tree = Add<tk2dSpriteAnimator>("bookTree", gui.bookBG);
	}
}

public static class Program
{
	static void Main(string[] args)
	{
		Levels.Register();
		// An optional first argument picks the level, and int.Parse throws on anything but an
		// integer. One frame runs so that Start methods have run before the first print.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Engine.Frame();
		Print();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// Splits into at most two parts: "tap Main Camera" gives command tap and argument
			// "Main Camera", since object names can hold spaces.
			var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1].Trim() : "";
			float number;
			bool isNumber = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			// drag always looks for the player. Find skips inactive objects, so a hidden button
			// counts as not on screen.
			var target = GameObject.Find(command == "drag" ? "player" : argument);
			if (command == "wait" && isNumber) {
				// Whole frames of 0.02 s: wait 1 runs 50 frames, while wait 0.005 runs none.
				Engine.Wait(number);
			} else if (command == "tap" && target != null) {
				Engine.Tap(target);
			} else if (command == "drag" && isNumber && target != null && Camera.main != null) {
				Drag(target, number);
			} else if (command == "back" && argument == "") {
				// back takes no argument and presses Escape for one frame.
				Engine.Key(KeyCode.Escape);
			} else {
				// && binds tighter than ||, so a tap without a target, or a numeric drag without a
				// player, reports not on screen. Every other failure, including a drag with no
				// main camera, is unknown. continue skips the print.
				Console.WriteLine((command == "tap" || command == "drag" && isNumber) && target == null ? "not on screen: " + (command == "tap" ? argument : "player") : "unknown command: " + line);
				continue;
			}
			Print();
		}
	}

	/// <summary>Presses at the player's screen point, moves sideways over four frames and releases.</summary>
	public static void Drag(GameObject player, float dx)
	{
		var camera = Camera.main;
		var at = player.transform.position - camera.transform.position + new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0);
		// No hit object is passed, so no button gets OnMouseDown; only mouse-position and button
		// polling see the drag.
		Engine.Press(at);
		for (int i = 1; i <= 4; i++)
			Engine.Move(at + new Vector3(dx * i / 4, 0, 0));
		Engine.Release();
	}

	/// <summary>What the screen would show: each active object, the music that plays, the sounds played since the last print.</summary>
	static void Print()
	{
		// The distance truncates the static score to whole metres, so 12.9 prints 12.
		Console.WriteLine("--- time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, distance " + (int)GUIManager.scoreNum + " m");
		// Objects print in creation order, and inactive ones, including children of inactive
		// parents, are skipped.
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy)) {
			var shows = go.name + " " + go.transform.position;
			var text = go.GetComponent<tk2dTextMesh>();
			var sprite = go.GetComponent<tk2dBaseSprite>();
			var animator = go.GetComponent<tk2dSpriteAnimator>();
			var audio = go.GetComponent<AudioSource>();
			if (text != null)
				shows += " text=" + text.text;
			if (sprite != null)
				shows += " sprite=" + sprite.spriteName + " alpha=" + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture);
			if (sprite is tk2dClippedSprite clipped)
				shows += " clip=" + clipped.ClipRect;
			if (animator != null)
				shows += " animation=" + animator.clipName;
			if (audio != null && audio.isPlaying)
				shows += " music volume=" + audio.volume;
			if (audio != null && audio.played.Count > 0)
				shows += " sounds=" + string.Join(",", audio.played.Select(c => c.name));
			// Clearing after printing makes each print list only new one-shot sounds. Sources on
			// skipped objects keep theirs until they show.
			audio?.played.Clear();
			Console.WriteLine(shows);
		}
	}
}
