using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Cast bar above the bottom of the screen: start(seconds, guideSeconds) fills it over
/// guideSeconds when given (ZhenMo dungeon), else over seconds, then hides it.
/// </summary>
public class BossSkillBar : MonoBehaviour
{
	public static BossSkillBar instance;

	private ProgressBar bar;
	private float beginTime;
	private float duration;

	public static BossSkillBar getInstance()
	{
		if (instance == null)
		{
			instance = UICreate.create<BossSkillBar>(MainPanel.bottomMiddle, -150, 200, 0);
			instance.name = "bossSkillBar";
			instance.bar = UICreate.createProgressBar(instance.gameObject);
			instance.bar.setSize(300, 20);
			instance.bar.setMax(100);
		}
		return instance;
	}

	public void start(int seconds, int guideSeconds)
	{
		duration = guideSeconds > 0 ? guideSeconds : seconds;
		beginTime = Time.realtimeSinceStartup;
		bar.setValue(0);
		gameObject.SetActive(true);
	}

	public void stop()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		float passed = Time.realtimeSinceStartup - beginTime;
		if (duration <= 0 || passed >= duration)
		{
			stop();
			return;
		}
		bar.setValue((int)(passed * 100 / duration));
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}
}
