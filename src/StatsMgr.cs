using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Reports unlock achievements and the high score to the game service.
/// </summary>
public class StatsMgr : MyMgr
{
	protected string achievementId = "YOUR_ACHIEVEMENT_ID_";
	protected string leaderboardId = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Reports each unlock bit not yet confirmed as its achievement, and confirms it once the
	/// report succeeds.
	/// </summary>
	public void SendAchivements (MyPrefs.PrefVal val, int confirmed)
	{
		int unconfirmed = val.getValue() & ~confirmed;
		for (int i=0; i<31; i++) {
			int bit = 1 << i;
			if ((unconfirmed & bit) == 0) continue;
			Social.ReportProgress(achievementId + i, 100.0, (bool success) => {
				if (success) val.confirm(bit);
			});
		}
	}

	public void SendScoreToLeaderboard ()
	{
		Social.ReportScore(points.GetHighScore(), leaderboardId, (bool success) => {});
	}
}
