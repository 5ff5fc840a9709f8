/*
 * Shows the faction overview: an icon, a level label, and an experience bar from PlayerData's
 * faction data, plus a grid of activity icons read from FactionUtil.config["activitys"].
 * createChildren builds all of it, stores the panel in the static instance and then calls setData.
 * rSalary records the salary state in the static has, toggles a loaded highlight effect, and
 * passes the state to the icon named "factionSalary". If the icons do not exist yet, the state is
 * kept in _hasSalary and applied at the end of createChildren. clean destroys or pools what
 * createChildren built.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class HallPanel : FactionBasePanel
{

    private UIAtlasSimpleBg iconImage;
    private UILabel lvlTipsLabel;
    private ProgressBar bar;
    private UIPanel bgcontain;
    private UIPanel contain;
    private List<FactionIconItem> iconList;
    private UILabel roleTipsText;
    private UISprite containerBg;
    private UISprite exptitle;
    public static int has = -1;
    public static HallPanel instance;
    /// <summary>
    /// -1 means no salary state is waiting; any other value is a state that arrived before the
    /// icons existed.
    /// </summary>
    private int _hasSalary = -1;
	/// <summary>
	/// Limits the effect load to the first time rSalary gets 1 while no effect exists.
	/// </summary>
	private bool is_first = true;

    protected override void createChildren()
    {
        base.createChildren();

        iconList = new List<FactionIconItem>();
        instance = this;

        if (containerBg == null)
        {
            containerBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 337.14f, -261.85f, null, null,0);
            containerBg.SetDimensions(632, 320);
        }

        if (exptitle == null)
        {
            exptitle = UICreate.createUISprite(gameObject, "titleBg2", 367, -30f, null, null,0);
            exptitle.SetDimensions(450, 34);
        }

        if (iconImage == null)
        {
            string bgpath = UrlManager.ModuleAtlasPath("faction", "faction_icon", "uiatlas");
            iconImage = UICreate.createUIAtlasSimpleBg(gameObject, bgpath, 60, -54, 80, 80);
            iconImage.setLocation(60, -54, 0);
        }

        if (lvlTipsLabel == null)
        {
            lvlTipsLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            lvlTipsLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            lvlTipsLabel.name = "lvlTipsLabel";
            lvlTipsLabel.transform.localPosition = new Vector3(158, -30, 0);
            lvlTipsLabel.SetDimensions(400, 40);
            lvlTipsLabel.effectStyle = UILabel.Effect.None;
            lvlTipsLabel.fontSize = 20;
        }

        if (bar == null)
        {
            bar = UICreate.createProgressBar(gameObject);
            bar.setSize(425, 30);
            bar.setLocation(128, -70);
            bar.setMax(100);
            bar.setValue(1);
            bar.setText("1/100");
            bar.styleName = "ProgressBarGreen";
        }

        roleTipsText = UICreate.createHyLabel(gameObject, LanUtil.getValue(100685), 617f, -69f, onClickIntroduceHandler);

        Dictionary<string, object> dict = null;
        // Each entry must be a dictionary with a "res" key, whose value becomes the icon's
        // GameObject name and is later matched by getIconByName.
        List<object> items = FactionUtil.config["activitys"] as List<object>;

        for (int i = 0; i < items.Count; i++)
        {
            dict = items[i] as Dictionary<string, object>;
            FactionIconItem item = null;

            GameObject go = new GameObject();
            item = go.AddComponent<FactionIconItem>();
            go.name = dict["res"].ToString();
            go.layer = gameObject.layer;
            go.transform.parent = gameObject.transform;
            // The grid has four columns 150 apart and rows 135 apart: for i = 5, x = 60 + 1 * 150
            // = 210 and y = -140 - 1 * 135 = -275.
            item.setLocation(60 + (i % 4) * 150, -140 - (i / 4) * 135, 0);
            item.setValue(dict);

            iconList.Add(item);
        }

        // The flag is set only after the icons exist, so setData, which returns early until then,
        // can safely use the label and bar.
        isInitOver = true;
        setData();

        if (_hasSalary != -1)
        {
            rSalary(_hasSalary);
        }
    }

    private void onClickIntroduceHandler(GameObject go)
    {
        IntroduceWindow.getInstance(FactionUtil.config["factionTips"].ToString()).show();
    }

    public void setData()
    {

        if (!isInitOver)
        {
            return;
        }

        // Below the configured max level, the label gets the level, the experience still needed
        // (totalExp minus currentExp) and the next level; at or above it, the label gets the level
        // alone.
        if (PlayerData.getInstance().data.factionVo.lvl < Convert.ToInt32(FactionUtil.config["factionMaxLv"]))
        {
            lvlTipsLabel.text = string.Format(LanUtil.getValue("100622"), PlayerData.getInstance().data.factionVo.lvl, PlayerData.getInstance().data.factionVo.totalExp - PlayerData.getInstance().data.factionVo.currentExp, PlayerData.getInstance().data.factionVo.lvl + 1);
        }
        else {
            lvlTipsLabel.text = string.Format(LanUtil.getValue("100713"), PlayerData.getInstance().data.factionVo.lvl);
        }

        bar.setMax(PlayerData.getInstance().data.factionVo.totalExp);
        bar.setValue(PlayerData.getInstance().data.factionVo.currentExp);
        bar.setText(PlayerData.getInstance().data.factionVo.currentExp + "/" + PlayerData.getInstance().data.factionVo.totalExp);
    }

	public void ShowSalary(bool b)
	{
		// Does nothing until freeLoad has created the effect.
		if (currentItemEffect != null)
			currentItemEffect.SetActive (b);
	}

	private GameObject currentItemEffect;

    public void rSalary(int hasSalary)
    {
        has = hasSalary;
        // With state 1 the effect is loaded at most once; any other state destroys the effect if
        // it exists.
        if (hasSalary == 1)
        {
            if (currentItemEffect == null)
			if(is_first)
			{
				// The load completes asynchronously in freeLoad, so currentItemEffect stays null
				// until then.
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu_select", "effects"), freeLoad, null, null, null, 2);
				is_first = false;
			}
        }
        else
        {
            if(currentItemEffect != null)
            {
                UnityEngine.Object.Destroy(currentItemEffect);
                currentItemEffect = null;
            }
        }

        FactionIconItem icon = getIconByName("factionSalary");
        if (icon != null)
        {
            icon.showSalaryTip(hasSalary);
        }else{
            // The icons are not built yet, so the state is kept and replayed by createChildren.
            _hasSalary = hasSalary; 
        }
    }
	/// <summary>
	/// Load callback: creates the effect from the loaded bundle under this panel at a fixed
	/// position and scale, then tells LoadManager to remove the resource for that URL.
	/// </summary>
	public void freeLoad(LoadParam param)
	{
		currentItemEffect = Instantiate(param.assetbundle.Load("GUI_zhanbu_select")) as GameObject;
		currentItemEffect.transform.parent = gameObject.transform;
		currentItemEffect.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		currentItemEffect.transform.localPosition = new Vector3(111,-178,1);
		currentItemEffect.name = "currentItemEffect";

		EffectUitl.resetShader (currentItemEffect.transform);

		LoadManager.getInstance().removeResource(param.url);
	}

    /// <summary>
    /// Linear search by GameObject name; returns the first match, or null when there is no match or
    /// the icons are not built.
    /// </summary>
    private FactionIconItem getIconByName(string btnName)
    {
        FactionIconItem btn = null;
        if (iconList == null)
            return null;

        FactionIconItem item;
        int len = iconList.Count;
        for (int i = 0; i < len; i++)
        {
            item = iconList[i];

            if (item.name == btnName)
            {
                btn = item;
                break;
            }
        }
        return btn;
    }

    public override void init()
    {
        AppFacade.getInstance().SendNotification("rHideFactionMenu");
    }

    public override void dispose()
    {
    }

    public bool isCreated()
    {
        return true;
    }

    public override string getTitle()
    {
        return LanUtil.getValue("100624");
    }

    public override string getEnglishTitle()
    {
        return "HallPanel";
    }

    public override void clean()
    {
        if (containerBg != null)
        {
            UnityEngine.Object.Destroy(containerBg.gameObject);
            containerBg = null;
        }

        if (exptitle != null)
        {
            UnityEngine.Object.Destroy(exptitle.gameObject);
            exptitle = null;
        }

        if (iconImage != null)
        {
			iconImage.Clean();
			iconImage = null;
        }

        // Each icon cleans itself before the list is dropped, so a later createChildren starts
        // with a new list.
        if (iconList != null)
        {
            FactionIconItem item;
            int len = iconList.Count;
            for (int i = 0; i < len; i++)
            {
                item = iconList[i];
                item.clean();
            }
            iconList.Clear();
            iconList = null;
        }

        UIPool.retrunUILabel(lvlTipsLabel);
        UIPool.retrunUILabel(roleTipsText);
    }
}
