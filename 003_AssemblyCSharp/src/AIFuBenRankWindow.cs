/*
 * Builds and runs the ranking window for one scripted instance. OnStart loads the
 * "seven_script_rank" config, registers a mediator and starts the initUI coroutine. initUI creates
 * the backgrounds, the header and score labels, the scrolling rank list, the reward icons for the
 * current config entry and the player's own row. It then waits one frame, scales the window and
 * fills that row. setListData and setRewardTxt are public refresh points. destroy removes the
 * mediator, frees the widgets, resets the selection state held in AIFuBenData and sends a
 * "menuOpen" notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class AIFuBenRankWindow : Window
{
	/// <summary>
	/// Static, so the text is looked up once for the class rather than once per window.
	/// </summary>
	private static string TXT_REWARD = LanUtil.getValue("105322");
	private const string descKey = "aiFubenRankDesc";
	private const string descNo = "102301";

	private DragList dragList;

    private UISprite bgSprite;
    private UISprite dragBgSprite;

	private UILabel todayFuBenLabel;
	private UILabel titleLabel;
	private UILabel descLabel;
	private UILabel scoreLabel;
	private UILabel rankLabel;

    private Button rewardButton;

	private SimpleBg centerBg;

    private UILabel indexLabel;
	private UILabel nameLabel;
	private UILabel modelLabel;
	private UILabel timeLabel;

	/// <summary>
	/// Keyed by AIFuBenData.index as a string; each entry holds a "desc" text and the single and
	/// team award lists.
	/// </summary>
	private Dictionary<string,object> configDic;
	/// <summary>
	/// Holds every LockImage made by initRewardInfo, including the copies in the player's own row,
	/// so destroy can clean them all.
	/// </summary>
	private List<LockImage> rewardList;

	protected override void OnStart()
	{
		// This must come before initUI starts, because initUI indexes this dictionary.
		configDic = ConfigManager.getInstance().getMiniJson("seven_script_rank") as Dictionary<string,object>;

		AppFacade.getInstance().RegisterMediator (new AIFuBenRankMediator (this));

		this.isScale = false;

        setSize(886, 640);
		StartCoroutine (initUI ());
	}

	protected override void OnLaterStart() {
		base.OnLaterStart();
		btnClose.setLocation(881, -30, -10);
		setBGStyle ("cellbg1");
	}

	IEnumerator initUI()
	{
        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 308, -208, null, null, 0);
        bgSprite.SetDimensions(601, 492);

        dragBgSprite = UICreate.createUISprite(content, "defaultBaseboard6", 308, -215, null, null, 0);
        dragBgSprite.SetDimensions(586, 410);

        UISprite titleBgSprite = UICreate.createUISprite(content, "titleBg4", 301, 14, null, null, 0);
        titleBgSprite.SetDimensions(360,33);

        UISprite rewardBgSprite = UICreate.createUISprite(content, "defaultBaseboard6", 750, -270, null, null, 0);
        rewardBgSprite.SetDimensions(265,619);

        UISprite myBgSprite = UICreate.createUISprite(content, "defaultBaseboard6", 308, -521, null, null, 0);
        myBgSprite.SetDimensions(601,117);

        UISprite lineSprite = UICreate.createUISprite(content, "cutoffRule2", 307, -44, null, null, 0);
        lineSprite.SetDimensions(576,3);

        UISprite lineSprite2 = UICreate.createUISprite(content, "cutoffRule2", 746, 3, null, null, 0);
        lineSprite2.SetDimensions(241,3);

		descLabel = UICreate.createLabel(content, LanUtil.getValue(110224), 712, 16, 100, 30, 20);
		descLabel.applyGradient = true;
		descLabel.gradientBottom = new Color(1,0.5568628f,0);

		// The field now points to the clickable label; the gradient label created just above stays
		// in the content without a field.
		descLabel = UICreate.createHyLabel(content, LanUtil.getValue(descNo), 825, -564, descClickHandler);
		descLabel.fontSize = 22;
		descLabel.effectStyle = UILabel.Effect.Outline;
		// Joins the 105318 text, the current entry's "desc" and either 105319 (chargeSingle is 0)
		// or 105320.
		todayFuBenLabel = UICreate.createLabel(content, string.Concat(LanUtil.getValue("105318"),JsonUtil.getString(configDic[AIFuBenData.getInstance().index.ToString()],"desc"),(AIFuBenData.getInstance().chargeSingle == 0 ? LanUtil.getValue("105319") : LanUtil.getValue("105320"))), 0, 0, 100, 30, 20);
		todayFuBenLabel.transform.localPosition = new Vector3(196, 12, 0);
		todayFuBenLabel.name = "todayFuBenLabel";
		titleLabel = UICreate.createLabel(content, LanUtil.getValue("105321"), 0, 0, 100, 30, 20);
		titleLabel.transform.localPosition = new Vector3(30, -30, 0);
		titleLabel.name = "TitleLabel";
		// The model is passed as last_model - 1, so a stored model of 1 becomes index 0.
		scoreLabel = UICreate.createLabel(content, AIFuBenUtil.getSocreTxt(AIFuBenData.getInstance().last_pass_time, AIFuBenData.getInstance().last_model - 1), 0, 0, 100, 30, 20);
		scoreLabel.transform.localPosition = new Vector3(30, -505, 0);
		scoreLabel.name = "scoreLabel";
		scoreLabel.fontSize = 22;
		scoreLabel.effectStyle = UILabel.Effect.Outline;

		rankLabel = UICreate.createLabel(content, AIFuBenUtil.getCurrRankTxt(AIFuBenData.getInstance().last_rank), 0, 0, 100, 30, 20);
		rankLabel.transform.localPosition = new Vector3(30, -548, 0);
		rankLabel.name = "rankLabel";
		rankLabel.fontSize = 22;
		rankLabel.effectStyle = UILabel.Effect.Outline;

		dragList = new DragList(content, new Vector4(58, -166, 600, 370), DragList.Horizontal, "dragList");
		// The 9 here matches the row count that setListData uses to decide whether dragging is
		// enabled.
		dragList.setCell<AIFuBenListCell>(43,580,1,9);
		dragList.setLocation (249, -67, -1);
        dragList.isHorizontalPage = false;
		dragList.setBarVisible (false);
        dragList.isNeedToLoadNextData = false;
		// One level above the parent depth, so the list and the title draw over the background
		// sprites.
		int depth = getParentDepth() + 1;
		dragList.depth = depth;
        titleLabel.depth = depth;

        rewardButton = UICreate.createButton(content, TXT_REWARD, 535, -524, 120, 60, 24);
        rewardButton.name = "rewardButton";
        rewardButton.onClick = getRewardHandler;
        rewardButton.setDepth(1);

		// The button starts disabled when no reward is pending; getRewardHandler checks the same
		// flag again.
		if(!AIFuBenData.getInstance().isHasReward){
            rewardButton.enable = false;
		}
        
        initRewardInfo(configDic[AIFuBenData.getInstance().index.ToString()] as Dictionary<string, object>);

		// The four row labels hang on gameObject rather than content, at depth 3, and sit on the
		// bottom strip drawn by myBgSprite.
		indexLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		indexLabel.pivot = UIWidget.Pivot.Bottom;
		indexLabel.transform.localPosition = new Vector3(40, -488, 0);
        indexLabel.name = "myIndex";
        indexLabel.depth = 3;

        nameLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        nameLabel.pivot = UIWidget.Pivot.Top;
        nameLabel.name = "myName";
        nameLabel.depth = 3;
        nameLabel.transform.localPosition = new Vector3(169, -488, 0);

        modelLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        modelLabel.pivot = UIWidget.Pivot.Top;
        modelLabel.depth = 3;
        modelLabel.name = "myModel";
        modelLabel.transform.localPosition = new Vector3(402, -488, 0);

        timeLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        timeLabel.pivot = UIWidget.Pivot.Top;
        timeLabel.depth = 3;
        timeLabel.name = "myTime";
        timeLabel.transform.localPosition = new Vector3(513, -488, 0);

		// Waits until the widgets created above have existed for one frame before scaling. For
		// example, a screen of 1136 by 640 gives a scale of 1 on both axes.
		yield return new WaitForEndOfFrame();

		gameObject.transform.localScale = new Vector3 (GlobalVar.fullScreenWidth/1136, GlobalVar.fullScreenHeight/640, 1f);

		setMyRankData ();
	}

	/// <summary>
	/// Does nothing until initUI has created timeLabel, so an early call from setListData simply
	/// skips the row. The model index is shifted down by one, so current_model 2 is shown as
	/// getModelStr(1).
	/// </summary>
	public void setMyRankData()
	{
		if(timeLabel == null){
			return;
		}
			
		AIFuBenData dataPrx = AIFuBenData.getInstance ();
        indexLabel.text = dataPrx.current_rank_pos.ToString();
		nameLabel.text = PlayerData.getInstance ().data.nickname;
        modelLabel.text = AIFuBenUtil.getModelStr(dataPrx.current_model - 1);
        timeLabel.text = AIFuBenUtil.formateTime(dataPrx.current_pass_time);

        // For index 7 the time is shown as the raw number, and the 102316 text in the title is
        // replaced with the 107465 text.
        if (dataPrx.index == 7) {
			timeLabel.text = dataPrx.current_pass_time.ToString();

			titleLabel.text = titleLabel.text.Replace (LanUtil.getValue( "102316"),LanUtil.getValue( "107465"));
		}
	}

	/// <summary>
	/// Uses the single award list when teamFlag is 0 and the team list otherwise. It draws at most
	/// 5 tiers with at most 3 items each. Tiers are 106 units apart: tier 0 has its title at y -16
	/// and icons at y -76, tier 1 has its title at -122 and icons at -182. Icon x is 670, 752 and
	/// 834.
	/// </summary>
	void initRewardInfo(Dictionary<string,object> obj)
	{
		rewardList=new List<LockImage>();

		string str = AIFuBenData.getInstance ().teamFlag == 0 ? "single_script_awards" : "team_script_awards";

		ToolVO vo = null;
		List<object> rewardObj = obj [str] as List<object>;
		int j, awardLen;
		for (int i = 0, len = rewardObj.Count; i < len; i++) {
            if (i >= 5) break;
			bool isSelfReward = false;

			var dict = rewardObj[i] as Dictionary<string,object>;

			// The range is inclusive at both ends: a tier with rank 4 and rank_max 10 matches a
			// last_rank of 7. Every matching tier also copies its icons into the bottom row.
			if(JsonUtil.getInt(dict, "rank") <= AIFuBenData.getInstance().last_rank 
                && JsonUtil.getInt(dict, "rank_max") >= AIFuBenData.getInstance().last_rank)
            {
				isSelfReward = true;
			}

			UILabel rewardTitleLabel = UICreate.createNormalLabel(content, JsonUtil.getString(dict, "title_txt"), 0, 0, 100, 30, 20, 1);
			rewardTitleLabel.transform.localPosition = new Vector3(630, -(i+1)*106+90, 0);
			rewardTitleLabel.name = "rewardTitleLabel" + i;
			rewardTitleLabel.SetDimensions(200,30);

			var rewardObjArr = dict ["awards"] as List<object>;

			for (j = 0, awardLen = rewardObjArr.Count; j < awardLen; j++) {
                if (j >= 3) break;
				// Each award is an array of id, count and bind, read through the path keys "j.0",
				// "j.1" and "j.2".
				vo = MoreUtil.getVoById(JsonUtil.getString(rewardObjArr, j + ".0"));
				vo.counts = JsonUtil.getInt(rewardObjArr, j + ".1");
				vo.bind = JsonUtil.getInt(rewardObjArr, j + ".2");

				UISlicedSprite image = UICreate.createImageGrid(content, 670+j*82, -(i+1)*106 + 30);
				image.depth = 1;

				var go = new GameObject();
				var lockImage = go.AddComponent<LockImage>();
				go.name = "iconImage" + i + "_" + j;
				go.layer = content.layer;
				go.transform.parent = content.transform;
				lockImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
				lockImage.setLocation(670+j*82,-(i+1)*106 + 30, -0.1f);
                lockImage.cellType = 12;
				rewardList.Add(lockImage);
				// The same vo object is assigned to this icon and to its bottom-row copy.
				lockImage.Value = vo;
				lockImage.setPackImageDepth(2);

				if(isSelfReward){
					// The player's own rewards go in the bottom row at x 400, 506 and 612, y -530,
					// next to the reward button.
					image = UICreate.createImageGrid(content, 400+j*106, -530);
					image.depth = 1;

					go = new GameObject();
					lockImage = go.AddComponent<LockImage>();
					go.name = "myReward" + i + "_" + j;
					go.layer = content.layer;
					go.transform.parent = content.transform;
					lockImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
					lockImage.setLocation(400+j*106, -530f,-0.1f);
                    lockImage.cellType = 12;
					rewardList.Add(lockImage);
					lockImage.Value = vo;
					lockImage.setPackImageDepth(2);
				}
			}

		}
			
	}

	void descClickHandler(GameObject go)
	{
		// Opens the help window with the text stored in FactionUtil.config under descKey.
		IntroduceWindow.getInstance (FactionUtil.config [descKey].ToString (), -1).show ();
	}

	/// <summary>
	/// Refreshes the player's row first, then the list. More than 9 rows enables the drag panel and
	/// dragging; 9 or fewer disables both.
	/// </summary>
	public void setListData()
	{
		setMyRankData (); 

		dragList.setListData (AIFuBenData.getInstance().rankData);

		if(AIFuBenData.getInstance().rankData.Count > 9){
			dragList.uiDPanel.enabled = true;
			dragList.SetDragIfFit(true);
		}else{
			dragList.SetDragIfFit(false);
			dragList.uiDPanel.enabled = false;
		}
	}

	//是否领取过奖励
	public void setRewardTxt()
	{
		// Only disables the button; isHasReward is left as it is.
		rewardButton.enable = false;
	}

	void getRewardHandler(GameObject go)
	{
		// Mirrors the disabled button state, so a click without a pending reward sends nothing.
		if (!AIFuBenData.getInstance().isHasReward) {
			return;
		}

		// Sends teamFlag so the receiver can tell the single award list from the team list.
		AppFacade.getInstance ().SendNotification ("S_AIFUBEN_REWARD",AIFuBenData.getInstance().teamFlag);
	}

	public override void destroy()
	{
		// The mediator is removed by name, matching the one registered in OnStart.
		AppFacade.getInstance ().RemoveMediator ("AIFuBenRankMediator");

		if(centerBg!=null){
			centerBg.Unload();
			centerBg = null;
		}

		if (dragList != null) {
			dragList.dispose ();
			dragList = null;
		}

		if (titleLabel != null) {
			Destroy (titleLabel);
			titleLabel = null;
		}

        if (bgSprite != null) {
            Destroy(bgSprite);
            bgSprite = null;
        }

        if (dragBgSprite != null) {
            Destroy(dragBgSprite);
            dragBgSprite = null;
        }

        // The selection fields live on the shared AIFuBenData instance, so they are reset here
        // (null and -1) and a reopened window starts with nothing selected.
        AIFuBenData.getInstance().currentSelectedIndexCell = null;
        AIFuBenData.getInstance().currentSelectedImageCell = null;
        AIFuBenData.getInstance().currentSelectedImage = -1;
        AIFuBenData.getInstance().currentSelectedIndex = -1;

        int i = 0;
        int j = rewardList.Count;
        // Each icon is cleaned before its component is destroyed.
        for (i = 0; i < j; i++) {
            LockImage image = rewardList[i];
            if (image != null) {
                image.Clean();
                Destroy(image);
                image = null;
            }
        }
        if (rewardList != null) {
            rewardList.Clear ();
            rewardList = null;
        }
		base.destroy ();

		// Sent after base.destroy, with the "aiFuBen" module and two zero arguments.
		AppFacade.getInstance().SendNotification ("menuOpen",new ModuleParam("aiFuBen",0,0));
	}
}
