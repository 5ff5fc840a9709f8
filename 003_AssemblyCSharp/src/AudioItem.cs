using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// One sound of AudioManager with its AudioVo. fade moves the volume toward a target by rate each
/// frame; fadeOut fades to silence and fadeIn fades back to the volume it had before.
/// </summary>
public class AudioItem : MonoBehaviour
{
	public AudioVo data;
	public AudioClip clip;
	public float volume = 1f;
	public bool loop;
	public bool mute;
	public bool isSceneSound;
	public float rate = 0.05f;
	public AudioRolloffMode rollOff = AudioRolloffMode.Logarithmic;
	public float maxDistance = 500f;
	public float dopplerLevel = 1f;
	public bool isPlaying { get; private set; }
	private float target = -1f;
	private float before = -1f;

	public void play()
	{
		isPlaying = clip != null;
	}

	public void Stop()
	{
		isPlaying = false;
		target = -1f;
	}

	public void fade(float to)
	{
		target = to;
	}

	public void fadeOut()
	{
		before = target >= 0 ? target : volume;
		fade(0);
	}

	public void fadeIn()
	{
		if (before >= 0) fade(before);
		before = -1f;
	}

	public void setVisible(bool v)
	{
		gameObject.SetActive(v);
	}

	public void dispose()
	{
		Stop();
		clip = null;
		data = null;
	}

	void Update()
	{
		// Clips here have no length: a sound that does not loop is over after its first frame.
		if (!loop) isPlaying = false;
		if (target < 0) return;
		volume = Mathf.MoveTowards(volume, target, rate);
		if (volume == target) target = -1f;
	}
}
