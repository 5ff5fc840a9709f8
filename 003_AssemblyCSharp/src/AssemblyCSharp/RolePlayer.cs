/*
 * Drives the locally controlled player: it picks targets, walks toward them, reports each walked
 * stretch to the server, and runs the action chosen for a target once it is close enough. A click
 * goes through clickThing into moveToObject, which stores the target in _movingTarget and the
 * action code in _actionType. moveToObject then either calls onReachTarget at once or asks
 * GlobalVar.gameWorld to walk there. While walking, walkStart and walkGridStart batch path points
 * for moveToServer, and nextPathPoint and walkEnd compare the distance left with getAttackDis to
 * decide when to call onReachTarget. Each move tick also scrolls the view and checks exits, scene
 * effects and jump points, and dead() picks the death window for the current scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace AssemblyCSharp
{
	/// <summary>
	/// Single local player. It adds itself as a follower of an AnimalPlayer target in moveToObject
	/// and removes itself again in onReachTarget or cancelAutoPath.
	/// </summary>
	public class RolePlayer: UserPlayer,IFollower
	{
		public const int HERO_UP = 0;
		public const int HERO_RIGHT = 1;
		public const int HERO_DOWN = 2;
		public const int HERO_LEFT = 3;
		/// <summary>
		/// Base id of the jump-point things that checkJump looks up: ids 100 to 104.
		/// </summary>
		private const int ROLE_OFFST = 100;

		/// <summary>
		/// Action codes kept in _actionType. onReachTarget branches on them, and getAttackDis turns
		/// them into a stopping distance.
		/// </summary>
		public static int NONE = 0;
		public static int FIGHT = 1;
		public static int FIGHTING = 2;
		public static int PRODUCE = 3;
		public static int FOLLOW = 4;
		public static int VIEW = 5;
		public static int SCENE = 6;
        public static int NPC_TALK = 7;
		public static int HOOK = 8;
		public static int JUPM = 9;
        public static int ACTIVITY_THING = 10;
        public static int RUSH = 11;
		public static int PRODUCE_HOOK = 12;
		public static int SAVE = 13;


		/*加急快件NPCID*/
		public const long FactionExpressNPC_ID = 803040103;
		/// <summary>
		/// Npc ids compared with FightConfig.selectedId in the NPC_TALK branch of onReachTarget,
		/// each of which opens its own window instead of the generic npc talk.
		/// </summary>
		public const long DeliveryReceiveNpcId = 803040101;

		public const long LoopTaskNpcId = 801040020;

		public const long TrialTaskNpcId = 801040021;

		public const long WarehouseNpcId = 801040019;

		public const long MarryNpcId = 801030012;

		private const long SwornNpcId = 803040105;

		private const int StatueNpcId = 10000001;

		private const int killPeopleId = 804000701;

		/// <summary>
		/// Squared distance (95 * 95 = 9025), compared against sqrMagnitude in checkExits so that
		/// no square root is needed.
		/// </summary>
		private const float DISTANCE_95 = 9025;
		/// <summary>
		/// Set by getInstance and cleared by dispose.
		/// </summary>
		private static RolePlayer _instance;
		/// <summary>
		/// Maps an action code to a stopping distance in map cells; getAttackDis multiplies it by
		/// MapConfig.cellWidth.
		/// </summary>
		private Dictionary<int, int> distanceList;
		public FightControl fight;
		public ThingPlayer clcikThingInfo;
		public int state = 0;
		/// <summary>
		/// Set true by checkExits whenever no exit is near the target tile; the exit effect plays
		/// only while it is true.
		/// </summary>
		public static bool isExit = false;
		/// <summary>
		/// After a jump notification is sent, isOutJump blocks further jumps until the player has
		/// moved away from the jump points. timeCount counts the checks made while the player is
		/// still near exactly one point.
		/// </summary>
		public static bool isOutJump = false;
		public static int timeCount = 0;
		/// <summary>
		/// Path that arrived during an attack; moveOnTimer replays it and then clears it.
		/// </summary>
		private ArrayList _tempPointAry = new ArrayList();
		/// <summary>
		/// Reused buffer of the points handed to moveToServer; every writer clears it first.
		/// </summary>
		private ArrayList _pointArr = new ArrayList();
		private int _attackDis = 2;
		private PlayerClick _playerClick;
		/// <summary>
		/// Grid steps walked since the last batch went to the server. walkGridStart sends a new
		/// batch when a step begins with this at 2.
		/// </summary>
		private int _step;
		/// <summary>
		/// Boxed target: a ThingPlayer, Vector2, AutoRouteVO or BaseVo. Position lookups test each
		/// of these types in turn.
		/// </summary>
		private object _movingTarget;
		/// <summary>
		/// Role id of the leader that was lost, set by onTargetDead and onTargetGone and reset to 0
		/// by cancelAutoPath.
		/// </summary>
		private long _trackingId;
		private	int _actionType;
		public Vector2 targetPoint;
		/// <summary>
		/// True when the last batch already reached the end of the path, so walkGridStart sends no
		/// closing batch.
		/// </summary>
		private bool _move_to_server_over = false;
 
		/// <summary>
		/// _effect is the spawned scene effect and effect is the ScData it came from. Its srcCid
		/// gives the bundle path used both to load and to release the effect.
		/// </summary>
		private GameObject _effect;
		private ScData effect = null;
		/// <summary>
		/// Set when a scene effect is loaded and cleared in UnloadSceneEffect, so standing in the
		/// same zone does not load the effect again.
		/// </summary>
		private bool isTrigger = false;
		private bool isShieldSelfEffect = false;

		/// <summary>
		/// Role id of the last clicked thing; clickThing uses it to notice that the selection has
		/// changed.
		/// </summary>
		public static long selectId = 0;
		/// <summary>
		/// The constructor does not set _instance itself. When an instance already exists it
		/// returns before creating fight, _playerClick and distanceList, so that object keeps those
		/// fields null.
		/// </summary>
		public RolePlayer()
		{
			if(_instance != null) return;
			GlobalVar.player = this;
			
			fight = new FightControl(this);
			fight.create();
			_playerClick = new PlayerClick(this);
			
			distanceList = new Dictionary<int, int>();
			distanceList[PRODUCE] = 3;
			distanceList[PRODUCE_HOOK] = 3;
			distanceList[FOLLOW] = 10;
			distanceList[VIEW] = 3;
            distanceList[NPC_TALK] = 3;
			distanceList[HOOK] = 2;
		}

		/// <summary>
		/// Creates the instance on the first call; later calls return the same object until dispose
		/// resets it.
		/// </summary>
		public static RolePlayer getInstance()
		{
			if (_instance == null) {
				_instance = new RolePlayer ();
			}
			return _instance;
		}

		public override void loadBodyComplete(LoadParam param)
		{
			base.loadBodyComplete(param);
			// UI preview models skip the camera so the world camera keeps following the real
			// player.
			if (usData.IsUI)
				return;
			CameraControl.Instance.SetFollowTarget(root.transform);

		}

		/// <summary>
		/// Empty body, so the base collider setup does not run for this player.
		/// </summary>
		protected override void initBoxCollider(){}

		protected override void initMounts()
		{
			// Mounts only once loading has finished and the player is not already riding, so a
			// repeated call does not mount twice.
			if (roleData.mountsData != null && isInitComplete && !isMount) {
				rideOnMounts(roleData.mountsData);
			}
		}

		protected override void initMountsCollider() {}


		public MyPet myPet
		{
			get { return pet as MyPet; }
		}
		public override void CallOutPet(Pet data)
		{
			base.CallOutPet(data);
			
		}

	    public override void loadMountsComplete(LoadParam param)
		{
			base.loadMountsComplete(param);
		}

		/// <summary>
		/// After the base rebuilds the body, the camera is pointed at root again.
		/// </summary>
		public override void changeBody()
		{
			base.changeBody();

            CameraControl.Instance.SetFollowTarget(root.transform);
		}

		/// <summary>
		/// Replays and then clears the path that walking buffered during an attack. It returns
		/// early when MoveUtil.canMove() is true.
		/// </summary>
		private void moveOnTimer()
		{
			if (MoveUtil.canMove()) return;
			if (_tempPointAry.Count > 0) {
				walking(_tempPointAry);
				_tempPointAry.Clear();
			}
		}

		/// <summary>
		/// Starts walking or replaces the current path. An empty path ends the walk at once.
		/// </summary>
		public override void walking(ArrayList paths)
		{
			if (paths.Count == 0) {
				walkEnd ();
				return;
			}

			// While attacking and not turning (_isXuanZhuan), the path is only stored in
			// _tempPointAry and no movement starts.
			if (IsAttacking () && !_isXuanZhuan) {
				_tempPointAry = paths;
				return;
			}

			if(data == null || isDead) return;

			// Both copies are clones, so later changes to the caller's list do not alter the route
			// being walked.
			walkingPath = (ArrayList)paths.Clone();
			GlobalVar.allPlayerWalkingPath = (ArrayList)paths.Clone();

			//单步移动，如果起点为网格中心则构成新的两个网格，起点为网格顶点则构成新的一个网格
			_step = 2;
			// If the player is already moving, only walkingPath is swapped and the current step
			// continues. Otherwise the start depends on roleData.flying.
			if (!_isMove) {
				if(roleData.flying == 0) {
					startMove ();
				}else {
					startFly ();
				}
				nextPathPoint(true);
				direction = _speed.direction;
			}
		}

		/// <summary>
		/// An AutoRouteVO target counts as reached only within getAttackDis of its absolute point;
		/// any other non-null target counts as reached whenever the walk ends.
		/// </summary>
		protected override void walkEnd()
		{
			base.walkEnd();
			FriendUtil.nearId = 0;

			if (_movingTarget != null)
            {
                if(_movingTarget is AutoRouteVO) {
                    if(fight.getDinstance((_movingTarget as AutoRouteVO).absolute) < getAttackDis(_actionType))
                    onReachTarget();
                }else{
                    onReachTarget();
                }

            }

            WarmTip.GetInstance().Show(TipOption.None, false);
		}

		public override void stopWalking()
		{
			base.stopWalking();
			// Clears the batch buffer so that stale points are not resent on the next walk.
			_pointArr.Clear();
		}

		/// <summary>
		/// Runs once per movement tick; it does nothing while _isMove is false.
		/// </summary>
		protected override void onMove ()
		{
			if (!_isMove)
				return;

			base.onMove ();
			updateSceneXY ();
			checkExits();
			checkEffect ();
			if (FuBenUtil.isInXianYuZhengBa) {
				checkJump();
			}
		}

		/// <summary>
		/// Sends the jump notification when the player comes near a jump point. It does nothing for
		/// a dead or jumping player, or outside the two instance types it checks.
		/// </summary>
		public void checkJump()
		{
			if(GlobalVar.player.isDead||isJumping) return;

			List<ThingPlayer> ids = new List<ThingPlayer>();
			//世界boss 特殊判断水波
			if (FuBenUtil.isInXianYuZhengBa || FuBenUtil.isWorldBoss) {
				//获取岩石角色出生点所显示的跳点
				for (int id = ROLE_OFFST; id < ROLE_OFFST+5; id++) {

					// In XianYuZhengBa, id 103 is left out of the jump-point list.
					if (FuBenUtil.isInXianYuZhengBa && id == ROLE_OFFST + 3)
						continue;

					ThingPlayer jumpPoint = ThingUtil.getThingById (id);
					if(jumpPoint != null){
						ids.Add(jumpPoint);
					}
				}
			} else {
				return;
			}

			ThingPlayer point;
			int i = 0;
			int len = 0;

			// num counts points more than 200 away. When all points are that far, the block lifts
			// at once. When all but one are that far, it lifts on the third such check; with 4
			// points and 3 far, timeCount goes 1, 2, 3 and then resets. An empty list also gives
			// num == Count and lifts the block.
			if (isOutJump) {
				int num = 0;
				len = ids.Count;
				i = 0;
				for (; i < len; i++) {
					point = ids[i];

					if (MathUtil.getDistanceByTwoPoint (point.currentPoint, GlobalVar.player.currentPoint) > 200) {
						//滑出
						num++;
					}	
				}

				if (num == ids.Count)
					isOutJump = false;

				if (num == ids.Count - 1){
					timeCount ++;
					if (timeCount >= 3 )
					{
						isOutJump = false;
						timeCount = 0;
					}
				}
					
				if (isOutJump)
					return;
			}



			ThingPlayer t = null;
			int have = 0;
			// have counts how often a strictly closer point turns up while scanning in list order.
			// With distances [50, 80, 30], improvements happen at index 0 and index 2, so have = 2
			// and t = ids[2]. have == 1 means the first point was the nearest.
			if(FuBenUtil.isWorldBoss)
			{
				double distance = 10000000;
				len = ids.Count;
				i = 0;
				for (; i < len; i++) {
					point = ids[i];
					if(distance > MathUtil.getDistanceByTwoPoint(point.currentPoint, GlobalVar.player.currentPoint))
					{
						distance = MathUtil.getDistanceByTwoPoint(point.currentPoint, GlobalVar.player.currentPoint);
						t = point;
						have++;
					}	
				}

				if(t!=null && have == 1)
				{
					// The first-point case jumps when x is past the point's x minus 70 and still
					// short of WorldBossUtil.endPoint.x.
					if(GlobalVar.player.currentPoint.x>DataUtils.absFloat(t._currentPoint.x - 70) )
					{
						if(GlobalVar.player.currentPoint.x<WorldBossUtil.endPoint.x)
						{
							isOutJump = true;
							AppFacade.getInstance().SendNotification("sPlayerJump", new Vector2(((ScData)t.data).endX,((ScData)t.data).endY));
							return ;
						}
					}
				}

				if(t!=null && have == 2)
				{
					// The second-point case is the jump back: x must be below the point's x plus
					// 50 and within 50 of endPoint.x, and no jump happens while hooking.
					if(GlobalVar.player.currentPoint.x<DataUtils.absFloat(t._currentPoint.x + 50))
					{
						if(GlobalVar.player.currentPoint.x>WorldBossUtil.endPoint.x - 50)
						{
							if(GlobalVar.hooking)
								return;
							isOutJump = true;
							AppFacade.getInstance().SendNotification("sPlayerJump", new Vector2(((ScData)t.data).endX,((ScData)t.data).endY));
						}
					}
				}
			}
			else
			{
				// Outside world boss, the first point in list order within 100 triggers the jump
				// to its endX/endY.
				len = ids.Count;
				i = 0;
				for (; i < len; i++) {
					point = ids[i];
					if (MathUtil.getDistanceByTwoPoint (point.currentPoint, GlobalVar.player.currentPoint) < 100) {
						t = point;
						break;
					}	
				}
				
				if (t != null) {
					
					isOutJump = true;
				AppFacade.getInstance().SendNotification("sPlayerJump", new Vector2(((ScData)t.data).endX,((ScData)t.data).endY));
			}
			}
		}

		/// <summary>
		/// Finds the first exit within 95 of the target tile and plays that exit's effect while
		/// isExit is set.
		/// </summary>
		private void checkExits()
		{
			//寻找出口
			ExitData exData = null;
			ExitData _exData;
			int len = GlobalVar.thingContainer.exitData.Count;
			int i = 0;
			for(; i < len; i ++){
				
				_exData = GlobalVar.thingContainer.exitData[i] as ExitData;
				if((_targetTilePoint - new Vector2(_exData.px,_exData.py)).sqrMagnitude <= DISTANCE_95){
					exData = _exData;
					break;
				}
			}
			
			//播放出口特效
			ExitEffect exitEffect;
			if(exData != null){
				
				if(isExit){
					exitEffect = ThingUtil.getThingById(exData.roleId) as ExitEffect;
					if(exitEffect != null)exitEffect.playExit();
				}
			} else {
				isExit = true;
			}
		}

		/// <summary>
		/// Only scenes whose id string starts with '1' are checked. A zone with dir == 0 is the
		/// rectangle from (px, py) to (endX, endY); any other dir is a circle of the given radius,
		/// so radius 5 matches a squared distance below 25. The first matching zone loads its
		/// effect, and it loads only when no effect is already triggered.
		/// </summary>
		private void checkEffect()
		{
			if(MapConfig.currSceneId[0] != '1')
				return;

			bool have = false;
			ScData found = null;
			ScData _effectData;
			int len = GlobalVar.thingContainer.effectData.Count;
			int i = 0;
			for(; i < len; i ++){
				
				_effectData = GlobalVar.thingContainer.effectData[i] as ScData;
				if(_effectData.dir == 0) {
					Rect rect = new Rect(_effectData.px, _effectData.py, _effectData.endX - _effectData.px, _effectData.endY - _effectData.py);
					if(rect.Contains(_targetTilePoint)) {
						have = true;
						found = _effectData;
						break;
					}
				} else {
					if(_effectData.radius * _effectData.radius > (_targetTilePoint - new Vector2(_effectData.px,_effectData.py)).sqrMagnitude)
					{
						have = true;
						found = _effectData;
						break;
					}
				}
			}
			
			if(have){
				if(!isTrigger) {
					isTrigger = true;
					UnloadSceneEffect();
					effect = found;
					LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(effect.srcCid, "sceneEffect"), OnLoadEfffectComplete, null, null, null, LoadPriority.Normal);
				}
			}
		}

		/// <summary>
		/// The effect is first parented to the main camera to reset its local pose there. It is
		/// then moved under the UI root; assigning Transform.parent keeps the world position, so
		/// the camera-relative placement carries over.
		/// </summary>
		private void OnLoadEfffectComplete(LoadParam param)
		{							
			_effect = UnityEngine.Object.Instantiate(param.assetbundle.Load(effect.srcCid, typeof(GameObject))) as GameObject;
			_effect.transform.parent = Camera.main.transform;
			_effect.transform.localScale = Vector3.one;
			_effect.transform.localPosition = Vector3.zero;
			_effect.transform.localEulerAngles = new Vector3(0, 0, 180);
			_effect.transform.parent = DataUtils.getUIRootGo.transform;
			
			EffectUitl.resetShader(_effect.transform);
		}

		/// <summary>
		/// Does nothing when no effect is spawned. The resource path is built from effect.srcCid,
		/// so effect must stay set until removeResource has run.
		/// </summary>
		public void UnloadSceneEffect()
		{
			if(_effect != null)
			{
				isTrigger = false;
            	UnityEngine.Object.Destroy(_effect);
				_effect = null;
				LoadManager.getInstance().removeResource(UrlManager.ModelPath(effect.srcCid, "sceneEffect"));
				effect = null;
			}
		}

		public override void moveAction()
		{
			if(!MoveUtil.canMove())
				return;
			base.moveAction ();
		}

		/// <summary>
		/// Sends the first batch: nextPoint plus the head of _nextPointAry and of walkingPath when
		/// they exist. _step is set to 0, 1 or 2 for 3, 2 or 1 points sent, so the next batch
		/// starts once the sent points have been walked.
		/// </summary>
		protected override void walkStart(Vector2 nextPoint)
		{
			base.walkStart (nextPoint);
			_pointArr.Clear();
			if (walkingPath.Count > 0) {
				_pointArr.Add(nextPoint);
				_pointArr.Add(_nextPointAry[0]);
				_pointArr.Add(walkingPath[0]);
				moveToServer (_pointArr);
				_step = 0;
			} else if (_nextPointAry.Count > 0) {
				_pointArr.Add(nextPoint);
				_pointArr.Add(_nextPointAry[0]);
				moveToServer (_pointArr);
				_step = 1;
			} else {
				_pointArr.Add(nextPoint);
				moveToServer (_pointArr);
				_step = 2;
			}
		}

		/// <summary>
		/// With 3 points sent and _step at 0, grid steps raise it to 1 and then 2, and the third
		/// step sends the next batch.
		/// </summary>
		protected override void walkGridStart(Vector2 nextPoint)
		{
			_pointArr.Clear();
			if(_step == 2) {
				if (walkingPath.Count > 0) {
					_pointArr.Add(nextPoint);
					_pointArr.Add(_nextPointAry[0]);
					_pointArr.Add(walkingPath[0]);
				} else if (_nextPointAry.Count > 0) {
					_pointArr.Add(nextPoint);
					_pointArr.Add(_nextPointAry[0]);
				} else {
					_pointArr.Add(nextPoint);
				}
				_step = 0;

				// When at most one point is left in each queue, this batch reaches the end of the
				// path, so the closing send below is not needed.
				if(walkingPath.Count <= 1 && _nextPointAry.Count <= 1 ) {
					_move_to_server_over = true;
				} else {
					_move_to_server_over = false;
				}
				moveToServer (_pointArr);
			} else {
				// Queues are empty but the last batch did not reach the end. Current target tile
				// and nextPoint are sent, and the method returns without _step++ or the base step.
				if(walkingPath.Count == 0 && _nextPointAry.Count == 0) {
					if(!_move_to_server_over) {
						_pointArr.Add(targetTilePoint);
						_pointArr.Add(nextPoint);
						_step = 0;
						moveToServer (_pointArr);
						return;
					}
				}
			}
			_step ++;
			base.walkGridStart (nextPoint);
		}

		/// <summary>
		/// Does nothing when MoveUtil.canMove() is false. Otherwise it lets the pet move, copies
		/// the points to GlobalVar.playerWalkingPath, and sends them with the facing through
		/// PlayerConnect.sPlayerMove.
		/// </summary>
		private void moveToServer(ArrayList pointArr)
		{

			if(!MoveUtil.canMove())
				return;

			GlobalVar.canPetMove = true;
			GlobalVar.playerWalkingPath = (ArrayList)pointArr.Clone();
			BlockPlayerMove data;
			data.pointArr = pointArr;
			data.toward = direction;
			PlayerConnect.sPlayerMove(data);
		}
	
		/// <summary>
		/// Centres the view on the player, shifted up by 100, and clamps it to the map edges. A map
		/// smaller than the screen is centred instead. Example: screen width 1000 and map width
		/// 3000; at x = 200 the offset 300 clamps to 0, and at x = 2900 the offset -2400 would
		/// leave a gap, so it becomes -2000 and is passed on as 2000.
		/// </summary>
		public void updateSceneXY()
		{
			float x = _currentPoint.x;
			float y = (_currentPoint.y)- 100;
			float sceneX;
					
			if(SceneRange.map.width < MapConfig.M_width) {
				sceneX = (MapConfig.M_width - SceneRange.map.width)/2;
			} else {
				sceneX = MapConfig.M_width/2 - x;
				if(sceneX > 0) {
					sceneX = 0;
				} else if(SceneRange.map.width + sceneX < MapConfig.M_width) {
					sceneX = MapConfig.M_width - SceneRange.map.width;
				}
			}
			
			float sceneY ;
			if(SceneRange.map.height < MapConfig.M_height) {
				sceneY = (MapConfig.M_height - SceneRange.map.height)/2;
			} else {
				sceneY = MapConfig.M_height/2 - y;
				if(sceneY > 0) {
					sceneY = 0;
				} else if(SceneRange.map.height + sceneY < MapConfig.M_height) {
					sceneY = MapConfig.M_height - SceneRange.map.height;
				}
			}

			sceneX = DataUtils.absFloat(sceneX);
			sceneY = DataUtils.absFloat(sceneY);
			GlobalVar.gameWorld.setViewCenter(sceneX,sceneY);
		}

		public RoleData roleData
		{
			get { return anData as RoleData; }
		}

		/// <summary>
		/// Does nothing for a null target. In scene 40001, other users cannot be clicked. The old
		/// selection is cleared, and the target's kind chooses between walking to it for an action
		/// and handing it to PlayerClick.
		/// </summary>
		public void clickThing( ThingPlayer target ){
			if(target == null) return;

			if(PlayerData.getInstance().data.sceneId == 40001){
				if(target is UserPlayer) // 八仙过海场景不允许获取其它用户的信息 （和烽火可见限制）
					return;
			}

			clcikThingInfo = target;

			// The change check runs before selectId is updated, so a prepared skill stops only
			// when a different thing is clicked.
			if(selectId != 0 && clcikThingInfo.data != null && clcikThingInfo.data.roleId != selectId)
			{
				SkillPrepare.getInstance().stop(false);
			}

			//记录下点击的物体，如果本次和上次的点击对象不同，停止读条行为
			if(clcikThingInfo.data != null)
				selectId = clcikThingInfo.data.roleId;

			if(FightConfig.selectedId > 0)
			{
				ThingPlayer old = ThingUtil.getThingById(FightConfig.selectedId);
				if(old != null)
				{
					old.selected = false;
				}
			}
			// Effects are never stored as the selected id.
			if(target.data.kind != AnKind.EFFECT)
				FightConfig.selectedId = target.data.roleId;

            if (target.data.kind == AnKind.NPC || target.data.kind == AnKind.MONSTER || target.data.kind == AnKind.PET)
                AppFacade.getInstance().SendNotification("showNpcHead", target.data);

			if (target.data.kind == AnKind.NPC){
				moveToObject(target, NPC_TALK);
			}else if(target.data.kind == AnKind.EFFECT){
				moveToObject(target,JUPM);
			}else if(target.data.kind == AnKind.ACTIVITY_THING){
				moveToObject(target, ACTIVITY_THING);
            } else {
				fight.setBasicSkill();
				bool result = _playerClick.clickThing(target);
			}
		}

		/// <summary>
		/// Cancels any current route and attack, stores the target and action, then acts at once if
		/// in range or walks there. A target of any other type leaves targetPoint as it was.
		/// </summary>
		public void moveToObject(object target,int action = 0)
		{
			cancelAutoPath ();
			fight.cancelAttack ();
			WarmTip.GetInstance().Show(TipOption.Walking, false);
			// FIGHTING is turned back into FIGHT so that arrival sends a new attack, and the
			// current skill's range is recorded.
			if(action == FIGHT || action == FIGHTING) {
				if(target is ThingPlayer && fight.canAttack(target as ThingPlayer, 0)){
					action = FIGHT;
					_attackDis = fight.currSkill.attackDis;
				}
			}
			_movingTarget = target;			
			_actionType = action;				
			if (_movingTarget is ThingPlayer) {
				targetPoint = ((ThingPlayer)_movingTarget).currentPoint;
			} else if (_movingTarget is Vector2) {
				targetPoint = (Vector2)_movingTarget;
			} else if (_movingTarget is AutoRouteVO) {
				targetPoint = (_movingTarget as AutoRouteVO).absolute;
			} else if (_movingTarget is BaseVo) {
				targetPoint.x = (_movingTarget as BaseVo).posX;
				targetPoint.y = (_movingTarget as BaseVo).posY;
			}
			
			
			int dis = fight.getDinstance(targetPoint);
			
			//已经在攻击范围内
			if (action != FOLLOW && dis <= getAttackDis(_actionType )) {
  				if(walkingPath.Count > 0 || _nextPointAry.Count > 0 ) {
					_pointArr.Clear();
					_pointArr.Add(currentPoint);
					moveToServer(_pointArr);
				}
				onReachTarget();

			} else {
				// For a monster in melee with a rush skill, the player walks when the target is
				// beyond rush range or the path is blocked. A walkable path marks RUSH, so arrival
				// rushes; otherwise the player rushes at once. This branch returns before
				// addFollower.
				if (action == FIGHT && fight.currSkill.rushRange > 0 && _movingTarget is AnimalPlayer
					&& (_movingTarget as AnimalPlayer).data.kind == AnKind.MONSTER
					&& !animationControl.IsRideOnMount() && !IsAttacking()) {
					bool walkAble = MapUtil.CanWalkThePath(currentPoint, targetPoint);
					if(dis > fight.currSkill.rushRange * MapConfig.cellWidth || !walkAble) {
						if(walkAble)
							_actionType = RUSH;
						moveTo(targetPoint, false);
					} else {
						Rush(targetPoint, 6);
					}
					return;

				} else if(action == FOLLOW && dis < getAttackDis(_actionType )){
						return;
					
				} else {
					if (!MoveUtil.canMove())
						return;
					moveTo(targetPoint, false);
				}
			}
			
			// Registers for the target's follower callbacks so that its moves, death or removal
			// come back here.
			if(_movingTarget is AnimalPlayer)
				((AnimalPlayer)_movingTarget).addFollower(this);
		}

		/// <summary>
		/// near is ignored; path finding is done by gameWorld.moveTo.
		/// </summary>
		private void moveTo(Vector2 end, bool near) {
			if(isDead) return;
			GlobalVar.gameWorld.moveTo(end);
		}

		/// <summary>
		/// Runs the stored action once the target is in range. Some branches rewrite _actionType,
		/// which changes what a later arrival does.
		/// </summary>
		public void onReachTarget()
		{
			if(HookControl.Instance.isPause) HookControl.Instance.Resume();
			WarmTip.GetInstance().Show(TipOption.None, false);
			WarmTip.GetInstance().ActiveArrow(false, 0, 0);

			if(GlobalVar.player.usData.mountsData != null && _actionType == SCENE)
				GlobalVar.player.animationControl.SetAction(0, 2, true);

			AnimalPlayer player = _movingTarget as AnimalPlayer;
			// While hooking, the follower link is kept so the player keeps tracking the target.
			if(!GlobalVar.hooking){
				if (player != null) {
					player.removeFollower (this);
				}
			}
			
			if (_actionType == RUSH) {
				if (player != null) Rush(player.currentPoint, 6);
			} else if (_actionType == FIGHT) {
				// While hooking with multi-target enabled, the attack is aimed at the target's
				// tile; otherwise it targets the object and starts the attack timer.
				if(GlobalVar.hooking && FightConfig.useMulit && player != null){ //勾的时候的范围技能(相对好勾怪物)
					FightConfig.mulitSkill(false);
					fight.sendAttack(player.targetTilePoint);
				} else {
					fight.sendAttack(_movingTarget);
					fight.onAttackTimer();
				}
				_actionType = FIGHTING;

			} else if( _actionType == PRODUCE ){

				// Snaps to the target tile before gathering so that the facing is worked out from
				// a tile position.
				_currentPoint = new Vector2(targetTilePoint.x, targetTilePoint.y);
				if (_movingTarget is ThingPlayer) {
					ThingPlayer t = _movingTarget as ThingPlayer;
					direction = MapConfig.getDirectionByPoint( currentPoint, t.currentPoint);
					FightConfig.selectedId = t.data.roleId;
					fight.sendProduce(_movingTarget);
				} else {
					FightConfig.selectedId = 0;
					HookControl.Instance.autoProduce( 10 );
				}

				_actionType = PRODUCE;
			} else if( _actionType == SAVE ){
				_currentPoint = new Vector2(targetTilePoint.x, targetTilePoint.y);
				// The SAVE branch casts without a null check, so SAVE requires a ThingPlayer
				// target.
				ThingPlayer t = _movingTarget as ThingPlayer;
				direction = MapConfig.getDirectionByPoint( currentPoint, t.currentPoint);
				FightConfig.selectedId = t.data.roleId;
				fight.sendPeople(t);
				_actionType = SAVE;
			} else if( _actionType == PRODUCE_HOOK && !GlobalVar.isDramaing) {
				FightConfig.selectedId = 0;
				HookControl.Instance.autoProduce( 10 );
			}else if (_actionType == HOOK)
			{
			    HookControl.Instance.Start();
			}
            else if (_actionType == NPC_TALK)
			{
				if (_movingTarget is ThingPlayer)
                    NpcTalkConfig.selectNpcId = int.Parse((_movingTarget as ThingPlayer).data.cid);
                else if (_movingTarget is AutoRouteVO)
				{
					NpcTalkConfig.selectNpcId = (_movingTarget as AutoRouteVO).thingId;
				}

				// Clears the old highlight when a different npc is now being talked to.
				if(FightConfig.selectedId != NpcTalkConfig.selectNpcId) {
					ThingPlayer oldThing = ThingUtil.getThingById(FightConfig.selectedId);
					if(oldThing != null) {
						oldThing.selected = false;
						FightConfig.selectedId = 0;
					}
				}
				FightConfig.selectedId = NpcTalkConfig.selectNpcId;
				ThingPlayer _targetThing = ThingUtil.getThingById(FightConfig.selectedId);
				if(_targetThing != null && MainWinUtil.canSelected(_targetThing.data))
				{
					_targetThing.selected = true;
					AppFacade.getInstance().SendNotification("showNpcHead", _targetThing.data);
				}

				if(FightConfig.selectedId == LoopTaskNpcId) {
					// The loop task npc sends sLoopTaskState instead of opening the talk window
					// when task 3 is held or the level is above 35.
					if(TaskControl.getInstance().hasTask(3) || usData.lvl > 35)
                    {
						_actionType = SCENE;
						AppFacade.getInstance().SendNotification("sLoopTaskState");
						return;
					}
				}

				if(FightConfig.selectedId == WarehouseNpcId) {
					if(PlayerData.getInstance().data.lvl >= NewBieUtil.openWarehouse) {
						WarehouseUtil.openOnNpc = true;
						MainWinUtil.OpenFunction("Warehouse",true);
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Warehouse"));
					} else {
						OperateAlert.getInstance().show(JsonUtil.getString(MainWinUtil.GetModuleConfig(), "Warehouse.1"));
					}

					return;
				}

				if(FightConfig.selectedId == StatueNpcId)
				{
					StatueRespectPopup.ShowRespectWindow();
					return;
				}

				if(FightConfig.selectedId == killPeopleId)
				{
					if(KillPeopleTalk.HaveBuff())
					{
						KillPeopleTalk.Instance.StartWindow();
						return;
					}
				}

				if(FightConfig.selectedId == TrialTaskNpcId && usData.lvl > 32) {
					PopupUtil.closeAllWin();
					AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseTaskWindow",0,1));
					return;
				}

				//引导中样式不一样,暂时这样处理
				if (DramaPopup.instance == null && FirstTipDialog.instance == null  && ExitTipsPopup.instance == null)
				{
					// During a guide the open windows are left in place.
					if (!NewBieUtil.IsGuiding())
						PopupUtil.closeAllWin();

					if(FightConfig.selectedId == MarryNpcId) {
						_actionType = SCENE;
						if(!MarryUtil.isMarried)
							AppFacade.getInstance().SendNotification("sRequestMarry");
						else if(MarriageConfirmPanel.instance == null)
							UICreate.create<MarriageConfirmPanel>(DataUtils.getMainUIGo, 0, 0, 0);

						return;
					}

					// The sworn npc acts only for a team of more than one member, and only the
					// leader may start it.
					if(FightConfig.selectedId == SwornNpcId && PlayerData.getInstance().data.teamVo.mems.Count > 1) {
						if(!PlayerData.getInstance().data.teamVo.isLeager) {
								OperateAlert.getInstance().show(LanUtil.getValue(110729));
								return;
						}

						_actionType = SCENE;
						PopupUtil.closeAllWin();
						DramaPopup.play("10010");
						UICreate.create<SwornConfirmPanel>(DataUtils.getMainUIGo, 0, 0, 0);
						return;
					}

					if (!NewBieUtil.IsGuiding() && !NewBieWindow.isShow)
						AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk",0,1));
					else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
						NGUIDebug.Log(new object[] { NewBieUtil.curGuideFun });

					//点击加急快件的时候 弹出马车选择
					if (FightConfig.selectedId == FactionExpressNPC_ID)
					{
						FECarChooseView.GetInstance().Show();
						
					}else if(FightConfig.selectedId == DeliveryReceiveNpcId){
						DeliveryNPCTalk.GetInstance().Show();
					}
				}
			}
			else if( _actionType == JUPM)
			{
				// The jump goes ahead only when FuBenUtil.canJump allows the effect's position.
				// _actionType is reset first, so a later arrival does not jump again.
				if(_movingTarget is JumpEffect)
				{
					float endX = ((ScData)((JumpEffect)_movingTarget).data).endX;
					float endY = ((ScData)((JumpEffect)_movingTarget).data).endY;
		
					_actionType = 0;
					if(FuBenUtil.canJump(((JumpEffect)_movingTarget)._currentPoint.x, ((JumpEffect)_movingTarget)._currentPoint.y))
						AppFacade.getInstance().SendNotification("sPlayerJump", new Vector2(endX, endY));
					return;
				}
			}
			else if( _actionType == ACTIVITY_THING)
			{
				// The action is reset before the click is handled, so the activity thing is
				// clicked once per approach.
				_actionType = NONE;
				if(_movingTarget is ActivityEffect)
                {
                    (_movingTarget as ActivityEffect).onClick();
				}
				return;
			}
		}

		public int actionType
		{
			get{return _actionType;}
		}

		/// <summary>
		/// Stops walking and detaches from any followed target. _actionType is not reset, so
		/// callers can still read it afterwards.
		/// </summary>
		public void cancelAutoPath()
		{
			stopWalking();

			if (_movingTarget != null) {
				if(_movingTarget is AnimalPlayer){
					((AnimalPlayer)_movingTarget).removeFollower(this);
				}
				_movingTarget = null;
			}
			_trackingId = 0;
			WarmTip.GetInstance().Show(TipOption.None, false);
		}

		/// <summary>
		/// Because cancelAutoPath leaves _actionType unchanged, a FOLLOW action still walks to
		/// where the dead leader was heading.
		/// </summary>
		public void onTargetDead(AnimalPlayer leader)
		{
			cancelAutoPath();
			_trackingId = leader.anData.roleId;
			if(_actionType == FOLLOW) {
				moveTo(leader.walkEnding, false);
			}
		}

		/// <summary>
		/// Unlike onTargetDead, this also cancels the attack and does not walk anywhere.
		/// </summary>
		public void onTargetGone(AnimalPlayer leader)
		{
			cancelAutoPath();
			fight.cancelAttack();
			if(_actionType == FOLLOW)
			{
				_trackingId = leader.data.roleId;
			}
		}

		/// <summary>
		/// Ignored while movement is locked. Otherwise it acts if the target is in attack range, or
		/// re-paths to where it is walking.
		/// </summary>
		public void onTargetMoved(AnimalPlayer animal)
		{
			if (!MoveUtil.canMove())
				return;

			if (fight.isInAttackRange (animal.currentPoint)) {
				onReachTarget ();
			} else {
				moveTo (animal.walkEnding, false);
			}
		}

		/// <summary>
		/// Before each path step, ends the walk early when the target is already within
		/// getAttackDis. The -10000 sentinel means the target type has no position here, such as a
		/// BaseVo.
		/// </summary>
		protected override void nextPathPoint(bool isStart = false)
		{
			Vector2 temp = new Vector2(-10000, -10000);
			if (_movingTarget is Vector2) {
				temp = (Vector2)_movingTarget;
			} else if (_movingTarget is ThingPlayer) {
				temp = ((ThingPlayer)_movingTarget).currentPoint;
			} else if (_movingTarget is AutoRouteVO) {
				temp = (_movingTarget as AutoRouteVO).absolute;
			}
	


			// The comparison is strict, so an action whose distance is 0 never ends a walk early.
			bool isWalkEnd = temp.x != -10000 && _nextPoint.x != -1 && fight.getDinstance(temp) < getAttackDis(_actionType );
			if (isWalkEnd) {
				// The point about to be walked is sent so the server stops there, then both queues
				// are emptied and walkEnd runs the arrival.
				if(walkingPath.Count > 0|| _nextPointAry.Count > 0 ){
					_pointArr.Clear();
					_pointArr.Add(nextPoint);
					moveToServer(_pointArr);
				}
				walkingPath.Clear();
				_nextPointAry.Clear();
				walkEnd();
			} else {
				base.nextPathPoint(isStart);
			}
		}

		/// <summary>
		/// Shows the death window and removes the StartLight timer added in dead().
		/// </summary>
		private void Over()
		{
			PlayerDeadWindow3.getInstance().showWindow(5, 3);
            FrameTimerManager.getTimer("default").remove(StartLight);
		}
		
		private void StartLight()
		{
		}

		/// <summary>
		/// If the player is still dead and PackUtil.AutoRevive() returns false, dead() runs again
		/// and can schedule another check.
		/// </summary>
		private void checkRevive()
		{
			if (isDead)
			{
				if(!PackUtil.AutoRevive() ) dead();
			}
		}

		/// <summary>
		/// While hooking with auto revive, and outside ZhenMo, a revive check is scheduled, and the
		/// window is skipped when AutoRevive() returns true. Otherwise windows are closed and the
		/// scene chooses which death window, if any, appears.
		/// </summary>
		protected override void dead( )
		{
			base.dead();

			if(GlobalVar.hooking && HookUtil.autoRevive){
				if(!FuBenUtil.isZhenMoFuben(0)) {
					FrameTimerManager.getInstance("default").add(150, 1, checkRevive);
					if(FuBenUtil.isXianYuZhengBa()) HegemontUtil.deadHandler();
					if(PackUtil.AutoRevive()) return;
				}
			}

			PopupUtil.closeAllWin();

			if(ThingProxy.light){
                FrameTimerManager.getTimer("default").add(2, 1,StartLight,Over);
			}else if( roleData.sceneId == 30102){ // 怪物攻城
                
            } else if(roleData.sceneId == 30201 ){ // 仙域争霸 复活点在祭坛
            	PlayerDeadWindow.getInstance().showWindow(15);
            	PlayerDeadWindow.getInstance().setShowBtn(false);
            	PlayerDeadWindow.getInstance().setTipLocation(150, -56);
				HegemontUtil.deadHandler();

			}else if( usData.sceneId == 60100 ){
				
				if(DramaExeFuben0.instance != null)
					PlayerDeadWindow3.getInstance().showWindow(10, 1);
            }else if(FuBenUtil.isWorldBossFuBen(0) ){ // 世界Boss
				PlayerDeadWindow3.getInstance().showWindow(5, 3);
            }else if( FuBenUtil.isZhuXianFuBen(0) || FuBenUtil.isYouLinHeFuBen(0)) { // 诛仙 幽冥河
            	PlayerDeadWindow3.getInstance().showWindow(10, 1);
				AppFacade.getInstance().SendNotification("showMiniMap", false);

            } else if(FuBenUtil.isTaiXuFuBen(0) || roleData.sceneId == 60200 || roleData.sceneId == 40003 ){ // 太虚幻境
                PlayerDeadWindow3.getInstance().showWindow(10, 3);
            }else if(FuBenUtil.isFactionGuardScene()) { // 宗族押镖 劫镖
            	if(FactionUtil.state == 0 )
					PlayerDeadWindow3.getInstance().showWindow(5, 5);
				else 
					PlayerDeadWindow3.getInstance().showWindow(5, 3);
			}else if(FuBenUtil.isBeiJiFuBen(0)) { // 地宫禁地
            	if(FuBenUtil.left_relive > 0) {
					PlayerDeadWindow3.getInstance().showWindow(5, 1);
				}
            } else if ( FuBenUtil.isZhenMoFuben(0)) { // 镇魔塔
            	if(FuBenUtil.left_relive > 0) {
					PlayerDeadWindow3.getInstance().showWindow(5, 1);
				}
            } else if( FuBenUtil.isCouplePK(0) || FuBenUtil.isTowardsWelkin() || FuBenUtil.isZhanYaoFuBen(0) ||
			roleData.sceneId == 50001 || FuBenUtil.isPeakPromot()|| FuBenUtil.isPeakEliminate()
			|| PlayerData.getInstance().data.sceneId <=21107 && PlayerData.getInstance().data.sceneId >=21101) { //仙宠对战/ 冥界诛仙场  /镇妖战场
            	if(FuBenUtil.isZhanYaoFuBen(0)){
					AppFacade.getInstance().SendNotification("showMiniMap",true);
				}
            } else if(FuBenUtil.isTopWar()){
				PlayerDeadWindow3.getInstance().showWindow(5, 4);
			} else if(AIFuBenUtil.isAiFuBen(int.Parse(MapConfig.currSceneId))){
				if(AIFuBenData.getInstance().index != 7)
					PlayerDeadWindow3.getInstance().showWindow(20, 3);
			} else if(FuBenUtil.isInSelfDelivery()) {
				PlayerDeadWindow3.getInstance().showWindow(10, 3);
			} else if(PlayerData.getInstance().data.sceneId == 40103 || PlayerData.getInstance().data.sceneId == 40104 || PlayerData.getInstance().data.sceneId == 40113 ){ /* 南天门 人阶诛仙台 单挑诛仙台」 */
                 HookControl.Instance.Stop();
                    PlayerDeadWindow3.getInstance().showWindow(10, 3);
			} else if(FuBenUtil.isKillPeople()){
				PlayerDeadWindow3.getInstance().showWindow(5, 6);
            } else if(FuBenUtil.isNormalScene()) {
               PlayerDeadWindow3.getInstance().showWindow(15, 6);
            } else {
				PlayerDeadWindow3.getInstance().showWindow(15, 3);
			}
		}

		/// <summary>
		/// Closes whichever death window is still showing.
		/// </summary>
		protected override void revive()
		{
			base.revive();

			if((PlayerDeadWindow.instance != null) && PlayerDeadWindow.getInstance().isShow )
				PlayerDeadWindow.getInstance().destroy();
			if((PlayerDeadWindow3.instance != null) && PlayerDeadWindow3.getInstance().isShow )
				PlayerDeadWindow3.getInstance().destroy();
		}

		/// <summary>
		/// Clearing _instance lets the next getInstance build a new player.
		/// </summary>
		public override void dispose()
		{
			base.dispose();
			_instance = null;
			WarmTip.dispose();
		}

		/// <summary>
		/// Returns the stopping distance in pixels. FIGHT uses the rush range on attack step 2 with
		/// a rush skill and the skill's attack range otherwise; RUSH uses the rush range; other
		/// actions use distanceList. With a cellWidth of 32, NPC_TALK gives 3 * 32 = 96. Any
		/// unlisted action, such as SCENE, gives 0.
		/// </summary>
		private int getAttackDis(int action)
		{
			if (action == FIGHT) {
				if(fight._attack_step == 2 && fight.currSkill.rushRange > 0) 
					return fight.currSkill.rushRange * MapConfig.cellWidth;
				else
					return fight.currSkill.attackDis * MapConfig.cellWidth;
			} else if( action == RUSH){
				return fight.currSkill.rushRange * MapConfig.cellWidth;
			} else if (distanceList.ContainsKey (action)) {
				return distanceList [action] * MapConfig.cellWidth;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// The visible argument is not used. Parts are shown or hidden only when the
		/// shield-self-effect setting differs from the last value applied.
		/// </summary>
		public override void setPerformanceVisible(int visible)
		{
			if (SettingData.getInstance().VoData.isShieldSelfEffect == isShieldSelfEffect)
				return;

			isShieldSelfEffect = SettingData.getInstance().VoData.isShieldSelfEffect;

			if (SettingData.getInstance().VoData.isShieldSelfEffect)
			{
				shieldWing(false);
				shieldRoleTitle(false);
				shieldTalisman(false);
				shieldIntensifyRing(false);

				
			}
			else
			{
				shieldWing(true);
				shieldRoleTitle(true);
				shieldTalisman(true);
				shieldIntensifyRing(true);


			}
		}
		
		/// <summary>
		/// On attack step 3, for any career other than 2, the target's live position is used when
		/// it is within 10 cells. The player rushes when the target is beyond skill range but
		/// within 10 cells.
		/// </summary>
		protected override void PlayAttackEffect(AttackVO vo)
		{
			base.PlayAttackEffect(vo);
			fight.setLastAttackTime();
			
			GameWorld.isAutoSelectThing = false;
			
			//多段技能位移 如果目标在10格的位置之后则不用位移
			if(vo.attack_step == 3 && roleData.career != 2) {
				int dis = 0;
				if(vo.targetPlayer != null){
					dis = fight.getDinstance(vo.targetPlayer.currentPoint);
					if(dis < 10 * MapConfig.cellWidth){
						vo.targetPoint = vo.targetPlayer.currentPoint;
					}
				}

				// dis stays 0 when there is no targetPlayer, and is then measured to
				// vo.targetPoint.
				dis = dis == 0? fight.getDinstance(vo.targetPoint): dis;
				if(dis > vo.attackDis * MapConfig.cellWidth && dis < 10 * MapConfig.cellWidth) {
					Rush(vo.targetPoint, -1);
				}
			}
		}
		
		/// <summary>
		/// Movement needs a loaded avatar, an active root, no attack unless turning, and no
		/// vertigo.
		/// </summary>
		public bool CanMove()
		{
			return _avatar != null&&root.activeSelf&&(_isXuanZhuan||!IsAttacking())&&!roleData.vertigo;
		}
		
		/// <summary>
		/// The local player reports that it can never be attacked.
		/// </summary>
		public override bool CanBeAttacked()
		{
			return false;
		}

		//默认用attackerPos，service组转的时候不传，让客户端自已转，如果都是说明是战士的位移(根据service应需要改成这个判断方式)
		public override void Rush(Vector2 targetPos, int action = -1)
		{
			// direction is in degrees, and cos(90 - d) equals sin(d), so the stop point is pulled
			// 3 cells back from the target along the facing. For d = 0, only x moves back by 3
			// cells. A stop point that cannot be walked on is replaced by the nearest walkable
			// point.
			direction = MapConfig.getDirectionByPoint(currentPoint, targetPos);

			int dis = 3 * MapConfig.cellWidth; //战士以怪物为中心点往回退
			targetPos.x = targetPos.x + (float)Math.Cos(direction * Math.PI / 180) * dis *-1;
			targetPos.y = targetPos.y + (float)Math.Cos((90 - direction)* Math.PI / 180) * dis *-1;
			
			if(!MapUtil.mapData.isWalk(targetPos)){
				targetPos = MapUtil.getNearestPixPoint(currentPoint, targetPos);
			}
				
			base.Rush(targetPos, action);
		}
		
		/// <summary>
		/// Does nothing when there is no current attack. Otherwise it shakes the screen if the
		/// attack asks for it and then applies the hit.
		/// </summary>
		public override void OnAttack ()
		{
			if(anData.attacking == null) return;
			if (anData.attacking.shake_time > 0)
				ShakeUtil.beginShake (anData.attacking.shake_time, anData.attacking.shake_gapPos);
			doAttacked (anData.attacking);
		}

		/// <summary>
		/// Sets FIGHT so that onReachTarget attacks right after the rush, and refreshes the view
		/// first because the rush moved the player.
		/// </summary>
		public override void OnCompleteRushing()
		{
			_actionType = FIGHT;

			updateSceneXY();
			onReachTarget();
		}

		/// <summary>
		/// Shows the avatar again after a 200-tick delay on the default frame timer.
		/// </summary>
		public void checkVisibile()
		{
			FrameTimerManager.getInstance("default").add(200, 1, delegate() {
				avatar.SetActive(true);
			});
		}
		
		public override void playFightSound(AnData anData)
		{
			// Basic attacks use a sound named from career and attack step; other skills use the
			// skill id as the sound name.
			if(SkillUtil.isBase(usData.attacking.skillId)) {
				AudioManager.play("u" + usData.career + "_atk_" + usData.attacking.attack_step, false);
			} else {
				AudioManager.play (anData.attacking.skillId + "", false);
			}
		}

		public override void attacked(AttackVO vo){
			// Being hit interrupts a gathering prepare, except in ZhenMo.
			if(SkillPrepare.getInstance().ProduceIsRunning() && !FuBenUtil.isZhenMoFuben(0))
				SkillPrepare.getInstance().stop(false);
		}
	}
}
