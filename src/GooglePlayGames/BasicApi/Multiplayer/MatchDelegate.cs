/*
 * Callback signature taking a TurnBasedMatch and a boolean shouldAutoLaunch flag.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
