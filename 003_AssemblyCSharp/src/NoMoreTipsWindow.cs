/*
 * A confirmation popup with a "don't show again" checkbox whose choice is remembered per string id
 * in tipsDic2. When that id is stored as true, showPopup runs the OK callback at once. Otherwise
 * it creates the single window, shows it, and stores the text, title, checkbox label, callbacks
 * and id in static fields. The widgets are static too, so showPopup updates them when they exist,
 * and init reads the stored strings when it first builds them. OK records the checkbox state and
 * runs its callback, and cancel only runs its own callback; both close through destroy, which
 * resets the static options and destroys the GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoMoreTipsWindow : Window
{
	public delegate void OKCallback();

	public delegate void CancelCallback2();

	public const string PLANEATTAINEDSOUL = "planeAttainedSoul";

	public const string INTENSIFY_EQUIP = "intensifyEquip";

	public const string OnKeyIntensify = "OnKeyIntensify";

	public const string INHERIT_EQUIP = "InheritEquip";

	public const string WASH_EQUIP = "washEquip";

	public const string VOLUME_WASH_EQUIP = "volumeWashEquip";

	public const string DIVINE_NOTICE = "divineNotice";

	public const string WORLD_MINI_MAP = "worldMiniMap";

	public const string SKILL_PET_BOOK = "skillPetBook";

	public const string WELFARE_EXPRESTORE = "welfareExpRestore";

	public const string FACTION_WAR_EXIT_SCENE = "factionWarExitScene";

	public const string FUBEN_REVEIVE = "bubenReveive";

	public const string PK_MODE = "pkMode";

	public const string DIVINE_REFRESH = "divineRefresh";

	public const string PACK_COPPER_NOT_ENOUGH = "pack_copper_not_enough";

	public const string SACRIFICE_BIND_GOLD_NOTENOUGH = "SacrificeBindGoldNotEnough";

	public const string WINGLVLUP = "WingLvlUp";

	public const string TRIAL_TASK = "TrialTask";

	public const string AREA_LEFTTIME = "arealefttime";

	public const string AREA_COOLTIME = "cooltime";

	public const string TALISMAN_UPGRADE = "talismanUpgrade";

	public const string TALISMAN_SOUL = "talismanSoul";

	/// <summary>
	/// Read by init to show the cancel button; destroy sets it back to false, so it must be set
	/// before each showPopup that wants a cancel button.
	/// </summary>
	public static bool canCancel = false;

	private static NoMoreTipsWindow instance;

	/// <summary>
	/// Maps an id to the stored checkbox choice; a true entry makes showPopup skip the window and
	/// call OK directly.
	/// </summary>
	public static Dictionary<string, bool> tipsDic2 = new Dictionary<string, bool>();

	private static string currID = "";

	protected static Button _btnCancel;

	protected static Button _btnOk;

	private static string des = "";

	private static string boxStr = LanUtil.getValue("100205");

	private static string titleStr = "";

	private static UILabel _txtInfo;

	private static CheckBox _checkBox;

	private static bool _boxShow;

	protected static NoMoreTipsWindow.OKCallback _okCallBack;

	protected static NoMoreTipsWindow.CancelCallback2 _cancelCallBack;

	private static UILabel titlelabel;

	/// <summary>
	/// Setting it toggles the checkbox at once when the checkbox exists; init applies the stored
	/// value when it builds the checkbox, and destroy sets it back to true.
	/// </summary>
	public static bool boxShow
	{
		get
		{
			return NoMoreTipsWindow._boxShow;
		}
		set
		{
			NoMoreTipsWindow._boxShow = value;
			if (NoMoreTipsWindow._checkBox != null)
			{
				NoMoreTipsWindow._checkBox.gameObject.SetActive(NoMoreTipsWindow._boxShow);
			}
		}
	}

	protected override void OnStart()
	{
		this.z = -100;
		base.gameObject.name = "NoMoreTipsWindow";
		this.setSize(350, 220);
		this.setBGStyle("cellbg1");
		this.init();
		this.isDispose = false;
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		this.updateReaderQ(3460);
		this.setLocation(-this.w / 2, this.h / 2, -400f);
	}

	private void init()
	{
		NoMoreTipsWindow._txtInfo = UICreate.createBlackLabel(this.content, "label", 0, 0, 100, 30, 20);
		NoMoreTipsWindow._txtInfo.text = NoMoreTipsWindow.des;
		NoMoreTipsWindow._txtInfo.name = "_txtInfoLabel";
		NoMoreTipsWindow._txtInfo.pivot = UIWidget.Pivot.Center;
		NoMoreTipsWindow._txtInfo.alignment = NGUIText.Alignment.Center;
		NoMoreTipsWindow._txtInfo.fontSize = 22;
		NoMoreTipsWindow._txtInfo.multiLine = true;
		NoMoreTipsWindow._txtInfo.overflowMethod = UILabel.Overflow.ShrinkContent;
		NoMoreTipsWindow._txtInfo.spacingY = 15;
		NoMoreTipsWindow._txtInfo.SetDimensions(310, 100);
		NoMoreTipsWindow._txtInfo.transform.localPosition = new Vector3(175f, -40f, 0f);
		NoMoreTipsWindow._checkBox = UICreate.createCheckBox(this.content, "checkbox", 0, 0);
		NoMoreTipsWindow._checkBox.setLocation(52, -85, 0);
		NoMoreTipsWindow._checkBox.transform.localScale = new Vector3(120f, 22f, 0f);
		NoMoreTipsWindow._checkBox.setText(NoMoreTipsWindow.boxStr);
		NoMoreTipsWindow._checkBox.gameObject.SetActive(NoMoreTipsWindow._boxShow);
		NoMoreTipsWindow._btnCancel = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		NoMoreTipsWindow._btnCancel.setText(LanUtil.getValue("100204"));
		NoMoreTipsWindow._btnCancel.setLocation(240, -133, -10);
		NoMoreTipsWindow._btnCancel.setSize(104, 52);
		NoMoreTipsWindow._btnCancel.isClickSound = true;
		NoMoreTipsWindow._btnCancel.onClick = new UIEventListener.VoidDelegate(this.onBtnCancel);
		NoMoreTipsWindow._btnCancel.gameObject.SetActive(NoMoreTipsWindow.canCancel);
		NoMoreTipsWindow._btnOk = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		NoMoreTipsWindow._btnOk.setText(LanUtil.getValue("100203"));
		NoMoreTipsWindow._btnOk.setLocation(175, -133, -10);
		NoMoreTipsWindow._btnOk.setSize(104, 52);
		NoMoreTipsWindow._btnOk.isClickSound = true;
		NoMoreTipsWindow._btnOk.onClick = new UIEventListener.VoidDelegate(this.onBtnOk);
		NoMoreTipsWindow.titlelabel = UICreate.createBlackLabel(this.content, string.Empty, 175, 23, 100, 30, 20);
		NoMoreTipsWindow.titlelabel.fontSize = 24;
		NoMoreTipsWindow.titlelabel.name = "Titlelabel";
		NoMoreTipsWindow.titlelabel.text = NoMoreTipsWindow.titleStr;
		NoMoreTipsWindow.titlelabel.pivot = UIWidget.Pivot.Center;
		NoMoreTipsWindow.titlelabel.alignment = NGUIText.Alignment.Center;
		NoMoreTipsWindow.titlelabel.transform.localPosition = new Vector3(175f, 23f, 0f);
	}

	private void onBtnCancel(GameObject gameObject)
	{
		if (NoMoreTipsWindow._cancelCallBack != null)
		{
			NoMoreTipsWindow._cancelCallBack();
		}
		this.destroy();
	}

	private void onBtnOk(GameObject gameObject)
	{
		// The callback is copied first because destroy clears _okCallBack before it is invoked.
		NoMoreTipsWindow.OKCallback okCallBack = NoMoreTipsWindow._okCallBack;
		if (okCallBack != null)
		{
			// The checkbox choice is saved only when there is an OK callback, keyed by the id
			// given to showPopup; cancelling saves nothing.
			NoMoreTipsWindow.tipsDic2[NoMoreTipsWindow.currID] = NoMoreTipsWindow._checkBox.Selected;
		}
		this.destroy();
		// Cleared so that the next showPopup builds a new window, since destroy removes this
		// GameObject.
		NoMoreTipsWindow.instance = null;
		if (okCallBack != null)
		{
			okCallBack();
		}
	}

	public static void showPopup(string id, string str, NoMoreTipsWindow.OKCallback okFunction, NoMoreTipsWindow.CancelCallback2 cancelFunction = null, string checkBoxStr = null, string title = "")
	{
		bool flag = false;
		// An id that is missing or stored as false shows the window. For example, after ticking
		// the box and pressing OK for "pkMode", later calls with that id run okFunction without
		// showing anything.
		if (NoMoreTipsWindow.tipsDic2.TryGetValue(id, out flag) && flag)
		{
			okFunction();
		}
		else
		{
			if (NoMoreTipsWindow.instance == null)
			{
				GameObject gameObject = new GameObject();
				NoMoreTipsWindow.instance = gameObject.AddComponent<NoMoreTipsWindow>();
				gameObject.name = "NoMoreTipsWindow";
			}
			// show runs before the new strings are stored; the null checks below reach widgets
			// that already exist, and a new window's init reads des, titleStr and boxStr when it
			// builds them.
			NoMoreTipsWindow.instance.callShow();
			NoMoreTipsWindow.des = str;
			NoMoreTipsWindow.titleStr = title;
			if (NoMoreTipsWindow._txtInfo != null)
			{
				NoMoreTipsWindow._txtInfo.text = NoMoreTipsWindow.des;
			}
			// A custom checkbox label lasts until destroy restores the default text.
			if (checkBoxStr != null)
			{
				NoMoreTipsWindow.boxStr = checkBoxStr;
			}
			if (NoMoreTipsWindow._checkBox != null)
			{
				NoMoreTipsWindow._checkBox.setText(NoMoreTipsWindow.boxStr);
			}
			NoMoreTipsWindow._okCallBack = okFunction;
			NoMoreTipsWindow._cancelCallBack = cancelFunction;
			NoMoreTipsWindow.currID = id;
			if (NoMoreTipsWindow.titlelabel != null)
			{
				NoMoreTipsWindow.titlelabel.text = NoMoreTipsWindow.titleStr;
			}
		}
	}

	public void callShow()
	{
		this.show();
	}

	public override void show()
	{
		base.show();
		this.setLocation(-this.w / 2, this.h / 2, -400f);
	}

	public void setDesText(string str)
	{
		NoMoreTipsWindow._checkBox.setText(str);
	}

	public override void destroy()
	{
		// boxShow is set through the property, so the checkbox is also made visible again.
		NoMoreTipsWindow.boxShow = true;
		NoMoreTipsWindow.canCancel = false;
		NoMoreTipsWindow._checkBox.Selected = false;
		NoMoreTipsWindow._okCallBack = null;
		NoMoreTipsWindow._cancelCallBack = null;
		NoMoreTipsWindow.boxStr = LanUtil.getValue("100205");
		// The window is destroyed outright rather than kept for reuse.
		UnityEngine.Object.Destroy(NoMoreTipsWindow.instance.gameObject);
		base.destroy();
	}
}
