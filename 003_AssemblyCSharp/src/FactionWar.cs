/*
 * Builds the faction war tab: a framed backdrop, a description text read from the faction config,
 * and a button that opens the hegemony ranking window. init builds the widgets once, using the
 * inherited isInitOver flag. It then sends notifications that request the fighting state and hide
 * the member menu. clean releases the backdrop and returns the label and button to UIPool.
 */
using System;
using UnityEngine;


using PCustomDataType = System.Int32;
using AssemblyCSharp;

public class FactionWar : FactionBasePanel
{
    private UILabel hegeDesc;
    private Button hegemonyRankBtn;
    private FactionBg[] bg;
    protected override void createChildren()
	{
		base.createChildren();
            
	}

	/// <summary>
	/// The isInitOver flag makes this run only once. The description text is also set only on that
	/// first run, so later init calls do not reload it from the config.
	/// </summary>
	private void initUI()
	{
		if (isInitOver)
			return;
		isInitOver = true;
        bg = new FactionBg[1];
        // bg holds a single FactionBg, which matches the fixed loop bound of 1 in clean.
        bg[0] = new FactionBg(gameObject, "factionContend", 341, -122, 104, 180);
        if (hegemonyRankBtn == null)
        {
            hegemonyRankBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 19);
            hegemonyRankBtn.setText(LanUtil.getValue("104817"));
            hegemonyRankBtn.name = "hegemonyRankBtn";
            hegemonyRankBtn.setSize(100, 50);
            hegemonyRankBtn.setLocation(589, -227, -10);
            hegemonyRankBtn.onClick = onHegemonyRankBtnClick;
            hegemonyRankBtn.effectStyle(UILabel.Effect.None, new Color(96 / 255f, 36 / 255f, 0 / 255f, 1));
            hegemonyRankBtn.setDepth(3);
        }
		if (hegeDesc == null)
		{
            hegeDesc = UICreate.createLabel(this.gameObject, "", 66, -240, 100, 30, 20);
			hegeDesc.name = "hegeDesc";
            hegeDesc.pivot = UIWidget.Pivot.TopLeft;
			hegeDesc.multiLine = true;
			hegeDesc.lineWidth = 450;
			hegeDesc.maxLineCount = 7;
            hegeDesc.overflowMethod = UILabel.Overflow.ClampContent;
			hegeDesc.SetDimensions(510, 156);
            hegeDesc.depth = NGUITools.CalculateNextDepth(gameObject);
			hegeDesc.transform.localPosition = new Vector3(16f, -69f, 0f);
            hegeDesc.spacingY = 5;
		}
        hegeDesc.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("faction"), "factionHegeDesc");
	}
    private void onHegemonyRankBtnClick(GameObject go)
    {
        FactionHegemontRankWindow.getInstance().show();
    }
	/// <summary>
	/// Both notifications are sent on every call, even when initUI returns early.
	/// </summary>
	public override void init()
	{
        initUI();
        AppFacade.getInstance().SendNotification("sGetFactionFightingState");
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
        return LanUtil.getValue("100627");
    }

    public override string getEnglishTitle()
    {
        return "FactionWar";
    }

    /// <summary>
    /// The null check means clean can run twice, or before init, without failing on bg.
    /// </summary>
    public override void clean()
    {
        if (bg != null) { 
        for (int i = 0; i < 1; i++)
        {
            bg[i].Clean();
            bg[i] = null;
        }
        bg = null;
        }
        UIPool.retrunUILabel(hegeDesc);
        UIPool.retrunButton(hegemonyRankBtn);
           
    }
    /// <summary>
    /// Backdrop made of a baseboard sprite, with a title image and a sliced decorative strip
    /// created as children of that sprite.
    /// </summary>
    class FactionBg
    {
        private UISprite bg;
        private UIAtlasSimpleBg title;
        private UISprite[] trinketry;
        public FactionBg(GameObject parent, String titleName, int x ,int y, int labelY = 90, int kuangHeight = 160)
        {
            bg = UICreate.createUISprite(parent, "defaultBaseboard6", 329, -157);
            bg.SetDimensions(659, 210);
            bg.depth = NGUITools.CalculateNextDepth(parent);

            title = UICreate.createUIAtlasSimpleBg(bg.gameObject, UrlManager.ModuleAtlasPath("faction", titleName, "uiatlas"), 0, 128, 1, 1, 0);
            title.depth = 3;
            title.SetDimensions(92, 27);

            trinketry = new UISprite[1];
            trinketry[0] = UICreate.createUISprite(bg.gameObject, "firstTipTitleBg", 0, 127);
            trinketry[0].depth = 1;
            trinketry[0].SetDimensions(656, 34);
            trinketry[0].type = UIBasicSprite.Type.Sliced;
        }

        /// <summary>
        /// The title is cleaned only while trinketry is still set, so a second Clean call does
        /// nothing. The sprites are only dereferenced here, not destroyed.
        /// </summary>
        public void Clean()
        {
            bg = null;
            if (trinketry != null)
            {
                if (title != null)
                {
                    title.Clean();
                    title = null;
                }
                trinketry = null;
            }
                
        }
    }
 

		
}
