/*
 * The payment window. OnStart registers a PayMediator, loads the pay-rate table once into the
 * static configData, builds a horizontal list of purchase tiles with the gold balance and a VIP
 * progress panel, and then requests VIP info. The mediator calls back setVipInfo, Pay and
 * updateGold as replies arrive. Pay passes the static ingot and waresid to the SDK. destroy
 * releases the widgets, removes the mediator by name and unloads three UI atlases before the base
 * teardown.
 */
using System.Collections.Generic;
using Proto;
using ProtoBuf;
using AssemblyCSharp;
using UnityEngine;
public class PayWindow : Window
{
    /// <summary>
    /// Static, so the table loaded by the first window is reused by every later one. Its entries
    /// are keyed "1", "2" and so on.
    /// </summary>
    public static Dictionary<string, object> configData;
    private SimpleBg board;
    private UIAtlasSimpleBg title;
    private CustomInlayButton closeButton;
    private UILabel LeftIngotLabel;
    private UISprite smallIngotIcon;
    private UISprite bg;
    
    private DragList dragList;
    private SimpleBg vipBg;
    private UIAtlasSimpleBg currentbe;
    private UIAtlasSimpleBg vipicon;
    private UIAtlasSimpleBg vipicon2;
    private UIAtlasSimpleBg redtitlebg;
    private UILabel redtitle;
    private ProgressBar progress;
    private UISprite viplvl;
    private UISprite viplvl2;
    private string titletext ="";
    private Button btnToVip;
    protected override void OnStart()
    {
		// The mediator is registered before the config check. If no table loads, OnStart returns
		// without InitUI or the sVipInfo request, while the mediator stays registered.
		AppFacade.getInstance().RegisterMediator(new PayMediator(this));
        setSize(974, 535);
        updateReaderQ(3410);
        this.z = -500;
        if (configData == null)
        {
            // With the App Store rate flag set, the payRate_appstore table is read in place of
            // payRate.
            if (SDKInterface.IsAppStoreRate)
                configData = ConfigManager.getInstance().getMiniJson("payRate_appstore") as Dictionary<string, object>;
            else
                configData = ConfigManager.getInstance().getMiniJson("payRate") as Dictionary<string, object>;
            if (configData == null)
                return;
        }
		InitUI ();
		AppFacade.getInstance ().SendNotification (PushDefine.sVipInfo);

	}

	void InitUI()
	{
		createPayTitle ();
		bg = UICreate.createUISprite(this.content,"defaultBaseboard_vip",499f,-330.0f);
		bg.SetDimensions(946, 352);
        btnClose.gameObject.SetActive(false);
        closeButton = UICreate.createCustomInlayButton(this.content, "closeBtn", "closebtn_up", "closebtn_press", "", 982, -3, this.OnCloseClick);
        closeButton.setDepth(2);
        dragList = new DragList(this.gameObject, new Vector4(307,-90f, 926f, 344), DragList.Horizontal, "dragList");
        // Three cells of 310 by 167 fit on each row of the horizontal list.
        dragList.setCell<IngotListItem>(_cellHeight:167,_cellWidth:310,_perRowCounts:3,_maxPerLine:3,_bgColliderCenterY:0);
        dragList.setLocation(189, -292, -1);
		dragList.depth = PopupUtil.getNewDepth ();
        dragList.setBarVisible(false);
        List<object> goodsList = new List<object>();
        // Keys are read as "1" through Count. With 3 entries the loop reads "1", "2" and "3", and
        // a gap in the numbering makes the dictionary indexer throw KeyNotFoundException. Each
        // value goes through ToString and int.Parse.
        for (int i = 0; i < configData.Count;i++ )
        {
            Dictionary<string,object> obj =configData[(i+1).ToString()] as Dictionary<string,object>;
            PayAmountObject data = new PayAmountObject();
            data.ingot = int.Parse(obj["ingot"].ToString());
            data.rmb = int.Parse(obj["rmb"].ToString());
            data.waresid = int.Parse(obj["waresid"].ToString());
            goodsList.Add(data);
        }

        
        dragList.setListData(goodsList);
        
        // The label is first formatted with 0 and then immediately rewritten with the player's
        // current gold below.
        LeftIngotLabel = UICreate.createLabel(this.content,string.Format(LanUtil.getValue(102514),0));
        LeftIngotLabel.gameObject.name = "LeftIngotLabel";
        LeftIngotLabel.effectStyle = UILabel.Effect.None;
        LeftIngotLabel.color = new Color32(125, 0, 0, 255);
		LeftIngotLabel.pivot = UIWidget.Pivot.Right;
        LeftIngotLabel.text = string.Format(LanUtil.getValue(102514), PlayerData.getInstance().data.moneyData.gold);
		LeftIngotLabel.transform.localPosition = new Vector3 (584, -520, 0);
		smallIngotIcon = UICreate.createUISprite (this.content, "money_3", 605, -518);
        smallIngotIcon.gameObject.name = "SmallIngotIcon";
        smallIngotIcon.depth = 1;


		//VIPBG
		vipBg = UICreate.createSimpleBg (imageContain.gameObject ,UrlManager.GetImagesPath ("vip/vipbg.png"), 500, -145, 944, 114,0);
		vipBg.depth  = 1;
		vipBg.gameObject.name = "vipBg";
		currentbe = UICreate.createUIAtlasSimpleBg (imageContain.gameObject, UrlManager.ModuleAtlasPath ("vip", "currentbe"), 155, -105, 84, 24, 0);
        currentbe.setDepth(1);

		vipicon = UICreate.createUIAtlasSimpleBg (imageContain.gameObject, UrlManager.ModuleAtlasPath ("vip", "vipicon"), 155, -156, 92, 84);
		vipicon.depth = 2;
		vipicon2 = UICreate.createUIAtlasSimpleBg (imageContain.gameObject, UrlManager.ModuleAtlasPath ("vip", "vipicon2"), 145, -155, 34, 18);
		vipicon2.depth = 2;


		redtitlebg = UICreate.createUIAtlasSimpleBg (imageContain.gameObject, UrlManager.ModuleAtlasPath ("vip", "redtitle"), 500, -133, 380, 34, 0);
        redtitlebg.setDepth(2);
		progress = UICreate.createProgressBar (this.content );
		progress.setLocation (245, -120);
		progress.styleName = "CustomProgressBarBg";
		progress.setSize (495, 26);
		progress.setMax (100);
		progress.setValue (0);
		progress.setText ("");
		progress.gameObject.name = "progress";
        progress.setDepth(2);

		redtitle = UICreate.createLabel (imageContain.gameObject, "", 345, -133);
		redtitle.depth = 3;
        redtitle.gameObject.name = "title";
        redtitle.SetDimensions(308, 20);
		redtitle.overflowMethod = UILabel.Overflow.ShrinkContent;
        redtitle.alignment = NGUIText.Alignment.Center;
		redtitle.text = titletext;

		viplvl = UICreate.createUISprite (imageContain.gameObject, "z0", 170, -155, null, MyUISettings.number);
		viplvl2 = UICreate.createUISprite (imageContain.gameObject, "z0", 180, -155, null, MyUISettings.number);
		viplvl.SetDimensions (16, 20);
		viplvl2.SetDimensions (16, 20);
		viplvl.depth = 3;
		viplvl2.depth = 3;

		btnToVip = UICreate.createButton (this.gameObject, LanUtil.getValue (110361), 858, -155, 155, 58, 24);
		btnToVip.styleName = "Button_yellow";
		btnToVip.setDepth (2);
		btnToVip.gameObject.name = "btnToVip";
		// Sends two menuOpen notifications for the vip module, the first with 2 as its last
		// argument and then one with 1, in that order.
		btnToVip.onClick = new UIEventListener.VoidDelegate ((GameObject go)=>{
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip", 0, 2));
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip", 0, 1));
		});

		if (eo != null)
			eo.gameObject.SetActive (false);
	}

	void createPayTitle()
	{
		board = UICreate.createSimpleBg(content,UrlManager.GetImagesPath("vip/vip_board.png"),506,-240);
        board.setSize(1028, 616);
		board.depth = -1;
		title = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("payPage", "pay"), 498, -6, 80, 40);
		title.depth = 2;
	}

	public void setVipInfo()
	{
		// vipType 109 would map to level 10, which needs two digit sprites, "1" then "0". Other
		// types use one sprite z(vipType % 100 + 1), for example 103 gives z4, and 0 gives z0.
		if (VipDataCenter.vipInfo.vipType == 109) {
			viplvl.spriteName = "z1";
			viplvl2.spriteName = "z0";
			viplvl2.gameObject.SetActive (true);
		} else {		
			viplvl.spriteName = "z" + (VipDataCenter.vipInfo.vipType == 0 ? 0 : (VipDataCenter.vipInfo.vipType % 100 + 1));
			viplvl2.gameObject.SetActive (false);
		}
		changeInfo (VipDataCenter.vipInfo.vipType, true);
	}

	/// <summary>
	/// The type and autoScroll parameters are not read. While need_gold is above 0, the bar runs
	/// from gold toward need_gold and the title shows the gold still needed and the next level. For
	/// example, vipType 103 with need_gold 500 and gold 200 shows 300 and level 5, and vipType 0
	/// shows level 1.
	/// </summary>
	public void changeInfo(int type, bool autoScroll = false)
	{
		
		if (VipDataCenter.vipInfo.need_gold > 0) {
			progress.gameObject.SetActive (true);
			redtitle.gameObject.SetActive (true);
			progress.setMax (VipDataCenter.vipInfo.need_gold);
			progress.setValue (VipDataCenter.vipInfo.gold);
			progress.setText (VipDataCenter.vipInfo.gold.ToString () + "/" + VipDataCenter.vipInfo.need_gold.ToString ());
			if (VipDataCenter.vipInfo.vipType == 0)
				redtitle.text = string.Format (LanUtil.getValue (110362), (VipDataCenter.vipInfo.need_gold - VipDataCenter.vipInfo.gold).ToString (), (VipDataCenter.vipInfo.vipType % 100 + 1).ToString ());
			else
				redtitle.text = string.Format (LanUtil.getValue (110362), (VipDataCenter.vipInfo.need_gold - VipDataCenter.vipInfo.gold).ToString (), (VipDataCenter.vipInfo.vipType % 100 + 1 + 1).ToString ());
		} else {
			// With need_gold at 0 or below, the bar is drawn full at gold/gold and the title uses
			// the other text key.
			redtitle.text = string.Format (LanUtil.getValue (110363),VipDataCenter.vipInfo.gold.ToString());
			progress.setText (VipDataCenter.vipInfo.gold.ToString () + "/" + VipDataCenter.vipInfo.gold.ToString());
			progress.setMax (VipDataCenter.vipInfo.gold);
			progress.setValue (VipDataCenter.vipInfo.gold);
			progress.gameObject.SetActive (true);
		}
	}

    /// <summary>
    /// SimpleBg backgrounds are unloaded and their objects destroyed, atlas backgrounds are
    /// cleaned, and the close button is disposed. The plain sprites and labels are only nulled.
    /// After this the mediator is gone, so it no longer calls into the window.
    /// </summary>
    public override void destroy()
    {
        if (board != null)
        {
            board.Unload();
            GameObject.Destroy(board.gameObject);
            board = null;
        }

        if (title != null)
        {
            title.Clean();
            title = null;
        }

        if (closeButton != null)
        {
            closeButton.dispose();
            closeButton = null;
        }
        LeftIngotLabel = null;
        smallIngotIcon = null;
        if (bg != null)
        {
            bg = null;
        }
    
        if (vipBg != null)
        {
            vipBg.Unload();
            GameObject.Destroy(vipBg.gameObject);
            vipBg = null;
        }
        if (currentbe != null)
        {
            currentbe.Clean();
            currentbe = null;
        }
        if (vipicon != null)
        {
            vipicon.Clean();
            vipicon = null;
        }
        if (vipicon2 != null)
        {
            vipicon2.Clean();
            vipicon2 = null;
        }
        if (redtitlebg != null)
        {
            redtitlebg.Clean();
            redtitlebg = null;
        }
        if (viplvl != null)
        {
            viplvl = null;
        }
        if (viplvl2 != null)
        {
            viplvl2 = null;
        }

		// The literal must equal PayMediator.NAME for the removal to find the registered mediator.
		AppFacade.getInstance().RemoveMediator("PayMediator");
		// Unloads the firstCharge, payPage and vip atlases.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge", "uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("payPage", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("vip", "uiatlas"));
        base.destroy();
    }

    void OnCloseClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        destroy();
    }



    /// <summary>
    /// These statics are shared by all windows, and Pay reads their current values when the server
    /// flag arrives.
    /// </summary>
    public static int ingot = 0;
    public static int waresid = 0;


    /// <summary>
    /// Stores the flag in ServerConfig.sign before the SDK call. With no SDK instance, it only logs
    /// the ingot amount.
    /// </summary>
    public void Pay(string serverFlag)
    {
        ServerConfig.sign = serverFlag;
        if (SDKInterface.Instance != null)
        {
            SDKInterface.Instance.Pay(ingot, waresid);
        }
        else
        {
            DebugManager.LogError(ingot);
        }
    }

	/// <summary>
	/// Depends on InitUI having created LeftIngotLabel, which destroy later sets to null.
	/// </summary>
	internal void updateGold ()
	{
		LeftIngotLabel.text = string.Format(LanUtil.getValue(102514), PlayerData.getInstance().data.moneyData.gold);
	}
}
