/*
 * Shows a skill effect at a 2D point target, or attached to the main camera for one specific id,
 * using the global player when no caster is given. With a positive recovery, a timer disposes the
 * effect. With zero or less, it is polled until the animation of the avatar, or of a first child
 * named after the effect, stops playing. Disposal returns the effect to the pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class SkillBuff : BaseEffect
	{
		public int id;

		public SkillBuff (string eId, int sId) : base (eId)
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
					// Detaching the effect makes localPosition act as a world position.
					avatar.transform.parent = null;
					Quaternion rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
					avatar.transform.rotation = rotation;
					avatar.transform.localPosition = new Vector3 (((Vector2)target).x, 0, ((Vector2)target).y);
					avatar.transform.localScale = new Vector3(scale, scale, scale);
					avatar.SetActive (true);
				}
			}
			avatar.name = eId;
			if (eId == "417010201") { //暗夜杀机
				//别人看不到
				avatar.transform.parent = DataUtils.getMainCamera.transform;
				avatar.SetActive (true);
				avatar.transform.localPosition = Vector3.zero;
				avatar.transform.localScale = Vector3.one;
				avatar.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
			}
			// A positive recovery means a fixed lifetime from the config, while zero hands the end
			// over to animation polling.
			if (recovery > 0) {
				FrameTimerManager.getInstance ("default").add (recovery, 1, disposeObject);
			} else {
				// onFrameTimer is registered here for polling, and disposeObject removes it again.
				FrameTimerManager.getInstance ("default").add (60, 0, onFrameTimer);
			}
		}

		private void onFrameTimer () {
			if (avatar != null) {
				if ((avatar.animation != null && !avatar.animation.isPlaying) ||
				    (avatar.transform.GetChild(0).name == eId && 
				    avatar.transform.GetChild(0).animation != null && 
				    !avatar.transform.GetChild(0).animation.isPlaying)) {
					//特效播放结束
					disposeObject ();
				}
			}
		}

		public override void disposeObject()
		{
			base.disposeObject ();

			FrameTimerManager.getInstance ("default").remove (onFrameTimer);
			
			EffectManager.getInstance ().returnSkillBuff(this);
		}
	}
}
