/*
 * Shows achievement progress: a left column with a property progress bar, a row of category balls
 * paged six at a time inside a clipped panel, and a drag list of the entries for the selected
 * category. OnStart builds the static layout, registers the mediator and requests achievement
 * info. setTypeData then takes the response Hashtable ("achList", "pro_value"), counts finished
 * entries per category, builds the balls and selects a category. setListData highlights that
 * category's ball and fills the list. A reward effect runs as a chain: loadFlyEffectComplete,
 * OnMoveComplete, loadPengEffect, then removeEffect through the frame timer. The static
 * currentPage, the static instance and AchievementUtil.currType are shared across these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using AssemblyCSharp;

public class AchievementWindow : Window 
{
	
	
	/// <summary>
	/// Static, so it is reset to 1 both in destroy and in setTypeData.
	/// </summary>
	public static int currentPage = 1;
	private const string NAME_CELL = "Cell";
			
			//--view--
	private AchievementMediator mediator;			
	
	
	private DragList			achieveList;
	private Dictionary<string, object> objData;
	private List<object> currList;
	
	private UILabel proText;
	private UILabel currproText;
	private UILabel proTipText;
	private UISprite expBg;
	
	private UISprite bgImage;
	private UISprite bg;
	
	private UIAtlasSimpleBg processBgImage;	
	private UIAtlasImage process;
	private UIAtlasSimpleBg processBgKuangImage;
	private UIAtlasUIFilledSprite processImage;
	
	private CustomInlayButton rightArrowsIcon;
	private CustomInlayButton leftArrowsIcon;

	/// <summary>
	/// NGUI clip region for the ball panel, given as centre x, centre y, width and height.
	/// </summary>
	private Vector4 ballListVec;
	private List<AchievementListBall> ballList = new List<AchievementListBall>();
	private GameObject BallPanel;
	private UIPanel uiPanel;
	/// <summary>
	/// Set in the constructor; the effect callbacks reach effectParent through it.
	/// </summary>
	public static AchievementWindow instance;
	public GameObject	effectParent;
	private int pageCount;
	/// <summary>
	/// Effect asset URLs that removeEffect releases and then clears.
	/// </summary>
	public List<string> UrlList = new List<string> ();
	public AchievementWindow()
	{
		instance = this;
	}
	protected override	void	OnStart()
	{
		setWidgetsAreStatic(false);
		ballList = new List<AchievementListBall>();
		initUI();
		mediator = new AchievementMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);	
		AppFacade.getInstance().SendNotification("sGetAchievementInfo");
	}
	public override	void	destroy()
	{
		// Does nothing unless the window is showing. Teardown also relies on OnStart having
		// created the mediator.
		if (!isShow)
			return;		
		
		if (bgImage != null) bgImage = null;
		if(bg != null)bg = null;
		if(processBgImage) 
		{
			processBgImage.Clean();
			processBgImage = null;			
		}
		if(expBg != null)expBg = null;
		if(processBgKuangImage != null)
		{
			processBgKuangImage.Clean();
			processBgKuangImage = null;
		}
		if(processImage != null)
		{
			processImage.Clean();
			processImage = null;
		}
		
		// Cleans every ball's sprites before dropping the list; OnStart creates a fresh list.
		if(ballList!=null&&ballList.Count>0)
		{
			AchievementListBall _ctrl;
			int _length = ballList.Count;
			for(int i=0;i<_length;i++)
			{
				_ctrl = ballList[i];
				_ctrl.clean();
			}
			ballList.Clear();
			ballList = null;
		}
		if(rightArrowsIcon != null)
		{
			rightArrowsIcon.dispose();
			rightArrowsIcon = null;
		}
		if(leftArrowsIcon != null)
		{
			leftArrowsIcon.dispose();
			leftArrowsIcon = null;
		}
		if(achieveList != null)
		{
			achieveList.dispose();
			achieveList = null;
		}
		currentPage = 1;
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("achievement", "uiatlas"));
		base.destroy();
	}

	
	protected void	initUI()
	{
		// Without config nothing is built, and later calls that use these widgets would find them
		// null.
		if(AchievementConfig.getConfig() == null)
		{
			return;
		}
		
		objData = AchievementConfig.getConfig ();
		setSize(974,535);
		
		gameObject.name = "achievement";
		
		effectParent = UICreate.createGameObject(content, 0, 0, 0);
		effectParent.name = "effects";
		
		bgImage = UICreate.createUISprite (content, "defaultBaseboard3",583,-342, null, null);
		bgImage.name = "rightBg";
		bgImage.SetDimensions(762,350);
		bg = UICreate.createUISprite (imageContain, "defaultBaseboard2",498,-328, null, null);
		bg.SetDimensions(946,490);
		bg.depth = 0;
		
		expBg = UICreate.createUISprite (content, "defaultBaseboard1", 122,-278, null, null);
		expBg.SetDimensions (165, 473);
		expBg.name = "leftBg";
		expBg.depth = 0;
		
		processBgImage = UICreate.createUIAtlasSimpleBg(content , UrlManager.ModuleAtlasPath("achievement", "processBg", "uiatlas"),121,-304 ,1,1,0f);
		processBgImage.setDepth(3);
		processImage = UICreate.createUIAtlasUIFilledSprite(content, UrlManager.ModuleAtlasPath("achievement", "processBgBlood", "uiatlas")  , 121 , -305,  54 , 374,0f);	
		processImage.setDepth(2);
		process = UICreate.createUIAtlasImage(content , UrlManager.ModuleAtlasPath("achievement", "process", "uiatlas") ,121,-305 ,70,374);
		process.setDepth(1);
		proText = UICreate.createLabel (    content, UiName.play,    122,-79,100,30,20);
		proText.name = "proText";
		proText.pivot = UIWidget.Pivot.Center;
		proText.transform.localScale = new Vector3 (1, 1, 1);
		proText.effectStyle = UILabel.Effect.Shadow;
		proText.depth = 4;
		proText.fontSize = 20;
		proText.alignment = NGUIText.Alignment.Center;
		proText.transform.localPosition = new Vector3 (122, -79, 0);
		currproText = UICreate.createLabel (    content, UiName.play,    122,-276,100,30,20);
		currproText.name = "currproText";
		currproText.pivot = UIWidget.Pivot.Center;
		currproText.transform.localScale = new Vector3 (1, 1, 1);
		currproText.depth = 5;
		currproText.effectStyle = UILabel.Effect.Shadow;
		currproText.fontSize = 20;
		currproText.alignment = NGUIText.Alignment.Center;
		currproText.transform.localPosition = new Vector3 (122, -276, 0);
		proTipText = UICreate.createNormalLabel (    content, UiName.play,    587,-156,410,30,20);
		proTipText.name = "proTipText";
		proTipText.pivot = UIWidget.Pivot.Center;
		proTipText.depth = 6;
		proTipText.color = Color.black;
		proTipText.transform.localPosition = new Vector3 (587, -156, 0);
		
		rightArrowsIcon = UICreate.createCustomInlayButton(
			content, "rightArrow",
			"rightArrow_nomal","rightArrow_nomal",
			"", 945, -90,
			new UIEventListener.VoidDelegate(OnRightClick), "achievement");
		rightArrowsIcon.setDepth(2);
		rightArrowsIcon.setSize(50, 58);
		
		leftArrowsIcon = UICreate.createCustomInlayButton(
			content, "leftArrow",
			"leftArrow_nomal", "leftArrow_nomal",
			"", 213, -90, 
			new UIEventListener.VoidDelegate(OnLeftClick), "achievement");
		leftArrowsIcon.setDepth(2);
		leftArrowsIcon.setSize(50, 58);
		
		// Centre (579, -85), 697 wide and 104 high. Six cells of 116 px fill 696 of that width.
		ballListVec = new Vector4(579, -85, 697, 104);
		achieveList  = new DragList (content,
		                             new Vector4(418, -180, 752, 350),
		                             DragList.Horizontal, "achieveList");//组件控制对象			
		//设置列的单元格
		achieveList.setCell<AchievementListItem>(110, 739, 1, 1,420, -63);	
		
		
		achieveList.setLocation (163, -165, -1);
		
		achieveList.setBarVisible(false);
		achieveList.isHorizontalPage = false;
		achieveList.depth = getParentDepth()+2;	
		achieveList.isNeedToLoadLastData=true;
		
	}
	
	private void OnLeftClick(GameObject go)
	{
		currentPage--;
		SetBallListPage(currentPage);
	}
	
	private void OnRightClick(GameObject go)
	{
		currentPage++;
		SetBallListPage(currentPage);
	}
	
	/// <summary>
	/// Scrolls the ball row by whole pages of 696 px. It moves the panel left and the clip centre
	/// right by the same amount, so the visible window stays put while the content slides. For
	/// example, page 2 gives a panel x of -696 and a clip centre x of 1275. The arrows follow
	/// currentPage, not pageIndex, and uiPanel must already exist from CreateBallList.
	/// </summary>
	public void SetBallListPage(int pageIndex)
	{
		int moveTo = 696 * (pageIndex - 1);
		uiPanel.transform.localPosition = new Vector3(-moveTo, uiPanel.transform.localPosition.y, 0);
		uiPanel.baseClipRegion = new Vector4(ballListVec.x + moveTo, uiPanel.baseClipRegion.y, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
		leftArrowsIcon.gameObject.SetActive(currentPage > 1);
		rightArrowsIcon.gameObject.SetActive(currentPage < pageCount);
	}
	
	private void CreateBallList(List<object> v)
	{
		// The balls are built only once per window; later calls keep the existing balls and their
		// finish counts.
		if(BallPanel != null) return;
		BallPanel = UICreate.createGameObject(content.gameObject, 0, 0, 0);
		BallPanel.name = "BallPanel";
		uiPanel = BallPanel.AddComponent<UIPanel>();
		uiPanel.depth = PopupUtil.getNewDepth();
		uiPanel.baseClipRegion = ballListVec;
		uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		uiPanel.clipSoftness = new Vector2(4, 4);
        GameObject Grid = UICreate.createGameObject(BallPanel, 288, -85, 0);
        Grid.name = "Grid";
		UIGrid uiGrid = Grid.AddComponent<UIGrid>();
		uiGrid.arrangement = UIGrid.Arrangement.Horizontal;
		// A cell width of 116 times six balls gives the 696 px page width that SetBallListPage
		// scrolls by.
		uiGrid.cellWidth = 116f;
		Transform gridTransform = Grid.transform;
        Vector3 sz = new Vector3(90, 100, 0);
		for(int i=0; i<v.Count;i++)
		{
			
			GameObject cellObj = new GameObject(LanUtil.StringProfile(new string[]{NAME_CELL, i.ToString()}));
			
			AchievementListBall _ctrl = cellObj.AddComponent<AchievementListBall>();
			_ctrl.data = v[i];
			
			cellObj.transform.parent = gridTransform;
			cellObj.transform.localScale = Vector3.one;
			// NGUI delivers the ball's click only to an object with a collider, so each cell gets
			// a 90×100 box.
			BoxCollider _boxCollider = cellObj.AddComponent<BoxCollider>();
			_boxCollider.size = sz;
			ballList.Add(_ctrl);
		}
		uiGrid.repositionNow = true;
		BallPanel.transform.localScale = Vector3.one;
		Grid.transform.localScale = Vector3.one;
	}
	public void setTypeData(object data)
	{	
		Hashtable getData = data as Hashtable;
		currList = getData["achList"] as List<object>;

		// The bar fill is the current value over the configured maximum. For example, 50 of 200
		// fills to 0.25.
		float proMax = float.Parse(objData["show_prop_amount"].ToString());
		float proCurrent = float.Parse(getData["pro_value"].ToString());		
		proText.text = LanUtil.getValue("100356")+IntensifyUtil.switchProStringToName(objData["show_prop_name"].ToString())+"\n"+proMax;
		currproText.text = LanUtil.getValue("100357")+"\n"+proCurrent.ToString();
		
		processImage.setFillAmount(proCurrent / proMax);
		proTipText.text = string.Format (LanUtil.getValue("100355"), IntensifyUtil.switchProStringToName(objData["show_prop_name"].ToString()));
		
		List<object> achieveType = objData["achieve_type"] as List<object>;
		
		#region 过滤已完成的成就
		// Only entries with is_done == 1 count toward each category's finishNum.
		List<object> tempCurList = currList.FindAll (findDone);
		List<object> retList = new List<object> ();
		// For example, 8 categories give ceil(8/6) = 2 pages.
		pageCount = Mathf.CeilToInt(achieveType.Count / 6f);
		int exitCount = tempCurList.Count;
		int _tempType = 0;
		for (int i = 0; i < achieveType.Count; i++) {
			Hashtable _hs = new Hashtable ();
			int _finishNum = 0;
			_tempType = Convert.ToInt32(achieveType[i]);
			for(int j = 0;j<exitCount;j++)
			{
				if(_tempType == (tempCurList[j] as AchievementListItemVO).type) _finishNum ++;
			}
			_hs["finishNum"] = _finishNum;
			_hs["type"] = _tempType;
			
			// retList follows achieve_type order, so ballList[i] belongs to achieve_type[i], which
			// setListData relies on.
			retList.Add(_hs);
		}
		#endregion	
		currentPage = 1;
        if(pageCount == 1) rightArrowsIcon.gameObject.SetActive(false);
        leftArrowsIcon.gameObject.SetActive(currentPage > 1);
        rightArrowsIcon.gameObject.SetActive(currentPage < pageCount);
		CreateBallList(retList);
		// The first category is the default. A pending AchievementUtil.currType overrides it and
		// is consumed. Otherwise the first category that has a claimable (status 1) entry is
		// chosen. Each probe call also moves the highlight and currentPage, and the final
		// setListData call settles both before the page is applied.
		int temp = Convert.ToInt32(achieveType[0]);
		bool needSearch = true;
		if(AchievementUtil.currType != -1)
		{
			temp = AchievementUtil.currType;
			AchievementUtil.currType = -1;	
			needSearch = false;
		}
		for(int i=0; i<achieveType.Count; i++)
		{
			_tempType = Convert.ToInt32(achieveType[i]);
			if(setListData(_tempType, false))
			{
				if(needSearch)
				{
					temp = _tempType;
					needSearch = false;
					ballList[i].setBgLight(true);
					break;
				}
			}
		}
		
		setListData(temp, true);
 
		SetBallListPage(currentPage);
	}
	
	/// <summary>
	/// Clears the drag list and highlights only the ball whose type matches. It sets currentPage to
	/// that ball's page; for example, index 7 gives ceil(8/6) = 2. It returns true when the type
	/// has any award_status 1 entry. Entries are gathered with status 1 first, then status 0, then
	/// status 2. The list is filled only when isSetList is true.
	/// </summary>
	public bool setListData( int type , bool isSetList)
	{
		achieveList.setListData (new List<object> ());
		
		List<object> achieveType = objData["achieve_type"] as List<object>;
		for (int i = 0; i < achieveType.Count; i++) {
                if (Convert.ToInt32(achieveType[i]) == type)
                {
                    ballList[i].setBgLight(true);
                    currentPage = Mathf.CeilToInt((i + 1) / 6f);
                }
                else
                {
                    ballList[i].setBgLight(false);
                }
		}
		
		bool retBool = false;
		
		#region 状态0未激活1可以领取2已领取
		List<object> undone = new List<object>();
		List<object> hasget = new List<object>();
		List<object> done = new List<object>();
		undone = currList.FindAll (findAwardStatus0);
		hasget = currList.FindAll (findAwardStatus1);
		done = currList.FindAll (findAwardStatus2);
		

		
		List<object> temp = new List<object>();
		for (int i = 0; i < hasget.Count; i++) {
			if((hasget[i] as AchievementListItemVO).type == type)
			{
				temp.Add(hasget[i]);
				retBool = true;
			}
		}
		for (int i = 0; i < undone.Count; i++) {
			if((undone[i] as AchievementListItemVO).type == type)
				temp.Add(undone[i]);
		}
		for (int i = 0; i < done.Count; i++) {
			if((done[i] as AchievementListItemVO).type == type)
				temp.Add(done[i]);
		}
		#endregion
		
		if(isSetList)
		{
			achieveList.setListData (temp);
			// Dragging is enabled only when there are more than three entries.
			achieveList.uiDPanel.enabled = (temp.Count <= 3) ? false : true;
		}
		
		return retBool;
	}

	/// <summary>
	/// This predicate and the next two select entries by award_status; findDone selects by is_done.
	/// </summary>
	private bool findAwardStatus0(object vo){
		if((vo as AchievementListItemVO).award_status==0)
			return true;
		else
			return false;
	}
	
	private bool findAwardStatus1(object vo){
		if((vo as AchievementListItemVO).award_status==1)
			return true;
		else
			return false;
	}
	
	private bool findAwardStatus2(object vo){
		if((vo as AchievementListItemVO).award_status==2)
			return true;
		else
			return false;
	}
	
	private bool findDone(object vo){
		if((vo as AchievementListItemVO).is_done==1)
			return true;
		else
			return false;
	}
	
	private GameObject flyEffect;
	private GameObject pengEffect;
	/// <summary>
	/// Replaces any previous fly effect with a fresh one from the loaded bundle and releases the
	/// bundle right away. It starts at (888, -258) and is tweened over 1 s to (110, -335). Halfway
	/// through, at 0.5 s, OnMoveComplete begins loading the impact effect.
	/// </summary>
	public void loadFlyEffectComplete (LoadParam param)
	{
		if (flyEffect != null)
		{
			GameObject.Destroy (flyEffect);
		}

		flyEffect = Object.Instantiate (param.assetbundle.Load("Chengjiu_lingqu2", typeof(GameObject))) as GameObject;
		EffectUitl.resetShader(flyEffect.transform);
		flyEffect.name = "flyEffect";
		flyEffect.transform.parent = gameObject.transform;
		flyEffect.transform.localScale = Vector3.one;
		flyEffect.transform.localPosition = new Vector3 (888, -258, -10);
		
		LoadManager.getInstance().removeResource(param.url);
		flyEffect.transform.parent = instance.effectParent.transform;
		iTween.MoveTo(flyEffect , iTween.Hash("position" , new Vector3(110 , -335, -10),"time" ,1f, "islocal", true ));
		Invoke("OnMoveComplete" , 0.5f);
	}
	private void OnMoveComplete()
	{
		// Records the URL so that removeEffect can release it.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("Chengjiu_lingqu3", "effects/achievementEffect"), loadPengEffect, null, null, null, LoadMode.OTHER);
		UrlList.Add (UrlManager.ModelPath("Chengjiu_lingqu3", "effects/achievementEffect"));
	}
	private void loadPengEffect (LoadParam param)
	{
		if (pengEffect != null)
		{
			GameObject.Destroy (pengEffect);
		}
		pengEffect = Object.Instantiate (param.assetbundle.Load("Chengjiu_lingqu3", typeof(GameObject))) as GameObject;
		EffectUitl.resetShader(pengEffect.transform);
		pengEffect.name = "pengEffect";
		// The impact effect is placed where the fly tween ends.
		pengEffect.transform.parent = instance.effectParent.transform;
		pengEffect.transform.localScale = Vector3.one;
		pengEffect.transform.localPosition = new Vector3  (110, -335, -10);
		// Schedules removeEffect on the frame timer; removeEffect unregisters itself when it runs.
		FrameTimerManager.getInstance ().add (40, 0, removeEffect);
		
		LoadManager.getInstance().removeResource(param.url);
		// The fly effect is removed once the impact effect appears.
		if (flyEffect != null)
		{
			GameObject.Destroy (flyEffect);
		}
	}

	/// <summary>
	/// Destroys the button effect held statically by AchievementListItem and both reward effects.
	/// It unregisters itself from the frame timer and releases every recorded effect URL.
	/// </summary>
	public void removeEffect()
	{
		if(AchievementListItem.btnEffect != null)
		{
			GameObject.Destroy (AchievementListItem.btnEffect);
		}
		if (flyEffect != null)
		{
			GameObject.Destroy (flyEffect);
		}		
		if (pengEffect != null)
		{
			GameObject.Destroy (pengEffect);
		}
		FrameTimerManager.getInstance ().remove (removeEffect);
		if (UrlList != null && UrlList.Count > 0) {
			for(int i = 0,max = UrlList.Count;i < max;i ++){
				LoadManager.getInstance().removeResource(UrlList[i]);
			}
			UrlList.Clear();
		}
	}
}
