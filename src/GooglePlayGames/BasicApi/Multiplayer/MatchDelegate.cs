/*
 * Declares a callback that takes a TurnBasedMatch and a shouldAutoLaunch flag.
 */
namespace GooglePlayGames.BasicApi.Multiplayer {

    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
