using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The world boss scene's jump across to the boss.
/// </summary>
public class WorldBossUtil
{
	/// <summary>Where the jump to the boss side lands; until the first jump every point is short of it.</summary>
	public static Vector2 endPoint = new Vector2(float.MaxValue, 0);
	/// <summary>True while the player is on the boss side.</summary>
	public static bool isJumping = false;

	/// <summary>After a jump: the boss side uses the scene's base tiles, the start side tile set 2.</summary>
	public static void changeMpt(Vector3 point)
	{
		if (!isJumping)
		{
			isJumping = true;
			endPoint = new Vector2(point.x, point.y);
			FuBenUtil.getInstance().changeMpt(PlayerData.getInstance().data.sceneId, -1);
		}
		else if (point.x < endPoint.x - 50)
		{
			isJumping = false;
			FuBenUtil.getInstance().changeMpt(PlayerData.getInstance().data.sceneId, 2);
		}
	}

	/// <summary>Shows the "tip" text of the boss's buff from the buff config.</summary>
	public static void showBossSkillTip(string buffId)
	{
		string tip = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("buff"), buffId + ".tip");
		if (!string.IsNullOrEmpty(tip))
			OperateAlert.getInstance().show(tip);
	}
}
