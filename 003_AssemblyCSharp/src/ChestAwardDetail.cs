/*
 * A popup that lists the rewards for one star tier of a chapter and lets the player claim them.
 * getInstance creates or returns the single panel, and showWindow sets the title text, the gray
 * state and the item icons from FuBenZhanyaoWindow.configData. Start builds the fixed widgets
 * afterwards, so values set earlier are kept in fields and applied by initUI. Claiming sends the
 * award and chapter notifications and then closes the popup. The tier value type * 4 + 8 is used
 * in the title, the config path and the claim message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class ChestAwardDetail : BasePanel {

	private static ChestAwardDetail instance;
	
	private string titleStr; //标题
	private UILabel lblTitle; //标题文本
	
	private UISprite bg; //背景底
	private UISprite titleBg; //标题底
	private UISprite fillBg; //填充底
	
	private Button btnGetAward; //领奖按钮
	private Button btnClose; //关闭按钮

    private List<ToolImage> imageList = new List<ToolImage>();

    /// <summary>
    /// Kept so that a gray state passed to showWindow before initUI still reaches the claim button
    /// when it is created.
    /// </summary>
    private bool gray = false;

    public int type;
    public int chapter;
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

        bg.pivot = UIWidget.Pivot.Top;
        bg.transform.localPosition = new Vector3(0, 100);
        bg.SetDimensions(431, 258);
		lblTitle = UICreate.createLabel(this.gameObject, "", -54, 60, 100, 30);
		lblTitle.name = "lblTitle";
		lblTitle.effectStyle = UILabel.Effect.None;
		lblTitle.depth = 2;
		
		titleBg = UICreate.createUISprite(this.gameObject, "titleBg2", 0, 60, null, null);
		titleBg.SetDimensions(300, 33);
		titleBg.depth = 1;
		
		fillBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 0, -20.5f, null, null);
		fillBg.SetDimensions(406, 127);
		
		btnGetAward = UICreate.createButton(this.gameObject, LanUtil.getValue(102501), -7, -116, 125, 60, 24);
		btnGetAward.setSize(105, 50);
		btnGetAward.onClick = getAward;
        if (gray) btnGetAward.SetBtnGray(gray);

		btnClose = UICreate.createButton(this.gameObject, "", 204, 62, 125, 60, 24);
		btnClose.name = "closeButton";		
		btnClose.setSize(84, 128);
        // The close button's hit area is a 60x60 collider shifted by (-11, 36) within its 84x128
        // size.
        btnClose.setColliderCenter(-11, 36);
        btnClose.setColliderSize(60, 60);
		btnClose.isClickSound = false;
		btnClose.styleName = "closeButton";
		btnClose.setDepth(2);

		UIEventListener listener = UIEventListener.Get(btnClose.gameObject);
		listener.onClick = delegate(GameObject go) {
			this.dispose();	
		};

		updateLabel();
	}

    private void getAward(GameObject go) {
        // For example, chapter 3 with type 1 sends [3, 12].
        AppFacade.getInstance().SendNotification("sGetZhanyaoAward", new List<int> { chapter, type * 4 + 8 });
        AppFacade.getInstance().SendNotification("sFubenZhanyao", chapter);
        this.dispose();
    }
	// 更新
	private void updateLabel() {
		if (lblTitle != null) {
			lblTitle.text = titleStr;
		}
	}
	
	/// 显示窗口
	public void showWindow(int type, int chapter, bool gray = true) {
        this.type = type;
        this.chapter = chapter;
        this.gray = gray;
        if (btnGetAward != null) btnGetAward.SetBtnGray(gray);
        titleStr = string.Format(LanUtil.getValue(108029), (type * 4 + 8));
        // Each entry is a list of [item id, count, bind]; for example, chapter 3 with type 1 reads
        // star_award.3.12.
        List<object> awardlist = JsonUtil.getMiniObject(FuBenZhanyaoWindow.configData, "star_award." + chapter + "." + (type * 4 + 8)) as List<object>;

        // Icons from an earlier call are destroyed first, so repeated calls don't stack them.
        foreach (ToolImage image in imageList) {
            Destroy(image.gameObject);
        }
        imageList.Clear();
        for (int i = 0; i < awardlist.Count; i ++) {
            List<object> award = awardlist[i] as List<object>;
            ToolVO vo = MoreUtil.getVoById(Convert.ToString(award[0]));
            vo.counts = Convert.ToInt32(award[1]);
            vo.bind = Convert.ToInt32(award[2]);
            ToolImage image = UICreate.create<ToolImage>(this.gameObject, 0, 0, 0);
            image.name = "image" + i;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            // Icons sit 100 apart starting at x = -150, so four entries land at -150, -50, 50 and
            // 150.
            image.setLocation(-150 + (i * 100), -20, 0);
            image.setPackImageDepth(3);
            image.cellType = 12;
            image.Value = vo;
            imageList.Add(image);
        }

        //文本
		updateLabel();
	}

	/// <summary>
	/// The static instance is not cleared here; getInstance builds a new panel once Unity's
	/// overloaded == reports the destroyed component as null.
	/// </summary>
	public override void dispose() {
		if (this != null) {
			GameObject.Destroy(this.gameObject);
		}
        foreach (ToolImage image in imageList)
        {
            Destroy(image.gameObject);
        }
        imageList.Clear();
		base.dispose();
	}
	
	public static ChestAwardDetail getInstance() {
		if (instance == null) {
			instance = UICreate.create<ChestAwardDetail>(DataUtils.getWindowUIGo, 0, 0, 0); 
			instance.name = "LevelDetail";
            instance.transform.localPosition = new Vector3(301, -43);
			// The panel's own UIPanel takes its draw depth from PopupUtil.getNewDepth.
			UIPanel panel = instance.gameObject.AddComponent<UIPanel>();
			panel.depth = PopupUtil.getNewDepth();
		}
		return instance;
	}

}
