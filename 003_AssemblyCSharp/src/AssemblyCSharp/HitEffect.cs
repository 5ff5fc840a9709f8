/*
 * Plays a hit effect on either the caster or the target player. With hang 1 it hangs on the
 * player's model or a named child, and otherwise it is placed at the player's 2D point.
 * Orientation follows the caster's facing only when the config has a direction key. A frame timer
 * disposes the effect after recovery and returns it to the pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class HitEffect: BaseEffect
	{
		/// <summary>
		/// A value of 0 anchors the effect to the caster, and any other value anchors it to the
		/// target.
		/// </summary>
		private int _position;

		public HitEffect (string eId, int position) : base (eId)
		{
			_position = position;
		}

		public override void play (ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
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
				} else if (target is ThingPlayer) {
					ThingPlayer targetPlayer;
					if (_position == 0) {
						targetPlayer = self;
					} else {
						targetPlayer = target as ThingPlayer;
					}

					Quaternion rotation; 
					if (_has_deriction) {
						rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
					} else {
						rotation = Quaternion.Euler (new Vector3 (0, -90, 0))*Direction2D.RIGHT;
					}

					if (hang == 1) {
						// Errors from a missing player object or model are logged, and the rest of
						// play still runs.
						try {
							if (hangPath != null) avatar.transform.parent = targetPlayer.self.transform.FindChild (hangPath);
							else avatar.transform.parent = targetPlayer.avatar.transform;

							avatar.transform.localPosition = Vector3.zero;
						} catch (System.Exception e) {
							Debug.Log (e.StackTrace);
						}
					} else {
						avatar.transform.localPosition = new Vector3 (targetPlayer.currentPoint.x, 0, targetPlayer.currentPoint.y);
					}
					avatar.transform.rotation = new Quaternion(0, 0, 0, 0);
					avatar.transform.rotation = rotation;
					avatar.transform.localScale = new Vector3(scale, scale, scale);
					avatar.SetActive (true);
				}
			}
			
			FrameTimerManager.getInstance ("default").add (recovery, 0, disposeObject);
		}
		public override void disposeObject()
		{
			base.disposeObject ();
			
			FrameTimerManager.getInstance ("default").remove (disposeObject);
			
			EffectManager.getInstance ().returnHitEffect(this);
		}
	}
}
