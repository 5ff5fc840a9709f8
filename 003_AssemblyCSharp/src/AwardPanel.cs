/*
 * Fills the award popup of OtherIconPanel with icons from the topRightIcon config. It also keeps
 * the welfare, online-reward and level-award icons in step with server notifications. RefreshIcon,
 * which CreatePanel runs, adds each type-3 entry that the player's level allows. Each notification
 * handler creates, updates or removes a single icon, then recomputes the surface icon's tip
 * through SetTipsData.
 */
using AssemblyCSharp;
public class AwardPanel : OtherIconPanel
{
	public static string module = "AwardIcon";

	public static AwardPanel instance;

	/// <summary>
	/// Called from ResetAllIconPos. As soon as any icon in the panel is active, the AwardIcon
	/// function is opened.
	/// </summary>
	public override void ShowSurfaceIcon()
	{
		base.ShowSurfaceIcon();
		for (int i = 0; i < this.iconList.Count; i++)
		{
			if (this.iconList[i].gameObject.activeSelf)
			{
				MainWinUtil.OpenFunction(AwardPanel.module, true);
				break;
			}
		}
	}
	public AwardPanel(UnityEngine.GameObject parent, CustomInlayButton icon)
	{
		AwardPanel.instance = this;
		// CreatePanel already runs RefreshIcon, so the content object is renamed only after the
		// first icons exist.
		base.CreatePanel(parent, icon);
		base.content.name = "AwardPanel";
	}
	public override void RefreshIcon()
	{
		base.RefreshIcon();
		int num = 1;
		// Config keys are read as "1" up to the entry count. A missing number is skipped, and keys
		// above the count are never reached. Example: keys 1, 2 and 4 give a count of 3, so key 4
		// is not read.
		while (num <= base.configData.Count)
		{
			string key = num.ToString();
			object obj;
			if (base.configData.TryGetValue(key, out obj))
			{
				System.Collections.Generic.Dictionary<string, object> dictionary = obj as System.Collections.Generic.Dictionary<string, object>;
				if (base.isEnoughLv(System.Convert.ToInt32(dictionary["lv"])))
				{
					string text = dictionary["res"].ToString();
					// Icons that already exist are left alone, so repeated refreshes add no
					// duplicates.
					if (!(base.GetIconByName(text) != null))
					{
						if (System.Convert.ToInt32(dictionary["type"]) == 3)
						{
							if (text == "extremeVIP")
							{
								this.showExtremeVIP(text);
							}
							else
							{
								CustomInlayButton customInlayButton = this.addNewIcon(text);
								if (customInlayButton.name == string.Empty)
								{
									customInlayButton.onClick = new UIEventListener.VoidDelegate(base.onClickHandler);
								}
							}
						}
					}
				}
			}
			num++;
		}
	}
	private void showExtremeVIP(string iconName)
	{
		// A qq value of -1 keeps the icon out entirely.
		if (ExtremeVIPWindow.qq == -1L)
		{
			return;
		}
		this.addNewIcon(iconName);
		TipsIconVo.InitStatues();
		AppFacade.getInstance().SendNotification("rUpdateSingleIconTips", 1046);
	}
	public void welfareNoti(object data)
	{
		System.Collections.Hashtable hashtable = data as System.Collections.Hashtable;
		CustomInlayButton customInlayButton = base.GetIconByName("welfare");
		if (customInlayButton == null)
		{
			customInlayButton = this.addNewIcon("welfare");
			MainWinUtil.OpenFunction("welfare", true);
			if (customInlayButton == null)
			{
				return;
			}
		}
		// award_num must be a boxed int in the hashtable. Any positive count turns the tip on.
		int num = (int)hashtable["award_num"];
		customInlayButton.ShowTips(num > 0);
		base.SetTipsData();
	}
	public void updateWelfareIcon(object data)
	{
		CustomInlayButton customInlayButton = base.GetIconByName("welfare");
		if (customInlayButton == null)
		{
			return;
		}
		customInlayButton.ShowTips(WelfareUtil.notice_num > 0);
		base.SetTipsData();
	}
	public void onlineAwardNoti(object data)
	{
		System.Collections.Hashtable hashtable = data as System.Collections.Hashtable;
		CustomInlayButton customInlayButton = base.GetIconByName("onLineRewards");
		int num = (int)hashtable["left_time"];
		int num2 = (int)hashtable["award_num"];
		// An icon is created only when there is a countdown or a pending award. When both values
		// are zero, any existing icon is removed; RemoveIcon ignores null.
		if (customInlayButton == null && (num != 0 || num2 != 0))
		{
			customInlayButton = this.addNewIcon("onLineRewards");
		}
		if (num == 0 && num2 == 0)
		{
			this.RemoveIcon(customInlayButton);
			return;
		}
		if (customInlayButton == null)
		{
			return;
		}
		customInlayButton.setCountDown(num);
		customInlayButton.setTextlabelPosition(new UnityEngine.Vector3(-1f, -30f, 0f));
		// With no award yet, the icon uses the disabled sprite at 66x66. With awards it uses the
		// normal sprite at 76x74 and shows the tip.
		if ((int)hashtable["award_num"] == 0)
		{
			customInlayButton.setSpriteName("icon_onLineRewards_enable", "icon_onLineRewards_enable", "icon_onLineRewards_enable", "MyUISettings");
			customInlayButton.setSize(66, 66);
		}
		else
		{
			customInlayButton.setSpriteName("icon_onLineRewards", "icon_onLineRewards", "icon_onLineRewards", "MyUISettings");
			customInlayButton.setSize(76, 74);
		}
		customInlayButton.ShowTips((int)hashtable["award_num"] != 0);
		base.SetTipsData();
	}
	public void ShowLvAwardIcon(int num)
	{
		CustomInlayButton customInlayButton = base.GetIconByName("LevelAward");
		// The icon exists only while the LevelAward function is open, and its tip follows num > 0.
		if (MainWinUtil.IsOpenedFunction("LevelAward", false))
		{
			if (customInlayButton == null)
			{
				customInlayButton = this.addNewIcon("LevelAward");
				if (customInlayButton == null)
				{
					return;
				}
			}
			customInlayButton.ShowTips(num > 0);
		}
		else
		{
			if (customInlayButton != null)
			{
				this.RemoveIcon(customInlayButton);
			}
		}
		base.SetTipsData();
	}
}
