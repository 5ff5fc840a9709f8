/*
 * Turns attack messages into on-screen playback. Every public entry first calls fillSkillData. It
 * finds the attacker, picks the monster, pet or player skill table by the attacker's kind, and
 * copies actions, effects and shake values into the AttackVO; a null result stops playback.
 * playSkill starts the attack or queues it, playOtherSkill turns another attacker toward its
 * target, and playOtherAttacked with playAttacked apply hits and hit effects. One shared instance
 * comes from getInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	class FightPlay
	{
		private static FightPlay _instance;
		private AttackVO attVO;
		
		public FightPlay()
		{
		}
		
		private EffectManager em{
			get{
				return EffectManager.getInstance();
			}
		}
		
		public static FightPlay getInstance()
		{
			if(_instance == null)
			{
				_instance = new FightPlay();
			}
			return _instance;
		}
		
		// 玩家技能	
		public void playSkill(AttackVO attackVO){
			if (attackVO.attackId == PlayerData.getInstance().data.roleId) {//若是自己放的技能，
				if(!SkillUtil.isBase(attackVO.skillId))SkillDataCenter.SkillCool(attackVO.skillId,true);//则开启公共CD
				FightControl.STOP_INTERVAL = 0f;
			}
			attackVO = fillSkillData(attackVO);//整理数据，设置attackVO参数
			if (attackVO == null)return;
			AnimalPlayer player = attackVO.attackPlayer;
			// An attacker still mid-attack with actionState above 1 gets the new skill queued. A
			// later skill overwrites one already queued.
			if(player.anData.attacking != null && player.actionState > 1)
				player.nextAttackVO = attackVO;
			else
				player.attack(attackVO);
		}
		
		/// <summary>
		/// Returns null when the attacker is missing, out of view, not initialised, or a user on
		/// zero performance priority. A null also comes back when the table or skill entry is
		/// missing.
		/// </summary>
		private AttackVO fillSkillData(AttackVO attackVO){//整理数据
			AnimalPlayer attackPlayer = ThingUtil.getThingById(attackVO.attackId) as AnimalPlayer;
			if (attackPlayer == null || attackPlayer.inView == false|| attackPlayer.isInitComplete == false
			    || (attackPlayer.data.kind == AnKind.USER && attackPlayer.performancePriority == SettingControl.ZERO_PRIORITY)) {
				return null;
			}
			
			attackVO.attackPlayer = attackPlayer;
			int kind = attackVO.attackPlayer.data.kind;
			object skillToParse;
			if(kind == AnKind.MONSTER){
				skillToParse = SkillConfig.getMonsterConfig();
			}else if(kind == AnKind.PET){ // 处理宠物技能
				skillToParse = MountEvolutionConfig.getSkillConfig();
				// A pet owned by the local player, using any skill but 418000000, plays
				// effect_id.1 when at least two effect ids exist.
				if(attackVO.skillId != 418000000 && (attackVO.attackPlayer.data as PetData).ownerId == PlayerData.getInstance().data.roleId) { // 非骑术攻击 为玩家创建的宠物
					List<object> skill_effect=JsonUtil.getMiniObject(MountEvolutionConfig.getSkillConfig(), attackVO.skillId + ".effect_id") as List<object>;
					if(skill_effect != null && skill_effect.Count >= 2) {
						// 创建宠物技能
						string skill_effect_id = JsonUtil.getString(MountEvolutionConfig.getSkillConfig(), attackVO.skillId + ".effect_id.1");
						(attackVO.attackPlayer as Pet).PlayerEffect(skill_effect_id);
					}
				}
			}else{
				skillToParse = SkillConfig.getConfig();
			}
			
			if(skillToParse == null){
				DebugManager.LogError("找不到配置");
				return null;
			}
			
			Dictionary<string,object> _skillData = JsonUtil.getMiniObject(skillToParse,attackVO.skillId.ToString()) as Dictionary<string,object>;
			if(_skillData == null){
				return null;
			}
			// The target comes from targetId first, then from targetsOne.
			if(attackVO.targetId!=0)attackVO.targetPlayer = ThingUtil.getThingById(attackVO.targetId) as AnimalPlayer;
			if(attackVO.targetPlayer == null)attackVO.targetPlayer = ThingUtil.getThingById(attackVO.targetsOne) as AnimalPlayer;
			attackVO.skillName = JsonUtil.getString(_skillData,"name");
			attackVO.attackDis = JsonUtil.getInt(_skillData,"distance");
			if(attackVO.attackPlayer is UserPlayer){
				// A user's action is actionState or the skill id. Non-basic skills are folded to
				// 10000 plus the last four digits: 411110001 gives 10001.
				if(_skillData.ContainsKey("actionState"))attackVO.action = JsonUtil.getInt(_skillData, "actionState");
				else attackVO.action = attackVO.skillId;
				if(!SkillUtil.isBase(attackVO.skillId)) attackVO.action = 10000 + attackVO.action % 10000;
			}
			if(_skillData.ContainsKey("actionEffect")){
				attackVO.action_effect = JsonUtil.getString(_skillData,"actionEffect");
			}
			if(_skillData.ContainsKey("actionEffect_add")){
				attackVO.action_effect_add = JsonUtil.getString(_skillData,"actionEffect_add");
			}
			if(_skillData.ContainsKey("actionEffect_add_count")){
				attackVO.action_effect_add_count = JsonUtil.getInt(_skillData,"actionEffect_add_count");
			}
			
			if(_skillData.ContainsKey("injuryEffect")){
				List<object> injuryEffect = JsonUtil.getMiniObject(_skillData,"injuryEffect")as List<object>;
				// Only the first injury effect is used. Boss targets swap getHitBlood01 for
				// getHitBlood01_B.
				string _injury_effect = injuryEffect[0].ToString();
				if(attackVO.targetPlayer != null)
				{
					if(attackVO.targetPlayer.anData.boss == 1 && _injury_effect == "getHitBlood01")
						_injury_effect += "_B";
				}
				attackVO.injury_effect = _injury_effect;
			}
			
			if(_skillData.ContainsKey("effect_id"))
			{
				// Per-step lists are read at index step - 1, and step 0 also reads 0. Step 3
				// therefore reads index 2. The same rule applies to effect_position and shake
				// values.
				if(attackVO.attack_step == 0)
				{
					attackVO.effect_id = JsonUtil.getInt(_skillData,"effect_id.0");
				}else
				{
					attackVO.effect_id = JsonUtil.getInt(_skillData, "effect_id."+(attackVO.attack_step-1));
				}
			}
			
			if(_skillData.ContainsKey("effect_add")){
				attackVO.effect_id_add = JsonUtil.getString(_skillData,"effect_add");
			}
			
			if(_skillData.ContainsKey("effect_add_count")){
				attackVO.effect_id_add_count = JsonUtil.getInt(_skillData,"effect_add_count");
			}
			
			if(_skillData.ContainsKey("effect_position"))
			{
				if(attackVO.attack_step == 0)
				{
					attackVO.effect_position = JsonUtil.getInt(_skillData,"effect_position.0");
				}else
				{
					attackVO.effect_position = JsonUtil.getInt(_skillData,"effect_position."+(attackVO.attack_step-1));
				}
			}
			
			if(JsonUtil.getInt(_skillData,"move_speed") !=0){
				attackVO.isFire = true;
				attackVO.move_speed = JsonUtil.getInt(_skillData,"move_speed");
			}
			
			if(_skillData.ContainsKey("hide")){
				attackVO.isHide = true;
			}
			if(_skillData.ContainsKey("type")){
				attackVO.skillType = JsonUtil.getString(_skillData,"type");
			}
			if(_skillData.ContainsKey("no_object_limit")){
				attackVO.no_object_limit = true;
			}
			if(_skillData.ContainsKey("force_shake")){
				attackVO.force_shake = true;
			}
			
			// Shake values are filled only for the local role or when force_shake is set.
			if(attackVO.attackPlayer is RolePlayer || attackVO.force_shake){
				if(_skillData.ContainsKey("shake_time"))
				{
					if(attackVO.attack_step == 0)
					{
						attackVO.shake_time = JsonUtil.getFloat(_skillData,"shake_time.0");
					}else
					{
						attackVO.shake_time = JsonUtil.getFloat(_skillData,"shake_time."+(attackVO.attack_step-1));
					}
				}
				
				if(_skillData.ContainsKey("shake_gapPos"))
				{
					if(attackVO.attack_step == 0)
					{
						attackVO.shake_gapPos = JsonUtil.getInt(_skillData,"shake_gapPos.0");
					}else
					{
						attackVO.shake_gapPos = JsonUtil.getInt(_skillData,"shake_gapPos."+(attackVO.attack_step-1));
					}
				}
			}
			
			return attackVO;
		}
		
		//播放其他玩家攻击
		public void playOtherAttacked(AttackVO attackVO){
			attackVO = fillSkillData(attackVO);
			if (attackVO == null)return;
			// The screen shakes only when the local role attacked with a positive shake_time.
			if (attackVO.attackPlayer is RolePlayer && attackVO.shake_time > 0) {
				ShakeUtil.beginShake(attackVO.shake_time,attackVO.shake_gapPos);
			}
			if(attackVO.targetPlayer != null)
			{
				playAttacked(attackVO,attackVO.targetPlayer,attackVO.attackPlayer);
			}
		}
		
		// 播放其他玩家技能
		public void playOtherSkill(AttackVO attackVO){
			AttackVO vo = fillSkillData(attackVO);
			if(vo == null || vo.attackPlayer == null){
				return ;
			}
				playOtherAttack(vo);
		}
		
		/// <summary>
		/// Re-checks the attacker and aims it. Single-target skills need a resolvable targetsOne,
		/// and a null target list is let through.
		/// </summary>
		private void playOtherAttack(AttackVO vo){
			AnimalPlayer attacker = ThingUtil.getThingById(vo.attackId) as AnimalPlayer;
			if (attacker == null || attacker.isInitComplete == false || attacker.inView == false) {
				return;
			}
			
			Vector2 targetPos = vo.targetPoint;
			if(!vo.isMulit && !vo.no_object_limit) {
				if(vo.targets != null && vo.targets .Count == 0)
				{
					return;
				}
				
				ThingPlayer tp = ThingUtil.getThingById(vo.targetsOne);
				if(tp == null)
				{
					return;
				}
				targetPos = tp.currentPoint;
			}
			// The attacker turns toward the target unless it already stands on that point.
			if (!object.Equals (attacker.currentPoint, targetPos)) {
				attacker.direction = MapConfig.getDirectionByPoint (attacker.currentPoint, targetPos);
			}
			attacker.doOtherAttack (vo);
		}
		
		public void  playAttacked(AttackVO vo,object target,AnimalPlayer self = null){
			 
			if(target == null)
			{
				return;	
			}
			
			// At low frame rates hits are skipped, unless isAttackRole holds for this attack.
			if(GlobalVar.fps < GlobalVar.LESS_FPS && !vo.isAttackRole())// 是否加载特效
			{
			 	return;
			}
			
			// With no target list, the loop runs once on target. Otherwise it resolves each listed
			// id, skipping zero-priority users and giving no hit effect to targets that died from
			// the hit.
			int targetnum = vo.targets != null ? vo.targets.Count : 1;
			for(int i =0;i<targetnum;i++)
			{
				AnimalPlayer atkplayer = (vo.targets != null ? ThingUtil.getThingById((long)vo.targets[i]) : target) as AnimalPlayer;
				if(atkplayer != null){
					
					if(atkplayer.performancePriority == SettingControl.ZERO_PRIORITY && atkplayer is UserPlayer)
					   continue;
					vo.targetPlayer = atkplayer;
					atkplayer.attacked(vo);
					if(atkplayer.isDead)continue;
					//播放击中方式
					em.playAll(vo, SkillConst.HIT);
				}
				
			}
			
		}
	}
}
