// Stand-in for the Play Games sign-in plug-in (a sign-in service, not rebuilt): activating it only
// says so, and sign-in goes through the engine stand-in's Social. The other types are bare, since
// the game's files only name them.
namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static bool DebugLogEnabled;

		public static void Activate() {
			UnityEngine.Debug.Log("Play Games platform active");
		}
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { }
}
