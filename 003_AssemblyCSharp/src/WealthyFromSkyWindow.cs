/*
 * Runs a window that lists prize winners across swipeable pages and shows one special winner as a
 * rotating character model. OnStart registers a mediator, loads the "wealthyFromSky" config,
 * builds the static layout in InitUI and sends the info request. rSetData, which opens at page 0,
 * and rNewData, which keeps the current page, rebuild the winner labels, page containers and page
 * indicators from WealthyData, and create, update or remove the model. Horizontal drags turn pages
 * via OnTurnPage, and SetPage springs the clipped panel to the chosen page and updates the
 * indicators. destroy releases the widgets, model and mediator and unloads the atlas.
 */
using System;
using UnityEngine;
using ProtoBuf;
using AssemblyCSharp;
using System.Collections.Generic;

/// <summary>
/// 吉祥物 进入界面
/// </summary>
public class WealthyFromSkyWindow : Window
{
	/// <summary>
	/// Registered in OnStart and removed by its name in destroy.
	/// </summary>
	private WealthyFromSkyMediator mediator;
    /// <summary>
    /// Parsed config that InitUI reads for the "context" line template and the "rule" text.
    /// </summary>
    private Dictionary<string, object> config;

	private CustomInlayButton closeBtn;                                 //右上方关闭按钮
	private UIAtlasSimpleBg topBg;                                 	    //顶部边框背景
	private UILabel ruleLabel;                                	        //规则描述文本
	private UIAtlasSimpleBg leftBg;                           	        //左下方边框背景
	private UIAtlasSimpleBg tree;                                	    //吉祥物信息及领取记录标签
	private UIAtlasSimpleBg tips;                                	    //吉祥物信息及领取记录标签
	private UIAtlasSimpleBg cutoff;                                	    //吉祥物信息及领取记录标签分割线
	private UIAtlasSimpleBg special;                                	//特别奖励标签
	private UIAtlasSimpleBg playerBg;                              	    //特别奖励中心人形背景
	private UIAtlasSimpleBg specialInfoBg;                             	//特别奖励具体位置背景标签
	private UIAtlasSimpleBg copperBg;                             	    //铜钱背景底图
	private UISprite modelBg;                                      	    //人形底图标签
	private int pageCount;                                                  //信息页面数目（每页5条信息）
	public int pageIndex;                                                  //当前页面索引
	private List<GameObject> pageList;                                      //页面列表包含获奖信息

	private GameObject MailPagePrb;                                        //页面指示器预设资源
	private GameObject infoPanel;                                           //显示面板
	private UIPanel uiPanel;                                                //显示UIPanel
	private UIDraggablePanel uiDPanel;                                      //拖拽面板
	private UIGrid infoGrid;                                                //用于排列容器
	private string InfoStr;                                                 //用来存储传递过来的信息内容“恭喜XXX获得{0}奖项第X等”
	private GameObject itemParent;                                          //信息容器父容器
	private GameObject itemPanel;                                           //临时物件，用于存储一个子容器下的信息
	private List<UILabel> labelList;                                        //信息内容列表（每页5条）
	private List<GameObject> tempList;                                      //临时列表
	private GameObject pageParent;                                          //页面容器

	private RotationPlayer playerModel;                                     //模特
	private UILabel playerName;                                             //英雄名
	private UILabel specialLabel;                                           //特殊奖励文本

	private List<Proto.ProtoRechargeRank> tempAwardList;                    //临时变量，用于存储最终展现的获奖结果


	//创建初始化部件
	protected override void OnStart()
	{
		mediator = new WealthyFromSkyMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);

		setBGStyle("cellbg1");
        setSize(974, 535);

		pageList = new List<GameObject>();
		labelList = new List<UILabel>();
		tempList  = new List<GameObject>();

		// Must be loaded before InitUI, which reads the template and rule text from it.
		config = ConfigManager.getInstance().getMiniJson("wealthyFromSky") as Dictionary<string, object>;

		// Builds every static widget that rSetData, rNewData and SetPage use; the info request is
		// sent only after this.
		InitUI();
		//请求有哪些信息可以显示
		AppFacade.getInstance().SendNotification("s_GetWealthyInfo");

	}

	//初始化界面
	private void InitUI()
	{
		//拿取配置信息
		InfoStr = JsonUtil.getString(config, "context");//配置的：用来显示的信息，恭喜你呀{0}呀{1}呀{2}呀

		//关闭btnClose
		this.btnClose.gameObject.SetActive(false);
		//closeBtn
		closeBtn = UICreate.createCustomInlayButton (content, "closeBtn", "closebtn_up", "closebtn_press", "",
		                              800, -10, OnCloseClick, "MyUISettings", true);
		closeBtn.setDepth(10);

		//ruleBg
		topBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("WealthyFromSky", "Bg", "uiatlas"),
		                              		407, -120,
		                              		755, 100, 0);
		topBg.type = UISprite.Type.Sliced;
		topBg.depth = 0;

		//ruleLabel
        ruleLabel = UICreate.createBlackLabel(gameObject, "", 45, -85, 100, 30, 20);
        // A top-left pivot with ResizeHeight keeps the rule text's top edge at the position set
        // below while the label grows downward to fit the configured rule.
        ruleLabel.pivot = UIWidget.Pivot.TopLeft;
		ruleLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        ruleLabel.SetDimensions(725, 20);
        ruleLabel.fontSize = 18;
        ruleLabel.depth = 2;
		ruleLabel.spacingY = 5;
        ruleLabel.name = "ruleLabel";
        ruleLabel.text = JsonUtil.getString(config, "rule");
        ruleLabel.transform.localPosition = new Vector3(50, -75);

		/**左半部件 */
		//leftBackground
		leftBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("WealthyFromSky", "Bg", "uiatlas"),
		                              		312, -333,
		                              		565, 318, 0);
		leftBg.type = UISprite.Type.Sliced;
		leftBg.depth = 0;

		//itemParent
		itemParent = UICreate.createGameObject(content, 0, 0, 0);
		itemParent.name = "itemParent";

		//tree
		tree = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("WealthyFromSky", "tree", "uiatlas"),
                              					  220, -287,
                              					  404, 325, 0);
		tree.depth = 1;

		//tips
		tips = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("WealthyFromSky", "tips", "uiatlas"),
		                              			310, -145,
		                              			194, 26, 0);
		tips.depth = 2;

		//cutoff
		cutoff = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("WealthyFromSky", "cutoff", "uiatlas"),
		                              			 310, -165,
		                              			 505, 3, 0);
		cutoff.type = UISprite.Type.Sliced;
		cutoff.depth = 2;

		/**右半部件 */
		//特殊奖励标签
		special = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("WealthyFromSky", "special", "uiatlas"),
		                              		693, -140,
		                              		190, 31, 0);
		special.depth = 1;

		//playerName
        playerName = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        playerName.depth = 2;
		playerName.name = "playerName";
        playerName.pivot = UIWidget.Pivot.Center;
        playerName.transform.localPosition = new Vector3(693f, -178, -100);

        //playerBackground
        playerBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("WealthyFromSky", "playerBg", "uiatlas"),
		                              		693, -280,
		                              		190, 245, 0);
		playerBg.depth = 1;

		//playerModeBg
		modelBg = UICreate.createUISprite(content, "playerBg", 690, -345, null, null, 0);
		modelBg.SetDimensions(237,107);
		modelBg.depth = 2;
		modelBg.name = "modelBg";

		//specialInfoBg
		specialInfoBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("WealthyFromSky", "Bg", "uiatlas"),
		                              		693, -475,
		                              		190, 35, 0);
		specialInfoBg.type = UISprite.Type.Sliced;
		specialInfoBg.depth = 1;

		//specialLabel
		specialLabel = UICreate.createBlackLabel(content, "", 0,0,  100, 30, 20);
		specialLabel.depth = 2;
		specialLabel.name = "specialLabel";
		specialLabel.pivot = UIWidget.Pivot.Center;
		specialLabel.transform.localPosition = new Vector3(693, -425, -1);

		//copperBg
		copperBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("WealthyFromSky", "copperBg", "uiatlas"),
		                              		672, -391,
		                              		246, 164, 0);
		copperBg.depth = 0;


		#region 信息显示界面
		//创建底板来容纳
		infoPanel = UICreate.createGameObject(itemParent, 310, -290, 0);
		infoPanel.name = "InfoPanel";
		uiPanel = infoPanel.AddComponent<UIPanel>();
		// The list panel takes a fresh depth from PopupUtil instead of a fixed value like the
		// other widgets.
		uiPanel.depth = PopupUtil.getNewDepth();
		uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		// Soft clipping to a 538 by 254 region shows one page at a time; neighbouring pages,
		// placed 550 units apart, fall outside it.
		uiPanel.baseClipRegion = new Vector4(3,-11,538,254);

		//加载拖拽面板
		uiDPanel = infoPanel.AddComponent<UIDraggablePanel>();
		// No drag is allowed when all content fits the clip; a finished drag calls OnTurnPage, and
		// the right-vector scale limits movement to the x axis.
		uiDPanel.disableDragIfFits = true;
		uiDPanel.onDragFinished = OnTurnPage;
		uiDPanel.scale = Vector3.right;

		//加载网格
		infoGrid = UICreate.createGameObject(infoPanel, 0,0,0).AddComponent<UIGrid>();
		// 550 matches the x offset of each page container and the step SetPage moves the panel by.
		infoGrid.cellWidth = 550;
		infoGrid.cellHeight = 20;
		infoGrid.sorting = UIGrid.Sorting.Alphabetic;
		infoGrid.name = "InfoGrid";
		#endregion
	}

	//翻页逻辑
	private void OnTurnPage ()
	{
		// No page change without a current touch, or when total horizontal movement is 15 units or
		// less.
		if (UICamera.currentTouch != null && Mathf.Abs (UICamera.currentTouch.totalDelta.x) > 15f)
		{
			// Dragging left gives a negative delta, so Sign is -1 and the index rises to the next
			// page; dragging right goes back. SetPage clamps the result, so a further left drag on
			// the last page stays there.
			pageIndex -= (int)Mathf.Sign(UICamera.currentTouch.totalDelta.x);
			SetPage(pageIndex);
		}
	}

	private void OnCloseClick(GameObject go )
	{
		// Closing goes through the "menuOpen" notification with a ModuleParam naming this window,
		// not by destroying the window here.
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("WealthyFromSkyWindow", 0, 2, null));
	}


	internal void rSetData()
	{
		// Clears labels, page containers and indicators from any earlier call before rebuilding.
		removeMore();
		tempAwardList = new List<Proto.ProtoRechargeRank>();
		int num = WealthyData.prizerList.Count;

		// The list is copied in reverse, so the last entry of WealthyData.prizerList is shown
		// first.
		for(int i = num - 1; i >= 0; i--)
		{
			tempAwardList.Add(WealthyData.prizerList[i]);
		}

		AddNewData(tempAwardList);
		// The page count rounds up: 12 winners at 5 per page give ceil(2.4) = 3 pages, and an
		// empty list gives 0.
		pageCount = Mathf.CeilToInt(WealthyData.prizerList.Count / (WealthyData.countPerPage * 1.0f)); // 页面数量
		CreatePage();
		// Requests the first page, unlike rNewData, which stays on the current one.
		SetPage(0);

		// SetModelData rewrites the name and special-award labels and builds a new UsData on each
		// call, so the model is created from the result of a second call.
		if(this.playerModel == null && SetModelData() != null)
		{
			playerModel = new RotationPlayer(content, "", SetModelData(), null, null);
			playerModel.setLocation(690, -375, -50);
			playerModel.changeBody();
		}else if(SetModelData() == null){
			if(playerModel != null)
			{
				playerModel.destroy();
				playerModel = null;
			}
		}
	}

	// 加入数据，这一处是信息显示的关键所在
	private void AddNewData(List<Proto.ProtoRechargeRank> list)
	{

		// Null or empty input adds nothing, leaving the grid empty.
		if (list == null || list.Count <= 0) return;

		for (int i = 0, max = list.Count; i < max; i++)
		{
			Proto.ProtoRechargeRank data = new Proto.ProtoRechargeRank();

			// The first entry of each page creates that page's container. The rest of the page
			// goes into it through the itemPanel field, which works because entries are visited in
			// order from index 0.
			if(i % WealthyData.countPerPage == 0)//通判后每5条换一个子容器
			{
			    // This local hides the pageIndex field; it is the page this entry starts, so entry
			    // 10 at 5 per page starts page 2.
			    int pageIndex = i / WealthyData.countPerPage;  // 页面索引
				data = list[i];
				// Page n sits at x = n * 550 inside the grid, which is the offset SetPage
				// subtracts to bring it into view.
				itemPanel = UICreate.createGameObject(infoGrid.gameObject, pageIndex * 550, 0, 0);
				itemPanel.name = "itemPanel_" + pageIndex;
				tempList.Add(itemPanel);

				UILabel label = UICreate.createLabel(itemPanel, "", 0, 0, 100, 30, 20);
				label.pivot =  UIWidget.Pivot.TopLeft;
				label.fontSize = 20;
				label.depth = 2;
				label.name = "InfoLabel_" + i;
				label.overflowMethod = UILabel.Overflow.ClampContent;
				label.SetDimensions(535,20);
				// A name with "?" after its first character is replaced by localized text 100452;
				// a name that starts with "?" is kept.
				string pName = data.player_name.IndexOf("?") > 0 ? LanUtil.getValue(100452): data.player_name;
				// The config template receives the name, the range value and the award amount as
				// {0}, {1} and {2}.
				label.text = string.Format(InfoStr, pName, data.which_range,data.award_money);
				label.transform.localPosition = new Vector3(-265f, 110f);

				BoxCollider collider = label.gameObject.AddComponent<BoxCollider> ();
				// With the top-left pivot the text extends right and down, so the collider centre
				// is at half the printed width and minus half the printed height; its 30-unit
				// height matches the row spacing.
				collider.center = new Vector3(label.printedSize.x/2f, -label.printedSize.y/2f);
				collider.size = new Vector3 (label.printedSize.x, 30f);

				// Binding each label to uiDPanel lets drags that start on text move the list; the
				// else branch rebinds an existing component.
				if(label.gameObject.GetComponent<UIDragPanelContents>() == null)
				{
					label.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = uiDPanel;
				}else{
					label.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = uiDPanel;
				}

				labelList.Add(label);
			}else{
				// Row offset within the page: entry 7 at 5 per page is row 2, so pos is 60 and y =
				// 110 - 60 = 50. Row 0 is placed at y = 110 by the branch above.
				int pos = i % WealthyData.countPerPage * 30;//通判后子容器里日志的计数被通判而重新开始(y=110 + 30)
				//单步添加一条信息
				data = list[i];
				UILabel label = UICreate.createLabel(itemPanel, "", 0, 0, 100, 30, 20);
				label.pivot =  UIWidget.Pivot.TopLeft;
				label.fontSize = 20;
				label.depth = 2;
				label.name = "InfoLabel_" + i;
				string pName = data.player_name.IndexOf("?") > 0 ? LanUtil.getValue(100452): data.player_name;
				label.text = string.Format(InfoStr, pName, data.which_range,data.award_money);
				label.overflowMethod = UILabel.Overflow.ClampContent;
				label.SetDimensions(535,20);
				label.transform.localPosition = new Vector3(-265f, 110f - pos);

				BoxCollider collider = label.gameObject.AddComponent<BoxCollider> ();
				collider.center = new Vector3(label.printedSize.x/2f, -label.printedSize.y/2f);
				collider.size = new Vector3 (label.printedSize.x, 30f);

				if(label.gameObject.GetComponent<UIDragPanelContents>() == null)
				{
					label.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = uiDPanel;
				}else{
					label.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = uiDPanel;
				}

				labelList.Add(label);
			}


		}
	}


	//设置模特数据（模型，名称，描述）
	private UsData SetModelData()
	{
		// SpecialData supplies the model's appearance, while the name and award text come from
		// specialPrizerInfo.
		if(WealthyData.SpecialData != null)
		{
			// These label updates run on every call, so each repeated call from rSetData and
			// rNewData writes the same text again.
			playerName.text = WealthyData.specialPrizerInfo.role_name;
			specialLabel.text = WealthyData.specialPrizerInfo.award_descrip;
			//定义一个usData变量，将特殊奖励中心人物的伙伴数据模型返回
			UsData data = new UsData();
			data.gender = WealthyData.SpecialData.sex;                          //性别
			data.career = WealthyData.SpecialData.career;                       //职业
			data.srcCid = AnUtil.getUserCId(WealthyData.SpecialData.career, WealthyData.SpecialData.sex);
			data.category = "roles";
			data.nickname = "";
			data.hp = 1;
			data.kind = AnKind.USER;
			//装备
			EquipVO vo;
			// An id of 0 means no item in that slot, so the slot is left out. Clothes and weapon
			// go to equipList and their fashion versions to fashionList, each keyed by the same
			// part constants.
			if(WealthyData.SpecialData.clothes != 0)
			{
				vo = new EquipVO();
				vo = vo.getInstanceEquipVo(vo, WealthyData.SpecialData.clothes.ToString());
				data.equipList.Add(ToolUtil.PART_CLOTH,vo);
			}
			if(WealthyData.SpecialData.weapon != 0)
			{
				vo = new EquipVO();
				vo = vo.getInstanceEquipVo(vo, WealthyData.SpecialData.weapon.ToString());
				data.equipList.Add(ToolUtil.PART_WEAPON,vo);
			}
			if(WealthyData.SpecialData.fashion_clothes != 0)
			{
				vo = new EquipVO();
				vo = vo.getInstanceEquipVo(vo, WealthyData.SpecialData.fashion_clothes.ToString());
				data.fashionList.Add(ToolUtil.PART_CLOTH,vo);
			}
			if(WealthyData.SpecialData.fashion_weapon != 0)
			{
				vo = new EquipVO();
				vo = vo.getInstanceEquipVo(vo, WealthyData.SpecialData.fashion_weapon.ToString());
				data.fashionList.Add(ToolUtil.PART_WEAPON,vo);
			}
			return data;
		}else{
			playerName.text = "";
			specialLabel.text = "";
			return null;
		}
	}

	//移除垃圾
	private void removeMore()
	{
		// Each list is destroyed item by item and then cleared, so the next rebuild starts from
		// empty lists; tempAwardList is also dropped to null.
		if(pageList != null && pageList.Count > 0)
		{
			int num = pageList.Count;
			for(int i = 0; i < num; i++)
			{
				Destroy(pageList[i]);
			}
			pageList.Clear();
		}

		if(labelList != null && labelList.Count > 0)
		{
			int num = labelList.Count;
			for(int i = 0; i < num; i++)
			{
				Destroy(labelList[i]);
			}
			labelList.Clear();
		}

		if(tempList != null && tempList.Count > 0)
		{
			int num = tempList.Count;
			for(int i = 0; i < num; i++)
			{
				Destroy(tempList[i]);
			}
			tempList.Clear();
		}

		if(tempAwardList != null && tempAwardList.Count > 0)
		{
			tempAwardList.Clear();
			tempAwardList = null;
		}
	}

	#region 页码控制部件
	//创建指示页面容器
	private void CreatePage()
	{
		// The indicator container and its grid are created once and reused; only the indicators
		// themselves are rebuilt on each call.
		if(pageParent == null)
		{
			pageParent = UICreate.createGameObject(content, 310, -453, 0);
			pageParent.name = "pages";
		}

		if(pageParent.GetComponent<UIGrid>() == null)
		{
			UIGrid pageGrid = pageParent.AddComponent<UIGrid>();
			pageGrid.cellWidth = 30f;
			pageGrid.cellHeight = 30f;
			pageGrid.pivot = UIWidget.Pivot.Center;
		}

		string pre = "itemPage";//炼化袋指示资源预设名字
		// Adds one indicator per page, named from the itemPage prefix and the index; MailPagePrb
		// ends up referring to the last one.
		for(int i = 0; i < pageCount; i++)
		{
			this.MailPagePrb = PrefabsUtil.getMailPagePrefab();//引用自邮件
			this.MailPagePrb.transform.parent = pageParent.transform;
			this.MailPagePrb.transform.localScale = Vector3.one;
			this.MailPagePrb.name = LanUtil.StringProfile(pre, i.ToString());
			pageList.Add(this.MailPagePrb);
		}

		// Asks the grid to lay out the new indicators in 30-unit cells around its centre.
		if(pageParent.GetComponent<UIGrid>() != null)
		   pageParent.GetComponent<UIGrid>().repositionNow = true;
	}

	//翻页指示对外接口
	public void SetPage(int index)
	{
		// Clamps the index into 0 .. pageCount - 1, so index 5 with 3 pages becomes 2.
		if(index <= 0) index = 0;
		if(index >= pageCount - 1) index = pageCount - 1;
		pageIndex = index;
		// infoPanel starts at (310, -290), so index 0 returns it there and index 2 moves it to x =
		// 310 - 1100 = -790; 13 is the strength passed to SpringPanel.
		SpringPanel.Begin(infoPanel, new Vector3(310 - index * 550, -290f), 13);
		ResetPagePrb();
	}

	//更改指示页面
	private void ResetPagePrb()
	{
		// Marks only the indicator at pageIndex as chosen; it reads pageList entries 0 ..
		// pageCount - 1, which CreatePage fills.
		int i = 0;
		while(i < pageCount)
		{
			MailPagePrb mailpre = pageList[i].GetComponent<MailPagePrb>();
			if(i == pageIndex)
			{
				mailpre.setChoose(true);
			}else
				mailpre.setChoose(false);
			i++;
		}
	}
	#endregion
	internal void rNewData()
	{
		// Rebuilds the list the same way rSetData does, but keeps the current page and updates an
		// existing model instead of leaving it as it was.
		removeMore();
		tempAwardList = new List<Proto.ProtoRechargeRank>();
		int num = WealthyData.prizerList.Count;

		for(int i = num - 1; i >= 0; i--)
		{
			tempAwardList.Add(WealthyData.prizerList[i]);
		}

		AddNewData(tempAwardList);
		pageCount = Mathf.CeilToInt(WealthyData.prizerList.Count / (WealthyData.countPerPage * 1.0f)); // 页面数量
		CreatePage();
		SetPage(pageIndex);//必须跳转下，不然Tween会和PerPanel冲突

		// Three cases: update the existing model, create one when there is none, or destroy it
		// when the special winner is gone; with no model and no winner nothing happens.
		if(this.playerModel != null && SetModelData() != null)
		   playerModel.updateModel(SetModelData());
		else if(this.playerModel == null && SetModelData() != null)
		{
			playerModel = new RotationPlayer(content, "", SetModelData(), null, null);
			playerModel.setLocation(690, -375, -50);
			playerModel.changeBody();
		}else if(this.playerModel != null && SetModelData() == null){
			playerModel.destroy();
			playerModel = null;
		}
	}




	public override void destroy()
	{
		// The base window teardown runs first, then each owned widget is cleaned and its reference
		// cleared.
		base.destroy();
		if(ruleLabel != null)
		{
			 ruleLabel.text = "";
			 ruleLabel = null;
		}
		if(modelBg != null)
		{
			modelBg = null;
		}
		if(closeBtn != null)
		{
			closeBtn.dispose();
			closeBtn = null;
		}
		if(topBg != null)
		{
			topBg.Clean();
			topBg = null;
		}
		if(leftBg != null)
		{
			leftBg.Clean();
			leftBg = null;
		}
		if(tree != null)
		{
			tree.Clean();
			tree = null;
		}
		if(tips != null)
		{
			tips.Clean();
			tips = null;
		}
		if(cutoff != null)
		{
			cutoff.Clean();
			cutoff = null;
		}
		if(special != null)
		{
			special.Clean();
			special = null;
		}
		if(playerBg != null)
		{
			playerBg.Clean();
			playerBg = null;
		}
		if(specialInfoBg != null)
		{
			specialInfoBg.Clean();
			specialInfoBg = null;
		}
		if(copperBg != null)
		{
			copperBg.Clean();
			copperBg = null;
		}

		if(playerModel != null)
		{
			playerModel.destroy();
			playerModel = null;
		}

		// The dynamic list content is removed before the close notification is sent.
		removeMore();
		// Sends "s_CloseWealthy" and then unregisters the mediator that OnStart added.
		AppFacade.getInstance().SendNotification("s_CloseWealthy");
		AppFacade.getInstance().RemoveMediator(this.mediator.MediatorName);

		// Finally drops the module's atlas resource and asks the loader to unload unused assets.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("WealthyFromSky", "uiatlas"));
		LoadManager.UnloadUnusedAssets();
	}
}
