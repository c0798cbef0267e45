// The start: does the Unity player's part. It creates the objects that live across scenes, loads
// the first scene and runs about 30 frames a second in real time, taking one command a line:
// wait S, click NAME, drag NAME[#N] X Y, call TYPE.METHOD [ARG...], dump, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PlayerStub {
	public partial class Player {
		public const float FRAME_TIME = 1f / 30;
		private const int DRAG_STEPS = 10;

		// Each scene's root is the controller the code gives it.
		public static readonly Dictionary<int, Type> sceneTable = new Dictionary<int, Type> {
			{ 1, typeof(SplashController) },
			{ 2, typeof(SigninController) },
			{ 3, typeof(MainLobbyController) },
			{ 4, typeof(LobbyParentController) },
			{ 6, typeof(LobbyParentController) },
			{ 8, typeof(LobbyParentController) },
			{ 5, typeof(TeenpattiGameController) },
			{ 7, typeof(RummyGameController) },
			{ 9, typeof(PokerGameController) },
			{ 12, typeof(GamePlayScene) },
		};

		// The objects that live across scenes.
		private static readonly Type[] persistentObjects = {
			typeof(BaseController), typeof(PopupLayer), typeof(UtilLayer), typeof(TrackingUtility), typeof(AudioPlayer), typeof(AppsFlyer_init), typeof(VideoAdHandler),
		};

		private readonly Stopwatch clock = Stopwatch.StartNew();
		private double nextFrame;

		public void start(short firstScene) {
			foreach (KeyValuePair<int, Type> scene in sceneTable) {
				int index = scene.Key;
				Type controller = scene.Value;
				SceneManager.sceneBuilders[index] = () => furnish(EngineRuntime.createSceneObject(controller.Name, controller));
			}
			// Teen patti's test scene has no scene controller: it opens alone, as Unity opens a scene from the editor.
			if (sceneTable.GetValueOrDefault(firstScene) == typeof(GamePlayScene)) {
				SceneManager.LoadScene(firstScene);
				return;
			}
			foreach (Type type in persistentObjects)
				UnityEngine.Object.DontDestroyOnLoad(furnish(EngineRuntime.createSceneObject(type.Name, type)));
			furnishPrefabs();
			frame();
			BaseController.SwitchScene(firstScene);
		}

		// What a scene object holds beyond its blank fields: buttons wired as in the scene, and
		// the parts that start hidden.
		private static GameObject furnish(GameObject root) {
			switch (root.name) {
			case "PopupLayer":
				hide(root, "_busyCursorLayer", "_busyText", "_assetLoadingLayer", "switchGameObj");
				break;
			case "SplashController":
				// the canvas the scenes are laid out on
				((RectTransform) root.GetComponent<SplashController>().panel.transform).sizeDelta = new Vector2(1920, 1080);
				break;
			case "SigninController":
				SigninController signin = root.GetComponent<SigninController>();
				button(root, "guestLoginBtn").onClick.AddListener(signin.clickOnGuestButton);
				button(root, "facebookLoginBtn").onClick.AddListener(signin.clickOnFaceBookButton);
				hide(root, "multiplelogin");
				break;
			case "MainLobbyController":
			case "LobbyParentController":
				furnishLobby(root);
				break;
			case "TeenpattiGameController":
				furnishTeenpattiTable(root);
				break;
			case "GamePlayScene":
				furnishGamePlayScene(root);
				break;
			case "RummyGameController":
				furnishRummyTable(root);
				break;
			case "PokerGameController":
				furnishPokerTable(root);
				break;
			}
			return root;
		}

		private static void hide(GameObject root, params string[] children) {
			foreach (string child in children)
				root.transform.Find(child).gameObject.SetActive(false);
		}

		// The button on that child, as the scene or prefab wires it.
		private static Button button(GameObject root, string child) {
			GameObject target = root.transform.Find(child).gameObject;
			return target.GetComponent<Button>() ?? target.AddComponent<Button>();
		}

		private static GameObject child(GameObject root, string name) {
			GameObject child = new GameObject(name);
			child.transform.SetParent(root.transform, false);
			return child;
		}

		// One frame, then a pause to keep about 30 frames a second.
		public void frame() {
			EngineRuntime.frame(FRAME_TIME);
			nextFrame += FRAME_TIME * 1000;
			double wait = nextFrame - clock.Elapsed.TotalMilliseconds;
			if (wait > 0)
				Thread.Sleep((int) wait);
			else
				nextFrame = clock.Elapsed.TotalMilliseconds;
		}

		public void wait(float seconds) {
			double end = clock.Elapsed.TotalMilliseconds + seconds * 1000;
			while (clock.Elapsed.TotalMilliseconds < end)
				frame();
		}

		// Returns false on quit.
		public bool execute(string line, TextWriter output) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return true;
			try {
				switch (words[0]) {
				case "quit":
					return false;
				case "wait":
					wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "click":
					click(line.Trim().Substring(6).Trim(), output);
					break;
				case "drag":
					drag(string.Join(" ", words.Skip(1).SkipLast(2)), new Vector2(float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture)), output);
					break;
				case "call":
					call(words[1], words.Skip(2).ToArray(), output);
					break;
				case "dump":
					dump(output);
					break;
				default:
					output.WriteLine("unknown command: " + line);
					break;
				}
			} catch (Exception e) {
				output.WriteLine(words[0] + " failed: " + (e.InnerException ?? e));
			}
			return true;
		}

		private static IEnumerable<GameObject> active {
			get { return EngineRuntime.allGameObjects.Where(o => o.activeInHierarchy); }
		}

		public void click(string name, TextWriter output) {
			Button button = active.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (button == null)
				output.WriteLine("click: no active button named " + name);
			else if (!button.interactable)
				output.WriteLine("click: " + name + " is not interactable");
			else {
				// a tap selects the button in the EventSystem, then clicks it
				button.Select();
				button.onClick.Invoke();
			}
		}

		// A finger on the active object NAME that takes touches (NAME#N: the Nth of that name on the screen, from 0): pressed
		// where it is, moved to the screen point (pixels from the bottom left) a step a frame, released there.
		public void drag(string target, Vector2 to, TextWriter output) {
			string[] name = target.Split('#');
			EventTrigger trigger = active.Where(o => o.transform.parent == null).SelectMany(o => shown(o.transform)).Where(t => t.name == name[0])
				.Select(t => t.GetComponent<EventTrigger>()).Where(t => t != null).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0);
			if (trigger == null) {
				output.WriteLine("drag: no active object named " + target + " that takes touches");
				return;
			}
			Vector2 from = (Vector2) trigger.transform.position + new Vector2(Screen.width, Screen.height) / 2;
			Input.mousePosition = from;
			trigger.pointerDown.Invoke();
			for (int step = 1; step <= DRAG_STEPS; step++) {
				frame();
				Input.mousePosition = Vector2.Lerp(from, to, (float) step / DRAG_STEPS);
				trigger.drag.Invoke();
			}
			trigger.pointerUp.Invoke();
		}

		// An object and its active children, in the order of the screen (dump).
		private static IEnumerable<Transform> shown(Transform node) {
			yield return node;
			foreach (Transform child in node)
				if (child.gameObject.activeSelf)
					foreach (Transform t in shown(child))
						yield return t;
		}

		public void call(string target, string[] args, TextWriter output) {
			int dot = target.LastIndexOf('.');
			string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
			MonoBehaviour component = active.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == typeName && c.enabled);
			if (component == null) {
				output.WriteLine("call: no active " + typeName);
				return;
			}
			MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null) {
				output.WriteLine("call: " + typeName + " has no " + methodName + " taking " + args.Length);
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				Type type = parameters[i].ParameterType;
				values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, CultureInfo.InvariantCulture);
			}
			method.Invoke(component, values);
		}

		// The screen: the active scene and each active object as a path, with its text, fill and sprite.
		public void dump(TextWriter output) {
			output.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
			foreach (GameObject root in active.Where(o => o.transform.parent == null))
				dump(root.transform, root.name, output);
		}

		private void dump(Transform node, string path, TextWriter output) {
			StringBuilder line = new StringBuilder(path);
			Text text = node.GetComponent<Text>();
			if (text != null && !string.IsNullOrEmpty(text.text))
				line.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
			Image image = node.GetComponent<Image>();
			if (image != null)
				line.Append(" fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite != null ? " sprite=" + image.sprite.name : ""));
			Button button = node.GetComponent<Button>();
			if (button != null)
				line.Append(button.interactable ? " button" : " button(off)");
			output.WriteLine(line);
			foreach (Transform child in node)
				if (child.gameObject.activeSelf)
					dump(child, path + "/" + child.name, output);
		}

		// Frames run all the time; a command is taken between frames, and `wait` holds the next one back.
		public void run(TextReader input, TextWriter output) {
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = input.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			while (true) {
				string line;
				if (lines.TryTake(out line)) {
					if (!execute(line, output))
						return;
				} else if (lines.IsCompleted) {
					return;
				} else {
					frame();
				}
			}
		}

		public static void Main(string[] args) {
			short firstScene = 1;
			string script = null;
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--scene")
					firstScene = short.Parse(args[++i]);
				else
					script = args[i];
			}
			Player player = new Player();
			player.start(firstScene);
			using (TextReader input = script == null ? Console.In : new StreamReader(script))
				player.run(input, Console.Out);
			Environment.Exit(0);
		}
	}
}
