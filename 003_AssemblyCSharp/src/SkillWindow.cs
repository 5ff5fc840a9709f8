/*
 * Builds the skill window: background boards, a description panel, a button list, a clipped grid
 * of skill cells shown one page at a time, and a row of four scheme slots. The grid is filled with
 * the skill ids listed in SkillConfig for the player's career, 8 cells per page in 4 columns by 2
 * rows. Arrow clicks slide the grid one page width. After the UI is built, SkillMediator is
 * registered and "sSkillList" is sent. The public update methods then refresh the cells, the
 * scheme slots and the description panel. destroy frees the cells and pages, removes the mediator
 * and the skill atlas, and restarts hooking when it is on.
 */
using UnityEngine;

using System.Collections.Generic;


using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class SkillWindow:Window
{
	private const int PER_PAGE_NUM = 8;
	private GameObject skillPanel; //技能滚轮star
	private GameObject skillGrid;
	private List<GameObject> pageShowList;
	private Dictionary<int, SkillListCell> skillDic;
	private GameObject skillSchemeGO;
	private CustomInlayButton rightArrowsIcon;
	private CustomInlayButton leftArrowsIcon;
	/// <summary>
	/// Static, so it can hold a value before a window exists; destroy resets it to 0, which makes
	/// the next opening select the first skill.
	/// </summary>
	public static int selectedSkillID = 0; //被选中技能

	/// <summary>
	/// Four scheme slots; their index values are 1 to 4 and their names are "0" to "3".
	/// </summary>
	private SkillListCell[] skillScheme = new SkillListCell[4];
	private UIAtlasSimpleBg selectedSkillBg;
	public static Transform root;

	/// <summary>
	/// Width of one page: used as the grid cell width and as the distance the grid slides per page.
	/// </summary>
	private int pageWidth = 580;

	private int currentPage = 1;
	private int totalPage = 0;
	
	private UIPanel roopUIpanel;

	private SkillDesPanel skilldesPanel;
	
	protected override void OnStart()
	{
		setSize(974, 535);
		root = content.transform;
		skillDic = new Dictionary<int,SkillListCell>();
		pageShowList=new List<GameObject>();
		initUI();
	}
	
	protected void initUI ()
	{
		InitItemBg();
		skilldesPanel = UICreate.create<SkillDesPanel> (gameObject, 800, -168, 0);
		skilldesPanel.gameObject.name = "SkillDesPanel";

		GameObject buttonList = new GameObject();
		ButtonList bList = buttonList.AddComponent<ButtonList>();
		buttonList.name = "ButtonList";
		buttonList.layer = content.layer;
		buttonList.transform.parent = content.transform;
		bList.gameObject.transform.localPosition = new Vector3(-140, 30, 0); 
		bList.setType(6, "skill");

		skillPanel = new GameObject(); 
		skillPanel.transform.parent = content.transform;
		skillPanel.name = "skillPanel";
		skillPanel.transform.localPosition = new Vector3(412f, -450, 0f);
		skillPanel.transform.localScale=Vector3.one;
		roopUIpanel = skillPanel.AddComponent<UIPanel>();
		roopUIpanel.clipping = UIDrawCall.Clipping.SoftClip;
		// NGUI reads clipRange as centre x, centre y, width and height, so the 580-wide window
		// matches pageWidth and shows one page.
		roopUIpanel.clipRange = new Vector4(-90, 260, 580, 270);
		roopUIpanel.clipSoftness = new Vector2 (0, 0);
		roopUIpanel.depth = getParentDepth() + 1;
		// Dragged items are placed one depth above the clipped panel.
		SkillConfig.dragItemDepth = getParentDepth() + 2;
		skillGrid = new GameObject ();
		UIGrid grid = skillGrid.AddComponent<UIGrid>(); 
		grid.cellWidth =  pageWidth;
		grid.cellHeight = 300; 
		skillGrid.name = "skillGrid";
		skillGrid.transform.parent = skillPanel.transform;
		skillGrid.transform.localPosition = new Vector3(-25f,-40f, 0);
		skillGrid.transform.localScale = Vector3.one;

		// This highlight is moved under the selected cell by SetSelectedSkill.
		selectedSkillBg=UICreate.createUIAtlasSimpleBg (skillPanel, UrlManager.ModuleAtlasPath ("skill", "lightBG", "uiatlas"), 0, 0, 1, 1, 0);
		
		// InitSkillList needs skillGrid and selectedSkillBg to exist; the mediator is registered
		// only after skillDic and skillScheme are filled.
		InitSkillList();//技能滚轮end
		InitSkillScheme();
		AppFacade.getInstance().RegisterMediator(new SkillMediator(this));
		AppFacade.getInstance().SendNotification("sSkillList");
	}

	private void InitItemBg ()
	{
		UISprite sprite = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard2", 325, -241, null, null);
		sprite.name = "itemImage1";
		sprite.SetDimensions (591, 291);
		sprite.depth = -1;

		UISprite sprite2 = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard2", 328, -484, null, null);
		sprite2.name = "itemImage2";
		sprite2.SetDimensions (591, 178);
		sprite.depth = -1;
		
		UISprite sprite3 = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard2", 800,-332, null, null);
		sprite3.name = "itemImage3";
		sprite3.SetDimensions (325, 467);
		sprite.depth = -1;

		UISprite sprite4 = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard3", 800, -152, null, null);
		sprite4.name = "itemImage4";
		sprite4.SetDimensions (308, 92);
		sprite4.depth = 0;

		UISprite sprite5 = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard3", 800, -380, null, null);
		sprite5.name = "itemImage5";
		sprite5.SetDimensions (308, 353);
		sprite5.depth = 0;
	}

	private void InitSkillScheme()
	{
		skillSchemeGO = UICreate.createGameObject (content, 0,0,0);
		skillSchemeGO.name = "schemeGO";
		skillSchemeGO.transform.localPosition = new Vector3(116,-484,0);

		UISprite titleBg = UICreate.createUISprite (skillSchemeGO, "titleBg2", 210,112, null, null);
		titleBg.SetDimensions (211, 32);
		
		UILabel label = UICreate.createLabel(titleBg.gameObject, LanUtil.getValue(101719), 0, 0, 100, 30, 20);
		label.pivot = UIWidget.Pivot.Center;
		label.transform.localPosition = Vector3.zero;
		for ( int i = 0; i < 4; i++ ) {
			UISprite itemBg2 = UICreate.createUISprite (skillSchemeGO, "defaultBaseboard4", i*140,31, null, null);
			itemBg2.SetDimensions (130, 118);
			itemBg2.depth = 1;
			skillScheme[i] = UICreate.create<SkillListCell> (skillSchemeGO, i*140,31, -5);
			skillScheme[i].SetDepth(2);
			skillScheme[i].index = i + 1;
			skillScheme[i].name= i.ToString(); 
		}
	}
	
	//初始化技能列表
	public void InitSkillList(){
		GameObject pageGo = null;
		// Reads the id list at "skillList.<career>.skill" from the skill config.
		List<object> skillList = JsonUtil.getMiniObject(SkillConfig.getConfig(), "skillList." 
		        + PlayerData.getInstance().data.career + ".skill") as List<object>;
		for ( int i = 0; i < skillList.Count; i++ ) { 
			// mod is the cell's slot within its page, and a new page object starts every 8 skills.
			int mod = i % PER_PAGE_NUM;
			if ( mod == 0 ) {
				totalPage ++;
				pageGo = UICreate.createGameObject ( skillGrid , 0, 0, 0 );
				pageGo.name = "Page " + totalPage;
			}
			SkillListCell skillItem= UICreate.create<SkillListCell>( pageGo, 0, 0, 0 );
			// Column is mod % 4 and row is mod / 4; for example, i = 5 gives x = -270 + 140 = -130
			// and y = 373 - 123 = 250.
			skillItem.transform.localPosition = new Vector3(-270 + mod % 4 * 140, 373 - mod / 4 * 123);
			skillItem.name = i.ToString( ); 
			int skillID=int.Parse(skillList[i].ToString());
			skillItem.SetSkillID(skillID,false);
			// Keyed by skill id, so a repeated id keeps only the last cell in the dictionary.
			skillDic[skillID]=skillItem;
		} 
		
		//如果技能没被设置选中，默认设置第一个技能为选中
		if( selectedSkillID == 0 ) selectedSkillID=int.Parse(skillList[0].ToString());
		// isFirst forces the highlight and description to be set even when selectedSkillID already
		// equals this id.
		SetSelectedSkill(selectedSkillID,true);
		
		//重新进入技能界面，跳转到当前技能所在页
		if (currentPage > 1)
			gotoPage();
	}

	public override void destroy ()
	{
		selectedSkillID = 0;
		if (leftArrowsIcon != null) {
			leftArrowsIcon.dispose ();
			GameObject.Destroy (leftArrowsIcon.gameObject);
			leftArrowsIcon=null;
		}
		
		if (rightArrowsIcon != null) {
			rightArrowsIcon.dispose ();
			GameObject.Destroy (rightArrowsIcon.gameObject);
			rightArrowsIcon=null;
		}
		
		if (skillDic != null) {
			foreach (KeyValuePair<int, SkillListCell> item in skillDic)
			{
				if (item.Value != null)
				{
					UnityEngine.Object.Destroy(item.Value.gameObject);
				}
			}
			
			skillDic.Clear();
			skillDic=null;
		}
		
		if (pageShowList != null) {
			for (int i = 0, len = pageShowList.Count; i < len; i++) {
				GameObject pageItem = pageShowList[i];
				if( pageItem != null ){
					GameObject.Destroy( pageItem );
					pageItem = null;
				}
			}
			
			pageShowList.Clear();
			pageShowList = null;
		}
        selectedSkillID = 0;
		AppFacade.getInstance().RemoveMediator("SkillMediator");
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("skill", "uiatlas"));

		// When hooking is active, it is stopped and started again once the window closes.
		if ( GlobalVar.hooking )
		{
			HookControl.Instance.Stop();
			HookControl.Instance.Start();
		}
		base.destroy();
	}

	//切换技能分页
	private void InitPageBtn ()
	{
		rightArrowsIcon = UICreate.createCustomInlayButton (skillPanel, "rightArrows", "rightSkillArrows", "click_Mask", "", 185, 260,
		                                             onClickArrowsHandler,"skill");
		rightArrowsIcon.setDepth (2);
		
		leftArrowsIcon = UICreate.createCustomInlayButton (skillPanel, "leftArrows", "leftSkillArrows", "click_Mask", "", -360, 260,
		                                            onClickArrowsHandler,"skill");
		leftArrowsIcon.setDepth (2);
	}
	
	/// <summary>
	/// Keeps currentPage within 1..totalPage; for example, with 2 pages, a right click on page 2
	/// makes it 3, which is reset to 2 without moving the grid.
	/// </summary>
	private void onClickArrowsHandler (GameObject go)
	{
		ActivityIcon icon = go.GetComponent<CustomInlayButton> ();
		switch (icon.name) {
		case "rightArrows":
			currentPage ++;
			if (currentPage <= totalPage) {
				gotoPage ();
			} else {
				currentPage = totalPage;
			}
			break;
		case "leftArrows":
			currentPage --;
			if (currentPage > 0) {
				gotoPage ();
			} else {
				currentPage = 1;
			}
			break;
		}
	}
	
	private void gotoPage ()
	{
		// Page 1 gives x = -30 and page 2 gives -(580) - 30 = -610; iTween moves the grid there in
		// local space over 0.4 s.
		int targetX = -((currentPage-1)*pageWidth)-30;
		iTween.MoveTo (skillGrid.gameObject, iTween.Hash ("position", new Vector3 (targetX, -40f, 0f), "time", 0.4f,"islocal",true));
		
		changePage (currentPage - 1);
	}
	
	private void changePage (int index)
	{
		// Only the indicator whose index matches the zero-based page is set as chosen.
		int viewLen = pageShowList.Count;
		MailPagePrb arrow;
		for (int i = 0; i < viewLen; i++) {
			arrow = pageShowList [i].GetComponent<MailPagePrb> ();
			if (i == index) {
				arrow.setChoose (true);
			} else
				arrow.setChoose (false);
		}
	}

	public void SetSkillData ()
	{
		foreach (SkillListCell item in skillDic.Values)
		{
			item.UpdateSkillData ();
		}
		UpdateSkillScheme(SkillDataCenter.skillIDList);
		skilldesPanel.UpdateData (false);
	}

    //技能升级
    public void rSkillUpgrade(int skillID)
    {
        foreach (SkillListCell item in skillDic.Values)
        {
            item.UpdateSkillData();
        }
        // The description panel refreshes with true only when the upgraded skill is the selected
        // one.
        if (selectedSkillID == skillID)
            skilldesPanel.UpdateData(true);
    }

	//更新被装备的技能
	public void UpdateSkillEquipState (int skillID)
	{	
		// Equip state comes from SkillDataCenter; an id with no cell in the list only affects the
		// description panel, and only when it is selected.
		bool equipped = SkillDataCenter.HasEquipped (skillID);
		SkillListCell skillItem = null;

		if ( skillDic.TryGetValue(skillID, out skillItem) ) {
			skillItem.Equip ( equipped );
		}

		if (skillID == selectedSkillID) {
			skilldesPanel.Equip ( equipped );
		}
	}

	public void UpdateSkillScheme(List<int> skillList = null)
	{
		if ( skillList == null ) skillList = SkillDataCenter.skillIDList;
		// Entry 0 of the list is skipped, and entry i goes to slot i-1, so entries 1 to 4 fill the
		// four slots.
		for (int i = 1; i < skillList.Count; i ++ ) {
			skillScheme[i-1].SetSkillID (skillList[i],false);
		}
	}
    
	//被选中的技能的显示方式控制
	public void SetSelectedSkill (int skillID,bool isFirst=false)
	{
		// skillID must be a key in skillDic, because the highlight is parented to that cell.
		if ( selectedSkillID != skillID || isFirst )
		{
			selectedSkillID = skillID;
			selectedSkillBg.transform.parent= skillDic[skillID].transform;
			selectedSkillBg.transform.localPosition = Vector3.zero;
			skilldesPanel.SetSkillID(skillID);
		}
	}
}
