// The scene table: what each scene of the game would have started. The engine's scenes are not written; each
// line makes the scene's UI root (a UIRoot with a child orthographic camera) and the scene's script object(s).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameHost
{
	public static class Scenes
	{
		/// <summary>Scene name to the script types its objects start with, one object per type.</summary>
		public static readonly Dictionary<string, Type[]> Table = new Dictionary<string, Type[]>
		{
			{ "preparescreen", new[] { typeof(preparescreen) } },
			{ "main", new[] { typeof(main) } },
			{ "garage", new[] { typeof(garage) } },
			{ "carstore", new[] { typeof(carstore) } },
			{ "mapselect", new[] { typeof(mapselect) } },
			{ "loadscreen", new[] { typeof(loadscreen) } },
			{ "resultScene", new[] { typeof(ResultStage) } },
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
			GameObject cam = new GameObject("Camera");
			cam.transform.parent = root.transform;
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			cam.AddComponent<UICamera>();
			foreach (Type type in scripts)
			{
				Scripts.Add((MonoBehaviour)new GameObject(type.Name).AddComponent(type));
			}
		}
	}
}
