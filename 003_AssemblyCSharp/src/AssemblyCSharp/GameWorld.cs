/*
 * Runs the main game scene. init sets up screen scaling, the camera, the map root, UI anchors,
 * repeating timers and the click layer, then calls sceneChange for the player's current scene.
 * sceneChange tears down the previous scene and loads its .mpt map file. The load callback
 * mptComplete parses the file, and dataLoadCompleteHandler then creates or repositions the player
 * and registers the per-scene timers for joystick input and target auto-selection. Map clicks and
 * joystick pushes become map points handed to RolePlayer.moveToObject. Static flags such as
 * isMapClick, isSelectObject, isSelecteFromRankPanel and isAutoSelectThing are shared between
 * click handling and the auto-select timers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GameWorld
	{
		public const int CAMERA_SIZE = 340;

		/// <summary>
		/// Ranges in the same units as ThingPlayer.currentPoint. A selected NPC is dropped beyond
		/// 100, and monsters and users beyond 570. isInSelectArea widens the user range to 1000 in
		/// two scenes.
		/// </summary>
		private static float NPC_RANGE = 100;
		private static float MONSTER_RANGE = 570;

		public static Camera main_camera = null;

		public GameObject joystick = null;
		/// <summary>
		/// Idle-tip state for handleJoyRequests: the time of the last mouse movement, plus a latch
		/// so the tip notification is sent once per idle stretch.
		/// </summary>
		private float lastTime = 0;
		private bool showTip = false;

		private float lastHandleTime = 0;

		public bool isInitialize;
		/// <summary>
		/// Set by setViewCenter. onClick adds screen offsets, measured from the screen's top-left
		/// corner, to these values to get a map point.
		/// </summary>
		public float x;
		public float y;

		private MapDraw _mapDraw;
		private MapData mapData;
		private RolePlayer _rolePlayer;

		/// <summary>
		/// Last joystick direction handled by handleJoyRequests; both are zero after the stick is
		/// released.
		/// </summary>
		private float last_touchKey_x;
		private float last_touchKey_y;
		private List<string> _monster_modelPath_list = new List<string>();
		private List<string> _monster_effect_list = new List<string>();

		/// <summary>
		/// Clock-check state for testChangeTime: local time and server millisecond part at the last
		/// accepted sample, the 500 ms drift threshold, and a count of samples that exceeded it.
		/// </summary>
		private float _beginTime = 0;
		private int _last_msec = 0;
		private int spd = 500;
		private int _num = 0;
		/// <summary>
		/// Set by moveToForMiniMap and cleared on every map click. moveTo reads it to decide
		/// whether to record a WorldMapUtil end point.
		/// </summary>
		public static bool isMapClick = false;

		private float mouseX;
		private float mouseY;
		/// <summary>
		/// While either of these two is true, autoSelectEnemy does nothing. isAutoSelectThing gates
		/// autoSelectThing.
		/// </summary>
		public static bool isSelectObject = false;
		public static bool isSelecteFromRankPanel = false;
		public static bool isAutoSelectThing = true;
		/// <summary>
		/// 游戏初始化
		/// </summary>
		public void init()
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			GlobalVar.gameWorld = this;
			// At an aspect ratio of 1.5 or more, the view is 640 units high; otherwise it is 960
			// units wide, because the second formula reduces to width/960. For example, 1920x1080
			// gives a ratio of 1.6875 and a 1137x640 view, and 1024x768 gives about 1.067 and a
			// 960x720 view.
			if (((double)(Screen.width) / Screen.height) >= 1.5)
			{
				GlobalVar.scaleRatio = Screen.height / 640f;
			}
			else
			{
				GlobalVar.scaleRatio = Screen.height / (Screen.height * 960 / (float)Screen.width);
			}
			//刷新视口大小
			MapConfig.V_width = (int)(Screen.width / GlobalVar.scaleRatio);
			MapConfig.V_height = (int)(Screen.height / GlobalVar.scaleRatio);
			MapConfig.updateScreen();
			initCamera();

			_mapDraw=new MapDraw();
			_mapDraw.parent=UICreate.createGameObject(null,0,0,0);
			_mapDraw.parent.name="map";
			GlobalVar.map=_mapDraw;

			Style.init();

			FrameTimerManager.getInstance("default").add(3, -1, ThingUtil.eachThing);
			FrameTimerManager.getInstance("default").add(20, -1, TimeManager.update);
			FrameTimerManager.getInstance("default").add(75, -1, SettingControl.getInstance().setUserVisible);

			layoutUI();
			initMainUI();
			// From here on, V_width and V_height describe the camera's extent: each is scaled by
			// 340/320 with integer math, so 1137 becomes 1208. layoutUI and initCamera read the
			// unscaled values, so both must stay before these lines.
			MapConfig.V_width = MapConfig.V_width * CAMERA_SIZE / 320;
			MapConfig.V_height = MapConfig.V_height * CAMERA_SIZE / 320;
			MapConfig.M_width = MapConfig.V_width;
			// Converts view height to map height by dividing by 0.642, the same vertical factor
			// onClick applies to mouse y.
			MapConfig.M_height = (int)(MapConfig.V_height / 0.642f);
			initClickLayer();
			AudioManager.init();

			// sceneChange and dataLoadCompleteHandler both use GlobalVar.thingContainer, so it
			// must be created before the sceneChange call.
			GlobalVar.coolManager = new CoolDownManager();
			GlobalVar.toolLockManager = new ToolLockManager();
			GlobalVar.thingContainer = new ThingContainer();
			this.sceneChange(PlayerData.getInstance().data.sceneId);
			PoolManager.initTypePool<FightNumberEffect>(160);
			PopupUtil.z = 15;
		}

		private void layoutUI()
		{
			// Each anchor sits at a corner or edge midpoint of a view centred on the origin. With
			// a 1137x640 view, topLeft goes to (-568, 320, 0).
			MainPanel.topLeft = DataUtils.getTopLeftGo;
			MainPanel.topRight = GameObject.Find("topRight");
			MainPanel.topMiddle = GameObject.Find("topMiddle");
			MainPanel.bottomLeft = GameObject.Find("bottomLeft");
			MainPanel.bottomRight = GameObject.Find("bottomRight");
			MainPanel.bottomMiddle = DataUtils.getBottomMiddleGo;

			MainPanel.topLeft.transform.localPosition = new Vector3(-MapConfig.V_width / 2, MapConfig.V_height / 2, 0);
			MainPanel.topRight.transform.localPosition = new Vector3(MapConfig.V_width / 2, MapConfig.V_height / 2, 0);
			MainPanel.topMiddle.transform.localPosition = new Vector3(0, MapConfig.V_height / 2, 0);
			MainPanel.bottomLeft.transform.localPosition = new Vector3(-MapConfig.V_width / 2, -MapConfig.V_height / 2, 0);
			MainPanel.bottomRight.transform.localPosition = new Vector3(MapConfig.V_width / 2, -MapConfig.V_height / 2, 0);
			MainPanel.bottomMiddle.transform.localPosition = new Vector3(0, -MapConfig.V_height / 2, 0);
		}

		private void initClickLayer()
		{
			// The scene must contain a GameObject named mapClick. GameObject.Find returns null
			// otherwise, and AddComponent on it would throw.
			GameObject go = GameObject.Find("mapClick");
			BoxCollider collider = go.AddComponent<BoxCollider>();

			FpsControl mcBehavior = go.AddComponent<FpsControl>();

			collider.isTrigger = true;
			collider.center = new Vector3(0, 0, 0);
			// A fixed 1500x1000 box, centred on mapClick, defines the area where clicks reach
			// onClick.
			collider.size = new Vector3(1500, 1000, 0);
			GlobalVar.mapClickCollider = collider;

			UIEventListener listener = UIEventListener.Get(go);
			listener.onClick = this.onClick;
		}
		/// <summary>
		/// Resets the three selection flags first, then ignores the click while the last attack is
		/// younger than FightControl.STOP_INTERVAL. Otherwise it pauses auto-hook and then either
		/// selects the thing under the cursor or walks the player to the clicked map point.
		/// </summary>
		private void onClick(GameObject go)
		{
			isMapClick = false;
			isSelectObject = false;
			isSelecteFromRankPanel = false;
			if (Time.realtimeSinceStartup - FightControl.attackTime < FightControl.STOP_INTERVAL)
			{
				return;
			}
			HookControl.Instance.Pause();
			if (ThingUtil.isWatchStatue) return;
			if ((!MoveUtil.canMove()) || GlobalVar.isDramaing)
			{
				// The hook is paused above. If movement is blocked outside a drama, it is resumed
				// once after 3 seconds so auto-hook does not stay paused.
				if (HookControl.Instance.isPause && !GlobalVar.isDramaing)
					FrameTimerManager.getTimer("default").add(3, 1, HookControl.Instance.Resume, null);
				return;
			}
			Vector2 pos = new Vector2();
			// Screen to map: dividing by scaleRatio gives view units, and multiplying by 340/320
			// gives camera units. For y, bottom-up pixels are flipped to top-down and divided by
			// 0.642. With scaleRatio 1.6875, mouse x 1687.5 gives 1000 view units, then 1062.5,
			// then that plus x.
			pos.x = x + Input.mousePosition.x * CAMERA_SIZE / GlobalVar.scaleRatio / 320;
			pos.y = y + ((Screen.height - Input.mousePosition.y) * CAMERA_SIZE / GlobalVar.scaleRatio / 320) / 0.642f;

			if (ThingUtil.onMouseDown(Input.mousePosition))
			{
				isSelectObject = true;
				isAutoSelectThing = true;
			}
			else
			{
				WarmTip.GetInstance().ActiveArrow(true,pos.x,pos.y);
				if (SkillPrepare.instance != null)
				{
					SkillPrepare.instance.stop(false, true);
				}
				if(BattleMode.Instance != null)BattleMode.Instance.IsActive = false;

				WorldMapUtil.endPoint = null;
				_rolePlayer.moveToObject(pos, (GlobalVar.hooking ? RolePlayer.HOOK : RolePlayer.SCENE));
			}

		}
		private void initCamera()
		{
			main_camera = Camera.main;
			main_camera.nearClipPlane = -500;
			main_camera.backgroundColor = Color.black;

			// Half the view height in camera units, using integer math: a 640-high view gives
			// 320*340/320 = 340.
			main_camera.orthographicSize = MapConfig.V_height / 2 * CAMERA_SIZE / 320;
		}
		/// <summary>
		/// Runs on a per-scene timer. It turns the joystick direction into a walk target 12 scaled
		/// cells away. For players at level 33 or below, it also sends hideTaskTishi after the
		/// mouse has been still for over 5 seconds.
		/// </summary>
		private void handleJoyRequests()
		{
            if (PlayerData.getInstance().data.lvl <= 33)
            {
                if (Input.mousePosition.x != mouseX || Input.mousePosition.y != mouseY)
                {
                    mouseX = Input.mousePosition.x;
                    mouseY = Input.mousePosition.y;
                    lastTime = Time.realtimeSinceStartup;
                    showTip = false;
                }
                else
                {
                    if ((Time.realtimeSinceStartup - lastTime) > 5)
                    {
                        // The showTip latch means the notification is sent once per idle stretch;
                        // any mouse movement resets it.
                        if (!showTip) AppFacade.getInstance().SendNotification("hideTaskTishi", true);
                        showTip = true;
                    }
                }
            }
			if (Time.realtimeSinceStartup - FightControl.attackTime < FightControl.STOP_INTERVAL)
			{
				return;
			}
			float x = Joystick.position.x;
			float y = Joystick.position.y;
			// Stick released: paths are cleared only when the previous stored direction had both
			// axes nonzero. The stored direction is then zeroed so the clear happens once.
			if (x == 0 && y == 0)
			{
				if (last_touchKey_x != 0 && last_touchKey_y != 0)
				{
					_rolePlayer.walkingPath.Clear();
					if (_rolePlayer.myPet != null)
					{
						GlobalVar.canPetMove = false;
						_rolePlayer.myPet.walkingPath.Clear();
					}
				}
				last_touchKey_x = 0;
				last_touchKey_y = 0;
				return;
			}
			if (!MoveUtil.canMove() || GlobalVar.isDramaing) return;
			float time = Time.realtimeSinceStartup;
			// Holding the same direction does not replan while the walking path or the queued
			// points still hold at least 4 entries, so the path is not rebuilt every tick.
			if (x == last_touchKey_x && y == last_touchKey_y && (_rolePlayer.walkingPath.Count >= 4 || _rolePlayer.nextPointAry.Count >= 4)) {
                return;
			}
            lastHandleTime = time;
			last_touchKey_x = x;
			last_touchKey_y = y;

			Vector2 aimPos = _rolePlayer.targetTilePoint;

			// Each offset is the unit direction times cellWidth, truncated to int, then multiplied
			// by 12. With cellWidth 20 and a diagonal push (x = y): 20*0.7071 = 14.14, truncated
			// to 14, gives 168 on each axis.
			int sx = (int)(MapConfig.cellWidth * x / Mathf.Sqrt(x * x + y * y)) * 12;
			int sy = (int)(MapConfig.cellWidth * y / Mathf.Sqrt(x * x + y * y)) * 12;
			// Every branch adds sx to x and subtracts sy from y, because map y grows downward
			// while joystick y grows upward.
			if (x > 0)
			{
				if (y > 0)
				{
					aimPos.x = aimPos.x + sx;
					aimPos.y = aimPos.y - sy;
				}
				else
				{
					aimPos.x = aimPos.x + sx;
					aimPos.y = aimPos.y - sy;
				}
			}
			else
			{
				if (y > 0)
				{
					aimPos.x = aimPos.x + sx;
					aimPos.y = aimPos.y - sy;
				}
				else
				{
					aimPos.x = aimPos.x + sx;
					aimPos.y = aimPos.y - sy;
				}
			}

			// Clamps the target to 0..MapConfig.width and 0..MapConfig.height so the requested
			// point stays on the map.
			if (aimPos.x < 0)
			{
				aimPos.x = 0;
			}
			else if (aimPos.x > MapConfig.width)
			{
				aimPos.x = MapConfig.width;
			}

			if (aimPos.y < 0)
			{
				aimPos.y = 0;
			}
			else if (aimPos.y > MapConfig.height)
			{
				aimPos.y = MapConfig.height;
			}
			_rolePlayer.moveToObject(aimPos,RolePlayer.SCENE);
			// Manual steering pauses auto-hook and hides the WarmTip tip.
			HookControl.Instance.Pause();
			WarmTip.GetInstance().Show(TipOption.None, false);
		}
		private void initMainUI()
		{
			GlobalVar.mainPanel = new MainPanel();
		}



		/// <summary>
		/// 进入场景怪物模型路径地址
		/// </summary>
		/// <param name="modelPath"></param>
		public void enterMonsterModelPath(String modelPath)
		{
			// Paths are kept, duplicates included, until the next sceneChange. There
			// removeMonsterModelPath releases each one through LoadManager and empties the list.
			_monster_modelPath_list.Add(modelPath);
		}

		/// <summary>
		/// 移除怪物模型缓存
		/// </summary>
		private void removeMonsterModelPath()
		{
			for (int i = 0; i < _monster_modelPath_list.Count; i++)
			{
				LoadManager.getInstance().removeResource(_monster_modelPath_list[i]);
			}
			_monster_modelPath_list.Clear();
		}




		/// <summary>
		/// 进入场景怪物特效地址
		/// </summary>
		/// <param name="effect"></param>
		public void enterMonsterEffect(String effect)
		{
			// Released together with the model paths on the next sceneChange.
			_monster_effect_list.Add(effect);
		}

		/// <summary>
		/// 移除怪物特效缓存
		/// </summary>
		private void removeMonsterEffect()
		{
			for (int i = 0; i < _monster_effect_list.Count; i++)
			{
				LoadManager.getInstance().removeResource(_monster_effect_list[i]);
			}
			_monster_effect_list.Clear();
		}

		/// <summary>
		/// 场地修改
		/// </summary>
		/// <param name="sceneID"></param>
		public void sceneChange(int sceneID)
		{
			// The teardown sits in a try with an empty catch. A failing step skips the remaining
			// teardown steps, but the map load below still starts.
			try
			{
				LoadingScreen.isChangeScene = true;
				LoadingScreen.getInstance().show(1, 0);
				//屏幕纯黑，为了首次登陆前二个关卡
				if (_rolePlayer == null && PlayerData.getInstance().data.lvl == 1)
					UICreate.create<BlackScreenPopup>(DataUtils.getAnchorUIGo);
				//关闭上个场景加载
				if (_rolePlayer != null)
				{
					_rolePlayer.stopWalking();
				}
				_mapDraw.clear();
				//清除掉logo图
				if (ImageOperaAlert.IsShow)
					ImageOperaAlert.getInstance().dispose();
				FactionUtil.ShowActivityTime(0, false);
				FactionUtil.removeFightExits();
				LastFightUtil.reback();
				HolyFlamePanel.Destroy();
				NewBieWindow.destory();


				HookControl.Instance.Reset(true);
				GlobalVar.thingContainer.dispose();
				AudioManager.disposeAllSceneSound();
				EffectManager.getInstance().destroyAll();
				MapConfig.currSceneId = sceneID.ToString();
				_mapDraw.change(MapConfig.currSceneId);
				removeMonsterModelPath();
				removeMonsterEffect();
				//清空选中
				FightConfig.selectedId = 0;
				PlayerDeadWindow3.killedData = null;
				LoadManager.getInstance().RemoviAllResouces();
				// LoadManager resources are dropped first, then Unity unloads unused assets and
				// the GC runs, so the old scene's memory is freed before the new map loads.
				Resources.UnloadUnusedAssets();
				GC.Collect();
				if (SettingData.getInstance().VoData.isShieldMap)
				{
					LoadingScreen.getInstance().setPrgress(Lang.getValue("107480"), 45);
				}
			}
			catch (Exception)
			{
			}
			// mapData must be assigned before LoadMpt, because the completion callback mptComplete
			// reads this field.
			mapData = new MapData();
			mapData.mapId = sceneID;
			// All world-boss dungeons load the same fixed map file; every other scene builds its
			// path from MapUtil.getSceneSrc.
			if (FuBenUtil.isWorldBossFuBen(sceneID))
			{
				LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s40001/s40001_2.mpt"), mptComplete, null, null, null, 2);
			}
			else
			{
				LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s" + MapUtil.getSceneSrc(sceneID) + "/s" + MapUtil.getSceneSrc(sceneID) + ".mpt"), mptComplete, null, null, null, 2);
			}

		}
		private void mptComplete(LoadParam param)
		{
			// Parses the loaded bytes, registers the result with MapResource and publishes it as
			// MapUtil.mapData before the scene is set up.
			mapData.read(param.byteArr, true);
			MapResource.getInstace().addMapData(mapData);
			MapUtil.mapData = mapData;
			dataLoadCompleteHandler();
		}

		/// <summary>
		/// 视图数据加载完成
		/// </summary>
		private void dataLoadCompleteHandler()
		{
			// Loading-screen progress here, and hiding the screen below, only happen when
			// isShieldMap is set.
			if (SettingData.getInstance().VoData.isShieldMap)
			{
				LoadingScreen.getInstance().setPrgress(Lang.getValue("107481"),98);
			}

			isInitialize = true;

			try
			{
				// Scene 10000 starts MapMove. Every other scene stops it and sets the map draw
				// offset to 100.
				if (MapConfig.currSceneId == "10000")
				{
					MapMove.getInstance().start();
				}
				else
				{
					_mapDraw._VIEWOFFST = 100;
					MapMove.getInstance().stop();

				}
				_mapDraw.parent.transform.localPosition = Vector3.zero;
				_mapDraw.loadMiniMap();
				_mapDraw.filterMap();
				GlobalVar.thingContainer.sceneChanged();
				// The first load creates the player. Later loads only move the existing player to
				// its stored tile and refresh its scene position.
				if (_rolePlayer == null) initPlayer();
				else
				{
					_rolePlayer.setTitlePoint(_rolePlayer.data.px, _rolePlayer.data.py);
					_rolePlayer.updateSceneXY();
				}
			}
			catch (Exception)
			{

			}
			if (SettingData.getInstance().VoData.isShieldMap)
			{
				LoadingScreen.getInstance().hide();
			}
			RolePlayer.isExit = false;
			FightConfig.selectedId = 0;
			AppFacade.getInstance().SendNotification("sceneEnter");
			// These timers are added on every scene entry. Scene 40003 uses autoSelectEnemy and
			// all other scenes use autoSelectThing; the other selector is removed before the
			// chosen one is added.
			FrameTimerManager.getInstance("default").add(4, 0, handleJoyRequests);
			FrameTimerManager.getInstance("default").add(30, 1, switchUI);
			if (PlayerData.getInstance().data.sceneId == 40003) 
			{
				FrameTimerManager.getInstance("default").remove(autoSelectThing);
				FrameTimerManager.getInstance("default").add(10, 0, autoSelectEnemy);
			}
			else
			{
				FrameTimerManager.getInstance("default").remove(autoSelectEnemy);
				FrameTimerManager.getInstance("default").add(2, 0, autoSelectThing);
			}
		}
		private void switchUI()
		{
			try
			{
				// Any exception is swallowed here, including int.Parse failing on a non-numeric
				// currSceneId.
				FuBenUtil.getInstance().updateScene(int.Parse(MapConfig.currSceneId));
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// 自动选中敌人
		/// </summary>
		public void autoSelectEnemy()
		{
			// Selector used in scene 40003. A current USER selection is kept only while it is
			// alive and within 570; any other kind of selection is dropped. New users are picked
			// only when not hooking.
			if (_rolePlayer == null) return;
			if (HookControl.isAutoProduce || isSelectObject || isSelecteFromRankPanel) return;
			//先尝试取出当前选中的玩家
			ThingPlayer tar2;
			if (FightConfig.selectedId > 0)
			{
				tar2 = ThingUtil.getThingById(FightConfig.selectedId);
				if (tar2 == null)
				{
					FightConfig.selectedId = 0;
					AppFacade.getInstance().SendNotification("hideNpcHead");
					return;
				}
				// Whether the USER selection is kept or dropped, the method returns, so a
				// replacement can be picked on a later tick at the earliest.
				if (tar2.data.kind == AnKind.USER)
				{
					if (Vector2.Distance(tar2.currentPoint, _rolePlayer.currentPoint) > MONSTER_RANGE || ((AnimalPlayer)tar2).isDead)
					{
						//超出怪物监测区域  移除
						tar2.selected = false;
						FightConfig.selectedId = 0;
					}
					return;
				}
				else
				{
					tar2.selected = false;
					FightConfig.selectedId = 0;
				}
			}
			//挂机状态只选中玩家 
			if (GlobalVar.hooking)
			{
				return;
			}

			AppFacade.getInstance().SendNotification("hideNpcHead");

			// The candidate from TabThing is selected only if it is alive, initialized, in view,
			// outside base scenes, attackable, within MONSTER_RANGE and allowed by
			// MainWinUtil.canSelected; otherwise nothing is selected this tick.
			tar2 = TabThing.getInstance().nextThing(AnKind.USER, true);
			if (tar2 != null)
			{
				var userp = (UserPlayer)tar2;

				if (!userp.isDead && tar2.isInitComplete && tar2.inView)
				{
                    if (!MapUtil.isBaseScene(PlayerData.getInstance().data.sceneId)
                        && GlobalVar.fight.canAttack(tar2, 0) && Vector2.Distance(tar2.currentPoint, _rolePlayer.currentPoint) <= MONSTER_RANGE && MainWinUtil.canSelected(tar2.data))
                    {
					FightConfig.selectedId = tar2.data.roleId;
					tar2.selected = true;
						AppFacade.getInstance().SendNotification("showNpcHead", tar2.data);
                    }
				}
			}
		}
		/// <summary>
		/// 自动选择NPC或怪物
		/// </summary>
		public void autoSelectThing()
		{
			//数据加载完成  or 挂机状态
			if (_rolePlayer == null || !isAutoSelectThing||GlobalVar.hooking) return;
			// The method first checks the current selection, then tries the next monster, then the
			// next user. A kept selection or a successful pick ends it.
			ThingPlayer tar1;
			if (FightConfig.selectedId > 0)
			{
				tar1 = ThingUtil.getThingById(FightConfig.selectedId);
				if (tar1 == null)
				{
					FightConfig.selectedId = 0;
					AppFacade.getInstance().SendNotification("hideNpcHead");
					return;
				}
				// Marks a selection that isn't flagged yet as selected and shows its head panel.
				if (!tar1.selected)
				{
					tar1.selected = true;
					AppFacade.getInstance().SendNotification("showNpcHead", tar1.data);
				}

				if (tar1.data.kind == AnKind.NPC)
				{
					// 超出NPC监测区域  移除
					if (Vector2.Distance(tar1.currentPoint, _rolePlayer.currentPoint) > NPC_RANGE)
					{			
						tar1.selected = false;
						FightConfig.selectedId = 0;
					}

				}
				else if (tar1.data.kind == AnKind.MONSTER)
				{
					// 怪物超出怪物监测区域  移除
					if (Vector2.Distance(tar1.currentPoint, _rolePlayer.currentPoint) > MONSTER_RANGE || ((AnimalPlayer)tar1).isDead)
					{
						tar1.selected = false;
						FightConfig.selectedId = 0;
					}
				}else if (tar1.data.kind == AnKind.USER)
				{
					// 玩家超出监测区域  移除
					if ((Vector2.Distance(tar1.currentPoint, _rolePlayer.currentPoint) > MONSTER_RANGE || ((AnimalPlayer)tar1).isDead)&& FriendUtil.nearId == 0)
					{
						tar1.selected = false;
						FightConfig.selectedId = 0;
					}
				}
			}
			if (FightConfig.selectedId > 0)
			{
				return;
			}
			//取消选中遗留文本
			AppFacade.getInstance().SendNotification("hideNpcHead");
			tar1 = TabThing.getInstance().nextThing(AnKind.MONSTER, true);
			if (tar1 != null)
			{
				var monsterPlayer = (AnimalPlayer)tar1;
				if (!monsterPlayer.isDead && tar1.isInitComplete && tar1.inView) 
				{
					// Both halves require a distance of at most MONSTER_RANGE, so collectable and
					// non-collectable monsters are treated alike.
					if((FightControl.canCollect(tar1.data.cid) && Vector2.Distance(tar1.currentPoint, _rolePlayer.currentPoint) <= MONSTER_RANGE) || (!FightControl.canCollect(tar1.data.cid)  && Vector2.Distance (tar1.currentPoint, _rolePlayer.currentPoint) <= MONSTER_RANGE))
					{
						FightConfig.selectedId = tar1.data.roleId;
						tar1.selected = true;
						AppFacade.getInstance().SendNotification("showNpcHead", tar1.data);
						return;
					}
				}

			}
			tar1 = TabThing.getInstance().nextThing(AnKind.USER, true);
			if (tar1 != null)
			{
				var userp = (UserPlayer)tar1;

				if (!userp.isDead && tar1.isInitComplete && tar1.inView)
				{
					// When FriendUtil.nearId is nonzero, the user is selected without the
					// canSelected, attack or range checks.
					if (FriendUtil.nearId != 0)
					{
						FightConfig.selectedId = tar1.data.roleId;
						tar1.selected = true;
						AppFacade.getInstance().SendNotification("showNpcHead", tar1.data);
						return;
					}
                    if (MainWinUtil.canSelected(tar1.data) && GlobalVar.fight.canAttack(tar1,0) && isInSelectArea(tar1))
                    {
						// In scene 60100, a user whose avatar has no BoxCollider is not selected.
						if(MapConfig.currSceneId == "60100" && tar1.avatar.GetComponent<BoxCollider>() == null) 
							return;
						FightConfig.selectedId = tar1.data.roleId;
						tar1.selected = true;
						AppFacade.getInstance().SendNotification("showNpcHead", tar1.data);
                    }
				}
			}
		}

		bool isInSelectArea(ThingPlayer thing)
		{
			// Scenes 30102 and 50001 widen the user range from 570 to 1000.
			float range = MONSTER_RANGE;
			switch (PlayerData.getInstance().data.sceneId)
			{
				case 30102:
				case 50001:
					range = 1000;
					break;
			}
			return Vector2.Distance(thing.currentPoint, _rolePlayer.currentPoint) <= range;
		}
		/// <summary>
		/// 移动到点
		/// </summary>
		/// <param name="endPoint"></param>
		public void moveTo(Vector2 endPoint)
		{
			//移动到MT点的过程中可点鼠标停止
			if (isMapClick) { WorldMapUtil.setEndVo(new BaseVo() { posX = (int)endPoint.x, posY = (int)endPoint.y, sceneId = PlayerData.getInstance().data.sceneId }); }
			// changePath runs before planning. A null path means no route was found, and
			// onReachTarget handles that case.
			_rolePlayer.changePath();
			ArrayList path = MoveUtil.gotoPoint(_rolePlayer.targetTilePoint, endPoint);
			if (path != null)
			{
				// Drops the first entry, so the walk begins at the second point MoveUtil.gotoPoint
				// returned.
				path.RemoveAt(0);
				moveRoleByPath(path);
			}
			else _rolePlayer.onReachTarget();
		}
		/// <summary>
		/// 移动到点
		/// </summary>
		/// <param name="endPoint"></param>
		public void moveToForMiniMap(Vector2 endPoint)
		{
			isMapClick = true;
			_rolePlayer.moveToObject(endPoint,RolePlayer.SCENE);
		}
		/**根据路径移动主角*/
		public void moveRoleByPath(ArrayList path)
		{
			if (path != null)
			{
				_rolePlayer.walking(path);
			}
		}

		/// <summary>
		/// 初始化主角视图
		/// </summary>
		public void initPlayer()
		{
			// RolePlayer.getInstance supplies the player. It gets the current PlayerData, is
			// placed, added to ThingUtil and stopped, and depth sorting is flagged. Then a batch
			// of notifications is sent, with pack types 1, 2, 5, 6 and 7 requested one by one.
			_rolePlayer = RolePlayer.getInstance();
			_rolePlayer.initThingData(PlayerData.getInstance().data);

			_rolePlayer.updateSceneXY();
			ThingUtil.add(_rolePlayer);
			_rolePlayer.stopMove();
			ThingUtil.isDepthSort = true;
			ThingUtil.isMoveChage = true;

			AppFacade.getInstance().SendNotification("sGetPackInfo", 1);
			AppFacade.getInstance().SendNotification("sGetPackInfo", 2);
			AppFacade.getInstance().SendNotification("sGetPackInfo", 5);
			AppFacade.getInstance().SendNotification("sGetPackInfo", 6);
			AppFacade.getInstance().SendNotification("sGetPackInfo", 7);
			AppFacade.getInstance().SendNotification("sGetMountInfo");
			AppFacade.getInstance().SendNotification("sGetPlayerPropertyInfo");
			AppFacade.getInstance().SendNotification("sGoodFriendInfo");
			AppFacade.getInstance().SendNotification("sGetActivityListInfo");
			PlayerConnect.sMainAllSkillList();
			AppFacade.getInstance().SendNotification("s_buff");
			AppFacade.getInstance().SendNotification("sSkillList");
			AppFacade.getInstance().SendNotification("sHookingInfo");
			AppFacade.getInstance().SendNotification("sGetOpenedModules");
			AppFacade.getInstance().SendNotification("sVipInfo");

		}

		/// <summary>
		///  设置视图的聚焦点
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void setViewCenter(float x, float y)
		{
			// Stores the point onClick uses as its coordinate origin, then updates SceneRange and
			// the map drawing.
			this.x = x;
			this.y = y;
			SceneRange.updateViewRange(x, y);
			_mapDraw.setViewCenter(x, y);
		}
		/// <summary>
		/// 检测咕噜包
		/// </summary>
		/// <param name="seTime"></param>
		/// <param name="msec"></param>
		public void testChangeTime(int seTime, int msec)
		{
			// The first call only records a baseline. Later calls compare server-reported elapsed
			// ms with local elapsed ms. For example, the server advancing 1 s with equal msec
			// while 0.3 s passes locally gives |1000 - 300| = 700 > 500, which counts one drift.
			if (_beginTime == 0)
			{
				GlobalVar.server_tick = seTime;
				_beginTime = Time.realtimeSinceStartup;
				_last_msec = msec;
			}
			else
			{
				if (DataUtils.absFloat((seTime - GlobalVar.server_tick)*1000 + (msec - _last_msec) - ((Time.realtimeSinceStartup - _beginTime)*1000)) > spd)
				{
					_num++;
					// From the fourth drift on, calls return before the baseline is updated, so
					// later comparisons are measured from the last accepted sample.
					if (_num > 3)
					{
						return;
					}
				}
				GlobalVar.server_tick = seTime;
				_beginTime = Time.realtimeSinceStartup;
				_last_msec = msec;
			}
		}

		private void onReconnect()
		{
			Application.LoadLevel("AutoUpdate");
		}
		public void destroy()
		{
			// With _rolePlayer null, the next sceneChange is treated as a first entry: a black
			// screen at level 1, and initPlayer after loading. The auto-select timers return early
			// until then.
			_rolePlayer = null;
		}
	}
}
