// Stand-in for Chartboost's Unity binding, which can't be had here: pausing does nothing but say so.
namespace Chartboost
{
	public class CBBinding
	{
		public static void pause(bool paused) { UnityEngine.Debug.Log("ads: chartboost paused " + paused); }
	}
}
