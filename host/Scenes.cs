// The scenes, as the editor would have saved them: the GameObjects that the scripts look up, with
// their tags, children and the fields set in the inspector. No logic of the game lives here.
using UnityEngine;

/// <summary>
/// Build is handed to Engine.SceneBuilder, and Engine.LoadScene calls it once it has destroyed the
/// old scene's objects. Names gives each index its loadedLevelName, and that lookup comes before
/// Build, so an index past the end fails there.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position in this array is the build index: Application.LoadLevel(string) looks the name
	/// up here, and a name not listed gives -1.
	/// </summary>
	public static readonly string[] Names = { "Menu", "Scene01", "Scene02", "Scene03", "Scene04" };

	public static void Build(int index)
	{
		// Every index but 0 (Scene01 to Scene04 alike) gets the one match layout below.
		if (index == 0) BuildMenu();
		else BuildMatch();
	}

	static void BuildMenu()
	{
		GameObject o = new GameObject("MenuManager");
		o.AddComponent<AudioSource>();
		MenuManager manager = o.AddComponent<MenuManager>();
		manager.skin = MenuUtils.getSkin();
		manager.audio_select = new AudioClip { name = "select" };
	}

	/// <summary>
	/// The default position is Vector3.zero. The parent is set before localPosition, so for a child
	/// the position is relative to its parent.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, Vector3 position = new Vector3())
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null) o.transform.parent = parent;
		o.transform.localPosition = position;
		return o;
	}

	/// <summary>
	/// The bounds share the object's position as their centre. Contacts.Hit reads that centre and
	/// its extents to place the ball on the surface.
	/// </summary>
	static GameObject Solid(string name, string tag, Vector3 center, Vector3 size)
	{
		GameObject o = Make(name, tag, null, center);
		o.AddComponent<Collider>().bounds = new Bounds(center, size);
		return o;
	}

	/// <summary>
	/// Makes an untagged object and returns the new component rather than the object.
	/// </summary>
	static T With<T>(string name, Transform parent = null) where T : Component { return Make(name, "Untagged", parent).AddComponent<T>(); }

	// A table 2.74 long and 1.525 wide, its top at y = 0 and its net at z = 0; the player plays
	// from z > 0, the CPU from z < 0.
	static void BuildMatch()
	{
		// Each half is 1.37 deep: table_R spans z 0 to 1.37 and table_L spans -1.37 to 0. Both
		// tops lie at y = -0.01 + 0.01 = 0.
		GameObject tableR = Solid("table_R", "Table_R", new Vector3(0, -0.01f, 0.685f), new Vector3(1.525f, 0.02f, 1.37f));
		GameObject tableL = Solid("table_L", "Table_L", new Vector3(0, -0.01f, -0.685f), new Vector3(1.525f, 0.02f, 1.37f));
		foreach (GameObject half in new[] { tableR, tableL }) { half.AddComponent<Renderer>(); half.AddComponent<EffectTable>(); }
		// The net spans y 0 to 0.152. At 1.83 wide it juts past the 1.525 table on both sides, and
		// its centre z of 0 is what Contacts.Hit compares the ball against.
		Solid("net", "Net", new Vector3(0, 0.076f, 0), new Vector3(1.83f, 0.152f, 0.02f));
		// The floor's top is at -0.77 + 0.01 = -0.76, which is where a floor contact puts the
		// ball.
		Solid("floor", "floor", new Vector3(0, -0.77f, 0), new Vector3(10, 0.02f, 10));

		// The ball starts at the same point as racket_R and inicial_point_racket_R, on the
		// player's side.
		GameObject ball = Make("ball", "ball", null, new Vector3(0, 0.2f, 1.8f));
		GameObject racketR = Racket("racket_R", "Racket_R", new Vector3(0, 0.2f, 1.8f));
		GameObject racketL = Racket("racket_L", "Racket_L", new Vector3(0, 0.2f, -1.8f));

		ball.AddComponent<Rigidbody>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<Collider>().bounds = new Bounds(Vector3.zero, new Vector3(0.04f, 0.04f, 0.04f));
		Bola bola = ball.AddComponent<Bola>();
		// The clips are in the order table, racket, other.
		bola.audios = new[] { new AudioClip { name = "table" }, new AudioClip { name = "racket" }, new AudioClip { name = "other" } };
		bola.shadow = Make("shadow");
		bola.racket_R = racketR;
		bola.racket_L = racketL;
		// The prefabs are kept as assets, so LoadScene neither awakes nor lists them; only their
		// Instantiate clones join the scene.
		bola.effect_trail = Prefab("effect_trail", "effect_ball_trail");
		bola.effect_beat = Prefab("effect_beat", null);
		bola.effect_floor = Prefab("effect_floor", null);

		// The camera starts at the same point as initial_point_cam, behind the player's end of the
		// table.
		GameObject camera = Make("camera", "MainCamera", null, new Vector3(0, 1.0f, 3.2f));
		Listener listener = camera.AddComponent<Listener>();
		Cam cam = camera.AddComponent<Cam>();
		cam.initial_point_cam = Make("initial_point_cam", "Untagged", null, new Vector3(0, 1.0f, 3.2f)).transform;
		cam.animation_point_cam = Make("animation_point_cam", "Untagged", null, new Vector3(0, 2.5f, 0)).transform;
		cam.ball = ball.transform;
		cam.racket_player = racketR.transform;

		JoystickAndroid joystick = Make("joystick").AddComponent<JoystickAndroid>();
		joystick.gameObject.AddComponent<GUITexture>();
		Arrow arrow = With<Arrow>("arrow");
		arrow.gameObject.AddComponent<Renderer>();

		// Player sits on racket_R and Cpu on racket_L. Contacts.Hit spots these scripts to take
		// its racket branch.
		Player player = racketR.AddComponent<Player>();
		player.ball = ball;
		player.boundSideTable = tableR;
		player.inicial_point_racket = Make("inicial_point_racket_R", "Untagged", null, new Vector3(0, 0.2f, 1.8f)).transform;
		player.arrow = arrow.gameObject;
		player.joystick = joystick;
		arrow.player = player;

		Cpu cpu = racketL.AddComponent<Cpu>();
		cpu.ball = ball;
		cpu.Inicial_point_racket = Make("inicial_point_racket_L", "Untagged", null, new Vector3(0, 0.2f, -1.8f)).transform;
		cpu.player = player;
		// The CPU is given both halves: tableR as the player's side and tableL as its own bound.
		cpu.sideTablePlayer = tableR;
		cpu.boundSideTable = tableL;

		GUIGame gui = With<GUIGame>("gui");
		gui.guiPoints_R = Points("points_R");
		gui.guiPoints_L = Points("points_L");
		gui.guiMessage = Make("message");
		gui.guiMessage.AddComponent<GUIText>();
		gui.guiMessage.AddComponent<GUITexture>();
		gui.player = player;
		gui.cpu = cpu;

		GameObject pause = Make("menu_game");
		pause.AddComponent<AudioSource>();
		MenuGame menu = pause.AddComponent<MenuGame>();
		menu.listenerSound = listener;
		// It is made inactive after its components are added. LoadScene's Awake pass skips
		// inactive objects, so MenuGame is not awoken with the rest of the scene.
		pause.active = false;

		ScoreBoard board = With<ScoreBoard>("scoreboard");
		Transform t = board.transform;
		// Shared parts of the paths are made once. After "numbers/numbers_L/number_L1", the path
		// for number_L2 finds numbers and numbers_L and adds only the new leaf.
		foreach (string part in new[] { "ScoreBoard", "numbers/numbers_L/number_L1", "numbers/numbers_L/number_L2", "numbers/numbers_R/number_R1",
			"numbers/numbers_R/number_R2", "services/service_L", "services/service_R" }) Child(t, part);
		// Five set markers are made per side, from set_R1/set_L1 to set_R5/set_L5.
		for (int i = 1; i <= 5; i++) { Child(t, "sets_R/set_R" + i); Child(t, "sets_L/set_L" + i); }

		// The referee is made last, so its Start runs after the camera's and the rackets'.
		GameObject game = Make("game");
		// The rackets' scripts are given the referee's GameObject, not its ControlGame component.
		player.controlGame = game;
		cpu.controlGame = game;
		ControlGame control = game.AddComponent<ControlGame>();
		control.racket_R = racketR;
		control.racket_L = racketL;
		control.cam = camera;
		control.ball = ball;
		control.guiGame = gui;
		control.menu = menu;
		control.skin = MenuUtils.getSkin();
	}

	static GameObject Racket(string name, string tag, Vector3 position)
	{
		GameObject racket = Make(name, tag, null, position);
		// With gravity off, Engine.Physics moves the rackets only by their velocity.
		racket.AddComponent<Rigidbody>().useGravity = false;
		racket.AddComponent<Collider>().bounds = new Bounds(Vector3.zero, new Vector3(0.16f, 0.16f, 0.02f));
		foreach (string part in new[] { "rubber_back", "rubber_front", "handle", "base" }) Make(part, "Untagged", racket.transform).AddComponent<Renderer>();
		// This child marks a point 0.15 above the racket's origin.
		Make("inicial_point", "Untagged", racket.transform, new Vector3(0, 0.15f, 0));
		return racket;
	}

	static GameObject Points(string name)
	{
		GameObject o = Make(name);
		// Each points display has two children: flag_and_points, with a text and a texture, and
		// status, with a texture only.
		GameObject flag = Make("flag_and_points", "Untagged", o.transform);
		flag.AddComponent<GUIText>();
		flag.AddComponent<GUITexture>();
		Make("status", "Untagged", o.transform).AddComponent<GUITexture>();
		return o;
	}

	// Walks a '/' path, making each missing child; the last one gets a Renderer.
	static void Child(Transform root, string path)
	{
		Transform at = root;
		// Intermediate parts get a Renderer only when some other path ends at them.
		foreach (string part in path.Split('/')) at = at.Find(part) ?? Make(part, "Untagged", at).transform;
		at.gameObject.AddComponent<Renderer>();
	}

	// An effect prefab: it removes itself after a second; the trail has its particle child.
	static GameObject Prefab(string name, string particles)
	{
		GameObject o = Make(name);
		o.AddComponent<Destroy>().timeLife = 1f;
		if (particles != null) Make(particles, "Untagged", o.transform).AddComponent<ParticleEmitter>();
		// As an asset it drops out of Engine.Objects, so FindWithTag, Awake and the screenshot
		// skip it; only clones made from it are in play.
		Engine.MakeAsset(o);
		return o;
	}
}

/// <summary>Typed contacts: the physics stand-in has no collision detection.</summary>
public static class Contacts
{
	/// <summary>
	/// A racket contact calls the ball's OnTriggerEnter (the racket's code sets the ball's velocity);
	/// a table, net or floor contact puts the ball on that surface, turns its velocity away from it and
	/// calls OnCollisionEnter.
	/// </summary>
	public static void Hit(string tag)
	{
		// FindWithTag returns the first non-destroyed, non-asset object with the tag, whether it
		// is active or not.
		GameObject ball = Engine.FindWithTag("ball"), other = Engine.FindWithTag(tag);
		if (ball == null || other == null) { Engine.Log("[host] nothing tagged " + tag + " to hit"); return; }
		// The racket case is chosen by the scripts on the object, not by its tag. The only tag
		// checked by name is "Net".
		if (other.GetComponent<Player>() != null || other.GetComponent<Cpu>() != null)
		{
			// The ball hears of the contact before the racket does.
			Engine.SendToObject(ball, "OnTriggerEnter", other.collider);
			Engine.SendToObject(other, "OnTriggerEnter", ball.collider);
			return;
		}
		Rigidbody body = ball.rigidbody;
		Bounds b = other.collider.bounds;
		Vector3 v = body.velocity, p = ball.transform.position;
		// For the net, the z velocity points away from the net on the ball's side: at z = 0.3, v.z
		// becomes +|v.z|. For any other surface, y velocity turns upward and the ball sits on the
		// top face, at y 0 for a table half or -0.76 for the floor. x and z are kept.
		if (tag == "Net") { v.z = p.z >= b.center.z ? Mathf.Abs(v.z) : -Mathf.Abs(v.z); }
		else { v.y = Mathf.Abs(v.y); p.y = b.center.y + b.extents.y; }
		ball.transform.position = p;
		body.velocity = v;
		// Both messages go out after the ball has been moved and turned, so their handlers see the
		// new position and velocity.
		Engine.SendToObject(ball, "OnCollisionEnter", new Collision { gameObject = other });
		Engine.SendToObject(other, "OnCollisionEnter", new Collision { gameObject = ball });
	}
}
