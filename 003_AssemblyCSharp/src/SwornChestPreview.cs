/*
 * Popup that previews one sworn-mission chest: a title with the star level, an item icon for each
 * reward, a claim button and a close button. getInstance creates the single panel under the window
 * root with a fresh popup depth. Callers then call showWindow, which can run before Unity calls
 * Start, so showWindow caches titleStr and the gray flag and initUI applies them once the widgets
 * exist. Claiming sends the draw-award and reopen-panel notifications and then disposes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class SwornChestPreview : BasePanel{
	
	public static SwornChestPreview instance;
	private string titleStr;
	private UILabel lblTitle;
	private UISprite bg;
	private UISprite titleBg;
	private UISprite fillBg;
	private Button btnGetAward;
	private Button btnClose;

	public int starLvl;
	public int index;
	
	void Start()
	{
		initUI ();
		
	}
	
	private void initUI()
	{
		name = "SwornChestPreview";
		// 背景底图
		bg = UICreate.createUISprite (gameObject, "defaultBaseboard7", 0f, 0f);
		bg.depth = -1;
		bg.name = "Background";
		bg.pivot = UIWidget.Pivot.Top;
		bg.transform.localPosition = new Vector3 (0f, 100f);
		bg.SetDimensions (431, 258);
		lblTitle = UICreate.createLabel(gameObject, "");
		lblTitle.transform.localPosition = new Vector3(-54, 60);
		lblTitle.name = "lblTitle";
		lblTitle.effectStyle = UILabel.Effect.None;
		lblTitle.depth = 2;
		titleBg = UICreate.createUISprite (gameObject, "titleBg2", 0f, 60f);
		titleBg.SetDimensions (300, 33);
		titleBg.depth = 1;
		fillBg = UICreate.createUISprite (gameObject, "defaultBaseboard2");
		fillBg.transform.localPosition = new Vector3 (0, 0);
		fillBg.SetDimensions (406, 169);
		btnGetAward = UICreate.createButton (gameObject, LanUtil.getValue (102501), -7, -116);
		btnGetAward.setSize (105, 50);
		btnGetAward.onClick = getAward;
		// gray may already have been set by showWindow before Start ran, so it is applied here as
		// well.
		if (gray)
			btnGetAward.SetBtnGray (gray);
		btnClose = UICreate.createButton (gameObject, "", 204, 58);
		btnClose.gameObject.name = "closeButton"; 
		btnClose.setSize (84, 128);
		btnClose.isClickSound = false;
		btnClose.styleName ="closeButton";
		btnClose.setDepth(2);
		btnClose.setColliderSize(60, 60);
		btnClose.setColliderCenter(-14,34);
		UIEventListener btnCloseListener = UIEventListener.Get (btnClose.gameObject);
		btnCloseListener.onClick = delegate(GameObject go) {
			dispose ();
		};
		updateLabel ();

	}
	
	private void getAward (GameObject go)
	{
		// Gray means the chest is already claimed or not yet reached, so the click does nothing.
		if (gray) {
			return;
		}
		AppFacade.getInstance ().SendNotification ("sDrawSwornMissionAward", index);
		AppFacade.getInstance ().SendNotification ("sOpenSwornMissionPanel");
		dispose ();
	}

	private void updateLabel () {
			if (lblTitle != null) {
					lblTitle.text = titleStr;
			}
	}
	public void showWindow(int starLvl, int index, bool gray = true) {
		this.starLvl = starLvl;
		this.index = index;
		this.gray = gray;
		// The button is null until Start builds it; initUI then applies the flag itself.
		if(btnGetAward != null)
			btnGetAward.SetBtnGray (gray);
		titleStr = string.Format (LanUtil.getValue (108029), starLvl);
		// Each reward entry is a list of item id, count and bind flag, read at indexes 0, 1 and 2.
		List<object> reward = JsonUtil.getMiniObject (SwornUtil.getSwornMissionConfig (), "reward_list."+index) as List<object>;
		
		// Icons from a previous showWindow are destroyed first, so reusing the singleton does not
		// stack them.
		foreach (ToolImage image in imageList) {
			Destroy (image.gameObject);
		}
		imageList.Clear ();
		for (int i = 0; i < reward.Count; i++) {
			List<object> _reward = reward [i] as List<object>;
			
			ToolVO vo = MoreUtil.getVoById (Convert.ToString (_reward [0]));
			
			vo.counts = Convert.ToInt32 (_reward [1]);
			vo.bind = Convert.ToInt32 (_reward [2]);
			
			ToolImage packImage = UICreate.create <ToolImage> (this.gameObject);
			packImage.name = "image" + i;
			packImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
			// Icons step 100 units right from -150, so four rewards land at -150, -50, 50 and 150.
			packImage.setLocation (-150+i*100, -20);
			packImage.setPackImageDepth (3);
			packImage.cellType = 12;
			packImage.Value = vo;
			
			imageList.Add (packImage);
		}
		updateLabel ();
		
	}
	List<ToolImage> imageList = new List<ToolImage>();

	bool gray = false;

	public override void dispose() {
		if(this != null)
			Destroy (this.gameObject);
		foreach (ToolImage image in imageList) {
			Destroy (image.gameObject);
		}
		imageList.Clear ();
		base.dispose ();
	}

	/// <summary>
	/// After dispose destroys the object, Unity's overloaded null comparison makes instance test as
	/// null, so the next call builds a new panel.
	/// </summary>
	public static SwornChestPreview getInstance() {
		if(instance == null) {
			instance = UICreate.create<SwornChestPreview>(DataUtils.getWindowUIGo);
			instance.name = "SwornChestPreview";
			instance.transform.localPosition = new Vector3(46f, -2f);
			UIPanel panel = instance.gameObject.AddComponent<UIPanel>();
			panel.depth = PopupUtil.getNewDepth();
		}
		return instance;
	}
}
