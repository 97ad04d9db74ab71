// The host example: does what the Unity player and the scene files would do. It builds the few
// objects each scene needs, in code, and feeds typed commands to the engine stand-in's player loop.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The first argument is the build index to open, 0 (Loading) when there is none; a non-numeric
// argument throws here, outside the loop's try.
Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
// The loop stops once Application.Quit has set Engine.Quit, or when standard input ends and
// ReadLine gives null.
for (string line; !Engine.Quit && (line = Console.ReadLine()) != null;)
{
	// Game methods run through MethodInfo.Invoke, which wraps their exceptions, so the inner
	// message is printed; a failing line ends only itself, and the next line is still read.
	try { Host.Run(line); }
	catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
}

/// <summary>The scenes, by build index, as their scene files would lay them out.</summary>
public static class Scenes
{
	/// <summary>
	/// The position in this array is the build index; Engine.Load takes loadedLevelName from it, so
	/// an index past 8 throws before any scene is built.
	/// </summary>
	public static readonly string[] Names = { "Loading", "MainMenu", "LevelSelection", "1", "2", "3", "4", "5", "MenuNGUI" };

	public static void Build(int index)
	{
		// Indexes 3 to 7, the five missions, fall through to default and all get the same layout.
		switch (index)
		{
			case 0:
				var splash = new GameObject("Loading").AddComponent<LoadScence>();
				// Set reaches non-public fields too, so LoadScence's private fields can be filled;
				// the boxed value must match the field's type (1 is int, 1.5f is float) or
				// SetValue throws.
				Set(splash, "ScenceName", 1);
				Set(splash, "WaitTime", 1.5f);
				break;
			case 1:
				// Add gives every public Rect, GUIStyle and Texture2D field of the menu a value,
				// so its OnGUI draws without any scene data.
				Add<MainManu>(new GameObject("MainMenu")).gameObject.AddComponent<AudioSource>();
				new GameObject("Admob").AddComponent<AdmobInterstitial>();
				new GameObject("SDKManager").AddComponent<SDKManager>();
				break;
			case 2:
				Add<LevelSelection_D>(new GameObject("LevelSelection")).gameObject.AddComponent<AudioSource>();
				break;
			case 8:
				var menu = new GameObject("MenuNGUI");
				menu.AddComponent<MenuNGUI>();
				menu.AddComponent<AudioSource>();
				// Only Main-Menu starts at full scale; help and quit start at zero, as PlayReverse
				// would leave them.
				foreach (var panel in new[] { "Panel-Help", "Panel-quit", "Main-Menu" })
					new GameObject(panel).AddComponent<TweenScale>().transform.localScale = panel == "Main-Menu" ? Vector3.one : Vector3.zero;
				foreach (var widget in new[] { "Music-On", "Music-Off", "Sound-On", "Sound-Off" })
					new GameObject(widget).AddComponent<UIWidget>().alpha = widget.EndsWith("On") ? 1 : 0;
				break;
			default:
				Mission();
				break;
		}
	}

	/// <summary>One layout for all five missions: the player at the origin facing +z.</summary>
	static void Mission()
	{
		var hole = new GameObject("BulletHole");
		var flash = new GameObject("MuzzleFlash");
		var blood = new GameObject("BloodSplat");

		// The Player keeps the default 0.5 collider radius, so it reaches a radius 1 trigger when
		// the centres are less than 1.5 apart.
		var player = Body("Player", 0, 0, "Player");
		player.AddComponent<AudioSource>();
		player.AddComponent<LineRenderer>();
		var anim = player.AddComponent<Animator>();
		// Each tie sends its method, with argument 1, to the player's behaviours in the animation
		// step of the frame the bool turns true, if it is still true then.
		anim.AddEvent("Death", "Playerdeath", 1);
		anim.AddEvent("Reload", "ReloadFalse", 1);
		anim.AddEvent("GranadeThrow", "ThrowFalse", 1);
		var weapon = player.AddComponent<Weapon>();
		weapon.Muzzle = player.transform;
		weapon.Crosshair = new GameObject("Crosshair").transform;
		weapon.BulletHole = hole;
		weapon.MuzzleFlash = flash;
		weapon.BloodSplat = blood;
		weapon.FireDelay = 0.1f;
		weapon.ammo = 100;
		var rotate = player.AddComponent<MouseRotate>();
		// AimTarget is placed 10 ahead on +z and the camera 3 behind the player.
		rotate.Aim = Place(new GameObject("AimTarget"), 0, 10).transform;
		rotate.CamposAngles = Place(new GameObject("Camera"), 0, -3).transform;
		rotate.CamposAngles.gameObject.AddComponent<Camera>();
		new GameObject("Look").transform.position = new Vector3(0, 1.5f, 0);
		player.AddComponent<Greande>();
		player.AddComponent<PlayerMotor>();
		player.AddComponent<WeaponChange>();
		player.AddComponent<playerhealth>();

		var master = Add<GameMaster>(new GameObject("GameMaster"));
		master.gameObject.AddComponent<AudioSource>();
		// Add gave this rect a width of 150 on the grid; this widens it to 200.
		master.healthR.width = 200;
		master._weapon = weapon;
		new GameObject("CF-FPP").AddComponent<TouchController>();
		new GameObject("Image").AddComponent<Image>();
		new GameObject("SDKManager").AddComponent<SDKManager>();
		new GameObject("MP5");
		new GameObject("AK47");
		new GameObject("Sniper");

		// The first enemy stands 8 ahead of the player, the second 12 to its side, so both are in
		// the scene from the start.
		var first = Enemy("enemy", 0, 8, "HitLift").AddComponent<enemy>();
		first.BulletSpawn = first.transform;
		first.Muzzle = flash;
		first.audio = first.GetComponent<AudioSource>();
		var second = Enemy("enemy2", 12, 0, "HitLeft").AddComponent<enemy2>();
		second.BulletSpawn = second.transform;
		second.Target1 = Place(new GameObject("Target1"), 13, 3);
		second.Muzzle = flash;
		second.FireDelay = 0.8f;
		second.audio = second.GetComponent<AudioSource>();

		// The tags match the ones playerhealth checks: moving the Player to (-4, 0, -7) leaves 1
		// between the centres, under 1.5, so the next physics step sets PickHealth.
		var health = Body("Pickup_Health", -4, -8, "PickUp").AddComponent<PickUps>();
		health.arrow = Place(new GameObject("arrow"), -4, -7);
		var ammo = Body("Ammo_Sniper", -8, -4, "Ammo").AddComponent<PickUps>();
		foreach (var pick in new[] { health, ammo })
		{
			pick.audio = pick.gameObject.AddComponent<AudioSource>();
			pick.GetComponent<Collider>().isTrigger = true;
			pick.GetComponent<Collider>().radius = 1;
		}
		// A radius 1 solid collider, so touching the car sends OnCollisionEnter rather than a
		// trigger message.
		Body("Car", 0, -10, "car").GetComponent<Collider>().radius = 1;
	}

	static GameObject Enemy(string name, float x, float z, string hitEvent)
	{
		var go = Body(name, x, z, "enemy");
		// Each enemy turns toward the origin: at (0, 0, 8) the direction (0, 0, -8) gives a yaw of
		// 180 degrees.
		go.transform.rotation = Quaternion.LookRotation(-go.transform.position);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>().AddEvent("Hit", hitEvent, 1);
		go.AddComponent<AudioSource>();
		go.AddComponent<bulletSpawn>();
		return go;
	}

	static GameObject Body(string name, float x, float z, string tag)
	{
		var go = Place(new GameObject(name), x, z);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	static GameObject Place(GameObject go, float x, float z)
	{
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>Adds a GUI script with its rects laid out on a grid and a named style or texture in each slot.</summary>
	static T Add<T>(GameObject go) where T : Component, new()
	{
		var c = go.AddComponent<T>();
		int i = 0;
		foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Rects fill rows of eight, 158 apart across and 70 down, each 150 by 60; the ninth (i
			// = 8) lands at (10, 80). Only Rect fields advance i.
			if (f.FieldType == typeof(Rect)) f.SetValue(c, new Rect(10 + i % 8 * 158, 10 + i++ / 8 * 70, 150, 60));
			// A style carries its field's name, so a button drawn with empty text shows that name
			// in the "screen" listing.
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D { name = f.Name });
		}
		return c;
	}

	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}

/// <summary>The typed commands, one a line.</summary>
public static class Host
{
	public static void Start(int scene)
	{
		// SceneNames and BuildScene must be set before the first Load, which reads both.
		Engine.SceneNames = Scenes.Names;
		Engine.BuildScene = Scenes.Build;
		Engine.Load(scene);
	}

	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string rest = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			// Seconds become 0.02 s frames: "wait 1.5" runs 75 frames.
			case "wait": Frames((int)Math.Round(float.Parse(w[1]) / 0.02f)); break;
			case "key": Input.Press(rest); break;
			case "hold": Input.Hold(rest); break;
			case "release": Input.Release(rest); break;
			// Every word but the last forms the axis name: "axis Mouse X 0.5" sets "Mouse X" to
			// 0.5, for the next frame only, since EndFrame clears axes.
			case "axis": Input.SetAxis(string.Join(" ", w[1..^1]), float.Parse(w[^1])); break;
			case "click": Engine.Click(float.Parse(w[1]), float.Parse(w[2])); break;
			case "move": GameObject.Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4])); break;
			case "send": GameObject.Find(w[1]).SendMessageUpwards(w[2], SendMessageOptions.RequireReceiver); break;
			// Loads at once, unlike Application.LoadLevel, which waits for the end of the frame.
			case "load": Engine.Load(int.Parse(w[1])); break;
			case "screen":
				Console.WriteLine($"scene {Application.loadedLevel} \"{Application.loadedLevelName}\"");
				// Drawn holds the OnGUI calls of the last frame run, in screen coordinates.
				foreach (var d in Engine.Drawn) Console.WriteLine($"  {d.Kind} {d.Text} {d.Rect}");
				break;
			case "get":
				var c = GameObject.Find(w[1]).GetComponent(w[2]);
				var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				// A field is tried first, then a property, private ones included; an unknown
				// object name makes Find return null and the loop print the error.
				var value = c.GetType().GetField(w[3], flags)?.GetValue(c) ?? c.GetType().GetProperty(w[3], flags)?.GetValue(c);
				Console.WriteLine($"{w[1]}.{w[2]}.{w[3]} = {value ?? "null"}");
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static void Frames(int count)
	{
		// Stops early when a frame has set Quit.
		for (int i = 0; i < count && !Engine.Quit; i++) Engine.Frame(0.02f);
	}
}
