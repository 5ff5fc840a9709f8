/*
 * Plays a death effect at the world position of a target player's model, with a fixed -90 yaw. It
 * disposes itself after recovery through the default frame timer.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	internal class DeadEffect : BaseEffect
	{
		public DeadEffect (string eId) : base (eId)
		{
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
					ThingPlayer targetPlayer = target as ThingPlayer;
                    if (targetPlayer.avatar == null)
                    {
                        disposeObject();
                        return;
                    }

					Quaternion rotation = Quaternion.Euler (new Vector3 (0, -90, 0))*Direction2D.RIGHT;

					avatar.transform.rotation = new Quaternion (0, 0, 0, 0);
					avatar.transform.rotation = rotation;
					avatar.transform.localPosition = new Vector3 (targetPlayer.avatar.transform.localPosition.x, targetPlayer.avatar.transform.localPosition.y, targetPlayer.avatar.transform.localPosition.z);
					avatar.transform.localScale = new Vector3(scale, scale, scale);
					avatar.SetActive (true);
				}
			}

			FrameTimerManager.getInstance ("default").add (recovery, 0, disposeObject);
		}

		public override void disposeObject()
		{
			base.disposeObject ();

			// Removing the timer covers disposal that happens before the timer fires, so the timer
			// cannot return the object a second time.
			FrameTimerManager.getInstance ("default").remove (disposeObject);

			EffectManager.getInstance ().returnDeadEffect(this);
		}

		

	}
}
