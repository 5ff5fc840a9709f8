/*
 * A popup that describes one level of a chapter and lets the player enter it. showWindow takes the
 * level's data dictionary, prepares the title, description and two reward icons from it, and keeps
 * the dictionary for enter. Start then creates the widgets, copies the prepared strings into them
 * through updateLabel, and during the newbie guide points the guide at the enter button. Entering
 * either closes with an alert for a level already passed, or records chapter and level in
 * FuBenUtil and sends the challenge request. LevelDetailData is a plain holder for a level's
 * numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

//OPT-84 穴位详细Panel
public class LevelDetail : BasePanel {

	private static LevelDetail instance;
	
	private string titleStr; //标题
	private string explainStr; //说明
	private string awardStr; //奖励文本
	
	private UILabel lblTitle; //标题文本
	private UILabel lblExplain; //说明文本
	private UILabel lblAward; //奖励文本
	
	private UISprite bg; //背景底
	private UISprite titleBg; //标题底
	private UISprite fillBg; //填充底
	private UISprite frame; //配框
	
	private Button btnEnter; //进入按钮
	
	private Button btnClose; //关闭按钮

    private List<ToolImage> imageList = new List<ToolImage>();

    /// <summary>
    /// Keys read are guanka, lvl, battle, best_tick (optional), is_passed, chapter, level, award0/1
    /// and bind0/1. Values read with a direct (int) cast must be boxed ints or the cast throws,
    /// whereas lvl, best_tick and bind go through Convert.
    /// </summary>
    private Dictionary<string, object> currChapterData;

	// Use this for initialization
	void Start () {
		this.initUI();
	}
	
	/// 初始化UI界面
	private void initUI() {
		this.name = "LevelDetail";
		
		bg = UICreate.createUISprite(this.gameObject, "defaultBaseboard7", 0, 0, null, null);
		bg.depth = -1;
        bg.name = "Background";
        bg.SetDimensions(390, 333);
		lblTitle = UICreate.createLabel(this.gameObject, "", -54, 131, 100, 30);
		lblTitle.name = "lblTitle";
		lblTitle.effectStyle = UILabel.Effect.None;
		lblTitle.depth = 2;
		
		lblExplain = UICreate.createLabel(this.gameObject, "", -165, 47, 100, 30);
		lblExplain.effectStyle = UILabel.Effect.None;
		lblExplain.spacingY = 2;
		lblExplain.depth = 2;
		
		lblAward = UICreate.createLabel(this.gameObject, "", -165, -42, 100, 30);
		lblAward.effectStyle = UILabel.Effect.None;
		lblAward.color = Color.black;
		lblAward.depth = 2;
		
		titleBg = UICreate.createUISprite(this.gameObject, "titleBg2", 0, 131, null, null);
		titleBg.SetDimensions(300, 33);
		titleBg.depth = 1;
		
		fillBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 0, -17, null, null);
		fillBg.SetDimensions(366, 260);
		
		frame = UICreate.createUISprite(this.gameObject, "defaultBaseboard6", 0, 47, null, null);
		frame.SetDimensions(348, 114);
		
		btnEnter = UICreate.createButton(this.gameObject, LanUtil.getValue(107813), 114, -104, 125, 60, 24);
		btnEnter.setSize(105, 50);
		btnEnter.onClick = enter;

		btnClose = UICreate.createButton(this.gameObject, "", 200, 120, 125, 60, 24);
		btnClose.name = "closeButton";		
		btnClose.setSize(84, 126);
		btnClose.isClickSound = false;
		btnClose.styleName = "closeButton";
		btnClose.setDepth(2);

		UIEventListener listener = UIEventListener.Get(btnClose.gameObject);
		listener.onClick = delegate(GameObject go) {
			this.dispose();	
		};

		updateLabel();

		//新手指引
		CheckNewbie();
	}
	
	/// 检查新手引导
	private void CheckNewbie() {
		if (NewBieUtil.IsGuiding()) {
			NewBieUtil.ShowGuiding(btnEnter, NewBieUtil.GuideOver, 1,0.01f);
			// After the instance run, the guide continues with GuideUpgradeSkill.
			NewBieUtil.callBackAfterFuben = NewBieUtil.GuideUpgradeSkill;
		}
	}

	private void enter(GameObject go) {
		//判断是否通过
		if ((int)currChapterData["is_passed"] == 1) {
			OperateAlert.getInstance().show(LanUtil.getValue("102349"));
			this.dispose();
		} else {
			FuBenUtil.chapter = (int)currChapterData["chapter"];
			FuBenUtil.piece = (int)currChapterData["level"];
			// The request body is [20300, chapter, level], after the same chapter and level are
			// stored in FuBenUtil.chapter and piece.
			AppFacade.getInstance().SendNotification("sExchallengeFuben",new List<int>{20300,(int)currChapterData["chapter"], (int)currChapterData["level"]});
			this.dispose();
		}
	}

	/// 更新文本
	private void updateLabel() {
		if (lblTitle != null) {
			lblTitle.text = titleStr;
		}
		
		if (lblExplain != null) {
			lblExplain.text = explainStr;
		}
		
		if (lblAward != null) {
			lblAward.text = awardStr;
		}
	}
	
	/// 显示窗口
	public void showWindow(GameObject p, Dictionary<string, object> _currChapterData) {
		currChapterData = _currChapterData;
		this.titleStr = (string)_currChapterData["guanka"];
		int time = 0;
		string showForceText = "{0}";
		// The required level is wrapped in an NGUI red color tag when the player's level is below
		// it.
		if (PlayerData.getInstance().data.lvl < System.Convert.ToInt32(_currChapterData["lvl"])) showForceText = "[ff0000]{0}[-]";
		if (_currChapterData.ContainsKey("best_tick")) time = System.Convert.ToInt32(_currChapterData["best_tick"]);
		// A level not yet passed shows text 108030, and a passed level with no best time shows
		// 102351. Otherwise the time is shown as minutes:seconds, so 75 gives "01:15" and 65 gives
		// "01:05".
		string timeStr = (int)_currChapterData["is_passed"] == 0 ? LanUtil.getValue(108030) : (time == 0 ? LanUtil.getValue("102351") : ("0" + time / 60 + ":" + (time % 60 > 9 ? ((time % 60) + "") : ("0" + time % 60))));
		explainStr = string.Format(LanUtil.getValue(108025), _currChapterData["battle"], string.Format(showForceText, _currChapterData["lvl"]), timeStr);
		awardStr = LanUtil.getValue(108026) + LanUtil.getValue(108027);

        //道具item
        foreach (ToolImage image in imageList)
        {
            Destroy(image.gameObject);
        }
        imageList.Clear();
        // There are exactly two reward slots, at x = -127 and -3, with count labels hidden.
        for (int i = 0; i < 2; i++)
        {
            ToolVO vo = MoreUtil.getVoById((string)currChapterData["award" + i]);
            vo.bind = Convert.ToInt32(currChapterData["bind" + i]);
            ToolImage image = UICreate.create<ToolImage>(this.gameObject, 0, 0, 0);
            image.name = "image" + i;
            image.isCountLabelShow = false;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.setLocation(-127 + (i * 124), -101, 0);
            image.setPackImageDepth(3);
            image.cellType = 12;
            image.Value = vo;
            imageList.Add(image);
        }

        //文本
		updateLabel();
	}

	public override void dispose() {
		if (this != null) {
			GameObject.Destroy(this.gameObject);
		}
		base.dispose();
	}
	
	public static LevelDetail getInstance() {
		if (instance == null) {
			instance = UICreate.create<LevelDetail>(DataUtils.getWindowUIGo, 0, 0, 0); 
			instance.name = "LevelDetail";
			UIPanel panel = instance.gameObject.AddComponent<UIPanel>();
			// The depth is 10 above a fresh popup depth.
			panel.depth = PopupUtil.getNewDepth() + 10;
		}
		return instance;
	}

}

//穴位详细数据
public class LevelDetailData {
	public int chapter;
	public int level;
	public int force;
	public int roleLv;
	public bool isFinish;

	public LevelDetailData(int chapter, int level, int force, int roleLv, bool isFinish) {
		this.chapter = chapter;
		this.level = level;
		this.force = force;
		this.roleLv = roleLv;
		this.isFinish = isFinish;
	}
}
