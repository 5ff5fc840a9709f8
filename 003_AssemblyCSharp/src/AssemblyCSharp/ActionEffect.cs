/*
 * Plays an action effect for a caster, and the hang value read by the base constructor decides
 * where it goes. With hang 0 it sits at the caster's model position, turned to the caster's
 * facing. With hang 4 it is attached to the weapon, with a clone on a second weapon if one exists.
 * Otherwise it is parented under a GameObject target, a named child or the caster's model. If the
 * asset is not loaded yet, play only stores its arguments and the base load completion replays it.
 * The effect is recorded as the caster's attackEffect, and when recovery is positive a timer
 * disposes it back into the EffectManager pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class ActionEffect : BaseEffect
	{
		public ActionEffect (string eId) : base (eId)
		{
		}

		public override void play (ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
			_self = self;
			_target = target;
			_scale = scale;
			this._add_time = add_time;

			if (!avatar) {
				_loadToPlay = true;
				return;
			}
			_loadToPlay = false;
            if (avatar == null || self == null || self.avatar == null)
            {
                disposeObject();
                return;
            }
			if (hang == 0) {
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
				avatar.transform.rotation = rotation;
				avatar.transform.localPosition = self.avatar.transform.localPosition;
			} else if (hang == 4) {
				var player = self as UserPlayer;
				avatar.transform.parent = player.weapon.transform;
				avatar.transform.localScale = new Vector3(1f, 1f, 1f);
				avatar.transform.localPosition = Vector3.zero;
				avatar.transform.localRotation = new Quaternion(0, 0, 0, 0);
				if (player.weapon2 != null) {
					avator_clone = GameObject.Instantiate(avatar) as GameObject;
					avator_clone.transform.parent = player.weapon2.transform;
					avator_clone.transform.localScale = new Vector3(1f, 1f, 1f);
					avator_clone.transform.localPosition = Vector3.zero;
					avator_clone.transform.localRotation = new Quaternion(0, 0, 0, 0);
				}
			} else {
				if (target != null && target is GameObject) avatar.transform.parent = (target as GameObject).transform;
				else if (hangPath != null) avatar.transform.parent = self.self.transform.FindChild (hangPath);
				else avatar.transform.parent = self.avatar.transform;
				avatar.transform.localPosition = Vector3.zero;
				avatar.transform.localEulerAngles = Vector3.zero;
				if (hang == 2) {
					// GetOffEffectFromSelf is stored as the caster's callBack, and calling it
					// unparents this effect, leaving it in the world where it was.
					self.callBack = GetOffEffectFromSelf;
				}
			}
			avatar.transform.localScale = Vector3.one;
			avatar.SetActive (true);
			if (avator_clone != null) {
				avator_clone.SetActive(true);
			}

			// add_time is in seconds scaled by 30, so recovery 45 with add_time 0.5 fires after 45
			// + 15 = 60.
			if (recovery > 0) FrameTimerManager.getInstance ("default").add (recovery + (int)(add_time*30), 0, disposeObject);

			self.attackEffect = this;
		}

		protected void GetOffEffectFromSelf () {
			avatar.transform.parent = null;
		}
			
		public override void disposeObject()
		{
			base.disposeObject ();

			FrameTimerManager.getInstance ("default").remove (disposeObject);
		
			EffectManager.getInstance ().returnActionEffect(this);
		}

	}

}
