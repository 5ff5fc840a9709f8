/*
 * Base class for popup panels that show a grid of icon buttons behind a surface icon. CreatePanel
 * builds the content, the background, a large collider that toggles the panel on clicks outside
 * the icons, and a UIPanel. It then loads the topRightIcon config and calls the virtual
 * RefreshIcon so a subclass can add icons. addNewIcon, RemoveIcon and IconOpenSwitch all end in
 * ResetAllIconPos, which lays out active icons four per row and grows the background. SetTipsData
 * copies the tip of any active icon onto the surface icon, and clicking an icon opens its module
 * and closes the panel.
 */
using AssemblyCSharp;
using System;
using System.Collections.Generic;
using UnityEngine;
public class OtherIconPanel
{
	protected const string extremeVIP = "extremeVIP";
	public bool show = false;

	protected int IconWidth = 75;

	protected int IconHeight = 75;

	protected int IconPadding = 6;

	/// <summary>
	/// Icons in insertion order. This order decides grid positions and is the order GetIconByName
	/// searches.
	/// </summary>
	public List<CustomInlayButton> iconList = new List<CustomInlayButton>();

	protected GameObject content;

	protected UISprite bg;

	protected bool showTips;

	private UIPanel uiPanel;

	protected Dictionary<string, object> configData;

	private CustomInlayButton surfaceIcon;

	public void CreatePanel(GameObject parent, CustomInlayButton icon)
	{
		this.surfaceIcon = icon;
		this.content = UICreate.createGameObject(parent, 0f, 0f, 0f);
		this.content.name = "content";
		this.content.gameObject.transform.localScale = Vector3.one;
		this.bg = UICreate.createUISprite(this.content, "rewardBlcakBg", 0f, 0f, null, null, 0);
		this.bg.pivot = UIWidget.Pivot.Top;
		this.bg.name = "bgSprite";
		this.bg.transform.localScale = Vector3.one;
		this.bg.SetDimensions(325, 100);
		this.bg.transform.localPosition = new Vector3(0f, 90f, 0f);
		// The collider covers a 1136x640 area offset from the content, so a click anywhere in it
		// reaches thisClick and toggles the panel.
		BoxCollider boxCollider = this.content.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(1136f, 640f, 0f);
		boxCollider.center = new Vector3(-220f, -145f, 0f);
		this.content.AddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.thisClick);
		this.uiPanel = this.content.AddComponent<UIPanel>();
		this.uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		// A fixed starting render queue of 3410, plus a fresh depth from PopupUtil, set where this
		// panel sits in the popup order.
		this.uiPanel.startingRenderQueue = 3410;
		this.uiPanel.depth = PopupUtil.getNewDepth();
		// configData must be loaded before RefreshIcon, because subclasses read their entries from
		// it.
		this.configData = (ConfigManager.getInstance().getMiniJson("topRightIcon") as Dictionary<string, object>);
		this.RefreshIcon();
	}
	private void CheckNewbie()
	{
		if (NewBieUtil.IsGuiding())
		{
			// TopRightPanel names the icon to guide. If that icon is not in this panel, the guide
			// is ended and the name is logged.
			CustomInlayButton iconByName = this.GetIconByName(TopRightPanel.instance.newbieIconName);
			if (iconByName == null)
			{
				NewBieUtil.GuideOver();
				DebugManager.Log("can't find the icon:" + TopRightPanel.instance.newbieIconName);
			}
			else
			{
				Vector3 localPosition = iconByName.transform.localPosition;
				// The guided icon's z is set to -10 before ShowGuiding runs.
				localPosition.z = -10f;
				iconByName.transform.localPosition = localPosition;
				NewBieUtil.ShowGuiding(iconByName, null, 0, 0.01f);
			}
		}
	}
	public CustomInlayButton GetIconByName(string name)
	{
		// Searches by GameObject name in list order. The first match wins, and null means no icon
		// has that name.
		for (int i = 0; i < this.iconList.Count; i++)
		{
			if (this.iconList[i].name == name)
			{
				return this.iconList[i];
			}
		}
		return null;
	}
	public virtual void RefreshIcon()
	{
	}
	private void thisClick(GameObject go)
	{
		this.showOrHide();
	}
	public void showOrHide()
	{
		// Toggles visibility. Unlock states are rechecked and the newbie guide is pointed at its
		// icon only when the panel opens.
		this.show = !this.show;
		this.SetEnable(this.show);
		if (this.show)
		{
			this.IconOpenSwitch();
			this.CheckNewbie();
		}
	}
	public void SetEnable(bool IsEnable)
	{
		this.show = IsEnable;
		this.content.gameObject.SetActive(IsEnable);
		// A depth below 15 is replaced with a new popup depth on each visibility change. Depths of
		// 15 or more are kept.
		if (this.uiPanel.depth < 15)
		{
			this.uiPanel.depth = PopupUtil.getNewDepth();
		}
	}
	public virtual void ShowSurfaceIcon()
	{
	}
	public void ResetAllIconPos()
	{
		this.ShowSurfaceIcon();
		int num = 0;
		for (int i = 0; i < this.iconList.Count; i++)
		{
			if (this.iconList[i].gameObject.activeSelf)
			{
				// Four columns 81 units apart (IconWidth plus IconPadding) and rows 80 units down,
				// counting only active icons. Example: the fifth active icon (num 4) goes to x
				// -125, y -40, and the background grows to 325x180.
				Vector2 v = new Vector3(-125 + (this.IconWidth + this.IconPadding) * (num % 4), 40 - num / 4 * 80, 0f);
				this.iconList[i].setLocation(v.x, v.y, -10f);
				// The background is resized for each active icon, so it ends at the height of the
				// last row used. With no active icons it keeps its previous size.
				this.bg.SetDimensions(325, 100 + num / 4 * 80);
				num++;
			}
		}
	}
	public CustomInlayButton addNewIcon(string name)
	{
		// This position and background size use the total icon count and an x start of -120. The
		// IconOpenSwitch call below then redoes the whole layout through ResetAllIconPos.
		Vector2 vector = new Vector3(-120 + (this.IconWidth + this.IconPadding) * (this.iconList.Count % 4), 40 - this.iconList.Count / 4 * 80, 0f);
		this.bg.SetDimensions(325, 100 + this.iconList.Count / 4 * 80);
		CustomInlayButton inlayIcon = MainWinUtil.getInlayIcon(this.content, name, "icon_" + name, "click_Mask", "", this.IconWidth, this.IconHeight, (int)vector.x, (int)vector.y, true);
		inlayIcon.setDepth(5);
		inlayIcon.onClick = new UIEventListener.VoidDelegate(this.onClickHandler);
		this.iconList.Add(inlayIcon);
		this.IconOpenSwitch();
		return inlayIcon;
	}
	public virtual void RemoveIcon(CustomInlayButton icon)
	{
		// Null is ignored, so callers can pass a GetIconByName result directly.
		if (icon == null)
		{
			return;
		}
		// The icon leaves the list before it is disposed, and then the layout and tip state are
		// recomputed without it.
		this.iconList.Remove(icon);
		icon.dispose();
		this.IconOpenSwitch();
		this.SetTipsData();
	}
	public void SetTipsData()
	{
		this.showTips = false;
		for (int i = 0; i < this.iconList.Count; i++)
		{
			// Hidden icons do not count, so a tip on a locked icon does not reach the surface
			// icon.
			if (this.iconList[i].isHasTips == true && this.iconList[i].gameObject.activeSelf == true)
			{
				this.showTips = true;
				break;
			}
		}
		if (this.surfaceIcon != null)
		{
			this.surfaceIcon.ShowTips(this.showTips);
		}
	}
	public void SetLocation(int x, int y, int z = 0)
	{
		this.content.gameObject.transform.localPosition = new Vector3(x, y, z);
	}
	protected bool isEnoughLv(int lv)
	{
		return PlayerData.getInstance().data.lvl >= lv;
	}
	public void onClickHandler(GameObject go)
	{
		ActivityIcon icon = go.GetComponent<CustomInlayButton>();
		string name = icon.name;
		// Each known name opens its module. sacrifice, panic and extremeVIP also send
		// sClickTipIcon with their tip module id. An unknown name opens nothing but still closes
		// the panel.
		switch (name)
		{
		case "zhanyaofengmo":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenZhanYao", 0, 0, null));
			break;
		case "duplicate":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList", 0, 0, null));
			break;
		case "activity":
			(icon as CustomInlayButton).ShowTips(false);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", 0, 0, null));
			break;
		case "challenge":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("area", 0, 0, null));
			break;
		case "training":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Training", 0, 0, null));
			break;
		case "npcShop":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("shop", 0, 0, null));
			break;
		case "sacrifice":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SacrificeWindow", 0, 0, null));
			AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("sacrifice"));
			break;
		case "download":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("updateResourceBg", 0, 0, null));
			break;
		case "panic":
			(icon as CustomInlayButton).ShowTips(false);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("panicBuying", 0, 0, null));
			AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("panic"));
			break;
		case "welfare":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("welfare", 0, 0, null));
			break;
		case "LevelAward":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("LevelAward", 0, 0, null));
			break;
		case "onLineRewards":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("OnlineAwardWindow", 0, 0, null));
			break;
		case "aiFuben":
			AIFuBenUtil.openAIFuBen();
			break;
		case "ZhenMo":
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MagicTower", 0, 0, null));
			break;
		case "extremeVIP":
			AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("extremeVIP"));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("ExtremeVIP", 0, 0, null));
			break;
		}
		// Every click closes the panel and recomputes the surface tip, which picks up the
		// ShowTips(false) set above for activity and panic.
		this.SetEnable(false);
		this.SetTipsData();
	}
	public void IconOpenSwitch()
	{
		int i = 0;
		while (i < this.iconList.Count)
		{
			CustomInlayButton customInlayButton = this.iconList[i];
			// Only the icon names listed here are shown or hidden by function unlock state, each
			// checked under its own module name. All other icons keep their current active state.
			if (customInlayButton.name == "npcShop")
			{
				customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("shop", false));
			}
			else
			{
				if (customInlayButton.name == "sacrifice")
				{
					customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("SacrificeWindow", false));
				}
				else
				{
					if (customInlayButton.name == "panic")
					{
						customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("panicBuying", false));
					}
					else
					{
						if (customInlayButton.name == "zhanyaofengmo")
						{
							customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("fuBenZhanYao", false));
						}
						else
						{
							if (customInlayButton.name == "duplicate")
							{
								customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("20500", false));
							}
							else
							{
								if (customInlayButton.name == "challenge")
								{
									customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("area", false));
								}
								else
								{
									if (customInlayButton.name == "ZhenMo")
									{
										customInlayButton.gameObject.SetActive(MainWinUtil.IsOpenedFunction("MagicTower", false));
									}
								}
							}
						}
					}
				}
			}
			i++;
		}
		// The layout is redone after these checks so that newly hidden icons leave no gaps.
		this.ResetAllIconPos();
	}
}
