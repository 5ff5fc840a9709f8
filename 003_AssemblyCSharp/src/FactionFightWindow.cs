using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The faction fight screen, driven through static calls: callShow makes it, updateMems lists
/// the fighters, beginCountDown counts down to the start, beginGame enables the hit button
/// (each click sends one hit), updateHit shows time left and both scores, gameOver ends the
/// hitting, and dispose (after the exit reply) removes it.
/// </summary>
public class FactionFightWindow : MonoBehaviour
{
	public static bool isWinShow = false;
	private static FactionFightWindow instance;
	private UILabel memsLabel;
	private UILabel scoreLabel;
	private UILabel infoLabel;
	private Button hitBtn;
	private int countDown;

	public static void callShow()
	{
		if (instance != null) return;
		instance = UICreate.create<FactionFightWindow>(DataUtils.getMainUIGo);
		instance.name = "FactionFightWindow";
		instance.initUI();
		isWinShow = true;
	}

	private void initUI()
	{
		gameObject.AddComponent<UIPanel>().depth = PopupUtil.getNewDepth();
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 0, 120, null, null, 0);
		bg.SetDimensions(420, 300);
		scoreLabel = UICreate.createLabel(gameObject, "", 0, 250, 400, 30, 22);
		scoreLabel.pivot = UIWidget.Pivot.Center;
		infoLabel = UICreate.createLabel(gameObject, "", 0, 210, 400, 30, 22);
		infoLabel.pivot = UIWidget.Pivot.Center;
		memsLabel = UICreate.createLabel(gameObject, "", -190, 180, 380, 200, 18);
		memsLabel.pivot = UIWidget.Pivot.TopLeft;
		hitBtn = UICreate.createButton(gameObject, "攻击", -62, -60, 125, 60, 24);
		hitBtn.onClick = onHit;
		hitBtn.gameObject.SetActive(false);
		Button exitBtn = UICreate.createButton(gameObject, MyAlert.CANCEL_STR, 150, 280, 125, 60, 24);
		exitBtn.onClick = onExit;
	}

	/// <summary>Fighters as "name  level" lines.</summary>
	public static void updateMems(List<MemberItemVO> list)
	{
		if (instance == null) return;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < list.Count; i++)
			sb.Append(list[i].name).Append("  ").Append(list[i].lv).Append(LanUtil.getValue(100660)).Append('\n');
		instance.memsLabel.text = sb.ToString();
	}

	public static void beginCountDown(int seconds)
	{
		callShow();
		instance.countDown = seconds;
		instance.CancelInvoke("tick");
		instance.InvokeRepeating("tick", 0f, 1f);
	}

	private void tick()
	{
		infoLabel.text = countDown.ToString();
		if (--countDown < 0)
			CancelInvoke("tick");
	}

	public static void beginGame()
	{
		callShow();
		instance.CancelInvoke("tick");
		instance.infoLabel.text = "";
		instance.hitBtn.gameObject.SetActive(true);
	}

	/// <summary>Seconds left, then the red and the blue score.</summary>
	public static void updateHit(int time, int red, int blue)
	{
		if (instance == null) return;
		instance.infoLabel.text = time.ToString();
		instance.scoreLabel.text = "[ff0000]" + red + "[-] : [0066ff]" + blue + "[-]";
	}

	public static void gameOver()
	{
		if (instance == null) return;
		instance.CancelInvoke("tick");
		instance.hitBtn.gameObject.SetActive(false);
		instance.infoLabel.text = "";
	}

	public static void dispose()
	{
		isWinShow = false;
		if (instance == null) return;
		Destroy(instance.gameObject);
		instance = null;
	}

	private void onHit(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sAddFightFactionHit", 1);
	}

	private void onExit(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sExitFactionFight");
	}
}
