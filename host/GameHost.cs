// The host: does the engine's part for the game's scripts. It loads a scene through the scene table, runs frames,
// carries out click/key/wait commands as a player would, and reports the scene and its active labels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	public static class Game
	{
		/// <summary>Seconds without a scene change after a command, so what it started settles.</summary>
		public const float SettleSeconds = 2f;
		/// <summary>Seconds without a scene change after the start: the boot waits up to 10.5 s for sign-in.</summary>
		public const float StartSettleSeconds = 12f;

		/// <summary>Starts the game at the given scene, as a run of the program does.</summary>
		public static void Start(string scene)
		{
			Engine.Reset();
			Scenes.Install();
			Engine.LoadNow(scene);
			Settle(StartSettleSeconds);
		}

		/// <summary>Runs frames until no scene has loaded for the given seconds (two minutes at most).</summary>
		public static void Settle(float quietSeconds)
		{
			string scene = Application.loadedLevelName;
			float quiet = 0f;
			for (float t = 0f; quiet < quietSeconds && t < 120f; t += Time.FrameSeconds)
			{
				Engine.Step();
				quiet = scene == Application.loadedLevelName ? quiet + Time.FrameSeconds : 0f;
				scene = Application.loadedLevelName;
			}
		}

		public static void Wait(float seconds) { Engine.Run(seconds); }

		public static void Key(string key)
		{
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
			Settle(SettleSeconds);
		}

		/// <summary>
		/// Clicks the first active object of that name, as NGUI delivers a click: its OnClick receivers (UIButton.onClick,
		/// UIEventListener.onClick, the scripts' own OnClick). A scene button that the scene would have wired in its
		/// editor to the scene script's On{Name} or On{Name}Clicked handler calls that handler. What the player can't
		/// click (a hidden object, a disabled button) is not clicked.
		/// </summary>
		public static void Click(string name)
		{
			GameObject go = Find(name);
			bool hidden = go == null && Resources.FindObjectsOfTypeAll(typeof(Transform)).Any(t => Named((Transform)t, name));
			if (hidden || (go != null && go.GetComponents<UIButton>().Any(b => !b.enabled || !b.isEnabled)))
			{
				throw NothingNamed(name);
			}
			if (go != null && go.GetComponents<MonoBehaviour>().Any(HasClickReceiver))
			{
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			else if (!CallSceneHandler(name))
			{
				throw NothingNamed(name);
			}
			Settle(SettleSeconds);
		}

		private static InvalidOperationException NothingNamed(string name)
		{
			return new InvalidOperationException("nothing to click named " + name + " in " + Application.loadedLevelName);
		}

		private static bool HasClickReceiver(MonoBehaviour b)
		{
			UIButton button = b as UIButton;
			if (button != null)
			{
				return button.onClick.Count > 0;
			}
			UIEventListener listener = b as UIEventListener;
			if (listener != null)
			{
				return listener.onClick != null;
			}
			return b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
		}

		private static bool CallSceneHandler(string name)
		{
			foreach (MonoBehaviour script in Scenes.Scripts.Where(s => s))
			{
				string wired;
				Scenes.Handlers.TryGetValue(name, out wired);
				foreach (string method in new[] { wired, "On" + name, "On" + name + "Clicked", "On" + name + "Click" })
				{
					MethodInfo mi = method == null ? null : script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (mi != null)
					{
						mi.Invoke(script, null);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>Presses (down) or releases the first active object of that name, as NGUI delivers a touch: OnPress.</summary>
		public static void Press(string name, bool down)
		{
			GameObject go = Find(name);
			if (go == null)
			{
				throw NothingNamed(name);
			}
			go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
			Settle(SettleSeconds);
		}

		/// <summary>The first active object of that name (or that ends in that path of names), in the order the objects were made.</summary>
		public static GameObject Find(string name)
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (Named(t, name) && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private static bool Named(Transform t, string name)
		{
			return t.name == name || PathOf(t).EndsWith("/" + name);
		}

		/// <summary>Every active label as "path = text", in the order the objects were made.</summary>
		public static List<string> Labels()
		{
			List<string> lines = new List<string>();
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				lines.Add(PathOf(label.transform) + " = " + label.text);
			}
			return lines;
		}

		/// <summary>The text of the first active label under a path's last name.</summary>
		public static string Label(string name)
		{
			GameObject go = Find(name);
			UILabel label = go == null ? null : go.GetComponentsInChildren<UILabel>().FirstOrDefault();
			return label == null ? null : label.text;
		}

		public static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>Runs the host's command line: SCENE [click NAME | press NAME | release NAME | key KEYCODE | wait SECONDS]...</summary>
		public static List<string> Run(string[] args)
		{
			Start(args[0]);
			for (int i = 1; i < args.Length; i += 2)
			{
				string arg = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
				case "click": Click(arg); break;
				case "press": Press(arg, true); break;
				case "release": Press(arg, false); break;
				case "key": Key(arg); break;
				case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				default: throw new ArgumentException("unknown command " + args[i]);
				}
			}
			List<string> report = new List<string> { "scene: " + Application.loadedLevelName };
			report.AddRange(Labels());
			return report;
		}
	}
}
