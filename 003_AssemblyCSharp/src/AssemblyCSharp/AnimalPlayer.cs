/*
 * Gives a scene entity path-following movement, combat reactions, death effects, jumps and a
 * hurt-flash shader effect on top of ThingPlayer. walking copies a path of map points, and
 * frameScript then calls animalMove every frame. animalMove steps the root along the Speed vector
 * toward _nextPoint, and hasNextPoint feeds _nextPoint from walkingPath through a one-point
 * lookahead in _nextPointAry. Combat runs through attack, the animation callbacks OnAttack and
 * OnExitAnimation, and fightUpdate, which applies server hp, mp and speed changes and then calls
 * checkDead, dead or revive. Movement state is shared, with _nextPoint (-1,-1) meaning there is no
 * current target.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;


namespace AssemblyCSharp
{
	public class AnimalPlayer:ThingPlayer
	{
		/// <summary>
		/// Peak _RimWidth that ChangeShaderInHurt sets; UpdateShaderColor scales it down toward
		/// zero as the flash counter runs out.
		/// </summary>
		private const float MAX_RIM_WIDTH = 5f;
		public const int DEAD = EntityCfg.ENTITY_STATE_DIE;
		//寻路路线数据
		public ArrayList walkingPath;
		//寻路关键列表
		protected ArrayList _nextPointAry;
		protected Vector2 _targetTilePoint;
		protected bool _isMove;
		//阴影
		protected UISprite shadow;
		protected GameObject smoke;
		//选中效果
		protected UISprite select_shadow;
		protected Speed _speed;
		protected bool _isDead;
		protected bool _isOnMount = false;
		protected Vector2 _lastPoint;
		/// <summary>
		/// Current segment target. stopWalking, changePath and walkEnd set it to (-1,-1) to mean no
		/// target, which makes isArrive true and makes walkGridEnd and walkEnd skip snapping.
		/// </summary>
		protected Vector2 _nextPoint;
		protected ArrayList _followers;
		/// <summary>
		/// Attack queued while another plays; cancelSkill or OnExitAnimation start it, and attack()
		/// clears it.
		/// </summary>
		public AttackVO nextAttackVO;
		protected List<GameObject> body_image;
		public bool isJumping = false;
		public bool isSwim = false;
		/// <summary>
		/// Map cell value of the previous waypoint; nextPathPoint compares it with the new one to
		/// detect entering or leaving the safe area and water.
		/// </summary>
		protected int mapValue;
		/// <summary>
		/// While true, moveAction will not switch to the walk animation and CanAttack returns
		/// false; cancelSkill resets it.
		/// </summary>
		public bool _isXuanZhuan = false;
		protected AttackVO lastAttackedVo;
		/// <summary>
		/// stopJump restores this speed when it is non-zero and then zeroes it.
		/// </summary>
		private double speedBeforeJump = 0;
		/// <summary>
		/// Jump destination. Vector3.zero after a jump ends; jumpTo ignores a request that repeats
		/// this x and y.
		/// </summary>
		private Vector3 jumpEndPoint;
		private ArrayList currentJumpList;
		/// <summary>
		/// Frames counted by the jump timers; a jump is forced to end once this passes twice
		/// FrameTimer.DEFAULT_FRAME_RATE.
		/// </summary>
		private int frameCount = 0;
		private bool isShowShadow = true;

		/// <summary>
		/// Child names setPerformanceVisible keeps visible when hiding the avatar: the root node
		/// and the ridden mount's model.
		/// </summary>
		private string rootStr = "root";
		private string mountStr = "_mount";
		/// <summary>
		/// Pet and mount remembered across a jump so showPetAndRide can restore them afterwards.
		/// </summary>
		private PetData lastPetData;
		private MountsData mountsData;
		private Transform childTrans;
		private Transform avatarTrans;
		/// <summary>
		/// Speed is bound to this entity. _nextPoint starts at (0,0), not the (-1,-1) no-target
		/// value.
		/// </summary>
		public AnimalPlayer ()
		{
			walkingPath = new ArrayList ();
			_nextPointAry = new ArrayList ();
			_targetTilePoint = new Vector2 ();
			_nextPoint = new Vector2 ();
			_speed = new Speed (this);
			_followers = new ArrayList ();
		}
	
		public override void initBody ()
		{
			base.initBody ();
			initShadow ();
			// Reapplies the selection state to the freshly built body. An entity loaded dead, or
			// with hp below 1, goes straight to its death effect.
			selected = _selected;
			if (isDead || anData.hp < 1)
				PlayDeadEffect ();
		}

		public override void loadBodyComplete (LoadParam param)
		{
			base.loadBodyComplete (param);
			// In scene 10200 a BiaoChe entity reapplies its performance visibility once its body
			// has loaded.
			if (PlayerData.getInstance ().data.sceneId == 10200 && data.kind == AnKind.BiaoChe) {
				setPerformanceVisible (performancePriority);
			}
		}

		protected void initShadow ()
		{

			// Any root/shadow node is turned 90 degrees on y even when no shadow sprite is added
			// below. The sprite is skipped for UI entities and for collectable entities.
			Transform t = _avatar.transform.Find ("root/shadow");
			if(t!=null)t.localEulerAngles=new Vector3(0,90,0);
			if (t == null||anData.IsUI||FightControl.canCollect(data.cid)) {
				return;
			}

			shadow = NGUITools.AddWidget<UISprite> (_avatar);
			shadow.atlas = MyUISettings.atlas3;
			shadow.spriteName = "shadow";
			shadow.transform.parent = t;
			shadow.transform.localEulerAngles = new Vector3 (0, 0, 0);
			shadow.MakePixelPerfect ();
		}

		public bool isMove ()
		{
			return _isMove;
		}

		//目标点格坐标
		public Vector2 targetTilePoint {
			get {
				return _targetTilePoint;
			}
			set {
				_targetTilePoint.x = value.x;
				_targetTilePoint.y = value.y;

			}
		}

		public override void frameScript ()
		{
			animalMove ();
			// A non-zero time means a hurt flash from ChangeShaderInHurt is still fading.
			if (time != 0)
				UpdateShaderColor ();
		}

		public virtual void walking (ArrayList paths)
		{
			// A dead entity ignores the path; stopMove also clears any leftover waypoints.
			if (isDead) {
				stopMove ();
			} else if (!_isMove) {
				// The path is cloned because hasNextPoint consumes it with RemoveAt. Example: path
				// [A,B,C] leaves _nextPoint=A, _nextPointAry=[B] and walkingPath=[C] after
				// nextPathPoint(true).
				walkingPath = paths.Clone () as ArrayList;
				if (anData.flying != 0) {
					startFly ();
				}else{
					startMove ();
				}
				// isStart routes the first segment to walkStart instead of walkGridStart.
				nextPathPoint (true);
			} else {
				// While already moving, only the remaining path is replaced; the current target
				// and the lookahead point are kept and reached first.
				walkingPath = paths.Clone () as ArrayList;
			}
		}

		protected void animalMove ()
		{
			if (_isMove) {
				// Arrival means within one step of the target. Later points advance the path:
				// current snaps to the reached point, then the new segment's first step is taken.
				// Otherwise the walk ends.
				if (isArrive ()) {
					if (walkingPath.Count > 0 || _nextPointAry.Count > 0) {
						walkGridEnd ();
						nextPathPoint ();
						onMove ();
					} else {
						walkEnd ();
					}
				} else {
					// The step is applied before the Speed object is updated with the new
					// position.
					onWalk ();
					onMove ();
					_speed.update (_currentPoint.x, _currentPoint.y);
				}
			}
		}

		protected void onWalk ()
		{
			ThingUtil.isDepthSort = true;
		}
		
		protected virtual void onMove ()
		{
			setPosition (_currentPoint.x + (float)_speed.xSpeed, _currentPoint.y + (float)_speed.ySpeed);
			Vector2 entityCellPoint = new Vector2 (_currentPoint.x, _currentPoint.y);
			// Leaving SceneRange.map stops movement right after the step that crossed the edge.
			if (!SceneRange.map.Contains (entityCellPoint)) {
				stopMove ();
			}
			ThingUtil.isDepthSort = true;
		}

		protected void walkGridEnd ()
		{
			// Snaps the logical position, not the transform, to the reached waypoint so step
			// rounding does not build up between segments.
			if (_nextPoint.x != -1 && _nextPoint.y != -1) {
				_currentPoint.x = _nextPoint.x;
				_currentPoint.y = _nextPoint.y;
			}
			notifyFollowers ();
		}
		
		/// <summary>
		/// Unlike startMove, flying leaves the current animation as it is.
		/// </summary>
		protected void startFly ()
		{
			_isMove = true;
		}

		protected void startMove ()
		{
			_isMove = true;
			moveAction ();
		}

		/// <summary>
		/// Skips re-triggering walk when walk is already playing, so the animation is not restarted
		/// on every new path.
		/// </summary>
		public virtual void moveAction ()
		{
			if (actionState == EntityCfg.ENTITY_STATE_WALK || _isXuanZhuan){
				return;
			}
			forceUpdate (EntityCfg.ENTITY_STATE_WALK);
		}
		
		//获得最后一个路点
		public Vector2 walkEnding {
			// Reads only walkingPath, so it returns currentPoint as soon as that list is empty,
			// even while the lookahead or current target are still being walked.
			get {
				if (walkingPath.Count == 0) {
					return currentPoint;
				}
				return (Vector2)walkingPath [walkingPath.Count - 1];
			}
		}
		
		protected virtual void nextPathPoint (bool isStart = false)
		{
			// The old target becomes the start of the new segment; hasNextPoint then overwrites
			// _nextPoint.
			_lastPoint = _nextPoint;
			if (hasNextPoint ()) {

				// With no previous target, the segment starts from the current position.
				if (_lastPoint.x == -1 && _lastPoint.y == -1) {
					_lastPoint = new Vector2 (_currentPoint.x, _currentPoint.y);
				}
				// Headings are compared as radians times 100, truncated to int. When the new
				// segment turns, the visual position is snapped to the segment start so the turn
				// begins exactly at the waypoint.
				if ((int)(MathUtil.getRadiansByPoint (_lastPoint, _nextPoint) * 100) != (int)(_speed.radians * 100)) {
					setPosition (_lastPoint.x, _lastPoint.y);
				}
				
				_speed.setPoint (_lastPoint.x, _lastPoint.y, _nextPoint.x, _nextPoint.y);
				Vector2 cellPoint = MapUtil.getCellPoint(_nextPoint.x ,_nextPoint.y);
				int value = MapUtil.getPointValue((int)cellPoint.x, (int)cellPoint.y);
				// The next cell's value picks the alpha: values 6 and 3 pass true to setAlpha.
				setAlpha(value == 6 || value == 3);
				direction = _speed.direction;
				if (isStart) {
					walkStart (_nextPoint);
				} else {
					walkGridStart (_nextPoint);
				}
				// Role players get an alert when crossing into or out of MapNodeType.SAFE_AREA;
				// the message ids come from LanUtil.
				if (this is RolePlayer && value != mapValue){
					if (value == MapNodeType.SAFE_AREA)OperateAlert.getInstance().show(LanUtil.getValue(110227));
					else if (mapValue == MapNodeType.SAFE_AREA)OperateAlert.getInstance().show(LanUtil.getValue(110228));
				}
				// For a UserPlayer in water, the waiting water effect is replaced by a single
				// moving one, and walk is forced with WEAPON_STATE_NO. Leaving water removes both
				// effects and restores plain walk.
				if (value == MapNodeType.SWIMMING) {
					if (this is UserPlayer) {
						isSwim = true;
						if (self.transform.Find ("waterFace_wait") != null)
							GameObject.Destroy (self.transform.Find ("waterFace_wait").gameObject);
						if (self.transform.Find ("waterFace_move") == null)
							UICreate.createEffect (self, UrlManager.ModelPath ("waterFace_move", "effects"), 0, 100, 0, null).name = "waterFace_move";
						forceUpdate (EntityCfg.ENTITY_STATE_WALK, EntityCfg.WEAPON_STATE_NO);
						
					}
				} else if (isSwim) {
					isSwim = false;
					if (self.transform.Find ("waterFace_wait") != null)
						GameObject.Destroy (self.transform.Find ("waterFace_wait").gameObject);
					if (self.transform.Find ("waterFace_move") != null)
						GameObject.Destroy (self.transform.Find ("waterFace_move").gameObject);
					forceUpdate (EntityCfg.ENTITY_STATE_WALK);
				}
				mapValue = value;
			} else {
				walkEnd ();
			}
		}

		protected bool hasNextPoint ()
		{
			// Pulls the lookahead point first and refills the lookahead from walkingPath; on an
			// empty lookahead, takes the path head and stages the following point. Returns false
			// only when both lists are empty.
			if (_nextPointAry.Count > 0) {
				_nextPoint = (Vector2)_nextPointAry [0];
				_nextPointAry.RemoveAt (0);
				if (walkingPath.Count > 0) {
					_nextPointAry.Add (walkingPath [0]);
					walkingPath.RemoveAt (0);
				}
				
				return true;
			} else {
				if (walkingPath.Count > 0) {
					_nextPoint = (Vector2)walkingPath [0];
					
					walkingPath.RemoveAt (0);
					if (walkingPath.Count > 0) {
						_nextPointAry.Add (walkingPath [0]);
						walkingPath.RemoveAt (0);
					}
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// True while any waypoint beyond the current target remains.
		/// </summary>
		public bool hasNext ()
		{
			if (_nextPointAry.Count > 0 || walkingPath.Count > 0) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Empty hook run for the first segment of a path; walkGridStart handles later segments.
		/// </summary>
		protected virtual void walkStart (Vector2 nextPoint)
		{
		}

		protected virtual void walkGridStart (Vector2 nextPoint)
		{
			targetTilePoint = nextPoint;
		}
		
		protected virtual void walkEnd ()
		{
			// Places the entity exactly on the final target before clearing it, since isArrive
			// lets the last step stop up to one step short.
			if (_nextPoint.x != -1 && _nextPoint.y != -1) {
				setPosition (_nextPoint.x, _nextPoint.y);
				_currentPoint.x = _nextPoint.x;
				_currentPoint.y = _nextPoint.y;
				targetTilePoint = _nextPoint;
				_nextPoint.x = -1;
				_nextPoint.y = -1;
			}

			stopMove ();
		}
		
		//获得方向编码
		public override int direction { 
			get {
				return base.direction;
			}
			set {
				// Facing is frozen during a jump so path or attack updates do not turn the jumping
				// entity.
				if (isJumping)
					return;
				base.direction = value;
			}
		}
		

		public void setShadowVisible (bool show)
		{
			isShowShadow = show;
			if (shadow != null) {
				shadow.gameObject.SetActive (isShowShadow);
			}
		}

		public bool isDead {
			get{ return _isDead; }
			set{ _isDead = value; }
		}

		/// <summary>
		/// Map x and y map to local X and Z; height stays at 0.
		/// </summary>
		public void setPosition (float x, float y)
		{
			root.transform.localPosition = new Vector3 (x, 0, y);
			_currentPoint = new Vector2 (x, y);
		}

		public virtual void stopMove ()
		{
			_isMove = false;
			stopWalking();
			// A dead entity keeps its death state instead of being forced to stand.
			if (!isDead)
				forceUpdate (EntityCfg.ENTITY_STATE_STAND);
		}

		/// <summary>
		/// Clears the path but leaves _isMove set, so the next animalMove sees no target and stops
		/// through walkEnd.
		/// </summary>
		public void changePath ()
		{
			_nextPointAry.Clear ();
			walkingPath.Clear ();
			_nextPoint = new Vector2 (-1, -1);
		}
		
		public virtual void stopWalking ()
		{
			walkingPath.Clear ();
			_nextPointAry.Clear ();
			_nextPoint = new Vector2 (-1, -1);
		}

		//坐标
		public override void setTitlePoint (int px, int py)
		{
			// Teleports to a tile, making it the new target and stopping any walk.
			base.setTitlePoint (px, py);
			targetTilePoint = new Vector2 (px, py);
			stopMove ();
		}
		
		public virtual void attacked (AttackVO vo)
		{
			lastAttackedVo = vo;
			// Only monsters that have a scene object react to hits here.
			if (data.kind == AnKind.MONSTER && self != null) {
				ChangeShaderInHurt ();
				if (isDead) {
					PlayDeadEffect();
				} 
				else {
					// The hurt animation plays only from standing and only when anData.hurt is
					// set.
					if (actionState == EntityCfg.ENTITY_STATE_STAND && anData.hurt) {
						forceUpdate (EntityCfg.ENTITY_STATE_HURT);
					}
					BaseSkill skill = GlobalVar.player.fight.currSkill;
					// Knockback needs a repellable monster, an attack by the local role on step 2,
					// and a current skill whose maxBackRange is above 0.
					if (anData.repelled && vo.attackId == PlayerData.getInstance().data.roleId && skill != null && skill.maxBackRange > 0 && vo.attack_step == 2) {
						direction = MapConfig.getDirectionByPoint (currentPoint, vo.attackPlayer.currentPoint);
						// Integer Random.Range excludes the maximum, so the distance lies in
						// [minBackRange, maxBackRange).
						int dis = UnityEngine.Random.Range (skill.minBackRange, skill.maxBackRange);
						// Facing the attacker first makes GetPosByDis push the monster away from
						// it.
						Vector2 point = GetPosByDis (dis);
						if (!MapUtil.mapData.isWalk (point)) {
							point = MapUtil.getNearestPixPoint (currentPoint, point);
						}
						// Rush snaps to the cell centre, moves locally and reports the new
						// position to the server.
						Rush(point, -1);
					}
				}
			}
		}
		
		protected void PlayDeadEffect()
		{
			// The die-state check makes the effect run once, even though initBody, attacked and
			// dead can all call it.
			if (self != null && actionState != EntityCfg.ENTITY_STATE_DIE) {
				// deadType picks the effect. 1 is a slow knockback, 2 is smoke after 77 frames, 3
				// adds nothing, 4 is a fast knockback whose OnCompleteRushing plays smoke, and 5
				// is immediate smoke.
				switch (anData.deadType) {
				case 1:
					PlayRushing (GetBeatPos(), -1, "OnCompleteRushing", 0.6f);
					break;
				case 2:
					FrameTimerManager.getInstance ("default").add (77, 1, PlayDeadSmoke);
					break;
				case 3:
					break;
				case 4:
					PlayRushing (GetBeatPos(), -1, "OnCompleteRushing", 0.05f);
					break;
				case 5:
					PlayDeadSmoke();
					break;
				}
				PlayDeadSound();
				// The die state gets deadType as its parameter.
				forceUpdate (EntityCfg.ENTITY_STATE_DIE, anData.deadType, false);
				
			}
		}

		private void PlayDeadSound()
		{
			// deadSoundType 0 is silent; 1 picks the first name below and 4 the last.
			if (anData.deadSoundType == 0) return;

			string[] deadSoundName = new string[]{"dead_male", "dead_female"
				, "dead_monster", "dead_demon"};
			AudioManager.play (deadSoundName [anData.deadSoundType - 1], false);
		}

		/// <summary>
		/// Hides the whole avatar and lets the smoke effect stand in for it.
		/// </summary>
		private void PlayDeadSmoke()
		{
			if (avatar != null) {
				avatar.SetActive(false);
				DeadEffect deadEffect = EffectManager.getInstance ().createDeadEffect ("deadSmoke");
				deadEffect.play (this, 1, this);
			}
		}

		/// <summary>
		/// With no known attacker, the distance stays at 6 and the facing is unchanged.
		/// </summary>
		protected Vector2 GetBeatPos()
		{
			int dis = 6;
			if (lastAttackedVo != null){
				direction = MapConfig.getDirectionByPoint (currentPoint, lastAttackedVo.attackPlayer.currentPoint);
				// For base skills, steps 1 and 2 throw between 6 and 7 cell widths and step 3
				// between 7 and 8; other steps keep 6. Non-base skills throw between 7 and 8 cell
				// widths.
				if (SkillUtil.isBase(lastAttackedVo.skillId)){
					switch(lastAttackedVo.attack_step)
					{
						case 1:
						case 2:
							dis = UnityEngine.Random.Range (6*MapConfig.cellWidth, 7* MapConfig.cellWidth);break;
						case 3:
							dis = UnityEngine.Random.Range (7*MapConfig.cellWidth, 8*MapConfig.cellWidth);break;
					}
				}else
					dis = UnityEngine.Random.Range (7*MapConfig.cellWidth, 8*MapConfig.cellWidth);
			}
			Vector2 point = GetPosByDis (dis);
			if (!MapUtil.mapData.isWalk (point)) {
				point = MapUtil.getNearestPixPoint (currentPoint, point);
			}
			return point;
		}

		protected Vector2 GetPosByDis (float dis)
		{
			// Moves opposite to the facing, with direction in degrees; cos(90-d) equals sin(d).
			// Example: direction 90 and dis 100 give deltaX 0 and deltaY -100. Casting to int
			// truncates toward zero.
			int deltaX = (int)(Math.Cos (direction * Math.PI / 180) * dis * (-1));
			int deltaY = (int)(Math.Cos ((90 - direction) * Math.PI / 180) * dis * (-1));
			return new Vector2 (_currentPoint.x + deltaX, _currentPoint.y + deltaY);
		}

		
		public ArrayList nextPointAry {
			get {
				return _nextPointAry;
			}
		}

		public Vector2 nextPoint {
			get {
				return _nextPoint;
			}
		}
		
		//中断当前移动
		public void clearWalkSteps ()
		{
			// With waypoints left, the entity teleports to the last one; setTitlePoint also stops
			// the walk. With none left but still mid-segment, it jumps to the segment end.
			if (walkingPath.Count > 0) {
				Vector2 entityCellPoint = (Vector2)walkingPath [walkingPath.Count - 1];
				setPixlePoint (entityCellPoint.x, entityCellPoint.y, true);
				walkingPath.Clear ();
			} else {
				if (!isArrive ()) {
					setPosition (speed.endPoint.x, speed.endPoint.y);
					speed.update (speed.endPoint.x, speed.endPoint.y);
				}
			}
		}


		/// <summary>
		/// Coordinates are truncated to int before teleporting.
		/// </summary>
		public void setPixlePoint (float x, float y, bool isDelay = true)
		{
			setTitlePoint ((int)x, (int)y);
		}

		/// <summary>
		/// The queued attack is dropped because this one replaces it.
		/// </summary>
		public virtual void attack (AttackVO vo)
		{
			anData.attacking = vo;
			nextAttackVO = null;
			// The facing is kept when the target is the entity's own truncated position, where no
			// direction can be computed.
			Vector2 myCellPoint = new Vector2 ((int)currentPoint.x, (int)currentPoint.y);
			if (!myCellPoint.Equals (vo.targetPoint)) {
				direction = MapConfig.getDirectionByPoint (currentPoint, vo.targetPoint);
			}
			forceUpdate (vo.action, vo.attack_step);
			playFightSound (anData);
			if (vo.action_effect != null)
				PlayAttackEffect(vo);
		}

		protected virtual void PlayAttackEffect(AttackVO vo)
		{
			// The local player's effects and other players' effects are muted by separate
			// settings.
			if ((vo.attackId == PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldSelfEffect) || 
				(vo.attackId != PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldEffect)){
				return;
			}
			EffectManager.getInstance().playActionEffect(vo.attackPlayer, vo.action_effect, 0f, 
			                                             0, null);
		}

		AttackVO attVO;
		/// <summary>
		/// Resolves the single target in attVO.targetsOne and plays its hit reaction, except for
		/// self-targeted and gain skills.
		/// </summary>
		void onEffectAttacktiming(){
			FrameTimerManager.getInstance ("default").remove(onEffectAttacktiming);
			AnimalPlayer other=null;
			other = ThingUtil.getThingById (attVO.targetsOne) as AnimalPlayer;
			if (other != null) {
				if(other!=null){
					if(!SkillUtil.aSelf(attVO.skillType)){
						if(!SkillUtil.aGain(attVO.skillType)){
							FightPlay.getInstance ().playAttacked (attVO, other, attVO.attackPlayer);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Only bosses with boss equal to 1 play a sound, named after the skill id.
		/// </summary>
		public virtual void playFightSound (AnData anData)
		{
			if (anData.boss == 1) AudioManager.play (anData.attacking.skillId.ToString (), false);
		}
	
		public void doOtherAttack (AttackVO vo)
		{
			// Skipped when the attacker is a user hidden at zero priority, or when fps is low and
			// the attack is not the local player's.
			if ((vo.attackPlayer.performancePriority == SettingControl.ZERO_PRIORITY && vo.attackPlayer is UserPlayer) ||
			    (GlobalVar.fps < GlobalVar.LESS_FPS && vo.attackId!=PlayerData.getInstance().data.roleId))return;
			// Attacks by the local player raise each target's display priority. Attacks that hit
			// the local player raise the attacker's priority.
			if(vo.attackId == PlayerData.getInstance().data.roleId){
				int num=vo.targets.Count;
					ThingPlayer thing;
					for( int i=0;i<num;i++){
					thing=ThingUtil.getThingById((long)vo.targets[i]);
					if(thing!=null){
						thing.performancePriority=SettingControl.ATTACK_PRIORITY;
					}
					}
				}else if(vo.targets.IndexOf(PlayerData.getInstance().data.roleId)>=0)
				vo.attackPlayer.performancePriority=SettingControl.ATTACKED_PRIORITY;
			// otherSkill 1 uses a separate playback path.
			if (vo.otherSkill != 1)
				em.playAll (vo, SkillConst.TARGET | SkillConst.TARGET_FOOT);
			else
				em.PlayOtherSkill (vo);
		}
		EffectManager em {
			get {
				return EffectManager.getInstance ();
			}
		}

		/// <summary>
		/// dead() returns early for an already dead entity; positive hp clears the dead flag
		/// without the other steps of revive.
		/// </summary>
		protected void checkDead ()
		{
			if (anData.hp <= 0) {
				dead ();
			} else {
				if (isDead) {
					isDead = false;
				}
			}
		}

		private void AddBlood()
		{
			// Integer percent of hp. Example: hp 9 and maxHp 100 give 9, which requests pack info.
			int blood_percent = (int)((float)anData.hp/ anData.maxHp* 100);
			if (blood_percent <= 10)
			{							
				AppFacade.getInstance().SendNotification("rGetPackInfo");
			}
		}

		/// <summary>
		/// The early return makes repeated hp updates at 0 harmless.
		/// </summary>
		protected virtual void dead ()
		{
			if (isDead) {
				return;
			}
			selected = false;
			if (FightConfig.selectedId == data.roleId) {
				FightConfig.selectedId=0;
			}
			isDead = true;

			// Only monsters with a recorded attacker get a death effect here.
			if(data.kind == AnKind.MONSTER && lastAttackedVo != null) PlayDeadEffect ();
			//特效消除
			if (attackEffect != null) {
				attackEffect.disposeObject ();
				attackEffect = null;
			}
			stopWalking ();
			for (int i = 0; i < _followers.Count; i++) {
				IFollower follower = (IFollower)_followers [i];
				follower.onTargetDead (this);
			}
			_followers.Clear ();
			// revive enables the collider again.
			if (boxCollider != null) {
				boxCollider.enabled = false;
			}

		}

		public override bool selected {
			set {
				// The setter acts only on a change, so reassigning the same value creates no
				// second sprite.
				if (_selected == value) {
					return;
				}
				base.selected = value;
				if (_selected) {
					if (_avatar == null) {
						return;
					}
					string status = null;
					// Monsters and attackable users open the head panel and get the monster
					// selection shadow. NPCs and non-attackable users get the NPC shadow.
					if (data.kind == AnKind.MONSTER ||
					    (data.kind == AnKind.USER && GlobalVar.fight.canAttack (this, 0))) {
						AppFacade.getInstance ().SendNotification ("showNpcHead", _data);
						status = "monster_select_shadow";
					} else if (data.kind == AnKind.NPC ||
					           (data.kind == AnKind.USER && !GlobalVar.fight.canAttack (this, 0))) {
						status = "npc_select_shadow";
					}
					if (status != null) {
						Transform t;
						// The sprite goes under root/shadow, or else under a shadow node found two
						// levels above the title text. With neither node, no sprite is made.
						if (_avatar.transform.Find("root/shadow") != null) {
							t = _avatar.transform.Find ("root/shadow");
							select_shadow = UICreate.createUISprite (t.gameObject, status, 0, 0, null, null, 0);
						} else {
							t = null;
							if (titleText != null && titleText.gameObject.transform.parent != null && titleText.gameObject.transform.parent.parent != null)
								t = titleText.gameObject.transform.parent.parent.Find ("shadow");
							if (t == null){
								return;
							}
							
							select_shadow = UICreate.createUISprite (t.gameObject, status, 0, 0, null, null, 0);
						}
					}
				} else {
					// The destroyed sprite's reference is kept in select_shadow.
					if (select_shadow != null) {
						GameObject.Destroy (select_shadow.gameObject);
					}
				}
			}
			
			get {
				return base.selected;
			}
		}

		protected bool isArrive ()
		{
			if (_nextPoint.x == -1 && _nextPoint.y == -1) {
				return true;
			}
			// The distance is truncated before the comparison. Example: speed 5 and distance 4.9
			// give 4, which is less than 5, so the entity has arrived.
			int distance = (int)Vector2.Distance (_nextPoint, new Vector2 (_currentPoint.x, _currentPoint.y));
			return distance < speed.speed;
		}

		/// <summary>
		/// Each follower is held once.
		/// </summary>
		public void addFollower (IFollower follower)
		{
			if (!_followers.Contains (follower)) {
				_followers.Add (follower);
			}
		}

		public void removeFollower (IFollower follower)
		{
			int index = _followers.IndexOf (follower);
			if (index == -1) {
				return;
			}
			_followers.RemoveAt (index);
		}

		/// <summary>
		/// Called after every waypoint is reached; dead() separately sends onTargetDead and then
		/// drops all followers.
		/// </summary>
		public void notifyFollowers ()
		{
			if (_followers.Count > 0) {
				for (int i = 0, Length = _followers.Count; i < Length; i++) {
					((IFollower)_followers [i]).onTargetMoved (this);
				}
			}
		}

		protected virtual void revive ()
		{
			isDead = false;
			if (boxCollider != null) {
				boxCollider.enabled = true;
			}
			forceUpdate (EntityCfg.ENTITY_STATE_STAND);
		}
		
		public Speed speed {
			get {
				return _speed;
			}
		}
		
		public AnData anData {
			get {
				return (data as AnData);
			}
		}

		/// <summary>
		/// The anData reads right after assignment require the value to be an AnData.
		/// </summary>
		public override ThingData data {
			set {
				base.data = value;
				// The life bar, name and speed are refreshed from the new data.
				updateLife (anData.hp, anData.maxHp);
				updateDisplayName (createDisplayName());
				updateSpeed (anData.spd);
			}
			get {
				return base.data;
			}
		}

		/// <summary>
		/// Speed changes are ignored during a jump.
		/// </summary>
		public void updateSpeed (double value)
		{
			if (isJumping)return;
			_speed.timeSpeed = value;
		}

		protected string createDisplayName ()
		{
			return playerName ();
		}
		
		private string playerName ()
		{
			UsData usData = _data as UsData;
			string playerName =_data.nickname;;
			// In peak promotion and elimination scenes, players from another server with a
			// non-empty serverPrev get it prefixed with an underscore.
			if (FuBenUtil.isPeakPromot () || FuBenUtil.isPeakEliminate ()) {
				if(usData!=null&&usData.serverId != PlayerData.getInstance ().data.serverId && usData.serverPrev != "")
					playerName = usData.serverPrev + "_" + usData.nickname;
			}else playerName =_data.nickname;
			// onLine equal to 1 appends a localized suffix.
			if (usData != null && usData.onLine == 1)
				playerName += LanUtil.getValue ("102641");
			return playerName;
		}
		
		private int GetTextType(Proto.ProtoFightInfo info)
		{
			int type = 0;
			// tips2 0, 2 and 3 map to themselves, 9 to 7 and 10 to 8. Other codes give 6 for a
			// negative value. Otherwise base and monster-base skills keep tips2 and all others
			// give 1; for example tips2 5 with a normal skill and value 100 gives 1.
			switch (info.tips2) {
			case 0:type=0;break;
			case 2:type = 2;break;
			case 3:type = info.tips2;break;
			case 9:type = 7;break;
			case 10:type = 8;break;
			default: if (info.value< 0)type = 6;
				else type = ((SkillUtil.isBase(info.skill_id) ||SkillUtil.isMonsterBaseSkill(info.skill_id)) ? info.tips2 : 1);
				break;
			}
			return type;
		}

		//战斗数据更新
		public virtual void fightUpdate( Proto.ProtoFightInfo info)
		{
			// Playback of the pet's skill sound depends only on the attacker being the local pet.
			if (info == null)
				return;
			int value = info.value;
			long attackorId = info.attackor_id;
			int skillID = info.skill_id;
			if (attackorId != 0 && attackorId == PlayerData.getInstance ().data.petId)
			{
				AudioUtil.playPetSkill(skillID + "");
			}
			switch (info.type) {
			case  1:
				//hp
				anData.hp = info.tips1;
				// type 1 carries the new hp in tips1 and the amount in value.
				updateLife (anData.hp, anData.maxHp);
				int type = GetTextType(info);
				if (type!=0 && type !=-1 && info.tips2 != -1 && type != 0 && type > 0) {
					// Floating numbers appear only when the local role is the target or the
					// attacker, or when the local pet is the attacker.
					if (data.roleId == PlayerData.getInstance().data.roleId ||
					    attackorId == PlayerData.getInstance().data.roleId ||
					    PlayerData.getInstance().data.petId != 0 && attackorId == PlayerData.getInstance().data.petId)
					addFightText(type, value, attackorId);
				}
				if (FightConfig.selectedId == data.roleId) {
					AppFacade.getInstance ().SendNotification ("updateNpcHp", anData);
				}
				if (data.kind == AnKind.PLAYER) {
					//更新自己战斗面板上的hp
					AppFacade.getInstance ().SendNotification ("updatePlayerHp", anData.hp);
				}
				// Runs after the hp change so a lethal hit triggers dead().
				checkDead ();
				if (info.attackor_id == PlayerData.getInstance ().data.roleId) {
					// A combo panel update runs for local hits with a skill, except tips2 3. tips2
					// 2 shakes the screen unless the skill's config has its own shake_time.
					if(skillID !=0 && info.tips2 != 3 ) BatterPanel.Instance.UpdateData();
					if(info.tips2 == 2){
						Dictionary<string, object> cacheObject = JsonUtil.getMiniObject (SkillConfig.getConfig(), info.tips3.ToString()) as Dictionary<string, object>;
						if (cacheObject != null) {
							if(!((IDictionary)cacheObject).Contains("shake_time")){
								ShakeUtil.beginShake(0.1f, 15);
							}
						} 
					}
				}
				// tips2 7 revives after checkDead, which also restores the collider and the stand
				// state.
				if(info.tips2==7)
					revive ();
				break;
			case 2:
				//mp
				anData.mp = info.tips1;
				if (data.kind == AnKind.PLAYER) {
					SkillDataCenter.UpdatePlayerMp (anData.mp);
					AppFacade.getInstance ().SendNotification ("updatePlayerMp", anData.mp);
				}
				break;
			case 4:
				//战斗状态
				anData.fight_state = value;
				changeFightState ();
				break;
			case 3:
				//经验改变
				AppFacade.getInstance ().SendNotification ("updatePlayerExp", anData.exp);
				break;
			case 6:
				//速度改变
				anData.spd = value / 100.0;
				// value is sent in hundredths. Example: 250 gives a speed of 2.5.
				updateSpeed (anData.spd);
				break;
			// The experience update sends the value already in anData.exp, not a value from info.
			case 7:
				//攻击模式改变
				UsData usData = anData as UsData;
				if (usData != null) {
					usData.pk_state = value;
					if (this is RolePlayer) BattleMode.Instance.CurrentModel = (BattleModeEnum)usData.pk_state;
				}
				break;
			}

		}

		public virtual void changeFightState ()
		{
		}

		//传送
		public virtual void jumpTo (float endX, float endY, float endZ = 200, double baseSpeed = 1)
		{
			// Ignores a repeat of the pending jump, and a jump to the current point.
			if (jumpEndPoint.x == endX && jumpEndPoint.y == endY || (endX == currentPoint.x && endY == currentPoint.y))
				return;
			// A second jump during a jump, or any non-role entity, simply teleports.
			if (isJumping || !(this is RolePlayer)) {
				setTitlePoint ((int)endX, (int)endY);
			} else {
				if (MyAlert.isWinShow)
					MyAlert.getInstance().destroy();
				DramaExeVO vo = new DramaExeVO ();
				vo.exeType = "fall";
				vo.point = new Vector2 (endX, endY);
				// The fall drama ends in stopJump, which places the role and restores the mount.
				vo.step = 50;
				(new DramaExeFall {data = vo, onOver = stopJump}).start ();
				animationControl.SetAction (5, 1, false);
				isJumping = true;
				GlobalVar.isJumping = true;
				jumpEndPoint = new Vector3 (endX, endY, endZ);
				// A mounted user is dismounted for the jump; showPetAndRide remounts afterwards.
				lastPetData = null;
				UserPlayer user = this as UserPlayer;
				if (user != null && user.usData.mountsData != null) {
					mountsData = user.usData.mountsData;
					AppFacade.getInstance().SendNotification("sGetOffMount");
				}
			}
		}

		/// <summary>
		/// Removes itself from the timer so it runs once. It then faces the jump end, plays the
		/// jump or fall-jump state, starts the per-frame check and walks currentJumpList.
		/// </summary>
		private void beginToJump ()
		{
			FrameTimerManager.getInstance ("default").remove (beginToJump);
			direction = MapConfig.getDirectionByPoint(new Vector2(currentPoint.x, currentPoint.y), new Vector2(jumpEndPoint.x, jumpEndPoint.y));
			if (FuBenUtil.isSecondJump) {
				forceUpdate (EntityCfg.ENTITY_STATE_JUMP_FALL);
			} else {
				forceUpdate (EntityCfg.ENTITY_STATE_JUMP);
			}
			FrameTimerManager.getInstance ("default").add (1, 0, onJumpFrame2, null, -1);
			walking (currentJumpList);
		}

		/// <summary>
		/// Midpoint of two points. Example: (0,0) and (10,4) give (5,2).
		/// </summary>
		private Vector2 getTweenArr (Vector2 begin, Vector2 end)
		{
			return new Vector2 ((begin.x + end.x) / 2, (begin.y + end.y) / 2);
		}

		private void onJumpFrame2 ()
		{
			++frameCount;
			// Ends the jump at the end point or after more than twice the default frame rate in
			// ticks, so a blocked jump cannot hang.
			if (jumpEndPoint.x == currentPoint.x && 
			    currentPoint.y == jumpEndPoint.y
			    || frameCount >FrameTimer.DEFAULT_FRAME_RATE * 2) {
				stopJump (null);
			}
		}

		public void stopJump (GameObject g)
		{
			if (PlayerData.getInstance().data.sceneId == 30201)
			{
				HegemontUtil.changeMpt(false);
			}
			if (FuBenUtil.isWorldBossFuBen(PlayerData.getInstance().data.sceneId))
			{
				WorldBossUtil.changeMpt(jumpEndPoint);
			}
			frameCount = 0;
			FrameTimerManager.getInstance ("default").remove (onJumpFrame2);
			forceUpdate (EntityCfg.ENTITY_STATE_STAND);
			// An end point with x or y equal to 0 is not placed.
			if (jumpEndPoint.x != 0 && jumpEndPoint.y != 0) {
				setTitlePoint ((int)jumpEndPoint.x ,(int)jumpEndPoint.y);
			}
			AppFacade.getInstance ().SendNotification ("sPlayerJumpOver", jumpEndPoint);
			jumpEndPoint = Vector3.zero;
			isJumping = false;
			// speedBeforeJump is restored only after isJumping is cleared, because updateSpeed
			// ignores calls during a jump.
			if (speedBeforeJump != 0)
				updateSpeed (speedBeforeJump);
			speedBeforeJump = 0;
			// The cast requires a RolePlayer; jumpTo starts the drama only for role players.
			GlobalVar.isJumping = false;
			(this as RolePlayer).updateSceneXY ();
			showPetAndRide();
		}

		private void showPetAndRide()
		{
			FrameTimerManager.getInstance("default").remove(showPetAndRide);
			UserPlayer user = this as UserPlayer;
			// lastPetData is cleared by jumpTo, so a pet is re-sent only if something set it
			// later.
			if (user != null && lastPetData != null)
			{
				MountAndPetDataCenter.currentSelectPet = lastPetData.roleId;
				AppFacade.getInstance().SendNotification("sFightOrSitePet");
			}
			if (user != null && mountsData != null)
			{
				AppFacade.getInstance().SendNotification("sSitonMount");
				mountsData = null;
			}
		}
		
		/// <summary>
		/// Same timeout rule as onJumpFrame2, but it ends through otherJumpOver, which always
		/// teleports and sends no notifications.
		/// </summary>
		private void onJumpFrame ()
		{
			++frameCount;
			if (jumpEndPoint.x == _currentPoint.x && 
			    _currentPoint.y == jumpEndPoint.y
			    || frameCount >FrameTimer.DEFAULT_FRAME_RATE * 2) {
				otherJumpOver ();
			}
		}

		private void otherJumpOver ()
		{
			frameCount = 0;
			FrameTimerManager.getInstance ("default").remove (onJumpFrame);
			forceUpdate (EntityCfg.ENTITY_STATE_STAND);
			setTitlePoint ((int)jumpEndPoint.x ,(int)jumpEndPoint.y);
			isJumping = false;
			jumpEndPoint = Vector3.zero;
		}

		public void cancelSkill (int skillId, int flag)
		{
			_isXuanZhuan = false;
			if (flag == 1 && attackEffect != null) {
				attackEffect.disposeObject ();
			}
			// A dead entity keeps the die state by direct assignment rather than forceUpdate.
			if(isDead)actionState=EntityCfg.ENTITY_STATE_DIE;
			else if (nextAttackVO != null) {
				attack (nextAttackVO);
			} else {
				// A cancel for a skill other than the active one is ignored.
				if (anData.attacking != null && anData.attacking.skillId != skillId) {
					return;
				}



				anData.attacking = null;
				// Returns to walk or stand, in the fighting weapon state while fight_state is
				// above 0.
				if (_nextPointAry.Count > 0 || walkingPath.Count > 0) {
					if(anData.fight_state>0)forceUpdate (EntityCfg.ENTITY_STATE_WALK, EntityCfg.WEAPON_STATE_FIGHTING);
					else forceUpdate (EntityCfg.ENTITY_STATE_WALK);
				} else {
						if(anData.fight_state>0)forceUpdate (EntityCfg.ENTITY_STATE_STAND, EntityCfg.WEAPON_STATE_FIGHTING);
						else forceUpdate (EntityCfg.ENTITY_STATE_STAND);
				}
				// The skill icon's attacking flag is reset through the frame timer with 6 and 1.
				if(this is RolePlayer)FrameTimerManager.getInstance ("default").add (6, 1, SetSkillIsAttacking);
			}
		}

		public void lastFight (long defender_id)
		{
			AnimalPlayer defender = ThingUtil.getThingById (defender_id) as AnimalPlayer;
			if (defender != null) {
				// Slows the game at factor 0.15 and plays the key-point attack on the defender
				// when it exists.
				LastFightUtil.showLastFightSlowly (0.15f);
				LastFightUtil.AttackAtKeyPoint (defender);
			}
		}

		public override void setPerformanceVisible (int visible)
		{
			base.setPerformanceVisible (visible);
			performancePriority = visible;
			if (visible == SettingControl.ZERO_PRIORITY) {
				// Children are collected only once, so any avatar child added later is not hidden
				// by later calls.
				if (this.body_image != null) {		
					foreach (GameObject g in body_image) g.SetActive (false);
				} else {
					if (this._avatar == null) {
						return;
					}
					if (this.avatarTrans == null) {
						this.avatarTrans = this._avatar.transform;
					}

					// Hides every avatar child except root, the ridden mount's model and chiBang05
					// wing parts. body_image keeps every hidden child, so all of them are shown
					// again.
					bool mountFilter = this.data.kind == AnKind.USER && (this.data as UsData).mountsData != null;
					string cidBuf = "";
					if (mountFilter) {
						cidBuf = ((this.data as UsData).mountsData.srcCid).ToString ();
					}
					for (int i = 0, Length = avatarTrans.childCount; i < Length; i++) {
						Transform t = avatarTrans.GetChild (i);
						if (t.name != rootStr && 
						    !(mountFilter && t.name == LanUtil.StringProfile (cidBuf, mountStr)) &&
						    t.name.IndexOf ("chiBang05") < 0) {
							if (body_image == null) body_image = new List<GameObject> ();
							body_image.Add (t.gameObject);
							t.gameObject.SetActive (false);
						}
					}
				}

			} else {
				// Any non-zero priority shows again every child that was collected.
				if (body_image != null) {
					foreach (GameObject g in body_image) g.SetActive (true);
				}
			}
		}

		protected void SetRender(Transform t, bool isRender)
		{
			if (t == null)return;
			int childCount=t.childCount;
			Transform item;
			for(int i=0;i<childCount;i++){
				item=t.GetChild(i);
				// Children with a renderer are toggled with SetActive and particle-only children
				// with active. The recursion also visits the children of nodes just deactivated.
				if(item.renderer!=null)item.gameObject.SetActive(isRender);
				else if(item.particleSystem!=null){
					item.active=isRender;
				}
				if(item.childCount>0){
					SetRender(item,isRender);
				}
			}
		}

		/// <summary>
		/// Hides the dead buff after the base disposal, when data is still set.
		/// </summary>
		public override void dispose ()
		{
			base.dispose ();
			if(this.data!=null){
				EffectManager.getInstance().hideDeadBuff(data.roleId);
			}
		}

		/// <summary>
		/// Reads anData.attacking without a null check; OnAttack checks it before calling.
		/// </summary>
		public void doAttacked (AttackVO vo)
		{
			if ((vo.attackPlayer.performancePriority == SettingControl.ZERO_PRIORITY &&
			    vo.attackPlayer is UserPlayer))
				return;
			// The avatar stays hidden until OnSpecialEventCall or OnExitAnimation shows it again.
			if (anData.attacking.isHide) {
				ShowAvatar (false);
			}
			if(vo.attackId == PlayerData.getInstance().data.roleId){
				int num=vo.targets.Count;
				ThingPlayer thing;
				for( int i=0;i<num;i++){
					thing=ThingUtil.getThingById((long)vo.targets[i]);
					if(thing!=null){
						thing.performancePriority=SettingControl.ATTACK_PRIORITY;
					}
				}
			}else if(vo.targets.IndexOf(PlayerData.getInstance().data.roleId)>=0)
				vo.attackPlayer.performancePriority=SettingControl.ATTACKED_PRIORITY;
			// Projectile skills play only the arrow effect. Other skills apply the hit at once
			// through onEffectAttacktiming.
			if (anData.attacking.isFire) {
				em.playAll (vo, SkillConst.ARROW);
			}else{
				//命中主角特效
				em.playAll (vo, SkillConst.TARGET | SkillConst.TARGET_FOOT);
				attVO=vo;
				onEffectAttacktiming();
			}
		}
		
		/// <summary>
		/// Attaches the listener once; a second call logs and returns.
		/// </summary>
		protected override void AddAnimationListener()
		{
			if (_avatar == null)
			{
				Debug.LogError("_avatar is null!");
				return;
			}
			if (_avatar.GetComponent<AnimationListener>() != null)
			{
				Debug.Log("_avatar has already added AnimationListener!");
				return;
			}
			animationListener = _avatar.AddComponent<AnimationListener>();
			animationListener.player = this;
		}
		
		public virtual void Rush(Vector2 targetPos, int action = -1)
		{
			// The target is snapped to its cell centre before the local move and the server
			// request, so both use the same point.
			targetPos = MapUtil.getCenterPixelPoint(targetPos);
			PlayRushing(targetPos, action, "OnCompleteRushing");
			PlayerConnect.AskRushing(data.roleId, targetPos);
		}
		
		public virtual void PlayRushing(Vector2 pos, int action = -1, string rushCallBackName = "OnCompleteRushing", float delay = 0.05f)
		{
			if (root == null) return;
			data.px = (int)pos.x;
			data.py = (int)pos.y;
			// The logical position jumps to the target at once, while the tween moves the visual
			// root over delay seconds.
			_currentPoint = new Vector2(data.px, data.py);
			targetTilePoint = _currentPoint;
			stopWalking ();
			Hashtable args = new Hashtable ();
			args.Add ("time", delay);
			args.Add ("position", new Vector3 (data.px, 0, data.py));
			// iTween calls the named method on completion; a null name gives no callback.
			if (rushCallBackName != null) args.Add ("oncomplete", rushCallBackName);
			args.Add ("islocal", true);
			iTween.MoveTo (root, args);
		}

		/// <summary>
		/// Does nothing for living entities. For dead ones, deadType 4 plays the smoke, and a
		/// selected target gets cleared and replaced.
		/// </summary>
		public virtual void OnCompleteRushing()
		{
			if (isDead)
			{
				if (anData.deadType == 4 && root !=null)
				PlayDeadSmoke();
				if (data.roleId == FightConfig.selectedId)
				{
					FightConfig.selectedId = 0;
					AppFacade.getInstance().SendNotification("hideNpcHead");
					GlobalVar.fight.cancelUseSkill();
					// Scene 40003 picks the next enemy; other scenes pick the next thing.
					if (PlayerData.getInstance().data.sceneId == 40003)GlobalVar.gameWorld.autoSelectEnemy();
					else GlobalVar.gameWorld.autoSelectThing();
				}
			}	
		}
		
		protected bool CanAttack()
		{
			return !_isXuanZhuan;
		}

		public virtual bool CanBeAttacked()
		{
			// Bosses are not targeted in normal scenes while auto-avoid is on.
			if (anData.boss == 1 && HookUtil.autoAvoidBoss && FuBenUtil.isNormalScene()) return false; //屏蔽boss
			return !isDead && data.canSelect && !anData.isInProtect;
		}
		
		public bool IsAttacking()
		{
			// Action state 2, an animation state above 10000, or tag "1" count as attacking while
			// fight_state is non-zero.
			if (anData.fight_state == 0) return false;
			return animationControl != null &&
				(actionState == 2 || 
				 animationControl.CurActionState > 10000 ||
				 animationControl.IsTag("1"));
		}
		
		public virtual void OnAttack()
		{
			if (anData.attacking == null) return;
			// Animation hit event. It shakes the screen when the attack forces a shake with a
			// positive time, then applies the hit.
			if (anData.attacking.force_shake && anData.attacking.shake_time > 0)
			{
				ShakeUtil.beginShake(anData.attacking.shake_time, anData.attacking.shake_gapPos);
			}
			doAttacked (anData.attacking);
		}
		
		public virtual void OnIntoAnimation()
		{
		}
		
		public virtual void OnExitAnimation()
		{
			// The callback runs once and is cleared before the state changes.
			if(callBack!=null){
				callBack();
				callBack=null;
			}
			if (isDead) {
				// deadType 2 waits for its timed smoke instead.
				if (anData.deadType == 2)return;
				// Monsters in the die state turn to smoke; other dead entities play action 4.
				if (actionState == EntityCfg.ENTITY_STATE_DIE && data.kind == AnKind.MONSTER)
					PlayDeadSmoke();
				else animationControl.SetAction (4, 1, false);
			} else {
				if(!isShow){
					ShowAvatar(true);
				}
				// A queued attack chains straight on. Otherwise the entity idles, in the fighting
				// weapon state during combat, and the attack is cleared.
				if (nextAttackVO != null)
					attack (nextAttackVO);
				else {
					if(anData.fight_state>0)animationControl.SetAction(0,EntityCfg.WEAPON_STATE_FIGHTING,false);
					else animationControl.SetAction(0,1,false);
					// The icon reset is skipped when the last skill was 412210003.
					if ((this is RolePlayer) && GlobalVar.fight._lastSkill != 412210003)
						FrameTimerManager.getInstance("default").add(6, 1, SetSkillIsAttacking);
					anData.attacking = null;
				}
			}
		}
		
		/// <summary>
		/// Clears the attacking flag of skill icon 0.
		/// </summary>
		public static void SetSkillIsAttacking()
		{
			SkillIconPanel.getInstance ().SetSkillIsAttacking (0, false);
		}
		
		/// <summary>
		/// Reshows the avatar and clears isHide so the ShowAvatar(false) in doAttacked does not
		/// repeat for the same attack.
		/// </summary>
		public virtual void OnSpecialEventCall()
		{
			if (!isShow || (anData.attacking != null && anData.attacking.isHide)){
				ShowAvatar(true);
				if (anData.attacking != null)
					anData.attacking.isHide = false;
			}
		}
		
		private void ShowAvatar(bool isShow)
		{
			// The isShow flag makes repeated calls no-ops.
			if (isShow == this.isShow) return;
			this.isShow = isShow;
			Transform transform = _avatar.transform;
			for (int i = 0; i < transform.childCount; ++i)
			{
				transform.GetChild(i).gameObject.SetActive(isShow);
			}
		}

		private bool isShow = true;
		//受击颜色
		private int[] delay = {15, 10 };
		/// <summary>
		/// Indexed by changeType, with 0 for normal and 1 for bosses. delay gives the flash length
		/// in frames and stay the frames held at full strength before fading.
		/// </summary>
		private int[] stay = { 5, 3 };
		private int time;
		/// <summary>
		/// Shared by all instances and looked up only once.
		/// </summary>
		private static Shader hurtShader;
		/// <summary>
		/// Original shaders indexed by child. Non-null means a flash is running, which blocks a new
		/// one.
		/// </summary>
		private Shader[] saveShader;
		/// <summary>
		/// Rim colour for each changeType.
		/// </summary>
		private Color[] hurtColor = new Color[]{ new Color(0.6117647f, 0.6117647f, 0.6117647f), new Color(0.67058825f, 0, 0, 0)};
		private int changeType;
		/// <summary>
		/// boss values above 1 are clamped to 1.
		/// </summary>
		protected void ChangeShaderInHurt()
		{
			if (saveShader != null || _avatar == null) return;
			if (hurtShader == null)
				hurtShader = Shader.Find("Custom/RimLight");
			changeType = anData.boss;
			if (changeType > 1) changeType = 1;
			Transform transform = _avatar.transform;
			saveShader = new Shader[transform.childCount];
			for (int i = 0; i < transform.childCount; ++i)
			{
				Transform child = transform.GetChild(i);
				if (child.renderer != null && child.renderer.material != null)
				{
					Material material = child.renderer.material;
					Texture texture = material.mainTexture;
					// The main texture is reassigned after the shader swap so the model keeps its
					// look.
					saveShader[i] = material.shader;
					material.shader = hurtShader;
					material.mainTexture = texture;
				
					material.SetColor("_RimColor", hurtColor[changeType]);
				
					material.SetFloat("_RimWidth", MAX_RIM_WIDTH);
					if (changeType == 0)
						material.color = new Color(0.7372549f, 0.7372549f, 0.7372549f);
				}
			}
			// Starts the countdown that frameScript drives through UpdateShaderColor.
			time = delay[changeType];
		}
		
		/// <summary>
		/// Normal example with delay 15 and stay 5: times 14 to 11 hold, and from 10 the width
		/// fades as time*5/150 to 0.033 at time 1. A boss with delay 10 holds above 7, then scales
		/// width time*5/10 and colour by time/10. At 0 the saved shaders return.
		/// </summary>
		protected void UpdateShaderColor()
		{
			--time;
			if (_avatar != null)
			{
				// Holds full strength while time is still above delay minus stay.
				if (time > delay[changeType] - stay[changeType])return;
				Transform transform = _avatar.transform;
				for (int i = 0; i < transform.childCount; ++i)
				{
					Transform child = transform.GetChild(i);
					if (child.renderer != null && child.renderer.material != null)
					{
						Material material = child.renderer.material;
						if (time != 0){
							if (changeType == 0)
								material.SetFloat("_RimWidth", time * MAX_RIM_WIDTH / 10 / delay[changeType]);
							else{
								material.SetFloat("_RimWidth", time * MAX_RIM_WIDTH / delay[changeType]);
								material.SetColor("_RimColor", time * hurtColor[changeType] / delay[changeType]);
							}
						}
						else{
							
							// Restores the saved shader once the countdown reaches 0.
							material.shader = saveShader[i];
						}
					}
				}
			}else time=0;
			// Clearing saveShader lets the next hit start a new flash. A missing avatar ends the
			// flash at once, without restoring.
			if (time == 0) saveShader = null;
		}
		//屏蔽怪物头顶名
		public override void shieldMonsterName(bool isVisible){
			// Changes the title only when its state differs.
			if (titleText != null && titleText.gameObject.active != isVisible)
			{
				titleText.gameObject.SetActive(isVisible);
			}
		}
		/// <summary>
		/// Applies the hide-monster-name setting each time the entity enters view.
		/// </summary>
		protected override void onEnterView(){
			base.onEnterView();
			if(SettingData.getInstance ().VoData.isShieldMonsterName){
				shieldMonsterName(false);
			}
		}
	}
}
