/*
 * Builds and runs the dungeon list window. After the fubenAtlas loads, it creates a horizontal
 * drag list of dungeon cells, a hidden grade panel with four difficulty cells plus mop-up and
 * challenge buttons, and a single/double tab bar, then sends "sFubenList" and registers a
 * mediator. setFubenList merges server ProtoScriptInfo records into the "fuben" config, filters
 * and splits the entries into single and double lists, and builds red-dot flags in tip_dic.
 * Selecting a cell shifts later cells down to open room for the grade panel. The static fields
 * SelectFuBenId, grade and select_data hand the current choice to the challenge, team and mop-up
 * flows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FuBenListWindow : Window
{
	/// <summary>
	/// 99999999 means no preselected dungeon. Matching always compares id/100, so any id in the
	/// same hundred-block matches: 20530/100 = 205 matches cell 20500.
	/// </summary>
	public static int SelectFuBenId = 99999999;
	/// <summary>
	/// Set in initUI to the parent depth plus one.
	/// </summary>
	public static int depth = 0;
	/// <summary>
	/// Difficulty index 0 to 3 matching grade1..grade4. FuBenTeamWindow reads it through
	/// onExchallenge.
	/// </summary>
	public static int grade =0;
	private FuBenListMediator mediator;
	private FubenGradeInfoCell grade1, grade2, grade3,grade4;
	private GameObject gradePanel, lblLink;
	private Button btnMopup;
	private Button btnExchange;
	private Button corRankBtn;
	private FuBenListDrag awardList;
	private DragList fubenList;
	private UIAtlas atlas;
	private UILabel lblpower;
	private UISprite newbg;
	/// <summary>
	/// Pixel gap opened under an expanded cell. Expanding and collapsing both shift cells by this
	/// same value, so cells return to their start only if both use it.
	/// </summary>
	private int newbgheight=135;
	private List<object> singleList = new List<object> ();//存储单人副本
	private List<object> doubleList = new List<object> ();//存储双人副本
	private ButtonList buttonList;
	private TileList tempTileList;
	private FuBenListCell item_slelect;
	private bool now_state = false;//判断是否处于展开当前的单元格状态
	private int index_cell = 0;//初始地记录选中副本的位置
    /// <summary>
    /// Keys "single" and "double" each hold a List&lt;bool&gt; parallel to singleList/doubleList.
    /// Refresh and onSelectChange index it by cell position, so its order must match the list
    /// order.
    /// </summary>
    private Dictionary<string, List<bool>> tip_dic = new Dictionary<string, List<bool>>();//存放每个单元格是否新开启或者可以挑战：true，实现小红点效果
	private List<bool> single_b=new List<bool>();//存储单人副本可否挑战或是否开启
	private List<bool> double_b = new List<bool>();//存储双人副本可否挑战或是否开启
	private bool single_all=false;//同上，此两项是判断tabButton是否显示小红点
	private bool double_all=false;//同上
	private bool is_single = true;//是否是单人副本
	private int a = 0;//为了记录挑战次数物品数量使用的
	/// <summary>
	/// The config dictionary of the selected dungeon. SelectID and onSelectChange set it; the
	/// challenge, mop-up and description handlers read it.
	/// </summary>
	public static object select_data;//为挑战和扫荡提供数据
	public static object addSelectData;
	private bool first = true;//为了使副本滑动到指定位置使用
	/// <summary>
	/// Set to false to keep the window open after a challenge click. onExchallenge resets it to
	/// true when it ends.
	/// </summary>
	private bool is_destroy = true;
	/// <summary>
	/// Replaces any loaded copy of the atlas with a fresh load. initUI is the load callback, so no
	/// UI exists until the atlas arrives.
	/// </summary>
	protected override void OnStart ()
	{
		setSize(974, 535);
		name = "fuBenList";
		AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
		AssemblyCSharp.LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas","","uiatlas").Replace("?",""), initUI, null, null, null, 2);
		 
	}
	/// <summary>
	/// Runs once per atlas load. It builds all widgets first, then requests data and registers the
	/// mediator, so replies always find the UI built.
	/// </summary>
	void initUI(LoadParam param)
	{
		gameObject.transform.parent.transform.localPosition = new Vector3(57f, 0);
		
		atlas = param.uiatlas;
		// With no atlas or texture it returns before anything is built, and fubenList, gradePanel
		// and buttonList stay null.
		if (atlas == null || atlas.texture == null)
			return;
		UISprite bottomBg1 = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 499f, -329, null, null, 0);
		bottomBg1.name = "bottomBg1";
		bottomBg1.SetDimensions(944, 478);
		bottomBg1.depth = (-1);
		lblLink = UICreate.createGameObject (content, 0, 0);
		fubenList = new DragList (gameObject, new Vector4 (0, -154f, 928, 460),DragList.Horizontal, "dragList");
		fubenList.setCell<FuBenListCell> (152, 923, 1, 1);
		fubenList.setLocation(500,-177 ,-1);
		fubenList.setBarVisible (false);
		fubenList.depth = getParentDepth () + 1;
		// The completion hook drives the first selection through Complete.
		fubenList.onComplete = Complete;
		fubenList.autoShowAndHideEffect(100,20);///滑动条边框容差

        depth = getParentDepth() + 1;
		// The grade panel is a child of the scrolling content, so it scrolls with the cells.
		// (-1104,-133) is the same off-screen parking spot that GoToPosition uses when hiding it.
		gradePanel = UICreate.createGameObject (fubenList.myDragScrollList, 0, 0);
		gradePanel.transform.localPosition = new Vector3 (-1104, -133, 0);
		grade1 = UICreate.create<FubenGradeInfoCell>(gradePanel,-307, -56, 0);
		grade1.title = LanUtil.getValue("102375");
		grade2 = UICreate.create<FubenGradeInfoCell>(gradePanel,-160, -56, 0);
		grade2.title = LanUtil.getValue("102376");
		grade3 = UICreate.create<FubenGradeInfoCell>(gradePanel,-13, -56, 0);
		grade3.title = LanUtil.getValue("102377");
		grade4 = UICreate.create<FubenGradeInfoCell>(gradePanel,134, -56, 0);
		grade4.title = LanUtil.getValue("110528");
		grade1.atlas = grade2.atlas = grade3.atlas = grade4.atlas =  atlas;
		// All four cells share one handler, which tells them apart by comparing the sender
		// GameObject.
		grade1.onChange = grade2.onChange = grade3.onChange = grade4.onChange = onGradeChange;
		btnMopup = UICreate.createButton(gradePanel, LanUtil.getValue("102380"),
		                                 302, -26, 119, 52, 24);
		btnMopup.onClick = onMopup;
		btnMopup.setDepth (2);
		btnMopup.effectStyle(UILabel.Effect.None, Color.white);
		btnExchange= UICreate.createButton(gradePanel, LanUtil.getValue("102381"),
		                                   302, -86, 119, 52, 24);
		btnExchange.onClick = onExchallenge;
		btnExchange.setDepth (2);
		btnExchange.effectStyle(UILabel.Effect.None, Color.white);

		newbg = UICreate.createUISprite(gradePanel, "newbg", 0, 0, null,atlas, 0);
		newbg.SetDimensions (817,127);
		newbg.gameObject.transform.localPosition = new Vector3(0, -55, 0);
		newbg.type = UIBasicSprite.Type.Sliced;

		// During the newbie guide, the guide's current function string is parsed as the dungeon id
		// to preselect. int.Parse throws if the string is not numeric.
		if(NewBieUtil.IsGuiding())
		{
			SelectFuBenId = int.Parse(NewBieUtil.curGuideFun);
			FuBenUtil.isGuiding = true;
		}

		GameObject go = new GameObject ();
		buttonList = go.AddComponent<ButtonList> ();
		go.layer = content.layer;
		go.transform.parent = content.transform;
		buttonList.setLocation (-132, -75, 0);
		// Tab errors are swallowed so the mediator setup below still runs.
		try {
			buttonList.setType (1, FubenConfig.Single);

			buttonList.setSelected ();
		} catch (Exception e) {
			
		}
		
		AppFacade.getInstance().SendNotification("sFubenList");
		this.mediator = new FuBenListMediator ("FuBenListMediator", this);
		AppFacade.getInstance ().RegisterMediator (mediator);
	}
	/// <summary>
	/// Hooked to the tile list's onReposition by Complete when a dungeon is preselected. It selects
	/// that id, springs the scroll to y 0 and refreshes red dots. It then unhooks itself and
	/// restores the sentinel, so later repositions do not select again.
	/// </summary>
	public void OnRepe()
	{
		if(NewBieUtil.IsGuiding()){
			SelectFuBenId = int.Parse( NewBieUtil.curGuideFun);
			NewBieUtil.ShowGuiding(btnExchange,new VoidCallback(NewBieUtil.GuideOver),1,0.7f);
			
		}
        SelectID(SelectFuBenId);
		SpringPanel.Begin(fubenList.myDragScrollList.gameObject,new Vector3(fubenList.myDragScrollList.transform.localPosition.x,0,fubenList.myDragScrollList.transform.localPosition.z),15);
		Refresh();
		fubenList.getTileList.onReposition=null;
		SelectFuBenId = 99999999;
	}

	/// <summary>
	/// Every cell clears its item effects. This runs before list data is swapped and on destroy.
	/// </summary>
	public void CleanEffect()
	{
		if(fubenList.getTileList!=null)
			for(int i=0;i<fubenList.getTileList.cellList.Count;i++)
			{
				FuBenListCell cell = fubenList.getTileList.cellList[i] as FuBenListCell;
				cell.CleanItemEffect();

			}
	}

	/// <summary>
	/// 设置副本为type这种类型
	/// </summary>
	public void setType (string type)
	{
		// Both branches collapse any expanded cell and reset index_cell before swapping data,
		// because the cell offsets belong to the old list. is_single picks which tip_dic list is
		// used for red dots.
		if (type == FubenConfig.Single) {
			
			GoToPosition(null,false);
			now_state = false;//将展开的单元格置为缩回状态
			index_cell = 0;
			is_single=true;
			try {
				buttonList.GetTab (FubenConfig.Single).ShowTips (false);
			} catch (Exception e) {
			}
			CleanEffect();
			fubenList.setListData (singleList);
		} else {
			GoToPosition(null,false);
			now_state = false;
			index_cell = 0;
			is_single=false;
			try {
				buttonList.GetTab (FubenConfig.Double).ShowTips (false);
			} catch (Exception e) {
			}
			CleanEffect();
			fubenList.setListData (doubleList);
		}

		try {
			buttonList.setType (1, type);
			
			buttonList.setSelected ();
		} catch (Exception e) {
			
		}
	}

	/// <summary>
	/// 设置副本列表数据
	/// </summary>
	public void setFubenList (Proto50400918 msg)
	{
		// Data is attached to base config entries. A record whose script_sort is a config key gets
		// its attempt counts (except 20300) and is stored under its own id. Otherwise it is stored
		// on the entry 10, 20 or 30 lower. Example: 20120, with no 20120 or 20110 key but a 20100
		// key, lands under 20100["20120"].
		List<object> jsonList = new List<object>();
		Dictionary<string, object> javaList = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string, object>;
        int count = msg.script_list.Count;
		
		for (int i = 0; i < count; i++) {
            ProtoScriptInfo info = msg.script_list[i];
			string boss_id = info.script_sort.ToString();
			if (javaList.ContainsKey(boss_id)) {
                if (info.script_sort != 20300)
                {
                    (javaList[boss_id] as Dictionary<string, object>)["left"] = info.left_times;
                    (javaList[boss_id] as Dictionary<string, object>)["left_buy_times"] = info.left_buy_times;
                }
				(javaList[boss_id] as Dictionary<string, object>)[boss_id] = info;
			} else if (javaList.ContainsKey((info.script_sort - 10).ToString())) {
                (javaList[(info.script_sort - 10).ToString()] as Dictionary<string, object>)[boss_id] = info;
			} else if (javaList.ContainsKey((info.script_sort - 20).ToString())) {
                (javaList[(info.script_sort - 20).ToString()] as Dictionary<string, object>)[boss_id] =info;
			}else if (javaList.ContainsKey((info.script_sort - 30).ToString())) {
                (javaList[(info.script_sort - 30).ToString()] as Dictionary<string, object>)[boss_id] =info;
			}
            // The fourth difficulty of 20500, 20100 and 20800 sits at +40, out of reach of the
            // -10/-20/-30 search, so it is attached by hand. onSelectChange reads +40 for these
            // same three ids.
            if (info.script_sort == 20540)
                (javaList["20500"] as Dictionary<string, object>)["20540"] = info;
            if (info.script_sort == 20140)
                (javaList["20100"] as Dictionary<string, object>)["20140"] = info;
            if (info.script_sort == 20840)
                (javaList["20800"] as Dictionary<string, object>)["20840"] = info;
		}

		// Both lists are rebuilt from scratch on each reply.
		if (singleList.Count != 0)
			singleList.Clear ();
		if (doubleList.Count != 0)
			doubleList.Clear ();
        // Ids in AI_FUBEN_LIST are skipped. A kept entry gets its "id" field, then is dropped if
        // its base record says is_open <= 0 or the key is 20300. It is listed only if lvl1 <=
        // player level.
        foreach (string key in javaList.Keys)
        {
			//数据清洗，如果是需要走二级界面的过滤掉
			if(AIFuBenUtil.AI_FUBEN_LIST.IndexOf(Int32.Parse(key))!=-1)
				continue;
			(javaList[key] as IDictionary)["id"] = key;
			// Reads javaList[key][key], the base difficulty record stored in the loop above. It is
			// null when the server sent none.
			System.Object t = JsonUtil.getMiniObject (javaList, key + "." + key);
			
			if ((t != null && (t as ProtoScriptInfo).is_open <= 0) || key == "20300"){
				continue;			
			}

			if (Int32.Parse((javaList[key] as IDictionary)["lvl1"].ToString()) <= PlayerData.getInstance().data.lvl)
			{
				
				jsonList.Add(javaList[key]);
				if ((javaList[key] as IDictionary)["type"].Equals (LanUtil.getValue("110539"))) {
					singleList.Add (javaList [key]);
					// A red-dot flag is added for each listed entry, true when attempts remain.
					// Its position matches the entry's position in its list.
					if(Convert.ToInt32((javaList[key] as IDictionary)["left"])>0)
						single_b.Add(true);
					else
						single_b.Add(false);
				}
				else{
					doubleList.Add (javaList [key]);
					// If the preselected id falls in this double entry's hundred-block, the double
					// tab opens instead. Example: 20840 and key 20800 both give 208.
					if(Convert.ToInt32(key)/100==SelectFuBenId/100)
						is_single=false;
					if(Convert.ToInt32((javaList[key] as IDictionary)["left"])>0)
						double_b.Add(true);
					else
						double_b.Add(false);	
				}
			}
		}

		tip_dic.Add("single",single_b);

		tip_dic.Add("double",double_b);
		if (is_single)
		{
			fubenList.setListData (singleList);
			try {
				buttonList.setType(1,FubenConfig.Single);
				
				buttonList.setSelected();
			} catch (Exception e) {
				
			}
		}
		else{
			
			fubenList.setListData (doubleList);
			try {
				buttonList.setType(1,FubenConfig.Double);
				
				buttonList.setSelected();
			} catch (Exception e) {
				
			}
		}

		fubenList.refresh ();
	}
	/// <summary>
	/// 点击背景物体使所有子物体回归原始位置，因为有拖拽条所以防止点空白的地方滑动会混乱
	/// </summary>
	public void Complete(GameObject go)
	{
		// With the sentinel, the first cell is selected at once. Otherwise selection waits for
		// OnRepe on the next reposition.
		gameObject.transform.parent.transform.localPosition = new Vector3(57f, 0);
		if(SelectFuBenId == 99999999)
		{
		    SelectID(SelectFuBenId);
			SpringPanel.Begin(fubenList.myDragScrollList.gameObject,new Vector3(fubenList.myDragScrollList.transform.localPosition.x,0,fubenList.myDragScrollList.transform.localPosition.z),15);
			Refresh();
  
		}else{
			fubenList.getTileList.onReposition =OnRepe;
		}
	}

    /// <summary>
    /// 进入界面时使副本列表定位到具体位置
    /// </summary>
    /// <param name="id"></param>
    void SelectID(int id)
	{
		// Check runs once per window, setting the tab red dots from tip_dic.
		if(first)
		{
			Check ();
			first = false;
		}
        // The sentinel path selects cell 0 at the current grade without sending a click.
        if (id == 99999999)
        {
			tempTileList = fubenList.getTileList;
			item_slelect = tempTileList.cellList[0] as FuBenListCell;
			item_slelect.Select(true, grade); 

        }
        else
        {   
            int index = -1;
            tempTileList = fubenList.getTileList;
            item_slelect = tempTileList.cellList[0] as FuBenListCell;
            // Keeps the last cell in the id's hundred-block. If none matches, index stays -1 and
            // select_data keeps its previous value.
            for (int i = 0; i < tempTileList.cellList.Count; i++)
            {
                item_slelect = tempTileList.cellList[i] as FuBenListCell;
                if (Convert.ToInt32(item_slelect.id) / 100 == id / 100)
                {
                    index = i;
					select_data = item_slelect.my_data;
					
                }
            }
			GoToPosition(null,false);
			// onSelectChange finds the selected cell by this GameObject name.
			FuBenListCell.selectgame = "cell00"+index.ToString();
			// Invoke looks the method up by name, so renaming click silently breaks the delayed
			// "sClickFuben".
			Invoke("click",0.1f);
        }
	}
	void click()
	{
		AppFacade.getInstance().SendNotification("sClickFuben", select_data);
	}

    /// <summary>
    /// 点击副本列表之后判断玩家达到的等级改变副本难度
    /// </summary>
    void onGradeChange (GameObject g)
    {
        int selectedId = JsonUtil.getInt(select_data, "id");
        grade = 0;//0为普通1为困难2为地狱
		if(grade1.gameObject==g)
			grade = 0;
		if(grade2.gameObject==g)
			grade = 1;
		if(grade3.gameObject==g)
			grade =2;
		if(grade4.gameObject==g)
			grade = 3;
		item_slelect.Select(true,grade);
		AudioUtil.playClickBtnSound();
	}

	/// <summary>
	/// 选择不同副本副本list变化
	/// </summary>
	public void onSelectChange(System.Object data)
	{
		// Ends as the highest difficulty the player's level unlocks. It is used for the final
		// Select call.
		int gradeIndex = 0;
		select_data = data;
        // A "grade" field marks dungeons with difficulties. Without it, all four grade cells are
        // hidden.
        bool show = JsonUtil.getString(data, "grade") != null;
        grade = 0;//将每次切换副本的初始难度置为0，0为普通1为困难2为地狱
        grade1.gameObject.SetActive(show);
		grade2.gameObject.SetActive (show);
		grade3.gameObject.SetActive (show);
		grade4.gameObject.SetActive (show);
		
		lblLink.gameObject.SetActive (JsonUtil.getMiniObject (data, "skill") != null);
		             
		///修改词条需修改此判断
		showOrHideFubenCorRankBtn (JsonUtil.getString (data, "name"));

        // Mop-up is offered only for the type matching text 102383 and ids above 20001.
        btnMopup.gameObject.SetActive(JsonUtil.getString(data, "type") == LanUtil.getValue("102383") && JsonUtil.getInt(data, "id") > 20001);

        if (JsonUtil.getString(data, "type") == LanUtil.getValue("102383"))
            btnExchange.setText(LanUtil.getValue("102381"));
        else
            btnExchange.setText(LanUtil.getValue("102384"));

		if (show) {
			int selectedId = JsonUtil.getInt (data, "id");
			// Cells read sub-records at id, +10, +20, and +30 or +40, the same keys setFubenList
			// filled.
			grade1.setData (JsonUtil.getMiniObject (data, selectedId.ToString ()) as ProtoScriptInfo);
			grade2.setData (JsonUtil.getMiniObject (data, (selectedId + 10).ToString ()) as ProtoScriptInfo);
			grade3.setData (JsonUtil.getMiniObject (data, (selectedId + 20).ToString ()) as ProtoScriptInfo);
            if (selectedId == 20500 || selectedId == 20100 || selectedId == 20800)
                grade4.setData(JsonUtil.getMiniObject(data, (selectedId + 40).ToString()) as ProtoScriptInfo);
            else
				grade4.setData(JsonUtil.getMiniObject(data, (selectedId + 30).ToString()) as ProtoScriptInfo);
	
				grade1.setLvl (JsonUtil.getInt (data, "lvl1"));
				grade2.setLvl (JsonUtil.getInt (data, "lvl2"));
				grade3.setLvl (JsonUtil.getInt (data, "lvl3"));
				grade4.setLvl (JsonUtil.getInt (data, "lvl4"));
				//设置首次副本难度为所能进入副本的最高难度

				grade1.onClick (null);
				///重新判断正式版需要
				if (PlayerData.getInstance().data.lvl >= JsonUtil.getInt (data, "lvl1"))
					gradeIndex = 0;
			
				if (PlayerData.getInstance().data.lvl >= JsonUtil.getInt (data, "lvl2"))
					gradeIndex = 1;
			
				if (PlayerData.getInstance().data.lvl >= JsonUtil.getInt (data, "lvl3"))
					gradeIndex = 2; 

				if (PlayerData.getInstance().data.lvl >= JsonUtil.getInt(data, "lvl4"))
					gradeIndex = 3; 

				switch (gradeIndex) {
				case 0:
					grade1.onClick (null);
					break;
				case 1:
					grade2.onClick (null);
					break;
				case 2:
					grade3.onClick (null);
					break;
				case 3:
					grade4.onClick (null);
					break;
				default:
					break;
				}
		}
        //如果有感叹栏设置gradePanel的X坐标
        if (!grade4.gameObject.activeSelf)
        {
			gradePanel.transform.localPosition = new Vector3(105, 0, 0);
        }
		else 
		{   
			gradePanel.transform.localPosition = Vector3.zero;
		}
		tempTileList = fubenList.getTileList;
		FuBenListCell temp;
		// now and now_slelect default to cell 0 when no name matches selectgame.
		FuBenListCell now_slelect = tempTileList.cellList[0] as FuBenListCell;//总是先给now_slelect赋初值，防止空指针
		int now = 0;//获取当前点击的单元格位置
		for (int i = 0; i < tempTileList.cellList.Count; i++)
		{
			temp = tempTileList.cellList[i] as FuBenListCell;    
			if(temp.gameObject.name != FuBenListCell.selectgame)
			{
				temp.Select(false, grade);//我的代码里选中的都是需要展开的，可以根据item_slelect是否相同来优化代码，暂时这么写方便后续开发
				
			}
			else{
				temp.Select(true, grade); //同上
				now_slelect = temp;//同上
				now = i;
				
			}
			
		}
		// Three cases. If nothing is expanded, cells after now move down to open a gap. If the
		// same cell is clicked again, they move back up and the panel hides. If a different cell
		// is clicked, the gap moves from under index_cell to under now.
		if(!now_state)//如果之前未选中过任何副本,now是之前增加的一个属性，用来判断当前所选元素是否已实现过展开功能
		{

			for(int i=now+1;i<tempTileList.cellList.Count;i++)//当前位置之下的列表都下移newbgheight
			{
				temp = tempTileList.cellList[i] as FuBenListCell;
				temp.gameObject.transform.localPosition += new Vector3(0,-newbgheight,0);
				
			}

			FuBenListCell now_select = tempTileList.cellList[now] as FuBenListCell;
			
			GoToPosition(now_select,true);
			now_state = true;//表示已选中过功能
		}
		else{
			if(now_slelect == item_slelect)//选中的仍是之前的选项则恢复原始状态
			{
				for(int i=now+1;i<tempTileList.cellList.Count;i++)
				{
					temp = tempTileList.cellList[i] as FuBenListCell;
					temp.gameObject.transform.localPosition += new Vector3(0,newbgheight,0);
					
				}

				now_state = false;
				GoToPosition(null,false);
				JudgeLast(now);
			}
			else
			{
				// Example: expanded at 2, click 5. Cells 3, 4 and 5 move up, so the gap now sits
				// after 5; cells 6 and later were already shifted.
				if (now > index_cell)
				{
					
					for (int i = index_cell + 1; i < now+1; i++)
					{
						temp = tempTileList.cellList[i] as FuBenListCell;
						temp.gameObject.transform.localPosition += new Vector3(0, newbgheight, 0);
					}
					FuBenListCell now_select = tempTileList.cellList[now] as FuBenListCell;
					
					GoToPosition(now_select,true);
					
				}
				else
				{
					
					// Example: expanded at 5, click 1. Cells 2 to 5 move down, and the gap opens
					// after 1.
					for (int i = now + 1; i < index_cell+1 ; i++)
					{
						temp = tempTileList.cellList[i] as FuBenListCell;
						temp.gameObject.transform.localPosition -= new Vector3(0, newbgheight, 0);
					}
					FuBenListCell now_select = tempTileList.cellList[now] as FuBenListCell;
					
					GoToPosition(now_select,true);
					
				}
				now_state = true;
			}

		}
		List<bool> dic 
			= is_single?tip_dic["single"]:tip_dic["double"];
		// Clears the red dot of the clicked cell in the active list. The list is changed in place
		// and stored back under the same key.
		dic[now] = false;

		//修复小红点消不掉的问题使用TileList.as里定义好的方法
		if ( is_single) {
			tip_dic.Remove("single");
			tip_dic["single"] = dic;
			
		} else {
			tip_dic.Remove("double");
			tip_dic["double"] = dic;
		}
			
		Refresh ();	
		// These two values let the next click tell a toggle from a move.
		item_slelect = now_slelect;//之后将now_slelect赋值给当前值，为之后的判断提供依据
		index_cell = now;//记录失去选中元素的坐标
		AudioUtil.playClickBtnSound ();
		// Reselects with gradeIndex, the highest unlocked difficulty, rather than grade.
		item_slelect.Select(true,gradeIndex);
	}

	/// <summary>
	/// A tab shows its red dot if any entry in its list is true.
	/// </summary>
	public void Check()
	{
		bool i = false;
		List<bool> dic = tip_dic["single"];
		for (int j = 0; j < dic.Count; j++) {//实现副本新开始或者当天可挑战的显示
			if (dic [j] == true)
				i = true;
		}
		
		single_all = i==true?true:false;
	
	 
		 i = false;
		dic = tip_dic["double"];
		for (int j = 0; j < dic.Count; j++) {
			if (dic [j] == true)
				i = true;
		}
		double_all = i==true?true:false;

		try {
			buttonList.GetTab (FubenConfig.Single).ShowTips (single_all);

			buttonList.GetTab (FubenConfig.Double).ShowTips (double_all);

		} catch (Exception e) {
		}

	}

    /// <summary>
    /// 刷新副本列表使每个项目根据数据字典里所存储的数据对应的bool选项判断小红点功能开启或者消除
    /// </summary>
	public void Refresh()
	{
		// Each cell j reads dic[j], so the active list must be at least as long as the cell list.
		List<bool>  
			dic  = is_single?tip_dic["single"]: tip_dic["double"];

		tempTileList = fubenList.getTileList;

		if(tempTileList.cellList == null || tempTileList.cellList.Count == 0)
			return;
		FuBenListCell    temp = tempTileList.cellList[0] as FuBenListCell;
		for(int j=0;j<tempTileList.cellList.Count;j++)
		{
			temp = tempTileList.cellList[j] as FuBenListCell;


			temp.showTip(dic[j]);
		}
	}
	/// <summary>
	/// 更新单个副本挑战次数
	/// </summary>
	/// <param name="id"></param>
	public void onTimeResult(int id)
	{
		tempTileList = fubenList.getTileList;
		FuBenListCell    temp = tempTileList.cellList[0] as FuBenListCell;
		tempTileList = fubenList.getTileList;
		for(int j=0;j<tempTileList.cellList.Count;j++)
		{
			temp = tempTileList.cellList[j] as FuBenListCell;
			if(temp.id == id.ToString())
			{
				temp.addTimes();	
			}
		}
	}

	/// <summary>
	/// 是否显示公会排名
	/// </summary>
	private void showOrHideFubenCorRankBtn (string str)
	{
		// The rank button is created once, on the first dungeon whose name matches text 102393.
		// After that it is only shown or hidden.
		if (str == LanUtil.getValue("102393")) {
			if (corRankBtn == null) {
				corRankBtn= UICreate.createButton (gradePanel, LanUtil.getValue("102382"), 522, -95, 104, 52, 24);
				corRankBtn.onClick = onCorRankClick;
			}
			corRankBtn.gameObject.SetActive (true);
		} else {
			if (corRankBtn != null)
				corRankBtn.gameObject.SetActive (false);
		}
	}
	
	private void onCorRankClick (GameObject go)
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("corFubenRank", 1));
	}

	/// <summary>
	/// 若飞到最后位置则不再改变，否则添加滑到特定位置的动画
	/// </summary>
	public void JudgeLast(int index_cell1)
	{
		// Runs when the last or second-last of at least three cells collapses. The scroll springs
		// to 152*(count-3), 152 being the cell height given to setCell. Example: 6 cells gives y
		// 456.
		if((index_cell1 == tempTileList.cellList.Count - 1 || index_cell1 == tempTileList.cellList.Count - 2) && tempTileList.cellList.Count >= 3)
		{
			SpringPanel.Begin(fubenList.myDragScrollList.gameObject,new Vector3(fubenList.myDragScrollList.transform.localPosition.x,
			                                                                    152 * (tempTileList.cellList.Count - 3)
			                                                                    ,fubenList.myDragScrollList.transform.localPosition.z),15);
		}
	}
	public void GoToPosition(FuBenListCell cell,bool b)
	{
		if(b)
		{
			gradePanel.gameObject.SetActive(true);
			// The panel sits 87 below the cell. value is the scroll y that keeps it in view.
			// Example: cell y -456 gives panel y -543 and value 284. The scroll springs there only
			// if it is below that.
			gradePanel.transform.localPosition = new Vector3(0,-87,0)+cell.gameObject.transform.localPosition;
			gradePanel.layer = cell.gameObject.layer;
			float value = -259f - gradePanel.transform.localPosition.y;
			if (fubenList.myDragScrollList.gameObject.transform.localPosition.y < value)
			{
				SpringPanel.Begin(fubenList.myDragScrollList.gameObject,new Vector3(fubenList.myDragScrollList.transform.localPosition.x,value,fubenList.myDragScrollList.transform.localPosition.z),15);
			}
		}
		else
		{
			// When hiding, cell is unused and may be null.
			gradePanel.gameObject.SetActive(false);
			gradePanel.transform.localPosition = new Vector3(-1104, -133, 0);
		}
	}
	/// <summary>
	/// 进入挑战界面
	/// </summary>
	private void onExchallenge (GameObject go)
	{
		
		// 100 is sent as the third notification element when the cell reports no attempts left.
		int exchallengeCount = 0;
		if (item_slelect.getLeft () == 0)
			exchallengeCount = 100;
		
		// This only alerts and does not return; with no attempts left, is_destroy is cleared at
		// the end.
		if(JsonUtil.getInt (select_data, "left") == 0)
		    OperateAlert.getInstance().show("副本次数不足");
							
		int selectedId = JsonUtil.getInt (select_data, "id"); 
        int capacity = JsonUtil.getInt(select_data, "capacity");    
		// The challenge needs at least "capacity" free bag slots, or it stops here.
		if (getEmpty () < capacity) {
            OperateAlert.getInstance().show(String.Format(LanUtil.getValue("102385"), capacity)); 
			return;
		}
		
		if(PlayerData.getInstance().data.teamVo != null && PlayerData.getInstance().data.teamVo.isLeager)
		{
			AIFuBenData.getInstance().fubenID = "";
		}
		

		// 20001, 1 and 20300 each have their own notification or module instead of a challenge.
		if (selectedId == 20001) {
			AppFacade.getInstance ().SendNotification ("sEnterGameCor");
		} else if (selectedId == 1) {
			AppFacade.getInstance ().SendNotification ("sEnterDragonRoad");
		} else if (selectedId == 20300) {
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("fuBenZhanYao", 0));
		} else {			
            if (JsonUtil.getString(select_data, "grade") != null) {
				// With the mop-up button hidden, graded dungeons go to the team window. If an AI
				// dungeon id is set, it goes to the AI team screen instead.
				if(!btnMopup.gameObject.activeSelf)
				{
					FuBenTeamWindow.selectedId = selectedId;
					FuBenTeamWindow.grade = grade;
					///根据客户端标识ai副本先显示ai副本二级界面
					if(AIFuBenData.getInstance().fubenID != "")
					{
						// Parses the single character at index 3 of fubenID and passes that digit
						// minus 4 to openAIFuBenTeam.
						string num=AIFuBenData.getInstance().fubenID.Substring(3,1);
						AIFuBenUtil.openAIFuBenTeam(int.Parse(num) - 4);
					}
					else 
					{
						if (JsonUtil.getInt (select_data, "lvl" + (grade + 1)) > PlayerData.getInstance ().data.lvl) {
							OperateAlert.getInstance ().show (LanUtil.getValue("110540"));
							return;
						}

						FuBenTeamWindow.myData = select_data as Dictionary<string, object>;

						FuBenTeamWindow.grade = grade;

						AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("fuBenTeam", 0));
						return;
					}
				}
				else 
				{
					// With mop-up available, the challenge is sent directly with the id stored at
					// "grade.<grade>". If the level is too low, the window stays open instead.
					if (JsonUtil.getInt (select_data, "lvl" + (grade + 1)) > PlayerData.getInstance ().data.lvl) {
						OperateAlert.getInstance ().show (LanUtil.getValue("110540"));
						is_destroy = false;
					}
					else
						AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> (){JsonUtil.getInt (select_data, "grade." + grade), 0, exchallengeCount});
				}
			} else {
                AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int>() { selectedId, 0, exchallengeCount });
			}
			
		}
        AudioUtil.playClickBtnSound();
        if (JsonUtil.getInt(select_data, "left") == 0)
            is_destroy = false;
        if (is_destroy)
            destroy();
        is_destroy = true;
	}
	/// <summary>
	/// 副本扫荡
	/// </summary>
	private void onMopup (GameObject go)
	{   
		// Mop-up requires attempts left, at least two free bag slots, a record with 3 stars that
		// is passed, and vipType >= 101 or level >= 1045. It then asks for confirmation, with
		// mopup as the OK callback.
		int id =JsonUtil.getInt(select_data,"id");
		if (JsonUtil.getInt(select_data,"left") == 0)
		{
			 OperateAlert.getInstance().show(LanUtil.getValue("102386"));
			return;
		}

		ProtoScriptInfo info;
		//20530、20130、20830三个副本的最后一个难度有扫荡特权，需获取当前副本最后一个难度的id，对应的进度对象
		if (id + grade*10 == 20530 || id + grade*10 == 20130 || id + grade*10 == 20830)
		{
			int num = id + (grade + 1)*10;
			info = JsonUtil.getMiniObject (select_data, num.ToString ()) as ProtoScriptInfo;
		}
		else
			info =JsonUtil.getMiniObject(select_data,(id + grade*10).ToString()) as ProtoScriptInfo;
		
		if (PackListUtil.getInstance().packCounts - PackListUtil.getInstance().currCounts < 2) {
            OperateAlert.getInstance().show(LanUtil.getValue("110541"));
            //不可扫荡
		} else if (info == null || info.star_level < 3 || info.is_pass == 0) {
            OperateAlert.getInstance().show(LanUtil.getValue("102387"));
		} else if (PlayerData.getInstance().data.vipType < 101 && PlayerData.getInstance().data.lvl < 1045) {
            OperateAlert.getInstance().show(LanUtil.getValue("110542"));
		} else {
			int capacity = JsonUtil.getInt(select_data,"capacity2");
			string gradeStr = "";

			string name = JsonUtil.getString(select_data,"name");
			if(grade == 0) gradeStr = LanUtil.getValue("110543");
			if(grade == 1) gradeStr = LanUtil.getValue("110544");
			if(grade == 2) gradeStr = LanUtil.getValue("110545");
			if(grade == 3) gradeStr = LanUtil.getValue("110546");
			
			MyAlert.cancelEnable = true;
			MyAlert.OK_STR =LanUtil.getValue("102391");
			MyAlert.CANCEL_STR = LanUtil.getValue("102392");
			MyAlert.getInstance().showWindow(LanUtil.getValue("102395")
			                                 +name +  gradeStr +"？", mopup , "");

		}
	}
	/// <summary>
	/// Gives the mop-up window the base id, or the "grade.&lt;grade&gt;" value for graded dungeons.
	/// It then opens that window and closes this one.
	/// </summary>
	void mopup()
	{
		int selectedId = JsonUtil.getInt(select_data,"id");
		
		ProtoScriptInfo info;
		
		//20530、20130、20830三个副本的最后一个难度有扫荡特权，
		//需获取当前副本最后一个难度的id，对应的进度对象
		if (selectedId + grade*10 == 20530 || selectedId + grade*10 == 20130 || selectedId + grade*10 == 20830)
		{
			int num = selectedId + (grade + 1)*10;
			info = JsonUtil.getMiniObject (select_data, num.ToString ()) as ProtoScriptInfo;
		}
		else
			info =JsonUtil.getMiniObject(select_data,(selectedId + grade*10).ToString()) as ProtoScriptInfo;
		
			FuBenMopupWindow.selectedId = JsonUtil.getInt(select_data,"id");
			
			if (JsonUtil.getString(select_data, "grade") != null) {
				FuBenMopupWindow.selectedId = JsonUtil.getInt (select_data, "grade." + grade);
			}
			
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenMopup", 0));
			AudioUtil.playClickBtnSound();
			destroy();
	}

	/// <summary>
	/// 计算获取包裹还剩空位
	/// </summary>
	int getEmpty ()
	{   
		// Counts null slots among the provider entries, then adds capacity not yet in the table.
		// Example: 60 slots and 50 entries with 5 null gives 5+10 = 15.
		int packs = PackListUtil.getInstance().packCounts;
		
		int emptys = 0;
		Hashtable dataList = PackListUtil.getInstance().getDataProvides(0);
		for (int i=0;i<dataList.Count;i++)
		{
			if (dataList[i] == null)
				emptys ++;
		}
		return emptys+packs-dataList.Count;
	}

    /// <summary>
    /// Opens a description popup on the main UI and fills it with the selected dungeon's data.
    /// </summary>
    private void onOpenDesc(GameObject go)
    {
        FubenDescPopup fdp = UICreate.create<FubenDescPopup>(DataUtils.getMainUIGo, 0, 0);
        fdp.show();
        fdp.setData(select_data as Dictionary<string, object>);
    }
	public override void show ()
	{
		base.show ();
	}
	
	public override void destroy ()
	{
		// Effects are cleared before base.destroy while the cells still exist. The sentinel is
		// restored so the next opening starts unselected.
		CleanEffect();
		AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
		base.destroy ();
		SelectFuBenId = 99999999;
		AppFacade.getInstance ().RemoveMediator ("FuBenListMediator");
		if(atlas != null)
						Resources.UnloadAsset(atlas.texture);
	}

	private void dispose()
	{
		Resources.UnloadAsset(atlas.texture);
	}
}
