/*
 * The start: it does the host's part for the scripts in src/. It builds the scene in code on the
 * stand-in engine from stubs/ (art is blank placeholders), then reads one command a line from
 * standard input and runs the frames. README.md lists the commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Sets up the scene once in the constructor and then drives it: each Do call turns one text
/// command into input state, runs zero or more engine frames and writes any reply to the given
/// writer.
/// </summary>
public class GameStart
{
	/// <summary>
	/// Holds every object made through Obj, keyed by name, plus the Textures and AudioClips that
	/// Build makes for empty fields. A later object with the same name replaces the entry, and Get
	/// and Build's wiring look names up here.
	/// </summary>
	public Dictionary<string, Object> named = new Dictionary<string, Object>();
	TextWriter output;
	static readonly Vector3 one = new Vector3(1, 1, 1);

	public static void Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		// Without --seed the tick count seeds Random, so mazes differ between runs; pass a seed to
		// repeat one.
		int seed = Environment.TickCount;
		// Arguments are read in flag and value pairs. A flag in last place with no value is
		// ignored, and an unknown flag still uses up the word after it. --screen takes a size such
		// as 800x600.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
		}
		GameStart game = new GameStart(prefs, seed, Console.Out);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) game.Do(line);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Order matters here: the invariant culture is set before anything formats or parses floats,
	/// Engine.Reset empties the scene before Build adds to it, and Random is seeded before any
	/// frame runs.
	/// </summary>
	public GameStart(string prefs, int seed, TextWriter output)
	{
		this.output = output;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		PlayerPrefs.Load(prefs);
		UnityEngine.Random.seed = seed;
		Build();
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	/// <summary>
	/// Every scene object is made here, so each one is recorded in named. The scale is also the
	/// size of any Collider box, and components are added in the order given.
	/// </summary>
	GameObject Obj(string name, Transform parent, Vector3 position, Vector3 scale, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		foreach (Type type in components) go.AddComponent(type);
		named[name] = go;
		return go;
	}

	/// <summary>
	/// Built at the origin with no parent, then taken out of the scene by Engine.Prefab, so its
	/// scripts stay idle and Find misses it. Its entry in named keeps it reachable for wiring and
	/// Instantiate.
	/// </summary>
	GameObject Prefab(string name, Vector3 scale, params Type[] components)
	{
		GameObject go = Obj(name, null, Vector3.zero, scale, components);
		Engine.Prefab(go);
		return go;
	}

	// A trigger box with a kinematic body, so that it notices the walls that it overlaps.
	GameObject Trigger(string name, Transform parent, Vector3 position, Vector3 scale, params Type[] components)
	{
		GameObject go = Obj(name, parent, position, scale, components.Concat(new[] { typeof(Collider), typeof(Rigidbody) }).ToArray());
		go.collider.isTrigger = true;
		go.rigidbody.isKinematic = true;
		return go;
	}

	/// <summary>
	/// Throws for a name that was never made, and for a name that holds a Texture or AudioClip
	/// rather than a GameObject.
	/// </summary>
	public GameObject Get(string name) => (GameObject)named[name];

	void Build()
	{
		// The camera starts in GamePlay's menu pose, which CameraMove keeps through target1.
		Vector3 menu = V(-86.549f, 22.116f, 7.43f);
		// Yaw 270 faces down world -x, tilted up 2.732 degrees, so 8 units along it puts target1
		// at about (-94.54, 22.5, 7.43).
		Quaternion menuTurn = Quaternion.Euler(-2.732f, 270f, 0f);
		GameObject camera = Obj("mainCamera", null, menu, one, typeof(Camera), typeof(AudioSource), typeof(CameraMove));
		camera.transform.rotation = menuTurn;
		GameObject target1 = Obj("target1", null, menu + menuTurn * V(0, 0, 8), one);
		target1.transform.rotation = menuTurn;

		GameObject manager = Obj("GamePlay", null, Vector3.zero, one, typeof(GamePlay), typeof(GUIsize));
		GameObject bomb = Obj("bomb", null, V(0, 9.4f, -10), one, typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(bombHit), typeof(pointHit));
		// In the stub's physics step, drag scales velocity by 1 - 0.8 x 0.02 = 0.984 each frame,
		// so an unpushed bomb keeps about 72% of its speed after 20 frames.
		bomb.rigidbody.drag = 0.8f;
		bomb.GetComponent<pointHit>().powerball = true;
		CameraMove cameraMove = camera.GetComponent<CameraMove>();
		cameraMove.target1 = target1.transform;
		cameraMove.target3 = bomb.transform;
		GameObject ball = Obj("ball", null, V(0, 9.4f, -10), one, typeof(Collider), typeof(Rigidbody), typeof(FollowBall));
		// Being kinematic, it is never moved by the physics step. Its body still lets its box
		// report overlaps with walls, which have none.
		ball.rigidbody.isKinematic = true;
		ball.GetComponent<FollowBall>().camera1 = bomb.transform;
		GameObject fontT = Obj("fontT", null, V(0, 5, -10), one, typeof(Renderer), typeof(FontTFollow), typeof(force));
		fontT.GetComponent<FontTFollow>().camera1 = bomb.transform;
		fontT.GetComponent<FontTFollow>().fontT = fontT;
		fontT.GetComponent<force>().ball = bomb;
		fontT.GetComponent<force>().fontT = fontT;
		Obj("bombFire", null, Vector3.zero, one, typeof(GUITexture), typeof(particleFollow)).GetComponent<particleFollow>().camera1 = camera.transform;
		FollowCamera bomb3End = Obj("bomb3End", null, Vector3.zero, one, typeof(FollowCamera)).GetComponent<FollowCamera>();
		bomb3End.camera1 = bomb.transform;
		bomb3End.bomb3EndUse = true;
		Obj("admobCall", null, Vector3.zero, one, typeof(AdmobPluginCall));
		Obj("loading_txt", null, Vector3.zero, one, typeof(GUIText));
		Obj("gameLevel_txt", null, Vector3.zero, one, typeof(GUIText));
		// Starts fully transparent, with alpha 0.
		Obj("loadBack", null, Vector3.zero, one, typeof(GUITexture), typeof(AudioSource)).guiTexture.color = new Color(0, 0, 0, 0);

		// Buttons sit 4.5 units before the camera, at their places on the 480 x 320 layout that
		// GUIsize shifts sideways for other screens: the menu's along z, which buttonDetect and
		// sortGUI turn to the camera's right, the others along x. The menu's stay in the world
		// where the menu pose sees them (target1 holds that pose, 8 units ahead); the others
		// travel with the camera.
		Quaternion sideways = Quaternion.Euler(0, 90, 0);
		// At local z -8 under target1, these sit exactly at the camera's menu position, with the
		// menu rotation followed by the sideways turn.
		GameObject buttonDetect = Obj("buttonDetect", target1.transform, V(0, 0, -8), one);
		GameObject sortGUI = Obj("sortGUI", target1.transform, V(0, 0, -8), one);
		buttonDetect.transform.localRotation = sortGUI.transform.localRotation = sideways;
		// Each entry is a name and an x, y place in pixels, origin top-left. The first five go
		// under buttonDetect, backMenu under sortGUI, and the rest under the camera.
		string[] buttons = { "play 420 120", "stats 420 170", "help 420 220", "option 420 270", "namePos 100 30", "backMenu 100 250", "stop 430 20", "back 120 290", "back2 200 290", "continue2 280 290" };
		// This is half the view height 4.5 units ahead for the stub camera's default 60 degree
		// field of view: tan 30 x 4.5 = 2.598.
		float tan = (float)Math.Tan(Math.PI / 6) * 4.5f;
		for (int i = 0; i < buttons.Length; i++)
		{
			string[] b = buttons[i].Split(' ');
			// Pixels map to camera space, with 1.5 as the 480/320 aspect. Play at 420, 120 goes to
			// (2.923, 0.65, 4.5), which the stub camera projects back to 420, 120 while the camera
			// holds the menu pose.
			Vector3 place = V((float.Parse(b[1]) / 240 - 1) * tan * 1.5f, (1 - float.Parse(b[2]) / 160) * tan, 4.5f);
			Transform parent = (i < 5 ? buttonDetect : i == 5 ? sortGUI : camera).transform;
			// The inverse turn cancels the parent's sideways rotation, so a menu button lands
			// where a camera child would sit in the menu pose.
			Obj(b[0], parent, parent == camera.transform ? place : Quaternion.Inverse(sideways) * place, V(0.5f, 0.35f, 0.5f), typeof(Collider));
		}

		GameObject tip = Prefab("tip", V(8, 10, 2), typeof(Collider), typeof(destroy));
		tip.GetComponent<destroy>().wallUse = true;
		GameObject wall4 = Prefab("wall4", V(10, 12, 1), typeof(Collider), typeof(Renderer), typeof(destroy));
		Material wall = new Material { name = "wall" };
		// This Material is one instance, also given to GamePlay.wall below. Changes made to it
		// reach every copy of wall4 whose renderer has not yet taken its own material.
		wall4.renderer.sharedMaterial = wall;
		destroy wallDestroy = wall4.GetComponent<destroy>();
		wallDestroy.wallUse = wallDestroy.wallTip = true;
		wallDestroy.tip = tip;
		// Because this is a prefab, its testT runs only in a copy made by Instantiate.
		Prefab("maze", one, typeof(testT)).GetComponent<testT>().wall = wall4;
		foreach (string item in new[] { "powerball", "star" })
		{
			GameObject go = Trigger(item, null, Vector3.zero, V(2, 2, 2), typeof(pointHit), typeof(destroy));
			go.GetComponent<destroy>().wallUse = true;
			// Trigger does not mark prefabs, so each one is taken out of the scene here.
			Engine.Prefab(go);
		}
		Prefab("starstar", one, typeof(Destroy2), typeof(AudioSource), typeof(Renderer)).GetComponent<Destroy2>().starstar = true;
		Prefab("waterF", one, typeof(Destroy2), typeof(Renderer)).GetComponent<Destroy2>().waterF = true;
		Prefab("BombPacticle", one);

		// Beyond the maze's far side: GamePlay moves bridgeAll to z (height - 12) x 10 at each
		// level, so local z 115 is the front wall of the last row. The goal lies 95 units further,
		// out of reach of the speed that the goal's pushes leave when the next level starts.
		Transform bridgeAll = Obj("bridgeAll", null, Vector3.zero, one).transform;
		Trigger("sweeper2", bridgeAll, V(0, 0, 115), V(6, 12, 2), typeof(pointHit)).GetComponent<pointHit>().checkLastWalll = true;
		Trigger("sweeper1", null, V(0, 0, -5), V(6, 12, 2), typeof(pointHit)).GetComponent<pointHit>().checkLastWalll = true;
		Obj("CheckMission", bridgeAll, V(0, 6, 200), V(10, 4, 1), typeof(Collider));
		pointHit finishLine = Obj("finishLine", bridgeAll, V(0, 5, 205), V(10, 6, 1), typeof(Collider), typeof(pointHit)).GetComponent<pointHit>();
		// One chained assignment sets isTrigger, powerball and checkE all to true.
		finishLine.collider.isTrigger = finishLine.powerball = finishLine.checkE = true;
		GameObject goal = Obj("goal", bridgeAll, V(0, 5, 210), V(10, 6, 2), typeof(Collider), typeof(pointHit2));
		goal.collider.isTrigger = true;
		goal.GetComponent<pointHit2>().ball = bomb;
		// This solid box, 150 deep around local z 290, spans z 215 to 365, starting 4 units past
		// the goal's far face at 211. A body entering it sends OnCollisionEnter once to both
		// sides.
		Obj("CheckEndFix", bridgeAll, V(0, 5, 290), V(30, 20, 150), typeof(Collider), typeof(CheckEnd));
		pointHit water = Obj("water", null, V(20, 4.5f, 30), V(6, 2, 6), typeof(Collider), typeof(pointHit)).GetComponent<pointHit>();
		water.collider.isTrigger = water.waterEffect = true;

		GamePlay game = manager.GetComponent<GamePlay>();
		game.createP = true;
		game.ball = bomb;
		game.wall = wall;
		game.floor = new Material { name = "floor" };
		// These GUITextures are the bombStar1 to bombStar5 objects that the bombGUI group below
		// takes as children.
		game.star0 = Enumerable.Range(1, 5).Select(i => GUITexture("bombStar" + i)).ToArray();
		game.bombRope = new[] { "bombRope", "bombRope2", "bombRope3", "bombRope4", "bombRope5" }.Select(GUITexture).ToArray();
		game.walltexture = Enumerable.Range(0, 8).Select(i => new Texture { name = "wall" + i }).ToArray();
		game.floortexture = Enumerable.Range(0, 5).Select(i => new Texture { name = "floor" + i }).ToArray();

		// Every other empty reference: the object named after the field, shared by name.
		foreach (MonoBehaviour script in named.Values.OfType<GameObject>().ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
		{
			// Only public instance fields are filled. A field already set, by the wiring above or
			// by its own initializer, is left as it is.
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type type = field.FieldType;
				if (field.GetValue(script) != null) continue;
				if (type == typeof(Texture) || type == typeof(AudioClip))
				{
					// There is one instance per name, shared by every field of that name in any
					// script.
					if (!named.ContainsKey(field.Name)) named[field.Name] = (Object)Activator.CreateInstance(type);
					named[field.Name].name = field.Name;
					field.SetValue(script, named[field.Name]);
				}
				else if (type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
				{
					GameObject go = named.ContainsKey(field.Name) ? Get(field.Name) : Obj(field.Name, null, Vector3.zero, one);
					// A component field takes the first component of its type on the named object,
					// adding one if there is none. For example, a GUIText field named loading_txt
					// gets that object's GUIText.
					field.SetValue(script, type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type));
				}
			}
		}

		// In each group the first name becomes the parent of the rest; exp is a child in the first
		// group and a parent in the second. Every name must exist by now, or Get throws.
		string[] groups = {
			"AstartGUI namePlayer exp point pointNum speedShow speedAdd buttonUse",
			"exp exNum lvNum exLine expGUI lvGUI",
			"bombGUI bombRope bombRope2 bombRope3 bombRope4 bombRope5 bombStar1 bombStar2 bombStar3 bombStar4 bombStar5 bombFire bombEye bombFace scoreS scoreIncrease",
			"EndGUI EndScore mazeLevel RoundSortTxt",
			"sortGUI back_btn2",
			"statsScore scoreSort scoreList scoreMaze scoreNum",
			"helpGUI figner helpP1",
			"optionGUIT backGUI backLine soundGUI soundLine" };
		foreach (string[] group in groups.Select(g => g.Split(' ')))
		{
			// The stub's parent setter keeps localPosition, so a child made at the origin moves to
			// its parent's place.
			foreach (string child in group.Skip(1)) Get(child).transform.parent = Get(group[0]).transform;
		}
		// Hiding a group leader hides its whole subtree: EndGUI takes EndScore, mazeLevel and
		// RoundSortTxt with it. Hidden objects are skipped by Find, physics and the frame loop
		// until switched on.
		foreach (string hidden in "stopGUI continue2 back2 EndGUI back bomb3End sortGUI statsScore helpGUI back_btn2 backMenu optionGUIT warning".Split(' '))
		{
			Get(hidden).SetActiveRecursively(false);
		}
	}

	GUITexture GUITexture(string name) => Obj(name, null, Vector3.zero, one, typeof(GUITexture)).GetComponent<GUITexture>();

	public void Do(string line)
	{
		// Splitting at the first space only keeps the rest of the line whole as arg, so type and
		// click get their spaces intact.
		string[] word = line.Trim().Split(' ', 2);
		string arg = word.Length > 1 ? word[1].Trim() : "";
		// Every word of arg parses as a float or else 0, and two zeros are appended so n[0] and
		// n[1] always exist: "press 100" gives n = {100, 0, 0}.
		float[] n = arg.Split(' ').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).Concat(new float[2]).ToArray();
		switch (word[0])
		{
			case "wait":
				// Runs n rounded up frames: wait 2.5 runs three, and wait with no number runs
				// none.
				for (int i = 0; i < n[0]; i++) Engine.Frame();
				break;
			case "press":
				Mouse(n);
				// mouseHeld stays true through later frames until a release, while mouseDown lasts
				// one frame because Step clears it.
				Input.mouseDown = Input.mouseHeld = true;
				Step();
				break;
			case "move":
				Mouse(n);
				Step();
				break;
			case "release":
				Mouse(n);
				Input.mouseHeld = false;
				// GUI.Button answers on the frame with mouseUp, so a button needs a release, not
				// just a press.
				Input.mouseUp = true;
				Step();
				break;
			case "tap":
				Do("press " + arg);
				// This takes two frames: one with the press and one with the release at the same
				// place.
				Do("release " + arg);
				break;
			case "click":
				GameObject go = GameObject.Find(arg);
				Vector3 p = go == null ? Vector3.zero : Camera.main.WorldToScreenPoint(go.transform.position);
				// Find sees only active objects, and a missing one gives zero depth and so the
				// off-screen reply. A point straight ahead projects to 240, 160 on 480 x 320.
				// Screen y is flipped back to top-left for tap because Mouse flips it again.
				if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) output.WriteLine(arg + " is not on screen");
				else Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, Screen.height - p.y));
				break;
			case "tilt":
				// The acceleration stays until the next tilt, and no frame runs.
				Input.acceleration = V(n[0], n[1], 0);
				break;
			case "swipe":
				// A single moved touch with deltaPosition (0, -n[0]), present for one frame only.
				Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, -n[0]) } };
				Step();
				break;
			case "type":
				if (iPhoneKeyboard.open == null) output.WriteLine("no keyboard is open");
				else iPhoneKeyboard.open.text = arg;
				// A frame runs even when no keyboard is open.
				Step();
				break;
			case "key":
				// The key counts as held for this one frame only.
				Input.keys.Add(arg);
				Step();
				break;
			case "show":
				Show(arg);
				break;
			// An empty line, or one whose first word is a lone #, does nothing; "#note" with no
			// space is an unknown command.
			case "":
			case "#":
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	// Finger coordinates have their origin top-left, Unity's bottom-left.
	void Mouse(float[] n) => Input.mousePosition = V(n[0], Screen.height - n[1], 0);

	void Step()
	{
		Engine.Frame();
		// One-frame inputs are cleared here, while mouseHeld, mousePosition and acceleration carry
		// over.
		Input.mouseDown = Input.mouseUp = false;
		Input.touches = new Touch[0];
		Input.keys.Clear();
	}

	void Show(string name)
	{
		if (name == "")
		{
			// With no name, lists the text of every active GUIText, one line each, with newlines
			// shown as |.
			foreach (GameObject text in Engine.objects.Where(o => o.active && o.guiText != null)) output.WriteLine(text.name + ": " + text.guiText.text.Replace("\n", " | "));
			return;
		}
		// Unlike Find, this also reports inactive objects. Prefabs are not in Engine.objects, and
		// copies carry (Clone) in their names.
		GameObject go = Engine.objects.FirstOrDefault(o => o.name == name);
		if (go == null)
		{
			output.WriteLine(name + " is not in the scene");
			return;
		}
		Transform t = go.transform;
		StringBuilder s = new StringBuilder($"{name}: active {go.active}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
		if (go.guiText != null) s.Append($", text \"{go.guiText.text.Replace("\n", " | ")}\"");
		if (go.guiTexture != null) s.Append($", inset {go.guiTexture.pixelInset}, color {go.guiTexture.color}");
		// Reading material gives the renderer its own copy if it had none, so from then on it no
		// longer follows its sharedMaterial.
		if (go.renderer != null) s.Append($", material color {go.renderer.material.color}");
		if (go.rigidbody != null) s.Append($", velocity {go.rigidbody.velocity}, drag {go.rigidbody.drag}");
		if (go.audio != null) s.Append($", volume {go.audio.volume}, pitch {go.audio.pitch}, mute {go.audio.mute}, playing {go.audio.isPlaying}");
		output.WriteLine(s);
	}
}
