using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Screen shake: for time seconds the camera is thrown up to gap pixels off in the map plane
/// (x and z), a new offset each frame; CameraControl adds the offset.
/// </summary>
public class ShakeUtil
{
	internal static Vector3 offset = Vector3.zero;
	private static int framesLeft;
	private static float gap;
	private static System.Random random = new System.Random();

	public static void beginShake(float time, int gapPos)
	{
		framesLeft = (int)(time * FrameTimer.DEFAULT_FRAME_RATE);
		gap = gapPos;
		FrameTimerManager.getInstance("default").add(1, 0, onShake);
	}

	public static void endShake()
	{
		FrameTimerManager.getInstance("default").remove(onShake);
		offset = Vector3.zero;
	}

	private static void onShake()
	{
		if (framesLeft-- <= 0)
		{
			endShake();
			return;
		}
		offset = new Vector3((float)(random.NextDouble() * 2 - 1) * gap, 0, (float)(random.NextDouble() * 2 - 1) * gap);
	}
}
