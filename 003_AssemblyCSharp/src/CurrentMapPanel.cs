/*
 * Shows a scene's mini map as a draggable, clipped view with NPC, monster and exit markers taken
 * from the JSON config, role icons kept in sync with their world positions, and a side list of the
 * markers chosen by a checkbox. OnStart builds the widgets, starts refreshLocation on a 0.1 s
 * timer and calls changeMap. changeMap only swaps the map image; the markers and centring wait for
 * its load callback, resizeMiniMap, because every world-to-map conversion needs
 * WorldMapUtil.miniMap, which that callback records. Clicking a marker opens buttonItem for
 * walking or teleporting there. Clicking the map converts the mouse position to world coordinates
 * and either walks there in the current scene or first loads the other scene's .mpt grid to check
 * that the spot is walkable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class CurrentMapPanel : BasePanel
{
	//层级高设定
	public int depth = 0;
	
	/// <summary>
	/// Its MainTexture width and height drive the fit calculation, the pan limits in move() and the
	/// click-to-world conversion in onMapClick.
	/// </summary>
	private Image mapImage;

	//主角色图标
	private CustomInlayButton playerImage;
	//队友图标
	private List<UIAtlasSimpleBg> otherPlayerImage;
	//队友名称
	private List<UILabel> otherPlayerName;

	//镖车
	private Dictionary<string, FECarMapIcon> carIconDict;
	//NPC图标
	private FECarMapIcon FENPCIcon_Begin;
	private FECarMapIcon FENPCIcon_end;

	//所选择的地图ID
	private int selectMapId;

	//地图NPC和其他图标列表
	private List<CustomInlayButton> mapIconList;
	//自动寻路图标列表
	private List<UIAtlasSimpleBg> pointIconList;
	private List<UILabel> pointNameList;
	private UIAtlasSimpleBg endPointImage;

	//地图网格数据
	private MapData mapData;

	//json配置数据
	private Dictionary<string, object> config;

	/// <remarks>
	/// 点击的目标图标
	/// </remarks> 
	private CustomInlayButton currentMapImageIcon;
	private int lastClickTime = 0;//最近一次点击时间

	//按钮区域
	private string pointUrl = UrlManager.ModuleAtlasPath("mapicon", "point", "uiatlas");
	private string endPointUrl = UrlManager.ModuleAtlasPath("mapicon", "point", "uiatlas");

	/// <summary>
	/// Action popup for the clicked marker; it is hidden on a map click, a filter change, a map
	/// change and after walking or teleporting.
	/// </summary>
	private SmallMapItem buttonItem;

	//transfer小地图部分
	//框bg
	private UISprite titleBg;
	private UISprite frameBg;
	//标题
	private UILabel titleLal;

	private UISprite leftSprite;
	private UISprite rightTopSprite;
	private UISprite rightBottomSprite;

	private DragList dragList;
	/// <summary>
	/// Rest position of mapLayer; move() adds the pan result to it, so the map's resting position
	/// is (286, -285) inside the panel.
	/// </summary>
	private Vector3 mapOffset = new Vector3(286, -285);
	
	private CheckBox npcChk;
	private CheckBox monsterChk;
	private CheckBox sceneChk;

	private GameObject mapLayer;    //地图层
	private GameObject userLayer;   //用户点层

	private UIPanel mapClip;

	/// <summary>
	/// Read once when the panel is created; iconMove compares a role's data with this object by
	/// reference to decide whether to add a name label.
	/// </summary>
	private RoleData usData = PlayerData.getInstance().data;

	protected override void OnStart()
	{
		titleBg = UICreate.createUISprite(this.gameObject, "titleBg2", 400f, 22f);

		titleBg.SetDimensions(366, 33);
		titleBg.depth = 1;
		titleBg.name = "TitleBg";
		
		titleLal = UICreate.createLabel(this.gameObject, "", 353, 19, 100, 30, 20);
		titleLal.fontSize = 26;
		titleLal.depth = 2;
		titleLal.name = "TitleLabel";
		
		//按钮

		npcChk = UICreate.createCheckBox(this.gameObject, " NPC", 587, -73);
		// The GameObject name is matched against marker names in onBoxHander, so each checkbox
		// name must equal the name used in the matching generate method.
		npcChk.name = "npc";
		npcChk.groupName = "worldMapBox";
		npcChk.onClick = onBoxHander;
		npcChk.Selected = false;
		npcChk.fontSize = 26;
		
		monsterChk = UICreate.createCheckBox(this.gameObject, LanUtil.getValue("105517"), 587, -116);
		monsterChk.name = "monster";
		monsterChk.groupName = "worldMapBox";
		monsterChk.onClick = onBoxHander;
		monsterChk.Selected = false;
		monsterChk.fontSize = 26;
		
		sceneChk = UICreate.createCheckBox(this.gameObject, LanUtil.getValue("105518"), 587, -159);
		// Named "exit", not scene, because generateExit names its buttons "exit".
		sceneChk.name = "exit";
		sceneChk.groupName = "worldMapBox";
		sceneChk.onClick = onBoxHander;
		sceneChk.Selected = false;
		sceneChk.fontSize = 26;

		leftSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 386f, -284f);

		leftSprite.SetDimensions(745, 485);
		leftSprite.depth = 1;
		leftSprite.name = "leftSprite";
		
		rightTopSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard1", 653f, -284f);
		rightTopSprite.SetDimensions(203, 475);
		rightTopSprite.depth = 1;
		rightTopSprite.name = "rightTopSprite";

		// This clip rectangle is the same one resetClip restores after the list data changes.
		dragList = new DragList(this.gameObject, new Vector4(0, -135, 190, 320), DragList.Horizontal, "dragList");
		dragList.setCell<MapListCell>(52, 190, 1, 9);
		dragList.setLocation(654, -210);
		dragList.isHorizontalPage = false;
		dragList.setBarVisible(false);
		dragList.isNeedToLoadNextData = false;
		dragList.depth = PopupUtil.getNewDepth();
		dragList.getTileList.delay = 1;
	

		// Parent of the map image, the markers and userLayer, so all of them pan together when
		// move() repositions it.
		mapLayer = UICreate.createGameObject(gameObject, mapOffset.x, mapOffset.y);

		mapClip = mapLayer.AddComponent<UIPanel>();
		mapClip.depth = depth + 1;        //设置地图深度
		mapClip.clipping = UIDrawCall.Clipping.SoftClip;
		// The 490 x 426 viewport; its z and w values are also the limits in resizeMiniMap, the
		// centring in resizeMiniMap and the clamping in move().
		mapClip.clipRange = new Vector4(0, 0, 490, 426);

		mapImage = UICreate.create<Image>(mapLayer);
		mapImage.onClick = this.onMapClick;
		mapImage.onPress = onPress;

		// A child of mapLayer, so role icons pan with the map; refreshLocation switches the whole
		// layer on or off.
		userLayer = UICreate.createGameObject(mapLayer);          //用户图标层

		selectMapId = usData.sceneId;               //所选择的地图ID = 主角色当前地图ID

		// iconMove names the new icon after the role id, which is what the Find on the next line
		// depends on; the icon stays hidden until resizeMiniMap shows it once the map image has
		// loaded.
		iconMove(usData, "player_" + usData.career);
		playerImage = userLayer.transform.Find(usData.roleId.ToString()).GetComponent<CustomInlayButton>();
		playerImage.gameObject.SetActive(false);

		//声明并初始化按钮(初始化前景图，点击地图时会清空）
		Image baseFrontImg = UICreate.create<Image>(this.gameObject, 282F, -283F);
		baseFrontImg.setEnable(false);
		baseFrontImg.setGray(false);
		// Depth order is map clip +1, this foreground frame +2 and buttonItem +3, so the popup
		// draws over the frame and the frame draws over the map.
		baseFrontImg.gameObject.AddComponent<UIPanel>().depth = depth + 2;
		baseFrontImg.Url = UrlManager.GetImagesPath("worldMap/worldmap_fg.png");

		//初始化按钮
		buttonItem = UICreate.create<SmallMapItem>(this.gameObject);
		buttonItem.gameObject.AddComponent<UIPanel>().depth = depth + 3;
		
		//每100毫秒刷新一次人物位置
		InvokeRepeating("refreshLocation", 0.1f, 0.1f);

		// Must be assigned before changeMap, which reads config for the title and, through RatioX
		// and RatioY, for every later conversion.
		config = WorldMapUtil.config;
		changeMap(Int32.Parse(MapConfig.currSceneId));
	}
	 
	//点击小地图中的NPC，怪物或传送点时触发
	private void onBoxHander(GameObject g)
	{
		// Shows only the markers whose name equals the checkbox name and hides the rest. The
		// matching markers' BaseVo data goes into the side list in mapIconList order. For example,
		// the "monster" box leaves only monster markers visible and lists only monsters.
		List<object> listData = new List<object>();
		for(int i = 0; i < mapIconList.Count; i++)
		{
			if (mapIconList[i].name == g.name)
			{
				listData.Add(mapIconList[i].data);
				mapIconList[i].gameObject.SetActive(true);
			}
			else
			{
				mapIconList[i].gameObject.SetActive(false);
			}
		}
		
		//设置目标区数据
		setDragListData(listData);
		
		//隐藏按钮
		buttonItem.gameObject.SetActive(false);
		resetClip();
	}
	
	//清理所有生成的图标
	private void clearAllMapIcon()
	{
		// The null check covers the first changeMap call, which runs before any list exists. The
		// markers are only destroyed here; changeMap replaces the list afterwards.
		for (int i = 0; mapIconList != null && i < mapIconList.Count; i++)
		{
			GameObject.Destroy(mapIconList[i].gameObject);
		}
	}
	
	//生成传送点位置及名称并标识
	public void generateExit()
	{
		// Places each marker at this map's exit position. The BaseVo sent to walk or teleport
		// instead takes its position from the destination scene's exit that leads back here, as
		// found by getExit, and falls back to this exit's own position when no such exit exists.
		Dictionary<string, object> currentMapConfig = config[selectMapId.ToString()] as Dictionary<string, object>;
		if (!currentMapConfig.ContainsKey("exits")) { return; }
		
		List<object> list = JsonUtil.getMiniObject(currentMapConfig, "exits") as List<object>;
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, object> obj = list[i] as Dictionary<string, object>;
			Dictionary<string, object> destExit = getExit(obj["id"].ToString()) as Dictionary<string, object>;
			if (destExit == null) { destExit = obj; }
			
			string id = obj["id"].ToString();
			float posX = Convert.ToInt32(destExit["posX"]);
			float posY = Convert.ToInt32(destExit["posY"]);
			BaseVo baseVo = new BaseVo();
			baseVo.id = id;
			baseVo.posX = (int)posX;
			baseVo.posY = (int)posY;
			// The exit id is used both as a config key in getExit and as the target scene id, so
			// exit ids must be scene ids.
			baseVo.sceneId = Convert.ToInt32(id);
			baseVo.name = JsonUtil.getString(obj, "name");
			baseVo.index = i;
			baseVo.isExit = true;
			
			posX = Convert.ToInt32(obj["posX"]);
			posY = Convert.ToInt32(obj["posY"]);
			Vector2 imageLocation = WorldMapUtil.getSmallMapPointByWorldPoint(new Vector2(posX, posY), new Vector2(originX, originY), selectMapId);
			// The name "exit" is the key onBoxHander filters on.
			CustomInlayButton image = UICreate.createCustomInlayButton(mapLayer, "exit", "exit", "exit", "", (int)posX, (int)posY, onIconClick, "mapicon", true);
			image.setDepth(1);
			// Exit markers sit 20 units higher than NPC and monster markers, which are placed at
			// the converted point itself.
			image.setLocation((int)imageLocation.x, (int)imageLocation.y + 20, -2);
			image.data = baseVo;
			
			mapIconList.Add(image);
		}
		resetClip();
	}
	
	//用生成传送点的方式间接生成跳转点的坐标
	private object getExit(string id)
	{
		// Reads the destination scene's config and returns its exit whose id equals the current
		// selectMapId, which is the exit leading back into this map. It returns null when that
		// scene has no exits list or no such exit.
		Dictionary<string, object> currentMapConfig = config[id] as Dictionary<string, object>;
		List<object> list = JsonUtil.getMiniObject(currentMapConfig, "exits") as List<object>;
		if (list == null) { return null; }
		for (int i = 0; i < list.Count; i++)
		{
			if (JsonUtil.getString(list[i], "id") == selectMapId.ToString()) { return list[i]; }
		}
		return null;
	}
	
	//生成NPC位置并标识
	public void generateNpc()
	{
		// The "npc" entry is a dictionary keyed by NPC id; each display name is read from the
		// "robot" config at "<id>.name".
		Dictionary<string, object> currentMapConfig = config[selectMapId.ToString()] as Dictionary<string, object>;
		if (!currentMapConfig.ContainsKey("npc")) { return; }
		
		Dictionary<string, object> list = currentMapConfig["npc"] as Dictionary<string, object>;
		
		foreach (KeyValuePair<string, object> item in list)
		{
			Dictionary<string, object> obj = item.Value as Dictionary<string, object>;
			string id = item.Key;
			float posX = Convert.ToInt32(obj["posX"]);
			float posY = Convert.ToInt32(obj["posY"]);
			BaseVo baseVo = new BaseVo();
			baseVo.srcId = id;
			baseVo.posX = (int)posX;
			baseVo.posY = (int)posY;
			baseVo.sceneId = selectMapId;
			baseVo.name = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), id + ".name");
			
			Vector2 pos = WorldMapUtil.getSmallMapPointByWorldPoint(new Vector2(posX, posY), new Vector2(originX, originY), selectMapId);
			CustomInlayButton image = UICreate.createCustomInlayButton(mapLayer, "npc", "npc", "npc", "", (int)posX, (int)posY, onIconClick, "mapicon", true);
			image.setDepth(1);
			image.setLocation((int)pos.x, (int)pos.y, -2);
			image.data = baseVo;
			mapIconList.Add(image);
			// The label is a child of the marker, so it moves and hides with it and sits 16 units
			// below it.
			UILabel infoLabel = UICreate.createLabel(image.gameObject, "", 
			                                         0, 10, 100, 30);
			infoLabel.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), id + ".name");
			infoLabel.pivot = UIWidget.Pivot.Top;
			infoLabel.gameObject.transform.localPosition = new Vector3(0.0f, -16, -4f);
		}
	}
	
	//生成怪物位置并标识
	public void generateMonster()
	{
		// Works like generateNpc with the "monster" entry. The label reads as the name, then in
		// parentheses the "robot" level followed by the localized text for key 105469.
		Dictionary<string, object> currentMapConfig = config[selectMapId.ToString()] as Dictionary<string, object>;
		if (!currentMapConfig.ContainsKey("monster")) { return; }
		
		Dictionary<string, object> list = currentMapConfig["monster"] as Dictionary<string, object>;
		
		foreach (KeyValuePair<string, object> item in list)
		{
			Dictionary<string, object> obj = item.Value as Dictionary<string, object>;
			string id = item.Key;
			float posX = Convert.ToInt32(obj["posX"]);
			float posY = Convert.ToInt32(obj["posY"]);
			BaseVo baseVo = new BaseVo();
			baseVo.srcId = id;
			baseVo.posX = (int)posX;
			baseVo.posY = (int)posY;
			baseVo.sceneId = selectMapId;
			baseVo.name = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), id + ".name");
			
			Vector2 pos = WorldMapUtil.getSmallMapPointByWorldPoint(new Vector2(posX, posY), new Vector2(originX, originY), selectMapId);
			CustomInlayButton image = UICreate.createCustomInlayButton(mapLayer, "monster", "monster", "monster", "", (int)posX, (int)posY, onIconClick, "mapicon", true);
			image.setDepth(1);
			image.setLocation((int)pos.x, (int)pos.y, -2);
			image.data = baseVo;
			mapIconList.Add(image);
			UILabel infoLabel = UICreate.createLabel(image.gameObject, "", 
			                                         0, 10, 100, 30);
			infoLabel.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), id + ".name") + "(" +
				JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), id + ".lvl") + LanUtil.getValue(105469) + ")";
			infoLabel.pivot = UIWidget.Pivot.Top;
			infoLabel.gameObject.transform.localPosition = new Vector3(0.0f, -16, -4f);
		}
		resetClip();
	}

	private void resetClip()
	{
		// Puts the drag list's panel and clip back at their start so a newly filled list opens
		// scrolled to the top.
		dragList.uiPanel.transform.localPosition = Vector2.one;
		dragList.uiPanel.clipOffset = Vector2.zero;
		dragList.uiPanel.clipRange = new Vector4(0, -135, 190, 320);
	}

	//设置dragList的数据
	private void setDragListData(List<object> dragData)
	{
		dragList.setListData(dragData);
		// Dragging is enabled only above six entries. For example, four NPCs fit in the list and
		// it stays fixed, while nine can be dragged.
		dragList.uiDPanel.enabled = dragData.Count > 6;
		dragList.SetDragIfFit( dragData.Count > 6);
	}
	
	private void onTransferBtnClick(GameObject btn)
	{
		// With nothing selected, only the popup is hidden.
		if (currentMapImageIcon != null)
		{
			
			BaseVo location = currentMapImageIcon.data as BaseVo;
			// endVo is assigned before both the immediate transferPlayer call and the one the
			// popup may run later.
			WorldMapUtil.endVo = location;
			bool vl;
			// A missing or false "worldMiniMap" no-more-tips flag means the free-transfer count is
			// checked. Any non-zero count teleports at once and decrements the count. Zero opens a
			// confirm popup whose confirm button teleports, and its message depends on whether
			// bind_gold is at least 10. A true flag teleports directly without touching the count.
			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("worldMiniMap", out vl) || !vl)
			{
				if(VipDataCenter.vipInfo.freeTransferCounts > 0 || VipDataCenter.vipInfo.freeTransferCounts < 0)
				{
					WorldMapUtil.transferPlayer();
					// A negative count also takes this branch and only goes further below zero, so
					// it never reaches the zero branch.
					VipDataCenter.vipInfo.freeTransferCounts --;
				}
				else if(VipDataCenter.vipInfo.freeTransferCounts == 0)
				{
					string showMsg = "";
					if (PlayerData.getInstance().data.moneyData.bind_gold >= 10)
					{
						showMsg = string.Format(LanUtil.getValue("105510"), "10");
					}
					else
					{
						showMsg = string.Format(LanUtil.getValue("105511"), "10");
					}
					NoMoreTipsWindow.boxShow = true;
					NoMoreTipsWindow.showPopup("worldMiniMap", showMsg,
					                           WorldMapUtil.transferPlayer, null, LanUtil.getValue(100205), "");
				}
			}
			else
			{
				WorldMapUtil.transferPlayer();
			}
		}
		buttonItem.gameObject.SetActive(false);
	}
	//按钮区的前往按钮点击事件
	private void walkOnClick(GameObject btn)
	{
		if (currentMapImageIcon != null)
		{
			// Walking uses the stored BaseVo as is, so for an exit it goes to the arrival point
			// chosen in generateExit.
			BaseVo endVo = currentMapImageIcon.data as BaseVo;
			WorldMapUtil.endVo = endVo;
			WorldMapUtil.move(endVo);
		}
		buttonItem.gameObject.SetActive(false);
	}
	
	//图标的点击事件
	private void onIconClick(GameObject icon)
	{
		// Keeps the clicked marker for the walk and teleport handlers. The popup is placed at the
		// marker's position plus mapLayer's position, which puts it over markers that are direct
		// children of mapLayer.
		currentMapImageIcon = icon.GetComponent<CustomInlayButton>();
		BaseVo BaseVo = currentMapImageIcon.data as BaseVo;
		buttonItem.InitButton(BaseVo, icon.gameObject, true);
		buttonItem.gameObject.SetActive(true);
		buttonItem.transform.localPosition = mapLayer.transform.localPosition + icon.transform.localPosition;	
	}
	
	//是否可以地图寻径    副本不能进行地图寻径
	private bool canPathInFuben()
	{
		// Returns false only when the player is in scene 30201.
		bool flag = true;
		if (30201 == usData.sceneId)
		{
			flag = false;
		}
		return flag;
	}
	
	//当点击地图时
	private void onMapClick(GameObject go)
	{
		//停止打坐寻径
		HookControl.Instance.Stop();
		
		//计算点击位置
		float x = mapLayer.transform.localPosition.x - mapImage.MainTexture.width / 2 * GlobalVar.scaleRatio;
		// Turns the mouse's screen position into a position in the displayed map, measured from
		// the texture's top-left corner with y growing downward, after undoing
		// GlobalVar.scaleRatio.
		float y = mapLayer.transform.localPosition.y + mapImage.MainTexture.height / 2 * GlobalVar.scaleRatio;
		x = (Input.mousePosition.x / GlobalVar.scaleRatio - (Screen.width / 2 / GlobalVar.scaleRatio - 386f) - x);
		y = y + 251f - (Input.mousePosition.y - Screen.height/2) / GlobalVar.scaleRatio;
		buttonItem.gameObject.SetActive(false);

		// Changes the position from scaled texture space to unscaled texture space. With
		// scaleRatio 1 both lines leave x and y as they are: x - w/2 + w/2 = x.
		x = x - mapImage.MainTexture.width * GlobalVar.scaleRatio / 2f + mapImage.MainTexture.width / 2;
		y = mapImage.MainTexture.height / 2 - (mapImage.MainTexture.height * GlobalVar.scaleRatio / 2f - y);
		//转传触发
		if (selectMapId != usData.sceneId)
		{
			
			// For another scene, its grid is loaded first and the click point travels as
			// customParam to mptComplete, which checks walkability. mapData is replaced on every
			// such click.
			mapData = new MapData();
			mapData.mapId = selectMapId;

			LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s" + selectMapId + "/s" + selectMapId + ".mpt"), mptComplete, new Vector2(x, y), null, null, 2);
		}
		//地图内寻径：点击位置地图坐标
		else
		{
			// For the current scene, the texture position becomes a world position with no
			// walkability check. For example, a 1024-wide map of an 8192-wide scene gives RatioX
			// 0.125, so a click at x 100 maps to world x 800.
			Vector2 piont = new Vector2(x / (float)RatioX, y / (float)RatioY );
			BaseVo endVo = new BaseVo();
			endVo.posX = (int)piont.x;
			endVo.posY = (int)piont.y;
			endVo.sceneId = selectMapId;
			WorldMapUtil.endVo = endVo;
			WorldMapUtil.move(endVo);
		}
	}

	//获取网格点的值
	public int getPointValue(int x, int y)
	{
		// Returns -1 when no grid is loaded or the row is null or too short for x; mptComplete
		// treats -1 like any value below the walkable minimum.
		if (mapData != null)
		{
			int[] row = mapData.gridData[y];
			if (row != null && row.Length > x)
			{
				return row[x];
			}
		}
		return -1;
	}

	//转换坐标
	public Vector2 getCellPoint(double x, double y)
	{
		Vector2 pt = new Vector2();
		// Truncates world coordinates to cell indices; with cellWidth 32, world x 1250 gives cell
		// 39. mapData must already be loaded.
		pt.x = (int)((double)(x) / mapData.cellWidth);
		pt.y = (int)((double)(y) / mapData.cellHeight);
		return pt;
	}

	private void mptComplete(LoadParam param)
	{
		// mapId was set before the load started. The world conversion matches the in-scene branch
		// of onMapClick, and a cell below WALK_MIN_VALUE shows the alert instead of moving.
		mapData.read(param.byteArr, false);
		Vector2 p = (Vector2) param.customParam;
		Vector2 st = new Vector2(p.x / (RatioX), p.y / (RatioY));
		Vector2 cp = getCellPoint(st.x, st.y);
		
		if (getPointValue((int)cp.x, (int)cp.y) < MapNodeType.WALK_MIN_VALUE)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("105512"));  //终点不是可走区域，不能移动
		}
		else
		{			
			BaseVo endPoint = new BaseVo();
			endPoint.posX = (int)st.x;
			endPoint.posY = (int)st.y;
			endPoint.sceneId = selectMapId;
			WorldMapUtil.endVo = endPoint;
			WorldMapUtil.move(endPoint);
		}
	}
	

	//刷新人物位置
	private void refreshLocation()
	{
		// Every 0.1 s while the player's own scene is shown, copies the player's current point
		// into usData and moves the player icon. Any other scene hides the whole role layer,
		// teammates included.
		if (selectMapId == usData.sceneId)
		{
			usData.px = (int)GlobalVar.player._currentPoint.x;
			usData.py = (int)GlobalVar.player._currentPoint.y;
			// The icon name passed here is only used when an icon is created, and the player icon
			// already exists from OnStart.
			iconMove(usData, "player");
			userLayer.gameObject.SetActive(true);
		}
		else
		{
			userLayer.gameObject.SetActive(false);
		}
	}

	private void getDart()
	{
		// Only in scene 10300 does this send the car-position request; dartMove schedules it again
		// after one second, so each dartMove call leads to a new request.
		if (PlayerData.getInstance().data.sceneId == 10300)
			AppFacade.getInstance().SendNotification("s_FECarPositionInfo");
	}
	
	public void dartMove(UsData vo)
	{
		iconMove(vo, "circle_bg");
		Invoke("getDart", 1.0f);
	}
	
	public void teamerMove(UsData vo)
	{
		iconMove(vo, "player_" + vo.career);
	}
	
	public void removeIcon(long id)
	{
		// Role icons are found by their id string, the same name iconMove gives them.
		Transform image = userLayer.transform.Find(id.ToString());
		if (image != null) GameObject.Destroy(image.gameObject);
	}
	
	//实际坐标移动到地图坐标
	private void iconMove(UsData data, string iconName)
	{
		// Icons under userLayer are keyed by role id. An unknown id gets a new button using
		// iconName, while a known one is only moved, and iconName is then ignored. On a move, the
		// stored BaseVo's position is also updated, so the popup always uses the latest position.
		BaseVo baseVo = new BaseVo();
		baseVo.posX = data.px;
		baseVo.posY = data.py;
		baseVo.sceneId = Int32.Parse(MapConfig.currSceneId);
		
		Vector2 location = WorldMapUtil.getSmallMapPointByWorldPoint(new Vector2(data.px, data.py), new Vector2(originX, originY), selectMapId);
		Transform image = userLayer.transform.Find(data.roleId.ToString());
		//玩家不存在，则新建一个
		if (image == null)
		{
			image = UICreate.createCustomInlayButton(userLayer, data.roleId.ToString(), iconName, iconName, "", 
			                                       (int)location.x, (int)location.y, onIconClick, "mapicon", true).transform;
			image.GetComponent<CustomInlayButton>().depth = 1;
			image.GetComponent<CustomInlayButton>().data = baseVo;
			//主角色不显示人物名称
			//队友显示人物名称
			if (data != usData)
			{
				UILabel infoLabel = UICreate.createLabel(image.gameObject, data.nickname, 
				                                       0, 0, 100, 30);
				infoLabel.pivot = UIWidget.Pivot.Center;
				infoLabel.gameObject.transform.localPosition = new Vector3(0.0f, -35, -4f);
			}
		}
			//存在就跟新
		else
		{
			image.localPosition = location;
			//名称跟随
			if (image.GetComponent<CustomInlayButton>() != null)
			{
				(image.GetComponent<CustomInlayButton>().data as BaseVo).posX = baseVo.posX;
				(image.GetComponent<CustomInlayButton>().data as BaseVo).posY = baseVo.posY;
			}
			
		}
	}
	
	/// <summary>
	/// Mini-map pixels per world unit, taken from the config's size.width; for example 1024 / 8192
	/// = 0.125. It relies on WorldMapUtil.miniMap, so it is only correct for this map after
	/// resizeMiniMap has run.
	/// </summary>
	private float RatioX{ get { return WorldMapUtil.miniMap.x / Convert.ToInt32(JsonUtil.getString(config[selectMapId.ToString()], "size.width")); } }
	private float RatioY{ get { return WorldMapUtil.miniMap.y / Convert.ToInt32(JsonUtil.getString(config[selectMapId.ToString()], "size.height")); } }
	
	/// <summary>
	/// The map image's top-left corner in mapLayer space, with the image's local position taken as
	/// its centre.
	/// </summary>
	private float originX{ get { return mapImage.transform.localPosition.x - WorldMapUtil.miniMap.x / 2.0f; } }
	private float originY{ get { return mapImage.transform.localPosition.y + WorldMapUtil.miniMap.y / 2.0f; } }
	
	//切换小地图
	public void changeMap(int sceneId)
	{
		// Old markers are destroyed before the list is replaced. The image URL is cleared and the
		// image set to 1 x 1 before the new URL is assigned. Markers are built only later, in
		// resizeMiniMap.
		selectMapId = sceneId;
		clearAllMapIcon();
		buttonItem.gameObject.SetActive(false); 
		mapIconList = new List<CustomInlayButton>();
		
		mapImage.Url = "";
		mapImage.w = 1;
		mapImage.h = 1;
		
		int sceneSrc = MapUtil.getSceneSrc(selectMapId);
		mapImage.Url = UrlManager.GetMapPath("s" + sceneSrc, "s" + sceneSrc + "_s.jpg");
		mapImage.onLoadComplete = resizeMiniMap;
		
		titleLal.text = JsonUtil.getString(config[selectMapId.ToString()], "name");
	}

	 /// <summary>
	 /// Fits the texture inside the 490 x 426 viewport. A 980 x 1000 map first gets 0.5 from its
	 /// width; its height at that scale would be 500, more than 426, so the scale becomes 426 /
	 /// 1000 = 0.426.
	 /// </summary>
	 public void resizeMiniMap(GameObject obj)
	{
		//计算传过来的小地图最适合的显示大小
		float scale = 490f / mapImage.MainTexture.width;
		if (mapImage.MainTexture.height * scale > 426)
		{
			scale = scale * (426f / mapImage.MainTexture.height / scale);
		}

		// RatioX, RatioY, originX and originY all read this size, so marker generation and
		// centring must come after this line.
		WorldMapUtil.miniMap = new Vector2(mapImage.MainTexture.width, mapImage.MainTexture.height);
		playerImage.gameObject.SetActive(true);

		generateNpc();	//生成Npc并显示
		generateMonster();	//生成怪物并显示
		generateExit();	//生成传送按钮并显示
		// The NPC filter is on by default, and onBoxHander then hides the monster and exit
		// markers.
		npcChk.Selected = true;
		onBoxHander(npcChk.gameObject);
		monsterChk.Selected = false;
		sceneChk.Selected = false;
		// Converts the avatar's x and z into mini-map pixels and shifts them by half the viewport
		// so the player starts in the middle; move() then clamps the result to the map edges.
		offset = GlobalVar.player.avatar.transform.localPosition;
		offset.x = - offset.x * RatioX / GlobalVar.scaleRatio + mapClip.clipRange.z / 2f;
		offset.y = offset.z * RatioY / GlobalVar.scaleRatio - mapClip.clipRange.w / 2f;
		move();
		getDart();
	}
	
	private bool	isPress = false;
	private Vector3 offset = Vector3.zero;
	private Vector3 last = Vector3.zero;
	
	private void onPress(GameObject g,bool p)
	{
		isPress = p;
		if (!isPress)
		{
			// Resetting last on release makes the next press start a fresh drag instead of jumping
			// by the gap since the last drag.
			last = Vector3.zero;
		}
	}

	private void Update()
	{
		if (!isPress) return;
		
		// Zero marks the start of a drag, so the first frame of a press only records the mouse
		// position; later frames add the mouse movement to offset.
		if (last == Vector3.zero || last.Equals(Input.mousePosition))
		{
			last = Input.mousePosition;
		}
		else
		{
			// For example, a mouse move from (100, 200) to (110, 195) adds (10, -5) to offset.
			offset = offset + Input.mousePosition - last;
			
			last = Input.mousePosition;
			move();
		}
		
	}
	
	private void move()
	{
		float w = mapImage.MainTexture.width;
		float h = mapImage.MainTexture.height;
		float x = mapClip.clipRange.z / 2 - w / 2;
		float y = mapClip.clipRange.w / 2 - h / 2;
		
		// Keeps offset.x within [viewport width - w, 0] and offset.y within [0, h - viewport
		// height]. A 980-wide map allows x from -490 to 0. A map smaller than the viewport always
		// ends at 0, because the second bound overrides the first.
		offset.x = Math.Max(mapClip.clipRange.z - w, offset.x);
		offset.x = Math.Min(0, offset.x);
		
		offset.y = Math.Min(h - mapClip.clipRange.w, offset.y);
		offset.y = Math.Max(0, offset.y);
		x -= offset.x;
		y += offset.y;
		
		// The layer moves by (-x, y) and the clip range by (x, -y), in opposite directions, so the
		// viewport stays fixed on screen while the map slides under it.
		mapLayer.transform.localPosition = new Vector3(-x, y) + mapOffset;
		mapClip.clipRange = new Vector4(x, -y, mapClip.clipRange.z, mapClip.clipRange.w);
	}
	
	public override void dispose()
	{
		base.dispose();
		// Unloads the player icon's atlas texture once the base panel has been disposed.
		if (playerImage != null && playerImage.atlas != null) Resources.UnloadAsset(playerImage.atlas.texture);
	}
}
