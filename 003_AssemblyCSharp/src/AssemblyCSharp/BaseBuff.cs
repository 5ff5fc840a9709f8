/*
 * Shows a buff effect at a 2D point target, using the global player when no caster is given.
 * Rotation is chosen from three cases. One skill id rotates in the 2D plane by the caster's
 * direction plus 90, and ids in SKILL_SPEC get a fixed orientation. Other ids use the caster's
 * facing when the config has a direction key, and a fixed -90 yaw otherwise. Disposal returns the
 * effect to the pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class BaseBuff : BaseEffect
	{
		public int id;

		public BaseBuff (string eId, int sId) : base (eId)
		{
			id = sId;
		}

		protected override void loadBody ()
		{
			base.loadBody ();
		}
		
		protected override void loadBodyComplete (LoadParam param) 
		{
			base.loadBodyComplete (param);
		}

		public override void play (ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
			if (self == null) {
				self = GlobalVar.player;
			}
			_self = self;
			_target = target;
			_scale = scale;

			if (!avatar) {
				_loadToPlay = true;
				return;
			}
			_loadToPlay = false;

			if (target != null) {
				if (target is Vector2) {
					Quaternion rotation;
					if (eId == SkillConst.DYHH) {
						rotation = Quaternion.Euler (new Vector3 (0, 0, self.direction+90));
					} else if (SkillConst.SKILL_SPEC.IndexOf (eId) != -1) { //特效方向修正
						rotation = Quaternion.Euler (new Vector3 (337, 331, 191));
					} else {
						if (_has_deriction) {
							rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
						} else {
							rotation = Quaternion.Euler (new Vector3 (0, -90, 0))*Direction2D.RIGHT;
						}
					}
					avatar.transform.rotation = rotation;
					// The 2D point maps to world X and Z, with Y set to 0.
					avatar.transform.localPosition = new Vector3 (((Vector2)target).x, 0, ((Vector2)target).y);
					avatar.transform.localScale = new Vector3(scale, scale, scale);
					avatar.SetActive (true);
				}
			}
			
		}

		public override void disposeObject()
		{
			base.disposeObject ();

			EffectManager.getInstance ().returnBaseBuff(this);
		}
	}
}
