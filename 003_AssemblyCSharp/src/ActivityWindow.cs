/*
 * Shows the activity list window: a horizontal list of activity entries on the left and a
 * scrolling detail panel on the right for the selected activity. On late start it registers an
 * ActivityMediator and requests the list data. Data then arrives through setListData or
 * refreshListData, which sort the entries into the list. Selecting an activity calls setActDetail,
 * which clears the previous detail widgets and stacks new ones downward using the shared detailY
 * cursor: an intro text or image, award rows with item lists, the description, and buttons.
 * Widgets created for one selection are tracked in awardImageArr and packDragLists so that
 * removeDetail can dispose of them on the next selection or on destroy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class ActivityWindow : Window
{
	
	/// <summary>
	/// Created and registered in OnLaterStart; destroy removes it by name, so destroy expects
	/// OnLaterStart to have run.
	/// </summary>
	private ActivityMediator mediator;
	private Dictionary<string, object> objData;
	//活动数据字典的引用
	
	private DragList dragList;
	/// <summary>
	/// Right-hand detail area; its content object parents every detail widget, and its onComplete
	/// callback builds the reusable widgets in addDetail.
	/// </summary>
	private ScrollContainer scontainer;

	private Dictionary<string,object> currConfig;
	//当前活动配置
	
	private List<object> awardList;
	private UILabel infoText;
	private Image infoImage;
	private UIPanel awardPanel;
	/// <summary>
	/// Every widget created per selection (title backgrounds, award labels, buttons) is added here
	/// so removeDetail can dispose of them together.
	/// </summary>
	private List<MonoBehaviour>awardImageArr;
	private UILabel detailText;
	private Vector2 textSize;
	
	/// <summary>
	/// The list last passed to setListData; refreshListData updates its entries in place, and
	/// onEnterActivity checks entry states against it.
	/// </summary>
	private List<object> currList;
	//入口数据列表

	private UIAtlasSimpleBg titleImage;
	private UISprite bgImage;
	private Button joinBtn;
	private Button rankBtn;
	public static ActivityWindow instance;
	private UISprite allImage;
	private TileList tempTileList;
	private DragList packDragList;
	/// <summary>
	/// Holds every item list created for the current selection; packDragList only points at the
	/// most recent one.
	/// </summary>
	private List<DragList> packDragLists = new List<DragList>();
	private Dictionary<string,object> tempConfig;
	private int lineGap = 3;
	private int perLineitem = 4;
	/// <summary>
	/// Vertical layout cursor for the detail panel, starting at 0 and growing more negative as each
	/// block is placed below the previous one.
	/// </summary>
	private float detailY = 0f;
	
	/// <summary>
	/// 99999999 means no preselected activity; selectDefaultItem acts only when a different id has
	/// been stored here, and destroy resets it.
	/// </summary>
	public static int activityId = 99999999;//选中的活动ID
	
	
	/// <summary>
	/// Publishes the newest window through the static instance field so other code can reach it.
	/// </summary>
	public ActivityWindow ()
	{
		instance=this;
	}

	override protected void OnStart()
	{
		initUI ();
	}

	override protected void OnLaterStart()
	{
		base.OnLaterStart();
		mediator = new ActivityMediator(this);
		AppFacade.getInstance().RegisterMediator (mediator);
		AppFacade.getInstance().SendNotification ("sGetActivityListInfo");
	}
	public override void show()
	{
		ActivityUtil.isFirstOpen = true;
		base.show ();
	}
	/// <summary>
	/// Resets the static selection and first-open flag before tearing down, so the next window
	/// starts without a preselected activity.
	/// </summary>
	override public void destroy()
	{
		activityId = 99999999;
		ActivityUtil.isFirstOpen = false;
		removeDetail ();
		awardImageArr = null;
		if(titleImage != null)
		{
			titleImage.Clean();
			titleImage = null;
		}
		if(bgImage != null)
		{
			bgImage = null;
		}
		if(dragList != null)
		{
			dragList.dispose ();
			dragList = null;
		}
		
		AppFacade.getInstance().RemoveMediator (mediator.MediatorName); 
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("activity","uiatlas"));
		base.destroy ();
	}
	
	/// <summary>
	/// Fixes the window size and builds the static background, detail container and activity list.
	/// It returns early, before any of these are built, when no activity config is loaded.
	/// </summary>
	protected void initUI()
	{

		setSize (974, 535);
		base.gameObject.name = "activity";
		if(ActivityConfig.getConfig() == null)
		{
			return;
		}
		objData = ActivityConfig.getConfig ();
		allImage = UICreate.createUISprite(content,"defaultBaseboard2",499,-278);
		allImage.name = "allImage";
		allImage.SetDimensions (931, 464);
		
		UISprite bg2 = UICreate.createUISprite(content,"defaultBaseboard3",724,-255);
		bg2.name = bg2.ToString();
		bg2.SetDimensions (452, 386);
		bg2.depth = 1;
		
		
		scontainer = UICreate.createScrollContainer(content);
		scontainer.dragable = true;
		scontainer.setLocation (546, -45);
		scontainer.setSize (434, 365);
		// The detail widgets (infoText, infoImage, awardPanel, detailText) exist only after this
		// callback runs; setActDetail uses them.
		scontainer.onComplete = addDetail;
		scontainer.setDepth (getParentDepth () + 2);
		
		//list
		dragList = new DragList(content,new Vector4(182f,-213f,455f,440f), DragList.Horizontal,"dragList");
		dragList.setCell<ActivityListCell> (110, 375,1,1,187,-50);
		dragList.setLocation (82, -69,-1);
		dragList.isHorizontalPage = false;
		dragList.setBarVisible (false);
		dragList.depth = getParentDepth () + 1;

		// Seeds currList with seven entries that share index 100000001 and state 1; setListData
		// replaces the whole list when data arrives.
		currList = new List<object> ();
		for(int i=1;i<=7;i++)
		{
			ActivityListVO vo = new ActivityListVO();
			vo.index=100000001;
			vo.state=1;
			currList.Add(vo);
		}

		scontainer.showBar (false);
	}
	
	///选中单个活动后，显示的右边详细信息列表
	private void addDetail(GameObject gameobject)
	{
		scontainer.setBarLocation(new Vector3(340,-190));
		
		//文本
		infoText = UICreate.createLabel(scontainer.content.gameObject,"",0,-32,100,30,20);
		infoText.name = "infoText";
		infoText.pivot = UIWidget.Pivot.TopLeft;
		infoText.multiLine = true;
		infoText.overflowMethod=UILabel.Overflow.ShrinkContent;
		infoText.transform.localPosition = new Vector3(0,-32,0);
		infoText.SetDimensions(368,80);
		infoText.spacingY = 5;
		infoText.gameObject.SetActive(false);
		infoText.depth = 2;
		infoText.effectStyle = UILabel.Effect.None;

		//图片
		infoImage = UICreate.createImage(scontainer.content.gameObject,"",0,0,1,1);
		infoImage.onLoadComplete=actImageComplete;
		infoImage.gameObject.SetActive(false);

		//award
		awardPanel = NGUITools.AddChild<UIPanel>(scontainer.content.gameObject);
		awardPanel.name = "awardPanel";
		awardPanel.transform.localPosition = new Vector3(30,120,0);
		awardPanel.transform.localScale = Vector3.one;
		awardPanel.depth = this.getParentDepth () + 2; 

		awardImageArr = new List<MonoBehaviour> ();
		
		
		//详细说明
		detailText = UICreate.createLabel (scontainer.content.gameObject, "", 0, 0, 100, 30, 20);
		detailText.name = "detailText";
		detailText.pivot = UIWidget.Pivot.TopLeft;
		detailText.multiLine = true;
		detailText.overflowMethod = UILabel.Overflow.ResizeHeight;
		detailText.SetDimensions (392, 300);
		detailText.gameObject.SetActive (false);
		detailText.spacingY = 5;
		detailText.effectStyle = UILabel.Effect.None;

	
	}
	///设置列表的数据
	public void setListData(object data)
	{
		Hashtable project = data as Hashtable;
		currList = project["list"] as List<object>;
		List<object> tempListOpen = new List<object>();//可以登场的
		List<object> tempListIng = new List<object>();//认可参加的
		List<object> tempListEnd = new List<object>();//已经结束的 而且可以参加
		List<object> tempListOut = new List<object>();//已经结束的 而已已经过等级了
		tempListOpen = currList.FindAll (findActStatus0);
		tempListIng = currList.FindAll (findActStatus1);
		tempListEnd = currList.FindAll (findActStatus2);
		tempListOut = currList.FindAll (findActStatus3);
		List<object> tempList = new List<object> ();

		for(int i=0;i<tempListEnd.Count;i++)
		{
			tempList.Add(tempListEnd[i]);
		}

		for(int i=0;i<tempListOpen.Count;i++)
		{
			tempList.Add(tempListOpen[i]);
		}

		for(int i=0;i<tempListIng.Count;i++)
		{
			tempList.Add(tempListIng[i]);
		}

		for(int i=0;i<tempListOut.Count;i++)
		{
			tempList.Add(tempListOut[i]);
		}

		dragList.setListData(tempList);

	
		// MonoBehaviour.Invoke delays the preselection by half a second, after the list cells have
		// been set from tempList.
		this.Invoke("selectDefaultItem",0.5f);
	}
	/// <summary>
	/// Reselects the stored activityId by sending the same notification a list click sends; it does
	/// nothing while the sentinel 99999999 is stored.
	/// </summary>
	public void selectDefaultItem()
	{
		if(activityId != 99999999)
		{
			AppFacade.getInstance().SendNotification("clickActivityList",activityId);
		}
	}
	///获取刷新数据
	public void refreshListData(object data)
	{
		Hashtable project = data as Hashtable;
		List<ActivityListVO> list = project["refreshList"] as List<ActivityListVO>;
		ActivityListVO tempVO;
		ActivityListVO vo;
		for(int i=0;i<list.Count;i++)
		{
			vo = list[i];
			for(int j=0;j<currList.Count;j++)
			{
				tempVO = currList[j] as ActivityListVO;
				if(tempVO.index == vo.index)
				{
					tempVO.state = vo.state;
					tempVO.isFlashing = vo.isFlashing;
					tempVO.currTimes = vo.currTimes;
					break;
				}
			}
		}


		project = new Hashtable ();
		project ["list"] = currList;
		setListData (project);
	}

	private void setUI()
	{
		Hashtable data=new Hashtable();
		data["list"]=currList;
		setListData(data);
	}
	
	//选中活动，设置右侧列表
	public void setActDetail(int actID)
	{
		if(actID==TowardsWelkinVO.activityId)AppFacade.getInstance().SendNotification("s_GetTowardsWelikinQulify");
		currConfig = JsonUtil.getMiniObject(objData,actID.ToString()) as Dictionary<string,object>;
		detailY = 0;

		//右侧滚动容器恢复到原初状态
		scontainer.content.transform.localPosition = new Vector3(0,0,0);
		scontainer.content.baseClipRegion = new Vector4 (171,-211,scontainer.w,scontainer.h);
		scontainer.content.clipOffset = Vector2.zero;
		scontainer.content.transform.localScale = Vector3.one;
		scontainer.spritepanel.target = Vector3.zero;
		// The collider is re-centred and resized to match the reset clip region so dragging still
		// covers the visible area.
		BoxCollider bc = scontainer.content.GetComponent<BoxCollider> ();
		bc.center = new Vector3(171,-211,0);
		bc.size = new Vector3 (scontainer.w, scontainer.h);
		
		//设置当前选中对象状态
		int tempPos=0;
		// If no cell matches actID, tempPos stays 0 and the list scrolls to the top. If several
		// match, the last one wins.
		tempTileList = dragList.getTileList;

		for(int i=0;i<tempTileList.cellList.Count;i++)
		{
			ActivityListCell cell = tempTileList.cellList[i] as ActivityListCell;
			
			if(actID!=cell.index)
			{
				cell.showLightBg(false);
				continue;
			}
			else
			{	
				cell.showLightBg(true);
				tempPos = i;
			}
		}
		if(tempPos<=3)
		{
			SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,0,-1),15);
		}
		else
		{
			// Scrolls to the row of four containing the cell. For tempPos 5, num is 2; with at
			// least 8 cells the target y is 110*1*4=440. With only 6 cells the list falls back to
			// 110*(6-4)=220.
			int num = tempPos/4+1;
			if(tempTileList.cellList.Count>=num*4)
			{
				SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,110*(num-1)*4,-1),15);
			}
			else
			{
				SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,110*(tempTileList.cellList.Count-4),-1),15);
			}
		}

		// Disposes the previous selection's award widgets and item lists before new ones are
		// created.
		removeDetail();

		if(JsonUtil.getInt(currConfig,"infoType") == 1)//图片
		{
			infoImage.gameObject.SetActive(true);
			infoText.gameObject.SetActive(false);
			// When the image path is already set, the layout step runs directly instead of
			// assigning the same Url again.
			if (infoImage.Url == UrlManager.GetImagesPath ("activity/" + JsonUtil.getInt (currConfig, "activity_id") + ".png"))
								actImageComplete (infoImage.gameObject);
						else
							infoImage.Url = UrlManager.GetImagesPath ("activity/" + JsonUtil.getInt (currConfig, "activity_id") + ".png");
		}
		else//字段
		{
				
						infoImage.gameObject.SetActive (false);
						infoText.gameObject.SetActive (true);
                        infoText.text = currConfig["infoDesc"].ToString();
                        // Starts the cursor below the intro text. An 80-high label at scale 1
                        // gives -80-6-17=-103.
                        detailY = -infoText.height * infoText.transform.localScale.y - lineGap * 2 - 17;
				
						continueDetail ();
				
		}

	}
	
	/// <summary>
	/// Load callback for the intro image. It sizes the image to its texture and offsets it by half
	/// its size plus 5 so its top-left sits near the panel corner. A 200-high texture moves the
	/// cursor to -200-6=-206.
	/// </summary>
	private void actImageComplete(UnityEngine.GameObject gameObject)
	{
		
		infoImage.setSize(infoImage.MainTexture.width,infoImage.MainTexture.height);
		infoImage.setLocation(infoImage.MainTexture.width/2+5f,-infoImage.MainTexture.height/2-5f,0);
		detailY = -infoImage.MainTexture.height - lineGap * 2;
		continueDetail ();
	}
	
	/// <summary>
	/// Lays out the award section when the config has an award_list, then the description, then the
	/// buttons. Each award adds a label and an item list and moves detailY down. Finally it enables
	/// dragging only when the content is taller than the view.
	/// </summary>
	private void continueDetail()
	{
		awardList=JsonUtil.getMiniObject(currConfig,"award_list") as List<object>;
		
		if(awardList!=null)
		{
			UILabel tempAwardText;
			List<object> tempAwardList;
			UILabel titlelabel;
			UILabel titlelabel2;
			
			GameObject go=scontainer.content.gameObject;
			
			//两个标题框
			UISprite rect1Bg=UICreate.createUISprite(go,"titleBg2",172,-99);
			rect1Bg.SetDimensions(410,37);
			rect1Bg.depth=0;
			rect1Bg.gameObject.name="infoTitle";

			// The second title background is created at a temporary spot and moved below the award
			// rows once their final detailY is known.
			UISprite rect2Bg=UICreate.createUISprite(go,"titleBg2",187,-99);
			rect2Bg.SetDimensions(410,37);
			rect2Bg.depth=0;
			rect2Bg.gameObject.name="infoTitle";
			awardImageArr.Add (rect1Bg);
			
			for(int i=0;i<awardList.Count;i++)	//奖励描述
			{
				
				tempAwardList=JsonUtil.getMiniObject(awardList,i.ToString()) as List<object>;
				
				tempAwardText=UICreate.createLabel(go,"",0,(int)detailY,100,30,20);
				tempAwardText.name = "awardLabel";
				tempAwardText.pivot=UIWidget.Pivot.TopLeft;
				tempAwardText.multiLine=true;
				tempAwardText.overflowMethod=UILabel.Overflow.ResizeHeight;
				tempAwardText.pivot=UIWidget.Pivot.Center;
				tempAwardText.transform.localPosition = new Vector3(182,-105,0);
				tempAwardText.SetDimensions(340,40);
				tempAwardText.fontSize = 24;
				tempAwardText.spacingY = 7;
				int d = 0;
				// The description count picks the text: with none each label is empty, with one
				// every award reuses the first description, and otherwise award i takes
				// description i.
				d = (JsonUtil.getMiniObject(currConfig,"award_Desc") as List<object>).Count;
				switch(d)
				{
				case 0:
					tempAwardText.text ="";
					break;
				case 1:
					tempAwardText.text =JsonUtil.getString(currConfig, "award_Desc.0");
					break;
				default:
					tempAwardText.text = JsonUtil.getString(currConfig, "award_Desc."+i);
					break;
				}
				
				
				tempAwardText.pivot=UIWidget.Pivot.Top;
				tempAwardText.transform.localPosition = new Vector3(182, -90, 0);
				detailY -=(tempAwardText.height*tempAwardText.transform.localScale.y+lineGap);
				awardImageArr.Add(tempAwardText);
				
				
				// CreateDratList must come before SetDragList, because SetDragList fills whichever
				// list was created last.
				CreateDratList(go.transform.gameObject,lineGap,Mathf.CeilToInt(detailY));
				SetDragList(tempAwardList);
				// perLineitem is an int, so 3/perLineitem is 0 with perLineitem 4. Each award
				// therefore moves the cursor down by 55*1+3+20=78.
				detailY -= 55*(3/perLineitem+1)+lineGap+20;
			}
			
			titlelabel = UICreate.createColorLabel(go,LanUtil.getValue("110558"),0,0,100,30,20);
			titlelabel.gameObject.name="titleshow";
			titlelabel.transform.localPosition = new Vector3(130,detailY-22);
			titlelabel.fontSize = 24;
			
			titlelabel2 = UICreate.createColorLabel(rect1Bg.gameObject,LanUtil.getValue("110572"),-43,0,100,30,20);
			titlelabel2.gameObject.name="titleshow2";
			titlelabel2.fontSize = 24;
			rect2Bg.gameObject.transform.localPosition = new Vector3(172,detailY-20,0);
			

			awardImageArr.Add(titlelabel);
			awardImageArr.Add(rect2Bg);
		}
		
		detailText.transform.localPosition = new Vector3(-8.5f,detailY,0);
		detailText.gameObject.SetActive (true);
		// detailText resizes its height to the text, so its height is read after the text is set
		// to advance the cursor.
		detailText.text = currConfig["actDesc"].ToString();
		detailY -=(detailText.height*detailText.transform.localScale.y+lineGap);
		
		addEnterBtn();
		if(Convert .ToInt32(currConfig["activity_id"]) == 100000002)
		{
			addRankBtn();
		}
		// Only the scroll container's drag component is toggled; the content itself is not
		// changed.
		scontainer.dragContent.enabled = canDragableIfFits ();
	}
	
	
	
	///创建包的List
	public void CreateDratList(GameObject parent,int lineGap,int detailY)
	{
		packDragList = new DragList(parent,new Vector4(128f,0,345,100), DragList.Vertical,"dragList");
		packDragList.setCell<ActivityItem> (100, 80,1,1,0,0);
		packDragList.setLocation(37, detailY-40-lineGap+16,0);
		packDragList.setBarVisible(false);
		packDragList.depth = PopupUtil.getNewDepth();
		packDragLists.Add(packDragList);

	}
	
	///设置包的List数据
	public void SetDragList(List<object> dataList)
	{
		List<object> list = new List<object> ();

		for(int i = 0;i<dataList.Count;i++)	
		{	
			int type = JsonUtil.getInt (dataList, i + ".0");
			ToolVO vo = MoreUtil.PackVo(type.ToString());
			vo.counts = JsonUtil.getInt (dataList, i + ".1");
			vo.bind = JsonUtil.getInt (dataList, i + ".2");
			
			list.Add (vo);
		}
		packDragList.setListData (list);
	}
	
	///如果内容可拖动，则增加拖动范围
	private bool canDragableIfFits()
	{
		bool canDrag = true;
		
		if(-(detailY+21) < 362f)
		{
			canDrag = false;
		}
		return canDrag;
	}
	
	///添加进入按钮
	private void addEnterBtn()
	{
		joinBtn = UICreate.createButton(content.gameObject,LanUtil.getValue(101122),725,-477,129,52,24);
		if(Convert.ToInt32 (currConfig["activity_id"]) == 100000007)
		{
			joinBtn.setText(LanUtil.getValue(104817));
		}
		joinBtn.setLocation(725,-478,-1);
		joinBtn.onClick=onEnterActivity;
		joinBtn.setDepth(3);
		awardImageArr.Add (joinBtn);
	}
	//排行榜按钮
	private void addRankBtn()
	{
		
		rankBtn = UICreate.createButton(content.gameObject,LanUtil.getValue(101123),565,-477,104,52,24);
		rankBtn.setLocation(565,-478,-1);
		rankBtn.onClick = onOpenRanking;
		if (ActivityUtil.actList[Convert.ToInt32 (currConfig["activity_id"])].state != 3)
		{
			rankBtn.enable = false;
		}
		else
		{
			rankBtn.enable = true;
		}
		awardImageArr.Add (rankBtn);
	}
	
	///点击进入活动处理
	private void onEnterActivity(GameObject go)
	{
		int id = Convert.ToInt32(currConfig["activity_id"]);
		foreach (ActivityListVO vo in currList) {
			if(vo.index == 100000044 || vo.index == 100000045)
				continue;
			if(vo.index == id && vo.state != 2 && vo.state != 1)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(110229));
				return;
			}
		}
		switch(id)
		{
		case 100000001:
			AppFacade.getInstance().SendNotification ("sClickActivity",100000001);
			break;
		case 100000002:
            AppFacade.getInstance().SendNotification("sClickActivity", 100000002);
			break;
		case 100000005:
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("factionProtect",0,1));
			break;
		case 100000006:
            AppFacade.getInstance().SendNotification("sClickActivity", 100000006);
			break;
		case 100000007:
			FactionHegemontRankWindow.getInstance().show();
			break;
		case 100000004://每日活动
            AppFacade.getInstance().SendNotification("sClickActivity", 100000004);
			break;
		case 100000019://天芒伴星系
			if(TowardsWelkinVO.isOpen)
			{
				// For this id the window closes whenever TowardsWelkinVO.isOpen is true; the join
				// flag only chooses between the enter request and opening its window.
				if(TowardsWelkinVO.isCanJoin)AppFacade.getInstance().SendNotification("s_EnterTowardsWelkin");
				else AppFacade.getInstance().SendNotification ("menuOpen",new ModuleParam ("TowardsWelkinWindow"));
				destroy();
			}
			else OperateAlert.getInstance().show(LanUtil.getValue(101121));
			break;


		case 100000020://车牌拍卖
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("FECarInfoWindow"));
			break;
			
		case 100000030://乱服排行
			AppFacade.getInstance().SendNotification("sEnterTopWar");
			break;
			
		case 100000031:
			AutoRouteVO tempvo1=new AutoRouteVO();			
			tempvo1.action=RolePlayer.NPC_TALK;
			tempvo1.thingId=803040101;
			tempvo1.sceneId=10200;
			tempvo1.absolute=new Vector2(1875,10752);
			WorldMapUtil.endPoint=tempvo1;
			WorldMapUtil.moveTo(tempvo1);
			break;
		case 100000034://女王审判-冰可霏
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("factionsiegeaction", 0, 1));
			break;
		case 100000038://Boss之家
			BossMainWindow.currentSelect = 4;
			AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("BossMainWindow", 0,0));
			break;
		case 100000035:
			BossMainWindow.currentSelect = 1;
			AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("BossMainWindow", 0,0));
			break;
		case 100000040:
			// The transfer is refused with an alert while FuBenUtil.isMainCity returns true.
			if(FuBenUtil.isMainCity())
			{
				OperateAlert.getInstance().show(LanUtil.getValue(11023));
				break;
			}
			BaseVo vo2 = new BaseVo();
			vo2.sceneId=10400;
			vo2.posX=2620;
			vo2.posY=4200;
			AppFacade.getInstance().SendNotification("sTransferNewBie",vo2);
			break;
		case 100000042:
            AppFacade.getInstance().SendNotification("sClickActivity", 100000042);
			break;
		case 100000043:
			AppFacade.getInstance().SendNotification ("sKillPeople");
			break;
		case 100000044:
		case 100000045:
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("peakVS"));

			destroy();

			break;
		}
	}

	//排行榜打开
	private void onOpenRanking(GameObject go)
	{
		if(Convert.ToInt32 (currConfig["activity_id"]) == 100000002) 
		{
			if (ActivityUtil.actList[Convert.ToInt32 (currConfig["activity_id"])].state == 3)
			{
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("factionWarWindow"));
			}
			else OperateAlert.getInstance().show(LanUtil.getValue(101124));
		}
	}
	
	///清除详细列表
	private void removeDetail()
	{
		foreach(DragList pack in packDragLists)pack.dispose();
		packDragLists.Clear();
		packDragList = null;
		DestoryUtil.disposeMonoBehaviour(awardImageArr);
		
	}
	/// <summary>
	/// List.FindAll predicate: keeps state-0 entries whose display level range includes the
	/// player's level, bounds inclusive. It stores the looked-up config in the shared tempConfig
	/// field, overwriting it on every call. findActStatus1, 2 and 3 apply the same rule for states
	/// 1, 2 and 3.
	/// </summary>
	private bool findActStatus0(object vo)
	{
		tempConfig=JsonUtil.getMiniObject(objData,(vo as ActivityListVO).index.ToString()) as Dictionary<string,object>;
		if((vo as ActivityListVO).state==0)
		{
			if(PlayerData.getInstance().data.lvl>=JsonUtil.getInt(tempConfig,"display_lvl_low")&&
			   PlayerData.getInstance().data.lvl<=JsonUtil.getInt(tempConfig,"display_lvl_top"))
				return true;
			else
				return false;
			
		}
		else
			return false;
	}
	private bool findActStatus1(object vo)
	{
		tempConfig=JsonUtil.getMiniObject(objData,(vo as ActivityListVO).index.ToString()) as Dictionary<string,object>;
		if((vo as ActivityListVO).state==1)
		{
			if(PlayerData.getInstance().data.lvl>=JsonUtil.getInt(tempConfig,"display_lvl_low")&&
			   PlayerData.getInstance().data.lvl<=JsonUtil.getInt(tempConfig,"display_lvl_top"))
				return true;
			else
				return false;
		}
		else
			return false;
	}
	private bool findActStatus2(object vo)
	{
		tempConfig=JsonUtil.getMiniObject(objData,(vo as ActivityListVO).index.ToString()) as Dictionary<string,object>;
		if((vo as ActivityListVO).state==2)
		{
			if(PlayerData.getInstance().data.lvl>=JsonUtil.getInt(tempConfig,"display_lvl_low")&&
			   PlayerData.getInstance().data.lvl<=JsonUtil.getInt(tempConfig,"display_lvl_top"))
				return true;
			else
				return false;
		}
		else
			return false;
	}
	private bool findActStatus3(object vo)
	{
		tempConfig=JsonUtil.getMiniObject(objData,(vo as ActivityListVO).index.ToString()) as Dictionary<string,object>;
		if((vo as ActivityListVO).state==3)
		{
			if(PlayerData.getInstance().data.lvl>=JsonUtil.getInt(tempConfig,"display_lvl_low")&&
			   PlayerData.getInstance().data.lvl<=JsonUtil.getInt(tempConfig,"display_lvl_top"))
				return true;
			else
				return false;
		}
		else
			return false;
	}

	/// <summary>
	/// Switches the join button text by TowardsWelkinVO.isCanJoin. It does nothing before the first
	/// selection has created the button.
	/// </summary>
	internal void setJoinBtn ()
	{
		if (joinBtn != null)
		{
			if (!TowardsWelkinVO.isCanJoin) joinBtn.setText(LanUtil.getValue(101125));
			else joinBtn.setText(LanUtil.getValue (101122));
		}
	}
}
