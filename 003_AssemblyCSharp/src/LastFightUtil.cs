/*
 * Drives the slow-motion finishing blow. AttackAtKeyPoint or showLastFightSlowly lowers
 * Time.timeScale, showLastFight spawns a LastEffect at the target's position, and reback restores
 * normal time. fixedDeltaTime is scaled along with timeScale so physics steps keep pace. Only when
 * showLastFightSlowly set isRunning does reback also schedule onDelayDestory, which finds the
 * effect by name and destroys it.
 */
using UnityEngine;
using AssemblyCSharp;

public class LastFightUtil
{
	private const float SlowTime = 0.1f;

	private static float lastTime;
	public static float deltaTime;

	public static bool isRunning = false;

	public static void showLastFight(AssemblyCSharp.ThingPlayer target)
	{
        ActivityData data = new ActivityData();
		data.roleId = 101010;
		data.kind = AssemblyCSharp.AnKind.ACTIVITY_THING;
		data.category = "effects";
		data.srcCid = "leaguekill";
        data.px = (int)target._currentPoint.x;
        data.py = (int)target._currentPoint.y;

		AssemblyCSharp.ThingUtil.add (new AssemblyCSharp.LastEffect{data=data});
	}

    public static void showLastFightSlowly(float time = 0.15f)
    {
        // 开始慢动作
        isRunning = true;
        Time.timeScale = time;
        // For example, the default 0.15 gives 0.033 × 0.15 ≈ 0.005 seconds per physics step.
        Time.fixedDeltaTime = 0.033f * Time.timeScale;
    }

    public static ParticleSystem particle;

	private static void onFrame()
	{
		deltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
	}

	public static void AttackAtKeyPoint(AssemblyCSharp.AnimalPlayer target)
	{
		if(target == null) return;
		// 降低时间比例
        Time.timeScale = SlowTime;
        Time.fixedDeltaTime = 0.033f * Time.timeScale;

        // 显示打击的特效
        showLastFight(target);

	}

    

	// 一定时间后恢复
	public static void reback()
	{
		// 卸载当前帧的回调
		FrameTimerManager.getInstance().remove(reback);
		// 恢复原来的时间比例
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.033f;

        // Time is always restored first; the guard only decides whether the delayed destroy is
        // scheduled.
        if (isRunning == false) return;

		isRunning = false; 

		FrameTimerManager.getInstance().add(90, 1, onDelayDestory);
	}

	private static void onDelayDestory()
	{
		FrameTimerManager.getInstance().remove(onDelayDestory);

		//销毁绝杀特效
		GameObject delayObj = GameObject.Find ("lastFightEffect");
		if (delayObj != null) {
			GameObject.Destroy(delayObj);
		}
	}
}
