/*
 * Team prompt shown as a singleton window. showWindow stores the sender's type, id, name and
 * formatted level text. OnStart reads these when it builds the labels, and showWindow copies them
 * straight into the labels if those already exist. Either button sends its own name and the stored
 * id as sInviteToTeam when type is 0, or sApplyToTeam otherwise. It then destroys the window, so
 * getInstance builds a new one next time.
 */
using System;
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class TeamAlert : Window
{
	private static TeamAlert instance;
	private UILabel lblTitle, lblContent;
	private string title, txt;
	private int type;
	private long id;//queueId

	protected override void OnStart ()
	{
		/* Init alert */
		setSize(400, 300);
		setBGStyle("defaultBaseboard7");
		UISprite spr = UICreate.createUISprite (content, "titleBg2", 200, 5);
		spr.depth = 3;
		spr.SetDimensions (254, 40);

		lblTitle = UICreate.createLabel (spr.gameObject, title, 0, 0, 100, 30, 20);
		lblTitle.pivot = UIWidget.Pivot.Center;
		lblTitle.transform.localPosition = Vector3.zero;
		lblTitle.depth = 4;

		spr = UICreate.createUISprite (content, "defaultBaseboard2", 200, -92);
		spr.SetDimensions (378, 242);
		spr.depth = 2;
		spr.type = UISprite.Type.Sliced;

		lblContent = UICreate.createLabel(content, txt, 0, 0, 100, 30, 20);
		lblContent.pivot = UIWidget.Pivot.Center;
		lblContent.depth = 3;
		lblContent.fontSize = 25;
		lblContent.spacingY = 25;
		lblContent.transform.localPosition = new Vector3 (200, -100);

		UILabel lblRefuse = UICreate.createLabel (content, LanUtil.getValue("106135"), 30, -225);
		lblRefuse.depth = 1;

		int i;
		// Button 0 gets text key 106134 and sits 100 left of center; button 1 gets 106133 and sits
		// 100 right. The name "0" or "1" is what onBtnClick sends as type.
		for (i = 0; i < 2; i++)
		{
			Button btn = UICreate.createButton (content, LanUtil.getValue(106134 - i), 0, 0,96, 53, 24);
			btn.gameObject.name = i + "";
			btn.setLocation (w / 2 + (i == 1?100:-100), -175, -10);
			btn.isClickSound = true;
			btn.onClick = onBtnClick;
			btn.setDepth (2);
		}
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart ();
		updateReaderQ (3420);
		setPanelLocation (new Vector3(0, 0, -150));
		setLocation (-w/2, h/2, -400);
	}

	/// <summary>
	/// Splits lvl into thousands and remainder. For example, 2035 gives 2 and 35 with the two-value
	/// text, while 85 gives 0, so only 85 is formatted.
	/// </summary>
	public string Change(int lvl)
	{
		int freeLvl = lvl/1000;
		int dayLvl = lvl%1000;
		if(freeLvl>0)
		{
			return string.Format(LanUtil.getValue(110215),freeLvl,dayLvl);
		}
		else
		{
			return string.Format(LanUtil.getValue(110216),dayLvl);
		}
	}

	public void showWindow(Hashtable data)
	{
		show ();

		// The table must hold boxed ints under type and lvl, a boxed long under id and a string
		// under name; an int stored under id fails the unboxing cast.
		type = (int)data ["type"];
		id = (long)data ["id"];
		title = (string)data ["name"];
		int lvl = (int)data ["lvl"];
		txt = string.Format (LanUtil.getValue(106130 + type), Change(lvl),
			data["fighting"]);
		if (lblTitle != null) lblTitle.text = title;
		if (lblContent != null) lblContent.text = txt;
	}

	private void onBtnClick(GameObject go)
	{
		Hashtable data = new Hashtable ();
		// type is sent as the button name string, not as an int.
		data ["type"] = go.name;
		data["id"] = id;

		AppFacade.getInstance().SendNotification(type == 0 ? "sInviteToTeam" : "sApplyToTeam", data);
		destroy ();
	}

	/// <summary>
	/// Clearing instance lets getInstance create a fresh window after this one closes.
	/// </summary>
	public override void destroy ()
	{
		instance = null;
		base.destroy ();
	}

	public static TeamAlert getInstance()
	{
		if (instance == null)
		{
			GameObject tempObj = new GameObject();
			instance = tempObj.AddComponent<TeamAlert>();
			tempObj.name = "myAlert";
		}
		return instance;
	}
}
