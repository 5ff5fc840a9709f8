/*
 * Serves as the base for pooled visual effects. The constructor starts an asynchronous asset load
 * and reads timing and attachment settings from the effect's config entry. Until loadBodyComplete
 * instantiates the avatar, play only records its arguments and sets _loadToPlay. The completion
 * handler then replays play and fires a one-shot callBack. Subclasses override play and
 * disposeObject: disposeObject detaches and hides the objects for reuse, while destroy releases
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class BaseEffect
	{
		public string eId;
		public GameObject avatar;
		public GameObject avator_clone;

		protected int hang = 0;
		protected ThingPlayer  _self;
		protected object _target;
		protected float _scale;
		protected bool _loadToPlay = false;
		public int recovery = 0;
		protected bool _has_deriction = false;
		protected float _add_time = 0f;
		protected string hangPath = null;

		public VoidCallback callBack;

		public BaseEffect (string eId)
		{
			this.eId = eId; 
			// The default recovery of 45 is kept when the config has no time key.
			recovery = 45;

			loadBody ();

			var obj = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("effect"), eId) as Dictionary<string, object>;
			if (obj != null) {
				if (obj.ContainsKey ("time")) {
					recovery = JsonUtil.getInt (obj, "time");
				}
				if (obj.ContainsKey ("direction")) {
					// Only the key's presence matters here, and its value is not read.
					_has_deriction = true;
				}
				if (obj.ContainsKey ("hang")) {
					hang = JsonUtil.getInt (obj, "hang");
				}
				if (obj.ContainsKey ("hangPath")) {
					hangPath = JsonUtil.getString (obj, "hangPath");
				}
			}
		}

		protected virtual void loadBody () {
			LoadManager.getInstance ().LoadSceneUnity3d (
				UrlManager.ModelPath (eId, "effects/fight"),
				loadBodyComplete, null, null, null, 2);
		}

		protected virtual void loadBodyComplete (LoadParam param) 
		{
			avatar = GameObject.Instantiate (param.assetbundle.Load (eId, typeof(GameObject))) as GameObject;
			avatar.SetActive (false);
			EffectUitl.resetShader (avatar.transform);

			// This replays a play call that came before the asset was ready, using the arguments
			// that call stored.
			if (_loadToPlay) {
				play (_self, _scale, _target, _add_time);
			}

			if (callBack != null) {
				// callBack is cleared after it runs, so each registration fires once.
				callBack ();
				callBack = null;
			}

		}

		public virtual void play (ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
			_self = self;
			_target = target;
			_scale = scale;
			_add_time = add_time;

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
					avatar.transform.localPosition = new Vector3 (targetPlayer.currentPoint.x, targetPlayer.currentPoint.y, 0);
					avatar.SetActive (true);
				}
			}

		}

		public virtual void disposeObject()
		{
            // The caster's attackEffect is cleared only if it still points here, so a newer effect
            // on that caster is kept.
            if (_self != null && _self.attackEffect == this) _self.attackEffect = null;
			_self = null;
			_target = null;

			if (avatar != null) {
				// Unparenting before hiding keeps the pooled object from moving with, or being
				// destroyed along with, the player or weapon it was hung on.
				avatar.transform.parent = null;
				avatar.SetActive (false);
			}
			if (avator_clone != null) {
				avator_clone.transform.parent = null;
				avator_clone.SetActive (false);
			}

		}

		public virtual void destroy ()
		{
			LoadManager.getInstance ().removeResource (UrlManager.ModelPath (eId, "effects"));
			GameObject.Destroy (avatar);
			if (avator_clone != null) {
				GameObject.Destroy (avator_clone);
			}
		}
	}
}
