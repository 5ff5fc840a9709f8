/*
 * Shows a clickable portrait and name of the player who attacked us, 160 units below the parent's
 * centre. setData may arrive before or after Start, and Start applies stored data once the widgets
 * exist. Clicking the head sends the player to fight the attacker if it is still found. A check
 * every two seconds destroys the alert once the scene changes or there is no attacker.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 被攻击提示
/// </summary>
public class AttackedAlert : MonoBehaviour
{
	public static AttackedAlert instance;
	private UISprite head;
	private UILabel lblName;
	private Proto.Proto80400383 data;
	private int sceneId;

	void Start()
	{
		instance = this;
		transform.localPosition = new Vector3(0, -160, 0);
		head = UICreate.createUISprite(gameObject, "u1_f", 0, 0, go, null, 0);
		head.depth = 5;
		UICreate.createUISprite(gameObject, "kill_sign", 10, -12, null, null, 0).depth = 6;
		lblName = UICreate.createLabel(gameObject, "", 0, 46, 190, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		if (data == null || data.attack_id == 0) check();
		InvokeRepeating("check", 1f, 2f);
		if (data != null) setData(data);
	}

	public void setData(Proto.Proto80400383 data)
	{
		this.data = data;
		if (head == null || data.attack_id == 0) return;
		// Career is counted from 1 and sprites from 0, so career 3 gives "u2_f".
		head.spriteName = "u" + (data.attack_career - 1) + "_f";
		lblName.text = data.attack_name;
		sceneId = PlayerData.getInstance().data.sceneId;
	}

	private void go(GameObject g)
	{
		ThingPlayer attacker = ThingUtil.getThingById(data.attack_id);
		if (attacker != null)
			GlobalVar.player.moveToObject(attacker, RolePlayer.FIGHT);
	}

	private void check()
	{
		if (sceneId != PlayerData.getInstance().data.sceneId || data == null || data.attack_id == 0)
			Destroy(gameObject);
	}

	void OnDestroy()
	{
		instance = null;
	}
}
