// The scene table: what each scene of the game would have started. The engine's scenes are not written; each
// line makes the scene's UI root (a UIRoot with a child orthographic camera) and the scene's script object(s).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	public static class Scenes
	{
		/// <summary>Scene name to the script types its objects start with, one object per type.</summary>
		public static readonly Dictionary<string, Type[]> Table = new Dictionary<string, Type[]>
		{
			{ "preparescreen", new[] { typeof(preparescreen) } },
			{ "main", new[] { typeof(main), typeof(UIGameSettings), typeof(UIInAppStore) } },
			{ "garage", new[] { typeof(garage) } },
			{ "carstore", new[] { typeof(carstore), typeof(UIInAppStore) } },
			{ "mapselect", new[] { typeof(mapselect), typeof(UIInAppStore) } },
			{ "loadscreen", new[] { typeof(loadscreen) } },
			{ "resultScene", new[] { typeof(Camera), typeof(UIAchievementMessage), typeof(ResultStage) } },
		};

		/// <summary>Scene name to paths under its UI root that the scene nests (a grid inside its scroll view), made blank.</summary>
		public static readonly Dictionary<string, string[]> Content = new Dictionary<string, string[]>
		{
			{ "resultScene", new[] { "RankListScrollView/RankListGrid" } },
			{ "mapselect", Enumerable.Range(1, 6).Select(n => "TrackScrollViewSeason:" + n + "/TrackListRoot/RootSeasonPass").ToArray() },
		};

		/// <summary>Buttons that the scenes wire to a handler not named On{Button} or On{Button}Clicked: button, handler.</summary>
		public static readonly Dictionary<string, string> Handlers = new Dictionary<string, string>
		{
			{ "BtnCloudData", "OnBtnSwitchToCloudData" },
			{ "BtnLocalData", "OnBtnKeepLocalData" },
		};

		/// <summary>The scripts the current scene started, in the order of its line.</summary>
		public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();

		public static void Install()
		{
			Engine.SceneBuilder = Build;
			Engine.SceneExists = Table.ContainsKey;
		}

		public static void Build(string scene)
		{
			Type[] scripts;
			if (!Table.TryGetValue(scene, out scripts))
			{
				throw new ArgumentException("no scene named " + scene);
			}
			Scripts.Clear();
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.AddComponent<FadeScreen>();
			root.AddComponent<BlockInput>();
			GameObject cam = new GameObject("Camera");
			cam.transform.parent = root.transform;
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			cam.AddComponent<UICamera>();
			foreach (string path in Content.ContainsKey(scene) ? Content[scene] : new string[0])
			{
				root.transform.Find(path);
			}
			foreach (Type type in scripts)
			{
				GameObject go = new GameObject(type.Name);
				go.SetActive(false);
				MonoBehaviour script = go.AddComponent(type) as MonoBehaviour;
				if (script == null)
				{
					go.tag = "MainCamera";	// a Camera in a line is the scene's own 3D camera
				}
				else
				{
					FillSceneReferences(script);
					Scripts.Add(script);
				}
				go.SetActive(true);
			}
		}

		/// <summary>
		/// What the scene's editor would have assigned to a script's fields (objects, components, assets) is a blank
		/// placeholder named after the field, set before the script wakes.
		/// </summary>
		private static void FillSceneReferences(MonoBehaviour script)
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || (UnityEngine.Object)f.GetValue(script) != null)
					{
						continue;
					}
					if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))
					{
						GameObject placeholder = script.transform.Find(f.Name).gameObject;
						f.SetValue(script, f.FieldType == typeof(GameObject) ? (object)placeholder : placeholder.GetComponent(f.FieldType));
					}
					else if (!f.FieldType.IsAbstract && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					{
						f.SetValue(script, Activator.CreateInstance(f.FieldType));
					}
				}
			}
		}
	}
}
