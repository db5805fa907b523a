// Stand-in for the Steam client API (not the real one): no Steam client runs here, so the host
// says whether one does, whose it is and which achievements the app has, and reads which were set.
using System.Collections.Generic;

namespace Steamworks {
	public static class SteamManager {
		/// <summary>False until the host starts the Steam client with SteamHost.Run.</summary>
		public static bool Initialized { get; internal set; }
	}

	public static class SteamHost {
		internal static string persona = "";
		internal static readonly List<string> names = new List<string>();
		/// <summary>The achievements set so far.</summary>
		public static readonly HashSet<string> achieved = new HashSet<string>();

		public static void Run(string personaName, params string[] achievementNames) {
			Reset();
			SteamManager.Initialized = true;
			persona = personaName;
			names.AddRange(achievementNames);
		}

		public static void Reset() {
			SteamManager.Initialized = false;
			persona = "";
			names.Clear();
			achieved.Clear();
		}
	}

	public static class SteamFriends {
		public static string GetPersonaName() => SteamHost.persona;
	}

	public static class SteamUserStats {
		public static uint GetNumAchievements() => (uint)SteamHost.names.Count;
		public static string GetAchievementName(uint index) => index < SteamHost.names.Count ? SteamHost.names[(int)index] : "";
		public static bool SetAchievement(string name) {
			if (!SteamHost.names.Contains(name)) return false;
			SteamHost.achieved.Add(name);
			return true;
		}
	}
}
