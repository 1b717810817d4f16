using UnityEngine;

/// <summary>
/// Lets one touch be handled once: the first handler consumes it for the rest of its frame.
/// </summary>
public class OnTap
{
	private static int consumedFrame = -1;

	public static void consume()
	{
		consumedFrame = Time.frameCount;
	}

	public static bool isConsumed()
	{
		return consumedFrame == Time.frameCount;
	}
}
