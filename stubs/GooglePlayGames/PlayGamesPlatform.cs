// Stand-in for the Play Games sign-in plug-in: activating it changes nothing, so Social's
// stand-in answers (no sign-in service here).
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static bool activated;
		public static void Activate() { activated = true; }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>Named by the plug-in's delegates only.</summary>
	public class Invitation { }

	/// <summary>Named by the plug-in's delegates only.</summary>
	public class TurnBasedMatch { }
}
