/*
 * Drives the local player's attacks. It loads the current skill's config entry, holds the attack
 * target, and sends an attack or collect request when a timer tick finds the target valid and in
 * range. useSkill is the entry point. Area skills resolve a point and move the role there;
 * single-target skills set the current skill and move the role toward the selected thing.
 * sendAttack and sendProduce store the target in _target. onAttackTimer then checks the spacing
 * between attacks (the last skill's last_time against lastAttackTime) and calls playerAttack,
 * which clears can_send_attack until setLastAttackTime sets it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FightControl
	{
		public static float attackTime = 0f;
		public static float STOP_INTERVAL = 0f;
		private Dictionary<string,object> _skillData;//技能配置表
		private RolePlayer _player;
		private PlayerData _playerData;
		/// <summary>
		/// Current target: an AnimalPlayer, another ThingPlayer or a boxed Vector2 point.
		/// playerAttack branches on which one it holds, and null means no attack is pending.
		/// </summary>
		private object _target;
		/// <summary>
		/// Skill id of the last attack sent. onAttackTimer reads its last_time to space attacks,
		/// and clearLastSkill resets it to 0.
		/// </summary>
		public int _lastSkill = 0;
		private Dictionary<string,object> _last_skillData;
		private Vector2 _targetPoint = new Vector2 ();
		/// <summary>
		/// Cleared when an attack request goes out and set again by setLastAttackTime.
		/// </summary>
		public static bool can_send_attack = true;
		public BaseSkill currSkill = new BaseSkill();//当前技能
		public BaseSkill nextSkill = new BaseSkill();//下一技能
		public BaseSkill mulitSkill = new BaseSkill();//群攻技能
		/// <summary>
		/// Time.realtimeSinceStartup of the last attack, in seconds.
		/// </summary>
		public float lastAttackTime;
		/// <summary>
		/// Combo step of the basic skill, cycling 1 to 3. isInAttackRange also reads it, choosing
		/// rushRange on step 2.
		/// </summary>
		public int _attack_step = 1;
		/// <summary>
		/// Time of the last basic attack; a gap over 2 seconds restarts the combo at step 1.
		/// </summary>
		private float _lastBaseAttack;
		public FightControl (RolePlayer player)
		{
			_player = player;
			GlobalVar.fight = this;
			_playerData = PlayerData.getInstance();
		}
		
		public void create(){
			nextSkill.clear ();
		    setBasicSkill ();
		}
		
		/// <summary>
		/// Returns to the player's basic skill, unless the current skill is already basic or no
		/// player data exists.
		/// </summary>
		public void setBasicSkill()
		{
			if(SkillUtil.isBase(currSkill.kid))
			{
				return;
			}
			if(_playerData == null)
			{
				return;
			}
			
			setCurrSkill(_playerData.baseSkill);//当前技能设为基本技
			
		}
		//设置当前技能
		public void setCurrSkill(int id)
		{
			currSkill.kid = id;
			// Every later read of _skillData in this class (playerAttack, enoughDeplete) uses this
			// entry, so playerAttack acts on whichever skill was set last.
			_skillData=JsonUtil.getMiniObject(SkillConfig.getConfig(),id.ToString()) as Dictionary<string, object>;
			// A positive per-player value in skill_attack_dis overrides the config distance.
			if(_playerData.skill_attack_dis.ContainsKey(id)&&_playerData.skill_attack_dis[id]>0)
			{
				currSkill.attackDis=_playerData.skill_attack_dis[id];	
			}else
			{
				currSkill.attackDis = JsonUtil.getInt(_skillData, "distance");				
			}
			currSkill.used = false;

			if(_skillData.ContainsKey("onrushRange"))
			{
				currSkill.rushRange = JsonUtil.getInt(_skillData, "onrushRange");
			}else
			{
				currSkill.rushRange = 0;
			}
			
			if (_skillData.ContainsKey("backrange")) {
				// backrange holds two cell counts, turned into map units. For example, [1,3] gives
				// one and three cell widths.
				currSkill.minBackRange = JsonUtil.getInt (_skillData, "backrange.0")*MapConfig.cellWidth;
				currSkill.maxBackRange = JsonUtil.getInt (_skillData, "backrange.1")*MapConfig.cellWidth;
			} else {
				currSkill.minBackRange = 0;
				currSkill.maxBackRange = 0;
			}
			
		}
		
		//开始攻击
		public void onAttackTimer()
		{	

				// Without a target the tick does nothing.
				if(_target ==null)
				{
					return;
				}
				
				AnimalPlayer targetPlayer = _target as AnimalPlayer;
				
				if(targetPlayer!=null){
					if(targetPlayer.isDead)
					{
						cancelAttack();
						return;
					}
				}
				
				if (targetPlayer != null && targetPlayer.data.cid == "505000004") {
					if (targetPlayer.avatar != null) {
						targetPlayer.avatar.AddComponent<DelayDispose> ();
					}
				}
		
		        bool isBase = SkillUtil.isBase(_lastSkill);
				float _lastTime = 0f;
				// The minimum gap comes from the last skill's last_time list. A basic skill
				// indexes it by combo step minus one (step 2 reads last_time.1); other skills read
				// entry 0. If the last skill has no config entry, the gap stays 0.
				_last_skillData=JsonUtil.getMiniObject(SkillConfig.getConfig(),_lastSkill.ToString()) as Dictionary<string, object>;
				if (_last_skillData != null) {
					_lastTime = JsonUtil.getFloat (_last_skillData, "last_time." + ((isBase)? (_attack_step - 1) :0));
				}
				float time = Time.realtimeSinceStartup;
				// A standing player drops its queued attack and attacking state, so the
				// nextAttackVO check below can pass.
				if (_player.actionState == EntityCfg.ENTITY_STATE_STAND && _player.nextAttackVO != null) {
					_player.nextAttackVO = null;
					_player.anData.attacking = null;
				}
				
				// For example, with lastAttackTime 10.0 and a gap of 0.8, a tick at 10.5 waits and
				// a tick at 10.9 attacks.
				if(time - lastAttackTime > _lastTime && _player.nextAttackVO == null)
				{
					
					if(targetPlayer is AnimalPlayer){
						// An unattackable target is dropped. An out-of-range target is kept, and
						// the next tick tries again.
						if(!canAttack(targetPlayer))
						{
							_target = null;
							return;
						}
					
						if(!isInAttackRange(targetPlayer.currentPoint))
						{
							return;
						}

					}
					
					bool isBaseSkill = SkillUtil.isBase(currSkill.kid);
					
						if(isBaseSkill){//攻击
						   // The pre-increment runs even when the step resets. Step 3 becomes 4,
						   // then 1; step 1 after 2.5 seconds idle also becomes 1.
						   if(++_attack_step > 3 || time - _lastBaseAttack > 2f){
								_attack_step = 1;
							}
							_lastBaseAttack = time;
							playerAttack(_attack_step);
						}else{
							playerAttack(1);
						}
						lastAttackTime = time;
				}
		
		}
		
		/// <summary>
		/// Returns false when skills are disabled, the id has no config, an area skill has no
		/// selected target, or a single-target skill has no selected id. Otherwise it returns true,
		/// even when canAttack failed and the skill was cancelled.
		/// </summary>
		public bool useSkill(int id)
		{
			if(!FightConfig.canUseSkill)return false;
				
			Dictionary<string,object> skill = JsonUtil.getMiniObject(SkillConfig.getConfig(), id.ToString()) as Dictionary<string,object>;
			if(skill==null)
				return false;
			bool isMulit = SkillUtil.isMulit(id);
			FightConfig.mulitSkill(isMulit);//选择群攻
			if(isMulit)//处理群攻技能
			{
				mulitSkill.kid = id;
				int aoeType = JsonUtil.getInt(skill, "aoeType");
				// Every aoeType except 2 aims at the selected AnimalPlayer. If the selected id
				// does not resolve to one, _targetPoint keeps its previous value.
				if(aoeType == 1 || aoeType == 13)//群攻技能的攻击点
				{
					if(FightConfig.selectedId  > 0){
						ThingPlayer tp = ThingUtil.getThingById(FightConfig.selectedId);
						if(tp!=null && tp is AnimalPlayer)
						{
							_targetPoint = tp.currentPoint;
						}
					}else
					{
						FightConfig.mulitSkill(false);
						return false;
					}
				
				}else if(aoeType == 2)
				{
					_targetPoint = _player.currentPoint;
				}else if(aoeType == 4){
				
					if(FightConfig.selectedId  > 0){
						ThingPlayer tp = ThingUtil.getThingById(FightConfig.selectedId);
						if(tp!=null && tp is AnimalPlayer)
						{
							_targetPoint = tp.currentPoint;
						}
					}else
					{
						FightConfig.mulitSkill(false);
						return false;
					}
					
				}else
				{
					
					if(FightConfig.selectedId  > 0){
						ThingPlayer tp = ThingUtil.getThingById(FightConfig.selectedId);
						if(tp!=null && tp is AnimalPlayer)
						{
							_targetPoint = tp.currentPoint;
						}
					}else
					{
						FightConfig.mulitSkill(false);
						return false;
					}
					
				}
				
				useMulitSkill(_targetPoint);

			}else//处理正常攻击技能
			{
				setCurrSkill(id);//技能，当前技能id
				long targetId = FightConfig.selectedId; //攻击目标id
				//使用角色技能，直接开放技能
				if(SkillUtil.aGain(SkillUtil.getType(id)))
				{
					sendAttack(_player);
					onAttackTimer();
					return true;
				}
				
				//技能条件
				if (skill.ContainsKey ("no_object_limit")) {
					int direction = _player.direction;
					// Offsets the player's position along its facing by (distance - 1) * 30 units;
					// cos(90 - d) equals sin(d). For example, direction 0 and distance 4 give (90,
					// 0).
					float  px = (float)Math.Cos(direction*Math.PI/180)*(JsonUtil.getInt(skill, "detail.0.use_cond.distance")-1)*30;
					float  py = (float)Math.Cos((90-direction)*Math.PI/180)*(JsonUtil.getInt(skill, "detail.0.use_cond.distance")-1)*30;
					_targetPoint = new Vector2(_player.currentPoint.x + px, _player.currentPoint.y + py);
					RolePlayer.getInstance ().moveToObject (_targetPoint, RolePlayer.FIGHT);
					return true;
				} else {
					if (targetId == 0) {
						return false;
					}
					
					ThingPlayer targetPlayer = ThingUtil.getThingById (FightConfig.selectedId);

					// Collectable targets (cid starting "505") are approached to produce, others
					// to fight. A failing check cancels the skill and reverts to the basic skill.
					if (targetPlayer != null && canAttack (targetPlayer, id)) {
						if (canCollect (targetPlayer.data.cid)) {
							RolePlayer.getInstance ().moveToObject (targetPlayer, RolePlayer.PRODUCE);
						} else {
							RolePlayer.getInstance ().moveToObject (targetPlayer, RolePlayer.FIGHT);
						}
					} else {
						cancelUseSkill();
					}
				}
				
			}
			
			return true;
		}
		
		private bool useMulitSkill(Vector2 targetPoint)
		{
			// Acts only when FightConfig.useMulit is on. Outside hooking, mulitSkill(false) is
			// called before the current skill is set and the role moves.
			if(FightConfig.useMulit)
			{
				
				if (!GlobalVar.hooking) {
					FightConfig.mulitSkill(false);
				}
				
				setCurrSkill (mulitSkill.kid);

				RolePlayer.getInstance().moveToObject(targetPoint, RolePlayer.FIGHT);
				return true;
			}
			return false;
		}
		//攻击
		public void sendAttack(object target)
		{

			_target = target;

		}
		
		//生產
		public void sendProduce(object target){
			// An AutoRouteVO is resolved through getCollectThing, which matches its thingId string
			// against thing cids and the selected id.
			ThingPlayer tp = target as ThingPlayer;
			if(tp == null && target is AutoRouteVO)
			  tp = getCollectThing((target as AutoRouteVO).thingId.ToString());
			if(tp!=null)
			{
				_target = tp;
				// Nothing starts while a produce bar is already running.
				if(!SkillPrepare.getInstance().ProduceIsRunning())
				{   
					// This cid range only sends a collect-prepare request. Cid 505020002 gets a
					// duration of 30 instead of 3, and onAttackTimer is passed to SkillPrepare as
					// the callback.
					if(System.Convert.ToInt32(tp.data.cid) >= 505000021 && System.Convert.ToInt32(tp.data.cid) <= 505000024)
					{
						PlayerConnect.sCollectPrepare(tp.data.roleId);
						return;
					}
					if(tp.data.cid == "505020002"){
						SkillPrepare.getInstance().show(tp, 30, onAttackTimer,"ss",false);
					}else
					SkillPrepare.getInstance().show(tp, 3, onAttackTimer,"ss",false);
					
					if(tp == null || tp.avatar == null)return;
					_player.animationControl.SetAction(7, 1,false);
					
					PlayerConnect.sCollectAction();
					if(GlobalVar.player.animationControl.IsRideOnMount()) GlobalVar.player.jumpDownMounts();
				}
			}
	     }
		
		//营救
		public void sendPeople(ThingPlayer thingPlayer){
		  // Complete reads _target, so it sends the roleId of the thing stored here.
		  _target = thingPlayer;
		  TeachControl.Instance.RemoveEffect((_target as ThingPlayer).data.roleId);	
		  SkillPrepare.getInstance().show(thingPlayer, 3, Complete,"ss",true);
		}
		//完成
		private void Complete(){
		    AppFacade.getInstance().SendNotification("sSavePeople",(_target as ThingPlayer).data.roleId);
		}
		/// <summary>
		/// Decides by scene first. Role players always pass, and kid 411100004 also needs a
		/// walkable path. Base scenes follow pk_state; scene 40003 and peak scenes compare camp;
		/// scene 30001 compares faction name; other fuben scenes refuse player targets. Anything
		/// not settled there falls through to the escort-car and monster rules and ends true.
		/// </summary>
		public bool canAttack(ThingPlayer target,int kid = 0)
		{
			if(target == null)
			{
				return false;
			}
			
			if((target as RolePlayer)!=null)
			{
				return true;
			}
			if(kid == 411100004){
				if(!MapUtil.CanWalkThePath(GlobalVar.player.currentPoint, target.currentPoint)){
					return false;
				}
			}
			if(MapUtil.isBaseScene(PlayerData.getInstance().data.sceneId)
			   &&(target as UserPlayer)!=null){
				UserPlayer userPlayer = target as UserPlayer;
				if(userPlayer == null){
					return false;
				}
			    //arean
				if(_playerData.data.pk_state == 3 && _playerData.data.factionVo.index !=userPlayer.usData.factionVo.index){
					return true;
				}
				//组队PK
				if(_playerData.data.pk_state == 2 && !TeamUtil.isInMyTeam(userPlayer.data.roleId)){ 
					return true;
				}
				//全体PK
				if(_playerData.data.pk_state == 1){ 
					return true;
				}
				//善恶pk
				if(_playerData.data.pk_state == 4){
					if (FightConfig.lastAttackerId == target.data.roleId) return true;
					int color = (target as UserPlayer).usData.colorId;
					return (color == 98 || color == 99);
				}
				return false;
			}else if(40003 == PlayerData.getInstance().data.sceneId && (target as UserPlayer)!=null){
				//红蓝战场
				UserPlayer userPlayer = target as UserPlayer;
				if(userPlayer == null){
					return false;
				}
				if(_playerData.data.camp_id == userPlayer.usData.camp_id){
					return false;
				}
				return true;
			}
			else if(30001 == PlayerData.getInstance().data.sceneId){
				//国战
				if(target.data.cid == "506040001" 
				   && _playerData.data.titleList.ContainsKey(ToolUtil.PART_TITLE))
				{
					TitleVo titleVo = _playerData.data.titleList[ToolUtil.PART_TITLE];
					if(titleVo.id == 1000060)
						return false;
				}
				
				if (target is UserPlayer)
					return (target as UserPlayer).usData.factionVo.name != _playerData.data.factionVo.name;
				else
					return true;
			}else if(FuBenUtil.isFuben() && target as UserPlayer != null)
			{
				return false;
			}
			else if(FuBenUtil.isPeakPromot() || FuBenUtil.isPeakEliminate())
			{
				// A scene id ending in 1 allows no attacks. Elsewhere a player target is
				// compared by camp; other targets go on to the checks below.
				if(_playerData.data.sceneId % 10 == 1) return false;
				else if(target is UserPlayer)
				return _playerData.data.camp_id != (target as UserPlayer).usData.camp_id;
			}else if(FuBenUtil.isFactionSiegeFuben())
			{
				
				// In siege scenes, a non-user animal with 0 hp is refused; everything else
				// continues below.
				if(target as AnimalPlayer != null && (target as UserPlayer) == null)
				{
					AnimalPlayer a = target as AnimalPlayer;
					if(a.anData.hp == 0) return false;
				}
				
			}
			//护送镖车
			if(target.data.kind == AnKind.BiaoChe){
				// Cars are refused in peace mode or when the car is the player's own. A flagged
				// car is judged by the thing its flag id points to, or by faction index for FE
				// cars.
				if(BattleMode.Instance.CurrentModel == BattleModeEnum.Peace || target.data.roleId == DeliveryData.myCar || target.data.roleId == FECarData.FECar)
					return false;
				if(target.data.flag > 0 && DeliveryData.myCar > 0){
					ThingPlayer thing = ThingUtil.getThingById(target.data.flag);
					if(thing != null)
						return canAttack(thing);
				}
				else if(target.data.flag > 0 && FECarData.FECar > 0){
					return !(target.data.flag == PlayerData.getInstance().data.factionVo.index);
				}
			}
			// Monsters are attackable only when selectable.
			if(target.data.kind == AnKind.MONSTER)
				return target.data.canSelect;
			return true;
		}

		/// <summary>
		/// Compares the pixel distance, truncated to int, with the skill range in cells. For
		/// example, attackDis 3 with a 30-unit cell allows distances up to 90.
		/// </summary>
		public bool isInAttackRange(Vector2 target)
		{
			Vector2 from = _player.currentPoint;
			int _distance = (int)Vector2.Distance(from,target);
			int attackDis = (_attack_step == 2 && currSkill.rushRange > 0)?currSkill.rushRange:currSkill.attackDis;
			if(_distance > attackDis * MapConfig.cellWidth)
			{
				return false;
			}
			return true;
		}
		public int getDinstance(Vector2 target)
		{
			Vector2 from = _player.currentPoint;
			return (int)Vector2.Distance(from,target);
		}
		
		/// <summary>
		/// When the skill costs magic and mp is below that cost, shows an alert and returns false.
		/// </summary>
		private bool enoughDeplete(Dictionary<string,object> skill)
		{
			if(skill !=null && skill.ContainsKey ("magic") && JsonUtil.getInt (_skillData, "magic") > 0) {
				if(_player.roleData.mp < JsonUtil.getInt (_skillData, "magic"))
				{
					OperateAlert.getInstance().show(LanUtil.getValue(110220));
					return false;
					
				}
			}
			return true;
		}
		
		//玩家主动发起攻击
		private void playerAttack(int _attack_step)
		{

			AttackVO attacker = new AttackVO();
			
			if(_target is AnimalPlayer)
			{
				AnimalPlayer target = _target as AnimalPlayer;
				attacker.targetPoint = target.currentPoint;
				attacker.targets.Add(target.data.roleId);
				
			}
			
			int _aoeType = -1;
			if(_skillData.ContainsKey("aoeType"))
			{
				_aoeType = JsonUtil.getInt(_skillData, "aoeType");
			}
			if(_aoeType == 3 || _aoeType == 4)
			{
				
			}else if(_aoeType == 2 || _aoeType == 1)
			{
				if(_target is Vector2)
				{
					attacker.targetPoint = (Vector2)_target;
				}
				// The radius is scaled by cellHeight, while ranges elsewhere use cellWidth.
				attacker.targets = FightConfig.getAttacksByRange(attacker.targetPoint,  JsonUtil.getInt(_skillData, "detail.0.use_cond.radius")*MapConfig.cellHeight,getAttackKinds());
			}
			if(_target is Vector2)
			{
				attacker.targetPoint = (Vector2)_target;
			}
			//无需选择目标
			if(_skillData.ContainsKey("no_object_limit"))
			{
				if(_target is Vector2)
				{
					attacker.targetPoint = (Vector2)_target;
				}
				
				attacker.targets.Clear();
			}
			_lastSkill = currSkill.kid;
			attacker.skillId = currSkill.kid;
			attacker.attack_step = _attack_step;
			currSkill.used = true;
			
			// Collectable things send a collect request and record lastThingID instead of an
			// attack.
			if (_target is ThingPlayer && canCollect((_target as ThingPlayer).data.cid)) {

				PlayerConnect.sPlayerCollect ((_target as ThingPlayer).data.roleId);
				HookControl.Instance.lastThingID = (_target as ThingPlayer).data.roleId;
			} else {
				can_send_attack = false;
				PlayerConnect.sPlayerAttack (attacker);
			}
		}
		
		private ArrayList getAttackKinds()
		{
			ArrayList list = new ArrayList();
			list.Add(AnKind.MONSTER);
			list.Add(AnKind.USER);
			return list;
		}
		
		//取消攻击
		public void cancelAttack()
		{
			_target = null;
		}
		
		//取消技能使用
		public void cancelUseSkill()
		{
			FightConfig.useMulit = false;
			cancelAttack();
			setBasicSkill();
		}
		
		public static bool canCollect(string cid){
			// A null cid is never collectable.
			return cid != null?cid.Substring(0,3) == "505":false;
		}
		
		/// <summary>
		/// Returns the first AnimalPlayer whose cid matches and which is also the selected thing,
		/// or null.
		/// </summary>
		private ThingPlayer getCollectThing(string cid){
			Dictionary<string,ThingPlayer> tps = ThingUtil.things();
			foreach(KeyValuePair<string,ThingPlayer> item in tps)
			{
				AnimalPlayer tp = item.Value as AnimalPlayer;
				if(tp == null)
				   continue;
				if(tp.data.cid == cid && canCollect(tp.data.cid) && FightConfig.selectedId == tp.data.roleId)return tp;
			}
			return null;
		}

		/// <summary>
		/// Restarts the gap that onAttackTimer measures and allows attacks to be sent again.
		/// </summary>
		public void setLastAttackTime(){
			can_send_attack = true;
			lastAttackTime = Time.realtimeSinceStartup;
		}
		
		public void clearLastSkill(){
			_lastSkill = 0;
		}
	}
}
