// Stand-in for the Unity player: the start program. It does Unity's part and no more: it makes
// what the boot scene holds: the boot object (GameConfig, JZWLBaseEngine, Pool, SDKHelper and
// FaceBookHelper), the main camera, the town's buildings, the battlefield and the boss camera. It
// runs frames in real time. Standard input carries one command a line, each run once the game has
// had --settle seconds (default 0.5) and ten frames since the last one:
//   tap <object path>          a click as NGUI's UICamera delivers it, the finger lifting where
//                              the object is on its camera's screen; a disabled button takes none
//   type <object path> <text>  fills a UIInput
//   screen                     prints the active UI objects, their label texts and sprite names
// An object path is the end of an active object's path from its root, e.g. GUI_Entry/btnEnter.
// End of input quits. --root <dir> sets the folder for the player's data and PlayerPrefs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		float settle = 0.5f;
		string root = Application.root;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--root") root = args[i + 1];
			if (args[i] == "--settle") settle = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
		}
		// Setting the root makes the folder and reads the PlayerPrefs kept there.
		Application.root = root;

		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();

		// The boot scene's object: the settings, the engine and the persistent helpers it holds.
		new GameObject("Boot", typeof(GameConfig), typeof(JZWLEngine.JZWLBaseEngine), typeof(Pool), typeof(SDKHelper), typeof(FaceBookHelper));
		// Its main camera, with a blank setting for each place CameraControl moves it to, and the
		// drag's anchors at the origin.
		GameObject cam = new GameObject("Main Camera");
		cam.SetActive(false);
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		// Its screen effects, fading over a curtain sprite.
		cam.AddComponent<CameraFX>().curtain = Child(cam, "curtain", typeof(UISprite));
		cam.AddComponent<CameraDrag>();
		cam.AddComponent<CameraControl>();
		CameraDrag drag = cam.GetComponent<CameraDrag>();
		drag.anchorL = drag.anchorR = drag.anchorFront = new GameObject("anchor").transform;
		CameraControl control = cam.GetComponent<CameraControl>();
		control.dragger = drag;
		control.cameraData = new List<CameraData>();
		// The town's buildings: a touchable object for each of HollUI's buttons, shown while the
		// camera looks at the town.
		GameObject town = new GameObject("Town");
		town.SetActive(false);
		HollUI holl = town.AddComponent<HollUI>();
		foreach (FieldInfo field in typeof(HollUI).GetFields())
		{
			if (field.FieldType == typeof(HollUI.BtnSet))
				field.SetValue(holl, new HollUI.BtnSet { goBtn = Child(town, field.Name, typeof(TouchWatcher)), goImg = Child(town, field.Name + "Img") });
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(holl, Child(town, field.Name));
		}
		foreach (CameraData.Type type in Enum.GetValues(typeof(CameraData.Type)))
		{
			List<GameObject> shown = new List<GameObject>(), hidden = new List<GameObject> { town };
			if (type == CameraData.Type.Town) { shown = hidden; hidden = new List<GameObject>(); }
			control.cameraData.Add(new CameraData { type = type, fieldOfView = 60, activeObjects = shown, inactiveObjects = hidden });
		}
		cam.SetActive(true);
		// The battlefield: five places a side, facing each other across the middle.
		GameObject battle = new GameObject("GameScene");
		battle.SetActive(false);
		DotaScene dota = Child(battle, "dotaScene", typeof(DotaScene)).GetComponent<DotaScene>();
		battle.AddComponent<GameScene>().dotaScene = dota.gameObject;
		dota.bg = Child(dota.gameObject, "bg");
		dota.bgContainer = Child(dota.gameObject, "bgContainer").transform;
		dota.mask = Child(dota.gameObject, "mask", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		dota.anchorL = Child(dota.gameObject, "anchorL").transform;
		dota.anchorR = Child(dota.gameObject, "anchorR").transform;
		dota.anchorL.position = new Vector3(-1200, 0, 1000);
		dota.anchorR.position = new Vector3(1200, 0, 1000);
		dota.myPositions = new List<Transform>();
		dota.oppPositions = new List<Transform>();
		for (int i = 0; i < 5; i++)
		{
			dota.myPositions.Add(Child(dota.gameObject, "my" + i).transform);
			dota.myPositions[i].position = new Vector3(-450 - 120 * i, 0, 1000);
			dota.oppPositions.Add(Child(dota.gameObject, "opp" + i).transform);
			dota.oppPositions[i].position = new Vector3(450 + 120 * i, 0, 1000);
		}
		battle.SetActive(true);
		// The camera that shows a level's boss beside the battle panels.
		GameObject boss = new GameObject("BattleAniamtionCamera");
		boss.SetActive(false);
		boss.AddComponent<BattleAniamtionCamera>().heroCamera = Child(boss, "heroCamera", typeof(Camera));
		boss.SetActive(true);
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, quietSince = 0, waitingSince = 0;
		int frames = 0, readyFrames = 0;
		string waiting = null;
		while (!Application.quitting)
		{
			double now = clock.Elapsed.TotalSeconds;
			EngineLoop.RunFrame((float)Math.Min(now - last, 0.1));
			last = now;
			frames++;
			readyFrames = waiting != null && Ready(waiting) ? readyFrames + 1 : 0;
			// A command runs after the settle time and at least ten frames; a tap or type whose
			// object isn't there or isn't touchable yet waits for it up to ten seconds.
			if (now - quietSince >= settle && frames >= 10)
			{
				string line = waiting;
				if (line != null || lines.TryTake(out line))
				{
					if (waiting == null) { waitingSince = now; readyFrames = 0; }
					// A tap or type runs once its object has been there three frames, so it has started.
					waiting = (readyFrames >= 3 || now - waitingSince > 10) && Run(line.Trim(), now - waitingSince > 10) ? null : line;
					// A command plays the part of a frame's input: what it destroyed is gone before the next frame.
					EngineLoop.DestroyPending();
					if (waiting == null) { quietSince = clock.Elapsed.TotalSeconds; frames = 0; }
				}
				else if (lines.IsCompleted) break;
			}
			Thread.Sleep(1000 / 60);
		}
		EngineLoop.Quit();
		return 0;
	}

	// The object a tap or type is for, when it is there.
	static GameObject Target(string[] parts)
	{
		return parts[0] == "tap" && parts.Length > 1 ? FindPath(parts[1] + (parts.Length > 2 ? " " + parts[2] : ""))
			: parts[0] == "type" && parts.Length > 2 ? FindPath(parts[1]) : null;
	}

	// Whether a command can run: a tap or type needs its object and touch enabled.
	static bool Ready(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 3);
		return (parts[0] != "tap" && parts[0] != "type") || (Target(parts) != null && !UICamera.disableTouch);
	}

	// False while the command's object isn't ready, unless this is its last try.
	static bool Run(string line, bool lastTry)
	{
		if (line.Length == 0 || line.StartsWith("#")) return true;
		string[] parts = line.Split(new[] { ' ' }, 3);
		GameObject target = Target(parts);
		if (!Ready(line) && !lastTry) return false;
		Console.Out.WriteLine("> " + line);
		switch (parts[0])
		{
			case "screen":
				foreach (GameObject root in EngineLoop.Roots) if (root.activeInHierarchy) Console.Out.Write(NGUIDebugScreen.Describe(root));
				break;
			case "tap":
				if (target == null) { Console.Out.WriteLine("no active object " + line.Substring(4)); break; }
				if (UICamera.disableTouch) { Console.Out.WriteLine("touch is disabled"); break; }
				// A disabled button's collider is off: NGUI delivers it no touch at all.
				UIButton button = target.GetComponent<UIButton>();
				if (button != null && !button.isEnabled) { Console.Out.WriteLine("the button is disabled"); break; }
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				// The finger lifts where the object is on its camera's screen (what a guide's hit area reads).
				Camera camera = target.GetComponentInParent<Camera>();
				if (camera != null) Input.Release(camera.WorldToScreenPoint(target.transform.position));
				break;
			case "type":
				if (target == null || !NGUIDebugScreen.Type(target, parts[2])) Console.Out.WriteLine("no active input " + (parts.Length > 1 ? parts[1] : ""));
				break;
			default:
				Console.Out.WriteLine("unknown command " + parts[0]);
				break;
		}
		return true;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// The active object whose path from its root ends with the given path.
	static GameObject FindPath(string path)
	{
		foreach (GameObject root in EngineLoop.Roots)
			foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
				if (("/" + PathOf(t)).EndsWith("/" + path.Trim('/'))) return t.gameObject;
		return null;
	}
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}
