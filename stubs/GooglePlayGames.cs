// Stand-in for the Google Play Games plugin's multiplayer types, which can't be had here: only
// named by the plug-in's delegates in src/, with no member called, so they are empty.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}

	public class Invitation
	{
	}
}
