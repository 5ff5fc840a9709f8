/*
 * Builds the vertical column of tab buttons beside a window, one group of tabs per ListType. The
 * owner calls setType, and optionally setLocation, before Start. Start fills the static dicList
 * with every group, mapping each label to a window or sub-type name, and createChildren draws the
 * group at index currType. A tab click either switches the sub-type of the window already open
 * (shop, mall, faction shop, FUBEN, daily task, siege store) or opens another window through the
 * menuOpen notification. setSelected then enlarges the tab whose name equals windowName and
 * restores the others, and Popup uses isContain to ask whether a window name appears in any group.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/**
 * 左右按钮公用列表类
 * */
public class ButtonList : MonoBehaviour
{
	protected GameObject content;
	public ArrayList pageArr;
	public Dictionary<String, String> dictionary;
	/// <summary>
	/// Static and rebuilt by every Start, so it holds the groups of the most recently started list;
	/// isContain reads it without an instance.
	/// </summary>
	public static List<Dictionary<String, String>> dicList;
	/// <summary>
	/// Set in the constructor, so it refers to the last ButtonList created.
	/// </summary>
	public static ButtonList instance;
    public static int ButtonListWidth = 63;
	public VoidCallback onCreateCompletely;
	/// <summary>
	/// Index into dicList and a ListType value; it stays -1 until setType, and createChildren needs
	/// a valid index.
	/// </summary>
	private int currType = -1;
	/// <summary>
	/// Name of the tab shown as selected, compared with each button's name, which is the dictionary
	/// value rather than the label.
	/// </summary>
	private string windowName = "";
	private string preWindowName = "";
	/// <summary>
	/// Default position used by createChildren; setLocation overrides it.
	/// </summary>
	private float px = -133;
	private float py = -80;

	public ButtonList()
	{
	    instance = this;
	}

	void Start()
	{
	    gameObject.name = "ButtonList";

		// Groups are added in ListType order, so a group's position in dicList is the ListType
		// value that selects it; inserting or moving a group shifts every later type. Keys are the
		// labels shown on the buttons and values the window or sub-type names, so two equal labels
		// within one group make Dictionary.Add throw.
		dicList = new List<Dictionary<String, String>>();

		dictionary = new Dictionary<String, String>();
        dictionary.Add(LanUtil.getValue(110200), FactionSiegeStoreWindow.FactionSiegeConfig.GIFT_SHOP);
        dictionary.Add(LanUtil.getValue(110201), FactionSiegeStoreWindow.FactionSiegeConfig.GOLD);
        dictionary.Add(LanUtil.getValue(110202), FactionSiegeStoreWindow.FactionSiegeConfig.CHATELAIN);
		dicList.Add(dictionary);

		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue(110203), FubenConfig.Single);
		dictionary.Add(LanUtil.getValue(110204), FubenConfig.Double);
		dicList.Add(dictionary);

		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue(110205), "101");
		dictionary.Add(LanUtil.getValue(110206), "102");
		dictionary.Add(LanUtil.getValue(110207), "103");
		dictionary.Add(LanUtil.getValue(110208), "104");
		dicList.Add(dictionary);

		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue("100200"), "pack");
		dictionary.Add(LanUtil.getValue("107400"), "CompoundWindow"); 
		dictionary.Add(LanUtil.getValue("107550"), "EquipResolve"); 
		dictionary.Add(LanUtil.getValue("107700"), "Warehouse"); 
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue("100501"), "equipintensify");
		dictionary.Add(LanUtil.getValue("100502"), "equipupgrade");
		dictionary.Add(LanUtil.getValue("100520"), "EquipToOrange");
		dictionary.Add(LanUtil.getValue("100547"), "equipwash");
        dictionary.Add(LanUtil.getValue("107650"), "EquipInlay");
        dictionary.Add(LanUtil.getValue("107670"), "EquipInherit");
        dictionary.Add(LanUtil.getValue("107550"), "EquipQuenching"); // named as its window's button, as the resolve tab is
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
        dictionary.Add(LanUtil.getValue(106709), ShopConfig.BUYBACK); //回购
		dictionary.Add(LanUtil.getValue(106700), ShopConfig.DRUG); //药品
		dictionary.Add(LanUtil.getValue(106770), ShopConfig.EQUIP); //装备
		dictionary.Add(LanUtil.getValue(106706), ShopConfig.EXPLOIT); //功勋
		dictionary.Add(LanUtil.getValue(110209), ShopConfig.REPUTATION);
        dictionary.Add("积 分", ShopConfig.POINTS);
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue(102802), "playerInfo");
		dictionary.Add(LanUtil.getValue(105478), "skill");
		dictionary.Add(LanUtil.getValue(110210), "fashion");  //时装
		dictionary.Add(LanUtil.getValue(106500), "wingWindow");
		dictionary.Add(LanUtil.getValue(105605), "flyUpWindow");  //飞升
		dictionary.Add(LanUtil.getValue(107501), "ChangeLifeWindow");
		dicList.Add(dictionary);

        dictionary = new Dictionary<String, String>();
        dictionary.Add(LanUtil.getValue(100000), "friend");
		dictionary.Add(LanUtil.getValue(107903), "marriage");	
        dictionary.Add(LanUtil.getValue(110700),"Sworn");
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue("105003"), "mapWorld");
		dicList.Add(dictionary);

		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue("100931"), MallConfig.LIMIT); //限时
		dictionary.Add(LanUtil.getValue("100903"), MallConfig.STRONGER); //强化
		dictionary.Add(LanUtil.getValue("100904"), MallConfig.PET); //宠物
		dictionary.Add(LanUtil.getValue("100901"), MallConfig.USUAL); //日常
		dictionary.Add(LanUtil.getValue("100913"), MallConfig.FASHION); //时装
		dictionary.Add(LanUtil.getValue("100918"), MallConfig.GIFT_SHOP); //礼包
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue(102805), "prop"); // 信息
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
		dictionary.Add(LanUtil.getValue(101207), "divine"); // 占卜
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();

        // The ranking tab exists only when MainWinUtil.isOpenRank is true at Start, and without it
        // the achievement tab takes the first slot.
        if (MainWinUtil.isOpenRank)
            dictionary.Add(LanUtil.getValue("100380"), "ranking");
		dictionary.Add(LanUtil.getValue("100351"), "achievement");
		dicList.Add(dictionary);
		
		dictionary = new Dictionary<String, String>();
        dictionary.Add(LanUtil.getValue("105004"), "cutePet");
        dictionary.Add(LanUtil.getValue("105005"), "mount");
        dictionary.Add(LanUtil.getValue(110900), "MountEquip");
        dictionary.Add(LanUtil.getValue(110750), "MountIllusion");
		dicList.Add(dictionary);

        dictionary = new Dictionary<string, string>();
        dictionary.Add(LanUtil.getValue("108400"), "TalismanUpgrade");
        dictionary.Add(LanUtil.getValue("108401"), "TalismanSoul");
        dicList.Add(dictionary);

		// createChildren reads dicList[currType], so setType must already have run.
		createChildren();
	}

    /// <summary>
    /// Searches the values (window names) of every group, not the labels, and returns false when no
    /// ButtonList has started yet. The check at the top of the outer loop stops at the first group
    /// after a match.
    /// </summary>
    public static bool isContain(String panelName) {
        bool findPanel = false;
        if(dicList == null)
            return findPanel;

        foreach (Dictionary<String, String> moduleIndex in dicList) {
            Dictionary<String, String>.KeyCollection keyColl =  moduleIndex.Keys;
            if(findPanel)
            {
                break;
            }
            foreach(string activeStr in keyColl)
            {
                if(moduleIndex[activeStr].ToString() == panelName)
                {
                    findPanel = true;
                    break;
                }
            }
                
        }
        return findPanel;
    }

	/// <summary>
	/// Stores the position so a later createChildren keeps it, and moves the list at once.
	/// </summary>
	public void setLocation(float x, float y, float z = 0)
	{
		px = x;
		py = y;
        gameObject.transform.localPosition = new Vector3(px, py, z);
	}

	protected void createChildren()
	{
		gameObject.transform.localPosition = new Vector3(px, py, 0);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		
		GameObject parent = this.gameObject;
		
		content = new GameObject("content");
		content.layer = parent.layer;
		content.transform.parent = parent.transform;
		content.transform.localPosition = new Vector3(0, 0, 0);
		content.transform.localScale = new Vector3(1, 1, 1);
		
		// Throws while currType is still -1 or past the last group.
		Dictionary<string, string> dic = dicList[currType];
		Dictionary<string, string>.KeyCollection keys = dic.Keys;
		
		pageArr = new ArrayList();
		int i = 0;
        String module = "";
		// Buttons stack downward 80 units apart in the order the keys are enumerated; for example
		// the third button sits at y = 2 * -80 = -160.
		foreach (String key in keys)
		{
			Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
			btn.styleName = "ButtonSwitch";
            btn.setFontSize(new Vector3(24, 24, 0));
			btn.isClickSound = false;
			btn.setText(key);
			// Setting name renames the button's GameObject, and OnClick, setSelected and GetTab
			// all identify a tab by that window name.
			btn.name = dic[key];
			btn.setLocation(107, i * (-80), -10);
			btn.setSize(80, 70);
			btn.onClick = OnClick;
            btn.labelColor = Color.black;
            btn.effectStyle(UILabel.Effect.None, Color.black);
            // Tabs in the mall, shop, FUBEN, daily task and siege store lists are never grayed;
            // tabs in other lists are grayed while their function is not open.
            if(currType != (int)ButtonList.ListType.MALL && currType != (int)ButtonList.ListType.SHOP 
           && currType != (int)ButtonList.ListType.FUBEN && currType != (int)ButtonList.ListType.DAILY_TASK
           && currType != (int)ButtonList.ListType.FACTIONSIEGESTORE)
            {
                btn.SetBtnGray(!MainWinUtil.IsOpenedFunction(dic[key], false));
            }

                 // For every tip status, reads the module configured for it and, when that module
                 // is this tab, shows the tip marker if the status is nonzero and the function is
                 // open; a later matching status overwrites an earlier one.
                 foreach (int tipsstatue in TipsIconVo.tipsStatue.Keys)
                 {
                     module = JsonUtil.getString(TipsConfig.getConfig(), "singleTip." + tipsstatue + ".module");
                     if (!String.IsNullOrEmpty(module) && module == dic[key])
                     {
                         btn.ShowTips(TipsIconVo.tipsStatue[tipsstatue] != 0 && MainWinUtil.IsOpenedFunction(module,false));
                     }
                 }
			pageArr.Add(btn);
			i++;
		}
		
		// Selection is applied through the default FrameTimerManager rather than called directly
		// here.
		FrameTimerManager.getInstance("default").add(1, 1, setSelected);

		// The callback fires once and is then cleared, so it does not run again on a later build.
		if (onCreateCompletely != null)
		{
			onCreateCompletely();
			onCreateCompletely = null;
		}
	}

	/// <summary>
	/// The tab named windowName becomes 115 wide at x 100 with font 26, and every other tab returns
	/// to 80 wide at x 107 with font 24, each keeping its y. A button without a label ends the
	/// whole pass, leaving the buttons after it as they were.
	/// </summary>
	public void setSelected()
	{
		if (pageArr == null) return;
		Button btn;
		int length = pageArr.Count;
		for (int i = 0; i < length; i++)
		{
			btn = pageArr[i] as Button;
			if (btn.label == null) return;
			btn.label.effectStyle = UILabel.Effect.None;
			btn.label.effectDistance = FontConfig.stroke_1;
			if (btn.name == windowName)
			{
				btn.Selected = true;
				btn.setSize(115, 70);
				btn.FontSize = 26;
				btn.setLocation(100, (int)btn.gameObject.transform.localPosition.y, -10);
				btn.label.transform.localPosition = new Vector3(13, -3, 0);

				// Tabs named "10000" and "10001" get extra width and move left to match: 135 wide
				// at x 84 when selected, 117 wide at x 88 otherwise.
				if (btn.name == "10000" || btn.name == "10001")
				{
					btn.setSize(135, 70);
					btn.setLocation(84, (int)btn.gameObject.transform.localPosition.y, -10);
				}
                
                // Selecting a tab that has a tip id sends sClickTipIcon with that id.
                int tipsid = TipsIconVo.GetModuleIdByName(btn.gameObject.name);
                if(tipsid != 0)
                    AppFacade.getInstance().SendNotification("sClickTipIcon",tipsid);

				continue;
			}
			btn.Selected = false;
			if (btn.label == null) return;
			btn.setSize(80, 70);
			btn.FontSize = 24;
			btn.setLocation(107, (int)btn.gameObject.transform.localPosition.y, -10);
			btn.label.transform.localPosition = new Vector3(5, -3, 0);

			if (btn.name == "10000" || btn.name == "10001")
			{
				btn.setSize(117, 70);
				btn.setLocation(88, (int)btn.gameObject.transform.localPosition.y, -10);
			}
		}
	}

	/// <summary>
	/// Only stores the values, so calling it after Start neither rebuilds nor reselects the
	/// buttons.
	/// </summary>
	public void setType(int type, string windowName)
	{
		this.currType = type;
		this.windowName = windowName;
	}

    private void OnClick(GameObject obj)
    {
        // A click is dropped while NewBieUtil blocks window operations, within 0.5 s of the last
        // accepted click recorded in MainWinUtil.lastClickTime, or on the tab already selected.
        // For example, after a click accepted at 10.2 s, one at 10.6 s is dropped and leaves the
        // timestamp unchanged, and one at 10.8 s is accepted.
        if (!NewBieUtil.isCanOperationWin)
            return;
        if (Time.realtimeSinceStartup - MainWinUtil.lastClickTime <= 0.5f)
            return;
        MainWinUtil.lastClickTime = Time.realtimeSinceStartup;
        if (obj.name == windowName) return;

        // These lists keep one window open and only pass the tab's name to it as the new sub-type.
        if (currType == (int)ButtonList.ListType.SHOP || currType == (int)ButtonList.ListType.MALL || currType == (int)ButtonList.ListType.FACTIONSHOP
            || currType == (int)ButtonList.ListType.FUBEN || currType == (int)ButtonList.ListType.DAILY_TASK
            || currType == (int)ButtonList.ListType.FACTIONSIEGESTORE)
        {
            switch (currType)
            {
                case (int)ButtonList.ListType.SHOP:
                    ShopWindow shopWindow = ModuleConfig.getInstance().getModule("shop", true) as ShopWindow;
                    if (shopWindow != null)
                    {
                        shopWindow.GetComponent<ShopWindow>().setShopType(obj.name);
                    }
                    break;
                case (int)ButtonList.ListType.MALL:
                    MallWindow mallWindow = ModuleConfig.getInstance().getModule("Mall", true) as MallWindow;
                    if (mallWindow != null)
                    {
                        mallWindow.GetComponent<MallWindow>().setMallType(obj.name);
                    }
                    break;
                case (int)ButtonList.ListType.FACTIONSHOP:
                    FactionShopWindow factionShopWindow = ModuleConfig.getInstance().getModule("factionShop", true) as FactionShopWindow;
                    if (factionShopWindow != null)
                    {
                        factionShopWindow.GetComponent<FactionShopWindow>().setFactionShopType(obj.name);
                    }
                    break;
                case (int)ButtonList.ListType.FUBEN:
                    FuBenListWindow fubenListWindow = ModuleConfig.getInstance().getModule("fuBenList", true) as FuBenListWindow;
                    if (fubenListWindow != null)
                    {
                        fubenListWindow.GetComponent<FuBenListWindow>().setType(obj.name);
                    }
                    break;
                case (int)ButtonList.ListType.DAILY_TASK:
                    DailyTaskWindow dailyWindow = ModuleConfig.getInstance().getModule("DailyTaskWindow", true) as DailyTaskWindow;
                    if (dailyWindow != null)
                    {
                        dailyWindow.GetComponent<DailyTaskWindow>().setType(obj.name);
                    }
                    break;
                case (int)ButtonList.ListType.FACTIONSIEGESTORE:
                    FactionSiegeStoreWindow factionStorewindow = ModuleConfig.getInstance().getModule("factionsiegestore", true) as FactionSiegeStoreWindow;
                    if (factionStorewindow != null)
                    {
                        factionStorewindow.GetComponent<FactionSiegeStoreWindow>().setShopType(obj.name);
                    }
                    break;
            }
            // Selection is updated here because no other window opens to do it.
            windowName = obj.name;
            setSelected();
        }
		else
		{
			// Other lists open a different window. windowName is set before createWindow because
			// that call sends windowName; when IsOpenedFunction returns false nothing opens and
			// windowName stays as it was.
			if(MainWinUtil.IsOpenedFunction(obj.name,true))
			{
				preWindowName = windowName;
				windowName = obj.name;
				createWindow();
                int tipsid = TipsIconVo.GetModuleIdByName(obj.gameObject.name);
                if (tipsid != 0)
                    AppFacade.getInstance().SendNotification("sClickTipIcon", tipsid);
            }
		}
        AudioUtil.biaoqianClickBtnSound();
	}

    /// <summary>
    /// True when any entry of PackListUtil.IntensifyDic is true and the intensify function is open;
    /// IsShowRedArrow does the same with UpgradeDic and the upgrade function.
    /// </summary>
    private bool IsShowGreenArrow()
    {
        if (PackListUtil.IntensifyDic != null)
         {
             if(PackListUtil.IntensifyDic.ContainsValue(true) && MainWinUtil.IsOpenedFunction("equipintensify", false))
             { 
                 return true ;
             }
         }
        return false;
    }

    private bool IsShowRedArrow()
    {
        if (PackListUtil.UpgradeDic != null)
        {
            if (PackListUtil.UpgradeDic.ContainsValue(true) && MainWinUtil.IsOpenedFunction("equipupgrade", false))
            {
                return true;
            }
        }
        return false;
    }

	private void createWindow()
	{
        // Opens windowName as a main window with index 0 through the menuOpen notification.
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(windowName, 0, (int)WindowType.Main, null));
	}

    public void SetArrowEnable()
	{
	}
    /// <summary>
    /// Reapplies the gray state with the same list-type rule as createChildren; it reads pageArr,
    /// so it needs createChildren to have run.
    /// </summary>
    public void ReSetBtnColor()
    {
        Button btn;
        int length = pageArr.Count;
        for (int i = 0; i < length; i++)
        {
            btn = pageArr[i] as Button;
            if (currType != (int)ButtonList.ListType.MALL && currType != (int)ButtonList.ListType.SHOP
                && currType != (int)ButtonList.ListType.DAILY_TASK && currType != (int)ButtonList.ListType.FUBEN
                && currType != (int)ButtonList.ListType.FACTIONSIEGESTORE)
            {
                btn.SetBtnGray(!MainWinUtil.IsOpenedFunction(btn.name, false));
            }
        }
    }

    /// <summary>
    /// Finds a tab button by window name under content; returns null before createChildren or when
    /// no tab has that name.
    /// </summary>
    public Button GetTab(string tabName)
    {
        if (content == null) return null;

        Transform obj = content.transform.FindChild(tabName);
        if (obj != null)
            return obj.GetComponent<Button>();

        return null;
    }

    /// <summary>
    /// Values are positions in dicList, counted from 0 in declaration order.
    /// </summary>
    public enum ListType 
	{
        FACTIONSIEGESTORE, //攻城商店列表
        FUBEN, //副本
        DAILY_TASK, //日常
        PACK, //背包
        EQUIP, //装备
        SHOP, //商店
        PLAYER, //角色
        SOCIALIZE, //社会
        MAP, //地图
        MALL, //商城
        FACTIONSHOP, //帮派仓库
        DIVINE, //占卜
        RANKING, //排行
        PETANDMOUNT, //宠物坐骑
        TALISMAN, //法宝
    }
}
