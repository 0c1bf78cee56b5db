// Stand-in for Prime31's Play Game Services plugin: nobody is signed in unless a test signs a user in; sign-in answers
// on the next frame; unlocked achievements are recorded in a list a test can read; the signed-in player's cloud save is
// kept per player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public enum state { HIDDEN, REVEALED, UNLOCKED }

	public class GPGAchievementMetadata
	{
		public string achievementId;
		public state state = state.REVEALED;
	}

	public class GPGPlayerInfo
	{
		public string name;
		public string playerId;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void Authenticated(bool ok, string message)
		{
			Action<string> e = ok ? authenticationSucceededEvent : authenticationFailedEvent;
			if (e != null) e(message);
		}
	}

	public static class PlayGameServices
	{
		private static GPGPlayerInfo sPlayer;
		/// <summary>One achievement for each id of the game's GPGSIds.</summary>
		private static readonly List<GPGAchievementMetadata> sAchievements = UnityEngine.Engine.FindType("GPGSIds").GetFields()
			.Select(f => new GPGAchievementMetadata { achievementId = (string)f.GetValue(null) }).ToList();

		/// <summary>The ids of the achievements unlocked so far, in order.</summary>
		public static readonly List<string> UnlockedAchievements = new List<string>();

		/// <summary>The answer comes on the next frame, as the plugin's sign-in answers later, not within the call.</summary>
		public static void authenticate()
		{
			UnityEngine.GameObject go = new UnityEngine.GameObject("PlayGameServicesReply");
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.AddComponent<Reply>();
		}

		private class Reply : UnityEngine.MonoBehaviour
		{
			void Update()
			{
				Destroy(gameObject);
				GPGManager.Authenticated(sPlayer != null, sPlayer != null ? string.Empty : "not signed in");
			}
		}

		public static void signOut() { sPlayer = null; }
		public static GPGPlayerInfo getLocalPlayerInfo() { return sPlayer; }
		public static List<GPGAchievementMetadata> getAllAchievementMetadata() { return sAchievements; }

		public static void unlockAchievement(string achievementId, bool showsPopup)
		{
			UnlockedAchievements.Add(achievementId);
			foreach (GPGAchievementMetadata a in sAchievements.Where(a => a.achievementId == achievementId))
			{
				a.state = state.UNLOCKED;
			}
		}

		public static void submitScore(string leaderboardId, long score, string tag) { }
		public static void showLeaderboards() { }
		public static void showAchievements() { }

		/// <summary>Keeps the signed-in player's cloud copy of the save (in a file per player beside the local saves); false when nobody is signed in.</summary>
		public static bool saveCloudData(byte[] data)
		{
			if (sPlayer == null) return false;
			System.IO.File.WriteAllBytes(CloudPath, data);
			return true;
		}

		/// <summary>The signed-in player's cloud copy of the save; null when nobody is signed in or there is none.</summary>
		public static byte[] loadCloudData()
		{
			return sPlayer == null || !System.IO.File.Exists(CloudPath) ? null : System.IO.File.ReadAllBytes(CloudPath);
		}

		private static string CloudPath { get { return System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "cloud-" + sPlayer.playerId); } }

		/// <summary>For tests only: a user signs in, and the sign-in succeeds at once.</summary>
		public static void TestSignIn(string name, string playerId)
		{
			sPlayer = new GPGPlayerInfo { name = name, playerId = playerId };
			GPGManager.Authenticated(true, string.Empty);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
	}
}
