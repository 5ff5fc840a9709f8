/*
 * Flies a projectile from the caster toward a target player, moving it along a LineGenerator path
 * on each frame timer tick. When the path ends, a pull-back effect reverses once toward the
 * caster. Otherwise the effect is disposed and the hit reaction is played on the attack's target,
 * unless the skill is self-targeted or a gain. Disposal stops the timer and returns the object to
 * the EffectManager pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class ArrowEffect : BaseEffect
	{
		private LineGenerator _lineGenerator;

		private Vector2 _tempPoint;

		private int _moveSpeed;

		public AttackVO _vo;

		public bool pullBack;

		public ArrowEffect (string eId, int move_speed, AttackVO vo) : base(eId)
		{
			this._lineGenerator = new LineGenerator ();
			this._tempPoint = new Vector2 ();
			// This integer division gives the per-tick step, so 300 becomes 10 and any value under
			// 30 becomes 0.
			_moveSpeed = move_speed / 30;
			this._vo = vo;
		}

		public override void play (ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
			_self = self;
			_target = target;
			_scale = scale;

			// This is read again on each play because PullBackTheClaw clears it after the one
			// reversal.
			pullBack = JsonUtil.getInt (SkillConfig.getConfig (), eId + ".pullBack") == 1;

			if (!avatar) {
				_loadToPlay = true;
				return;
			}
			_loadToPlay = false;
			if (target != null) {
				if (target is Vector2) {
				} else if (target is ThingPlayer) {
					ThingPlayer targetPlayer = target as ThingPlayer;
					Quaternion rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
		
					avatar.transform.rotation = new Quaternion(0,0,0,0);
					avatar.transform.rotation = rotation;
					avatar.transform.localPosition = new Vector3 (self.currentPoint.x, 0, self.currentPoint.y);
					avatar.transform.localScale = new Vector3(scale, scale, scale);
					avatar.SetActive (true);

					this._tempPoint = self.currentPoint;
					this._lineGenerator.start (self.currentPoint, targetPlayer.currentPoint);

				}
			}
			FrameTimerManager.getInstance ("default").add (1, 0, onFrameTimer);
		}

		private void onFrameTimer () {
			if (this._lineGenerator.hasNext ()) {
				// next advances from _tempPoint by _moveSpeed, which is why play seeds _tempPoint
				// with the caster's point.
				this._tempPoint = this._lineGenerator.next (this._tempPoint, _moveSpeed);
				avatar.transform.localPosition = new Vector3 (_tempPoint.x, 0, _tempPoint.y);
			} else {
				terminate ();
			}
		}

		private void terminate ()
		{
			if (avatar != null && !PullBackTheClaw ()) {
				disposeObject ();
				var target = ThingUtil.getThingById (_vo.targetsOne) as AnimalPlayer;
				if (target != null) {
					if (!SkillUtil.aSelf (_vo.skillType)) {
						if (!SkillUtil.aGain (_vo.skillType)) {
							FightPlay.getInstance ().playAttacked (_vo, target, null);
						}
					}
				}
			}
		}

		private bool PullBackTheClaw () {
			if (!pullBack) return false;
			var target = _target as AnimalPlayer;
			if (target != null)
			{
				pullBack = false;
				// Restarting the line from the target to the caster makes the next ticks fly the
				// effect back. Returning true skips disposal for this pass.
				_lineGenerator.start (target.currentPoint, _self.currentPoint);
				return true;
			}
			return false;
		}

		public override void disposeObject()
		{
			base.disposeObject ();

			avatar.SetActive (false);

			FrameTimerManager.getInstance ("default").remove (onFrameTimer);
			
			EffectManager.getInstance ().returnArrowEffect(this);
		}
	}
} 
