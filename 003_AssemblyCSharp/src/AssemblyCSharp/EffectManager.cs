/*
 * Pools and plays combat visuals: hit, skill, arrow, action, combined-action, map buff, skill
 * buff, player buff and death effects. Each kind is kept in a dictionary that maps an effect id
 * string to a list of idle instances. Each create method takes the first idle instance for that id
 * or builds a new one, and the matching return method appends an instance under its own eId, so
 * reuse is first-in first-out. playAll and PlayOtherSkill turn an AttackVO into effects after
 * checking the shield settings, and map and player buffs are also tracked in bufArr and
 * playerBuffArr until a hide method removes them.
 */
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
	internal class EffectManager
	{
		/// <summary>
		/// Every pool and active list starts empty and non-null; the create and return methods
		/// index into them without further checks.
		/// </summary>
		public EffectManager ()
		{
			hitEffectPool = new Dictionary<string, List<HitEffect>>();
			skillEffectPool = new Dictionary<string, List<SkillEffect>>();
			arrowEffectPool = new Dictionary<string, List<ArrowEffect>>();
			actionEffectPool = new Dictionary<string, List<ActionEffect>>();
			combineActionEffectPool = new Dictionary<string, List<CombineActionEffect>>();
			baseBuffPool = new Dictionary<string, List<BaseBuff>>();
			skillBuffPool = new Dictionary<string, List<SkillBuff>>();
			bufArr = new  List<BaseBuff>();
			playerBuffPool = new Dictionary<string, List<PlayerBuff>>();
			playerBuffArr = new  List<PlayerBuff>();
			deadEffectPool = new Dictionary<string, List<DeadEffect>>();
		}
		/// <summary>
		/// Built lazily by getInstance on the first call and shared afterwards.
		/// </summary>
		private static EffectManager _instance;
		//武将受伤
		private Dictionary<string,List<HitEffect>> hitEffectPool;
		//武将技能
		private Dictionary<string,List<SkillEffect>> skillEffectPool;
		//武将技能飞行
		private Dictionary<string,List<ArrowEffect>> arrowEffectPool;
		//武将状态
		private Dictionary<string,List<ActionEffect>> actionEffectPool;
		//obj 武将状态
		private Dictionary<string,List<CombineActionEffect>> combineActionEffectPool;
		//地图位置buff
		private Dictionary<string,List<BaseBuff>> baseBuffPool;
		//武将技能buff
		private Dictionary<string,List<SkillBuff>> skillBuffPool;
		//使用中的地图buff
		private List<BaseBuff> bufArr;

		/// <summary>
		/// Both getters return the live collections, so changes made by callers change the
		/// manager's own state.
		/// </summary>
		public Dictionary<string,List<BaseBuff>> BaseBuffPool {
			get { return baseBuffPool; }
		}
		public List<BaseBuff> BufArr {
			get { return bufArr; }
		}
		//武将技能状态
		private Dictionary<string,List<PlayerBuff>> playerBuffPool;
		/// <summary>
		/// Active player buffs in creation order; createPlayerBuff appends here, and hidePlayerBuff
		/// and hideDeadBuff remove the first matching entry.
		/// </summary>
		public List<PlayerBuff> playerBuffArr;
		//武将死亡
		private Dictionary<string,List<DeadEffect>> deadEffectPool;
		public static EffectManager getInstance(){
			if (_instance == null) {
				_instance = new EffectManager();
			}
			return _instance;
		}
		/// <summary>
		/// Plays the effects for one attack; t is a flag mask tested with bitwise AND against
		/// SkillConst.HIT, TARGET and ARROW.
		/// </summary>
		public void playAll(AttackVO vo,int t = 127){
			if (vo == null) {
				return;
			}
			// && binds tighter than ||, so nothing plays when the attacker is the local role and
			// self effects are shielded, or when the attacker is anyone else and other effects are
			// shielded.
			if (vo.attackId == PlayerData.getInstance().data.roleId &&
                SettingData.getInstance().VoData.isShieldSelfEffect ||
			    vo.attackId != PlayerData.getInstance().data.roleId && 
			    SettingData.getInstance().VoData.isShieldEffect) {
				return;
			}
			// With an injury effect and the HIT bit set, the hit plays with its injury sound and
			// the method returns, so no skill or arrow effect plays in the same call; without the
			// HIT bit it falls through.
			if (vo.injury_effect != null) {
				if ((t & SkillConst.HIT) > 0) {
					HitEffect e = createHitEffect(vo.injury_effect,1);
					e.play(vo.attackPlayer,vo.effect_scale,vo.targetPlayer);
					AudioUtil.injury(vo);
					return;
				}
			}
			// With effect_id 0 no combined, skill or arrow effect is created.
			if (vo.effect_id == 0) {
				return;
			}
			// A positive effect_id_add_count plays one combined effect keyed by effect_id and
			// ignores the TARGET and ARROW bits; otherwise each of those bits plays its own
			// effect, so both can play together.
			if (vo.effect_id_add_count > 0) {
				string eId = vo.effect_id.ToString();
				CombineActionEffect comb = createCombineActionEffect(eId,vo.effect_id_add, vo.effect_id_add_count, vo.effect_position, vo);
				comb.play(vo.attackPlayer,vo.effect_scale,vo.targetPlayer, vo.add_time);
			} else {
				if ((t & SkillConst.TARGET) > 0) {
					string eId = vo.effect_id.ToString();
					SkillEffect s = createSkillEffect(eId,vo.effect_position, vo);
					s.play(vo.attackPlayer,vo.effect_scale,vo.targetPlayer, vo.add_time);
				}
				if ((t & SkillConst.ARROW) > 0) {
					string eId = vo.effect_id.ToString();
					ArrowEffect a = createArrowEffect(eId,vo.move_speed, vo);
					a.play(vo.attackPlayer,vo.effect_scale,vo.targetPlayer);
				}
			}
		}
		/// <summary>
		/// Calls destroy on each pooled instance, then empties the lists and dictionaries. The
		/// combined-action pool is cleared without destroy calls, and bufArr and playerBuffArr are
		/// emptied without destroying their entries here; instances handed out and not yet returned
		/// are not touched.
		/// </summary>
		public void destroyAll(){
			foreach(KeyValuePair<string,List<HitEffect>> pair in hitEffectPool){
				List<HitEffect> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			hitEffectPool.Clear();
			foreach(KeyValuePair<string,List<SkillEffect>> pair in skillEffectPool){
				List<SkillEffect> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			skillEffectPool.Clear();
			foreach(KeyValuePair<string,List<ArrowEffect>> pair in arrowEffectPool){
				List<ArrowEffect> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			arrowEffectPool.Clear();
			foreach(KeyValuePair<string,List<ActionEffect>> pair in actionEffectPool){
				List<ActionEffect> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			actionEffectPool.Clear();
			combineActionEffectPool.Clear();
			foreach(KeyValuePair<string,List<BaseBuff>> pair in baseBuffPool){
				List<BaseBuff> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			bufArr.Clear();
			baseBuffPool.Clear();
			foreach(KeyValuePair<string,List<SkillBuff>> pair in skillBuffPool){
				List<SkillBuff> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			skillBuffPool.Clear();
			foreach(KeyValuePair<string,List<PlayerBuff>> pair in playerBuffPool){
				List<PlayerBuff> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			playerBuffArr.Clear();
			playerBuffPool.Clear();
			foreach(KeyValuePair<string,List<DeadEffect>> pair in deadEffectPool){
				List<DeadEffect> arr=pair.Value;
				int len=arr.Count;
				for(int i=0;i<len;i++){
					arr[i].destroy();
				}
				arr.Clear();
			}
			deadEffectPool.Clear();
		}

		//底图buff列表,目标点buff
		public void playBaseBuff(BaseBuffData baseBuffData){
			// src_id selects the effect and id names this buff; createBaseBuff also registers it
			// in bufArr, so hideBaseBuff can find it later by the same id and eId pair.
			string eId = baseBuffData.src_id.ToString();
			BaseBuff b = createBaseBuff(eId,baseBuffData.id);
			b.play(null,1f,new Vector2(baseBuffData.x,baseBuffData.y));
			AudioUtil.playWorldBossSound (eId);
		}
		/// <summary>
		/// Disposes and unregisters only the first active base buff that matches both id and eId;
		/// returning right after RemoveAt keeps the cached len valid. Nothing happens when no entry
		/// matches.
		/// </summary>
		public void hideBaseBuff(int id,string eId){
			int len=bufArr.Count;
			for(int i=0;i<len;i++){
				BaseBuff b=bufArr[i];
				if(b.id==id&&b.eId==eId){
					b.disposeObject();
					bufArr.RemoveAt(i);
					return;
				}
			}
		}
		//底图buff 技能
		public void playSkillToBuff(BaseBuffData baseBuffData){
			// Unlike playBaseBuff, the skill buff is not added to bufArr or any other active list.
			string eId = baseBuffData.src_id.ToString();
			SkillBuff b = createSkillBuff(eId,baseBuffData.id);
			b.play(null,1f,new Vector2(baseBuffData.x,baseBuffData.y));
		}
		//主角 buff列表,主角buff
		public void playPlayerBuff(ThingPlayer self,PlayerBuffData baseBuffData){
			string eId = baseBuffData.src_id.ToString();
            // Effect 5002 is held once per player in self.playerBuff: if one is already there it
            // is refreshed with UpdateData instead of creating another, otherwise the newly
            // created buff is stored there.
            if (eId == "5002" && self.playerBuff!=null)
            {
                self.playerBuff.UpdateData();
            } else
            {
                PlayerBuff b = createPlayerBuff(eId, baseBuffData);
                b.play(self, 1f, null, 0f);
                if (eId == "5002") self.playerBuff = b;
            }
		}
		/// <summary>
		/// Removes the first active player buff whose data.id and eId both match; when effectEnd is
		/// 1 it runs ShowEffectEnd instead of disposing at once. Either way the entry leaves
		/// playerBuffArr.
		/// </summary>
		public void hidePlayerBuff (long id, string eId)
		{
			int len = playerBuffArr.Count;
			for (int i=0; i<len; i++) {
				PlayerBuff b = playerBuffArr [i];
				if (b.data.id == id && b.eId == eId) {
					if (b.effectEnd == 1) b.ShowEffectEnd();
					else b.disposeObject ();
					playerBuffArr.RemoveAt (i);
					return;
				}
			}
		}
		//隐藏角色死亡buff
		public void hideDeadBuff (long id) {
			int len = playerBuffArr.Count;
			for (int i=0; i<len; i++) {
				PlayerBuff b = playerBuffArr [i];
				// Matches the first buff with that id whose eId parses to a number below 10000;
				// because of the short-circuit, int.Parse runs only on buffs with the same id, and
				// it throws FormatException if one of those has a non-numeric eId.
				if (b.data.id == id && int.Parse(b.eId) < 10000) {
					b.disposeObject ();
					playerBuffArr.RemoveAt (i);
					return;
				}
			}
		}
		//武将播放状态
		//self injury_effect 受伤
		public void playActionEffect(ThingPlayer self,string actionId,float add_time = 0f, int recovery = 0, object target = null){
			ActionEffect e = createActionEffect(actionId);
			// recovery overrides the effect's value only when positive, so 0 keeps whatever the
			// pooled or new instance already holds.
			if (recovery > 0)
				e.recovery = recovery;
			e.play(self,1f,target,add_time);
		}
		public void playFSBaseCombineActionEffect(ThingPlayer self,string action1Id, string action2Id, int add_count, float add_time = 0f, int recovery = 0, object target = null) {
			// The combined effect is keyed by action1Id only, with position 0 and no AttackVO
			// attached.
			CombineActionEffect e = createCombineActionEffect(action1Id,action2Id,add_count, 0,null);
			if (recovery > 0)
				e.recovery = recovery;
			e.play(self,1f,target,add_time);
		}
		//hit
		public HitEffect createHitEffect(string eId,int position){
			List<HitEffect> arr=new List<HitEffect>();
			if(hitEffectPool.ContainsKey(eId)){
				arr=hitEffectPool[eId];
			}
			if(arr.Count>0){
				HitEffect ret=arr[0];
				arr.RemoveAt(0);
				return ret;
			}
			else 
				return new HitEffect(eId,position);
		}
		/// <summary>
		/// Appends the instance under its own eId, creating the list on the first return, so the
		/// next create for that id takes the oldest returned instance.
		/// </summary>
		public void returnHitEffect(HitEffect e_obj){
			if(!hitEffectPool.ContainsKey(e_obj.eId)){
				hitEffectPool.Add(e_obj.eId,new List<HitEffect>());
			}
			hitEffectPool[e_obj.eId].Add(e_obj);
		}
		//武将技能
		public SkillEffect createSkillEffect(string eId,int position,AttackVO vo){
			List<SkillEffect> arr=new List<SkillEffect>();
			if(skillEffectPool.ContainsKey(eId)){
				arr=skillEffectPool[eId];
			}
			if(arr.Count>0){
				SkillEffect ret=arr[0];
				arr.RemoveAt(0);
				// Reuse only swaps in the new AttackVO; position is kept from construction.
				ret._vo = vo;
				return ret;
			}
			else 
				return new SkillEffect(eId,position,vo);
		}
		
		public void returnSkillEffect(SkillEffect e_obj){
			if(!skillEffectPool.ContainsKey(e_obj.eId)){
				skillEffectPool.Add(e_obj.eId,new List<SkillEffect>());
			}
			skillEffectPool[e_obj.eId].Add(e_obj);
		}
		
		/// <summary>
		/// Plays a skill effect without the attacker's action when otherSkill is 1: an arrow if
		/// vo.isFire, otherwise a target skill effect. The same shield check as playAll runs first,
		/// and any other otherSkill value plays nothing.
		/// </summary>
		public void PlayOtherSkill (AttackVO vo)
		{
			if (vo == null) {
				return;
			}
			if (vo.attackId == PlayerData.getInstance().data.roleId &&
			    SettingData.getInstance().VoData.isShieldSelfEffect ||
			    vo.attackId != PlayerData.getInstance().data.roleId && 
			    SettingData.getInstance().VoData.isShieldEffect) {
				return;
			}
			//不播动作
			if (vo.otherSkill == 1) {
				if (vo.isFire) {
					//武将技能飞行
					string eId = vo.effect_id.ToString();
					ArrowEffect a = createArrowEffect(eId, vo.move_speed, vo);
					a.play(vo.attackPlayer, vo.effect_scale, vo.targetPlayer);
				} else {
					string eId = vo.effect_id.ToString();
					SkillEffect s = createSkillEffect(eId,vo.effect_position, vo);
					s.play(vo.attackPlayer,vo.effect_scale,vo.targetPlayer, vo.add_time);
				}
			}
		}
		//arrow
		public ArrowEffect createArrowEffect(string eId, int move_speed, AttackVO vo) {
			List<ArrowEffect> arr=new List<ArrowEffect>();
			if(arrowEffectPool.ContainsKey(eId)){
				arr=arrowEffectPool[eId];
			}
			if(arr.Count>0){
				ArrowEffect ret=arr[0];
				arr.RemoveAt(0);
				// Only _vo is refreshed on reuse; move_speed applies to newly built arrows.
				ret._vo = vo;
				return ret;
			}
			else 
				return new ArrowEffect(eId,move_speed,vo);
		}
		
		public void returnArrowEffect(ArrowEffect e_obj){
			if(!arrowEffectPool.ContainsKey(e_obj.eId)){
				arrowEffectPool.Add(e_obj.eId,new List<ArrowEffect>());
			}
			arrowEffectPool[e_obj.eId].Add(e_obj);
		}

		//action
		public ActionEffect createActionEffect(string eId){
			List<ActionEffect> arr=new List<ActionEffect>();
			if(actionEffectPool.ContainsKey(eId)){
				arr=actionEffectPool[eId];
			}
			if(arr.Count>0){
				ActionEffect ret=arr[0];
				arr.RemoveAt(0);
				return ret;
			}
			else 
				return new ActionEffect(eId);
		}
		
		public void returnActionEffect(ActionEffect e_obj){
			if(!actionEffectPool.ContainsKey(e_obj.eId)){
				actionEffectPool.Add(e_obj.eId,new List<ActionEffect>());
			}
			actionEffectPool[e_obj.eId].Add(e_obj);
		}
		//action 2
		public CombineActionEffect createCombineActionEffect(string eId1,string eId2, int add_count, int position = 0, AttackVO vo = null) {
			List<CombineActionEffect> arr=new List<CombineActionEffect>();
			if(combineActionEffectPool.ContainsKey(eId1)){
				arr=combineActionEffectPool[eId1];
			}
			if(arr.Count>0){
				CombineActionEffect ret=arr[0];
				arr.RemoveAt(0);
				ret._vo = vo;
				return ret;
			}
			else 
				return new CombineActionEffect(eId1,eId2,add_count,position, vo);
		}
		
		public void returnCombineActionEffect(CombineActionEffect e_obj){
			if(!combineActionEffectPool.ContainsKey(e_obj.eId1)){
				combineActionEffectPool.Add(e_obj.eId1,new List<CombineActionEffect>());
			}
			combineActionEffectPool[e_obj.eId1].Add(e_obj);
		}
		//地图buff
		public BaseBuff createBaseBuff(string eId,int sId){
			List<BaseBuff> arr=new List<BaseBuff>();
			if(baseBuffPool.ContainsKey(eId)){
				arr=baseBuffPool[eId];
			}
			if(arr.Count>0){
				BaseBuff ret=arr[0];
				arr.RemoveAt(0);
				// Every base buff handed out, whether reused or new, is appended to bufArr; a
				// reused one has its id overwritten with sId.
				ret.id=sId;
				bufArr.Add(ret);
				return ret;
			}
			else {
				BaseBuff ret=new BaseBuff(eId,sId);
				bufArr.Add(ret);
				return ret;
			}
		}
		
		public void returnBaseBuff(BaseBuff e_obj){
			if(!baseBuffPool.ContainsKey(e_obj.eId)){
				baseBuffPool.Add(e_obj.eId,new List<BaseBuff>());
			}
			baseBuffPool[e_obj.eId].Add(e_obj);
		}

		//武将技能特效
		public SkillBuff createSkillBuff (string eId,int sId) {
			List<SkillBuff> arr=new List<SkillBuff>();
			if(skillBuffPool.ContainsKey(eId)){
				arr=skillBuffPool[eId];
			}
			if(arr.Count>0){
				SkillBuff ret=arr[0];
				arr.RemoveAt(0);
				ret.id=sId;
				// A pooled skill buff whose avatar is null has already been taken off the pool and
				// is replaced by a new instance, so only buffs with an avatar are reused.
				if (ret.avatar != null) return ret;
			}
			return new SkillBuff(eId,sId);
		}
		
		public void returnSkillBuff(SkillBuff e_obj){
			if(!skillBuffPool.ContainsKey(e_obj.eId)){
				skillBuffPool.Add(e_obj.eId,new List<SkillBuff>());
			}
			skillBuffPool[e_obj.eId].Add(e_obj);
		}

		//人物动作状态
		public PlayerBuff createPlayerBuff (string eId,PlayerBuffData data) {
			List<PlayerBuff> arr=new List<PlayerBuff>();
			if(playerBuffPool.ContainsKey(eId)){
				arr=playerBuffPool[eId];
			}
			if(arr.Count>0){
				PlayerBuff ret = arr[0];
				arr.RemoveAt(0);
				// Reused buffs take the new data and, like new ones, are registered in
				// playerBuffArr so the hide methods can find them.
				ret.data = data;
				playerBuffArr.Add(ret);
				return ret;
			}
			else {
				PlayerBuff ret=new PlayerBuff(eId,data);
				playerBuffArr.Add(ret);
				return ret;
			}
		}
		
		public void returnPlayerBuff(PlayerBuff e_obj){
			if(!playerBuffPool.ContainsKey(e_obj.eId)){
				playerBuffPool.Add(e_obj.eId,new List<PlayerBuff>());
			}
			playerBuffPool[e_obj.eId].Add(e_obj);
		}

		//死亡
		public DeadEffect createDeadEffect(string eId){
			List<DeadEffect> arr=new List<DeadEffect>();
			if(deadEffectPool.ContainsKey(eId)){
				arr=deadEffectPool[eId];
			}
			if(arr.Count>0){
				DeadEffect ret=arr[0];
				arr.RemoveAt(0);
				return ret;
			}
			else 
				return new DeadEffect(eId);
		}
		
		public void returnDeadEffect(DeadEffect e_obj){
			if(!deadEffectPool.ContainsKey(e_obj.eId)){
				deadEffectPool.Add(e_obj.eId,new List<DeadEffect>());
			}
			deadEffectPool[e_obj.eId].Add(e_obj);
		}

	}
}
