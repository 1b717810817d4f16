using UnityEngine;

/// <summary>
/// The round's score climbs a level every levelPoints; at each level a tap adds less time, and
/// levelUpTxt shows when a new level is reached.
/// </summary>
public class LevelMgr : MyMgr
{
	public int levelPoints = 100;
	public float timeUp = 0.5f;
	private int level;

	/// <summary>
	/// The time a tap adds: timeUp at the first level, divided by the level's number after it.
	/// </summary>
	public float GetTimeUp ()
	{
		int reached = points.GetScore() / levelPoints;
		if (reached > level) {
			levelUpTxt.FlashText("Level " + (reached + 1) + "!", 1.5f);
		}
		level = reached;
		return timeUp / (level + 1);
	}
}
