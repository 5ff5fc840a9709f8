/*
 * Shows a status buff on a player. With hang 0 it is placed at the player's point facing its
 * direction; otherwise it is parented to the player's model. When the buff config sets EffectEnd
 * to 1, the load parameters are kept so extra pieces can be spawned later from the bundle asset
 * named eId plus _1. For one buff id, UpdateData adds pieces to match data.value. ShowEffectEnd
 * plays a closing step before a timed disposal, which clears the player's playerBuff and returns
 * the object to the pool.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class PlayerBuff : BaseEffect
	{
		public PlayerBuffData data;
		private GameObject subAvatar;
		private LoadParam loadParam;
		public int effectEnd = 0;

		public PlayerBuff (string eId, PlayerBuffData buffData) : base(eId) {
			data = buffData;
			effectEnd = JsonUtil.getInt (ConfigManager.getInstance ().getMiniJson ("buff"), eId + ".EffectEnd");
		}

		protected override void loadBody ()
		{
			base.loadBody ();
		}
		
		protected override void loadBodyComplete (LoadParam param) 
		{
			base.loadBodyComplete (param);
			if (effectEnd == 1) loadParam = param;
		}

		public override void play(ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
		{
            // Play is skipped when there is no player, or when the effect must be attached but the
            // player has no model.
            if (self == null || (hang != 0 && self.avatar == null))
            {
                return;
            }
			_self = self;
			_target = target;
			_scale = scale;

			if (!avatar) {
				_loadToPlay = true;
				return;
			}
			_loadToPlay = false;

			if (hang == 0) {
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*Direction2D.RIGHT;
				avatar.transform.rotation = new Quaternion(0,0,0,0);
				avatar.transform.rotation = rotation;
				avatar.transform.localPosition = new Vector3 (self.currentPoint.x, 0, self.currentPoint.y);
			} else {
				avatar.transform.parent = self.avatar.transform;
				avatar.transform.localEulerAngles = new Vector3(0, 0, 0);
				avatar.transform.localPosition = Vector3.zero;
			}
			avatar.SetActive (true);

			switch (eId) {
			case "5002":
				curFireCount = 0;
				UpdateData ();
				break;
			case "5001":
				avatar.AddComponent<AdjustDirection> ();
				break;
			case "5003":
				avatar.AddComponent<AdjustDirection> ();
				break;
			}
		}

		private int curFireCount = 0;
		public void UpdateData () {
			Debug.Log("UpdateFire:" + curFireCount + "," + data.value);
			var root = avatar.transform;
			// Only pieces from curFireCount up to data.value are created, so going from 2 to 5
			// adds pieces under move03, move04 and move05.
			for (int i = curFireCount; i < data.value; i++) {
				subAvatar = GameObject.Instantiate (loadParam.assetbundle.Load (eId + "_1", typeof(GameObject))) as GameObject;
				subAvatar.transform.parent = root.FindChild ("move0" + (i + 1));
				subAvatar.transform.localPosition = Vector3.zero;
				subAvatar.transform.localEulerAngles = Vector3.zero;
				subAvatar.transform.localScale = Vector3.one;
			}
			curFireCount = data.value;
			// The reference is cleared so disposeObject and destroy do not touch the last piece,
			// which stays under the avatar.
			subAvatar = null;
		}

		public void ShowEffectEnd () {
			if (eId == "5002") {
				if (FightConfig.selectedId != 0) {
					ThingPlayer t = ThingUtil.getThingById(FightConfig.selectedId);
					if (t != null && t.avatar != null) {
						// The effect moves to the selected thing over 0.3 seconds and is disposed
						// later through the frame timer.
						iTween.MoveTo (avatar, t.avatar.transform.position, 0.3f);
						FrameTimerManager.getInstance ("default").add (9, 1, disposeObject);
						return;
					}
				}
				disposeObject ();
			} else {
				// For other ids, the avatar is swapped for the end piece at the player's point,
				// reusing a held piece if there is one.
				GameObject.Destroy(avatar.GetComponent<AdjustDirection>());
				avatar.SetActive(false);
				if (subAvatar != null) subAvatar.SetActive(true);
				else 
					subAvatar = GameObject.Instantiate (loadParam.assetbundle.Load (eId + "_1", typeof(GameObject))) as GameObject;
				subAvatar.transform.localPosition = new Vector3 (_self.currentPoint.x, 0, _self.currentPoint.y);
				FrameTimerManager.getInstance ("default").add (30, 1, disposeObject);
			}
		}

		public override void disposeObject()
		{
			_self.playerBuff = null;
			base.disposeObject ();
			data = null;
			if (subAvatar != null) {
				subAvatar.SetActive(false);
			}
			EffectManager.getInstance ().returnPlayerBuff(this);
		}

		public override void destroy ()
		{
			loadParam = null;
			if (subAvatar != null) {
				GameObject.Destroy (subAvatar);
				subAvatar = null;
			}
			base.destroy ();
		}
	}
}
