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
		/// <summary>Scene name to the script types its objects start with, one object per type (a track's stage scripts share one).</summary>
		public static readonly Dictionary<string, Type[]> Table = new Dictionary<string, Type[]>
		{
			{ "preparescreen", new[] { typeof(preparescreen) } },
			{ "main", new[] { typeof(main), typeof(UIGameSettings), typeof(UIInAppStore) } },
			{ "garage", new[] { typeof(garage), typeof(UIInAppStore) } },
			{ "carstore", new[] { typeof(carstore), typeof(UIInAppStore) } },
			{ "mapselect", new[] { typeof(mapselect), typeof(UIInAppStore) } },
			{ "loadscreen", new[] { typeof(loadscreen), typeof(UILoadingScreen) } },
			{ "resultScene", new[] { typeof(Camera), typeof(UIAchievementMessage), typeof(ResultStage) } },
		};

		/// <summary>The class buttons of the garage's and the car store's main screen.</summary>
		private static readonly IEnumerable<string> ClassButtons = "ABCDE".Select(c => "RootMainScreen/BtnClass" + c);

		/// <summary>
		/// Scene name to paths under its UI root that the scene nests (a grid inside its scroll view), made blank; a path
		/// ending in "#Type" holds that script of the game (a label with the script that fills it), and "#field=value"
		/// after it sets one of the script's fields.
		/// </summary>
		public static readonly Dictionary<string, string[]> Content = new Dictionary<string, string[]>
		{
			{ "resultScene", new[] { "RankListScrollView/RankListGrid" } },
			{ "carstore", ClassButtons.ToArray() },
			{ "mapselect", Enumerable.Range(1, 6).Select(n => "TrackScrollViewSeason:" + n + "/TrackListRoot/RootSeasonPass").Concat(new[] { "RootTrackInfo/RootMainWindow/BtnRaceStart" }).ToArray() },
			{ "garage", new[] { "RootBoosts/RootMainWindow/BtnStartRace", "RootShopList/ShopListScrollView/ShopListGrid", "RootAssemblyList/AssemblyListScrollView/AssemblyListGrid", "RootPaintList/PaintListScrollView/PaintListGrid", "RootUpgradeMenuWeapons/WeaponListScrollView/WeaponListGrid",
				"RootBoosts/RootPowerPackage/LabelRemainTime#RefreshPowerPackage", "RootBoosts/RootDoubleReward/LabelRemainTime#RefreshDoubleReward" }.Concat(ClassButtons).ToArray() },
		};

		/// <summary>Buttons that the scenes wire to a handler not named On{Button} or On{Button}Clicked: button, handler.</summary>
		public static readonly Dictionary<string, string> Handlers = new Dictionary<string, string>
		{
			{ "BtnCloudData", "OnBtnSwitchToCloudData" },
			{ "BtnLocalData", "OnBtnKeepLocalData" },
			{ "BtnUnlockSeasons", "OnBtnUnlockAllSeasons" },
			{ "BtnPlayerInfo", "OnBtnUserName" },
		};

		/// <summary>
		/// Scene name to the change events its editor wires: "control=handler", the control's onChange (a toggle or popup
		/// list under the UI root) calling the scene script's handler.
		/// </summary>
		public static readonly Dictionary<string, string[]> OnChange = new Dictionary<string, string[]>
		{
			{ "garage", new[] { "CheckboxAllCar=OnCheckAllCarToggled", "CheckboxRandomColor=OnCheckRandomColorToggled", "PopupListClass=OnPopupListClassChanged" } },
		};

		/// <summary>
		/// A track scene's HUD: the fire button under the UI camera, where the stage and its starter both look for it; the
		/// brake icon on the weapon-change area; the booster images.
		/// </summary>
		private static readonly string[] TrackHud = { "Camera/RootFireButton/FireButton", "Camera/ColliderChangeWeapon#BrakeIndicator",
			"Camera/RootBoosters/DoubleReward#BoosterImageHelper", "Camera/RootBoosters/PowerPackage#BoosterImageHelper#boosterType=POWER_PACKAGE" };

		/// <summary>A track scene's race scripts: they share the stage object, where they find each other.</summary>
		private static readonly Type[] StageScripts = { typeof(CustomStageStarter), typeof(BaseStage), typeof(SettingsMenuEx) };

		/// <summary>The track scenes: the scene of each track in TrackSet, and its low-spec "_low" scene.</summary>
		static Scenes()
		{
			foreach (TrackInfo track in new TrackSet().career)
			{
				Table[track.sceneName] = Table[track.sceneName + "_low"] = StageScripts.Concat(new[] { typeof(UIGameMenu), typeof(UIGameSettings) }).ToArray();
				Content[track.sceneName] = Content[track.sceneName + "_low"] = TrackHud;
			}
		}

		/// <summary>The scripts the current scene started, in the order of its line.</summary>
		public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();

		public static void Install()
		{
			Engine.SceneBuilder = Build;
			Engine.SceneExists = Table.ContainsKey;
			Prefabs.Install();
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
			foreach (string[] path in (Content.ContainsKey(scene) ? Content[scene] : new string[0]).Select(p => p.Split('#')))
			{
				Transform t = root.transform.Find(path[0]);
				if (path.Length > 1)
				{
					t.gameObject.SetActive(false);
					MonoBehaviour script = (MonoBehaviour)t.gameObject.AddComponent(typeof(main).Assembly.GetType(path[1]));
					foreach (string[] set in path.Skip(2).Select(f => f.Split('=')))
					{
						FieldInfo field = script.GetType().GetField(set[0]);
						field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, set[1]) : Convert.ChangeType(set[1], field.FieldType));
					}
					FillSceneReferences(script);
					t.gameObject.SetActive(true);
				}
			}
			GameObject manager = StageScripts.All(scripts.Contains) ? BuildTrack() : null;
			List<GameObject> made = new List<GameObject>();
			foreach (Type type in scripts)
			{
				GameObject go = StageScripts.Contains(type) ? made.FirstOrDefault(g => g.GetComponent<CustomStageStarter>()) : null;
				if (go == null)
				{
					go = new GameObject(type.Name);
					go.SetActive(false);
					made.Add(go);
				}
				MonoBehaviour script = go.AddComponent(type) as MonoBehaviour;
				CustomStageStarter stage = script as CustomStageStarter;
				if (script == null)
				{
					go.tag = "MainCamera";	// a Camera in a line is the scene's own 3D camera
				}
				else
				{
					if (stage != null)
					{
						stage.manager = manager.GetComponent<IRDSManager>();
						// The car raced when the save has none (the tutorial on a first run): the first car.
						stage.playerCarChasisNum = 101;
					}
					FillSceneReferences(script);
					Scripts.Add(script);
				}
			}
			made.ForEach(go => go.SetActive(true));
			foreach (string[] wire in (OnChange.ContainsKey(scene) ? OnChange[scene] : new string[0]).Select(w => w.Split('=')))
			{
				Component control = root.GetComponentsInChildren<Transform>(true).First(t => t.name == wire[0]).GetComponents<MonoBehaviour>().First(c => c.GetType().GetField("onChange") != null);
				((List<EventDelegate>)control.GetType().GetField("onChange").GetValue(control)).Add(new EventDelegate(Scripts.First(c => c.GetType().GetMethod(wire[1]) != null), wire[1]));
			}
		}

		/// <summary>
		/// What a track scene holds besides its scripts: the race setup the racing AI reads, the main camera with its chase
		/// camera and quality tier, and the racing AI's manager, switched off until the stage starts the race. Gives the manager's object.
		/// </summary>
		private static GameObject BuildTrack()
		{
			new GameObject("IRDSLevelLoadVariables").AddComponent<IRDSLevelLoadVariables>();
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<CarCameras>();
			cam.AddComponent<QualityManager>();
			GameObject manager = new GameObject("IRDSManager");
			manager.SetActive(false);
			manager.AddComponent<IRDSManager>();
			manager.AddComponent<IRDSStatistics>();
			return manager;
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
					if (!Engine.IsSerialized(f) || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || (UnityEngine.Object)f.GetValue(script) != null)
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
