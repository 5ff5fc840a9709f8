using UnityEngine;

/// <summary>
/// Frame-rate counter on the map click layer. isAutoCheckScene is switched off while a drama
/// dungeon runs; fps is measured only while it is on.
/// </summary>
public class FpsControl : MonoBehaviour
{
	public static bool isAutoCheckScene = true;

	public static float fps;

	private int frames;
	private float lastTime;

	void Update()
	{
		if (!isAutoCheckScene) return;
		frames++;
		float now = Time.realtimeSinceStartup;
		if (now - lastTime >= 1f)
		{
			fps = frames / (now - lastTime);
			frames = 0;
			lastTime = now;
		}
	}
}
