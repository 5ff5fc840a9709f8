/*
 * Places and times a pooled skill effect model when a skill plays. play stores the caster, target,
 * scale and extra delay, and picks a ground point or a parent transform by `hang`. It then shows
 * the model, schedules disposeObject on FrameTimerManager and registers itself as the caster's
 * attackEffect. disposeObject cancels that timer and hands the effect back to EffectManager's
 * pool. If the model is not loaded yet, play only records the arguments and sets _loadToPlay.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	class SkillEffect : BaseEffect
	{
		private int _position=0;//是自己还是敌人
		/// <summary>
		/// Supplies the fallback ground point when the target is not a ThingPlayer.
		/// </summary>
		public AttackVO _vo;

		public SkillEffect(string eId,int position, AttackVO vo ) : base(eId)
		{
			_position = position;
			_vo = vo;
		}
		
		protected override void loadBody()
		{
			base.loadBody();
		}

		protected override void loadBodyComplete(LoadParam param)
		{
			base.loadBodyComplete(param);
		}

		public override void play(ThingPlayer self,float scale = 1,object target = null,float add_time=0)
		{
			_self = self;
			_target = target;
			_scale = scale;
			_add_time=add_time;

			// Without a loaded model nothing can be placed, so play only sets _loadToPlay and
			// returns.
			if (avatar == null) {
				_loadToPlay = true;
				return;
			}

			_loadToPlay = false;

			Vector2 point;

			// Position 0 uses the caster's point; any other value uses the target's point, or
			// _vo.targetPoint when target is not a ThingPlayer.
			if (_position == 0)
				point = self.currentPoint;
			else {
				ThingPlayer the_target=target as ThingPlayer;
				if (the_target == null) point = _vo.targetPoint;
				else point = the_target.currentPoint;
			}

			Quaternion rot;

			// With _has_deriction the effect turns by the caster's direction; otherwise it uses a
			// fixed -90 degree yaw.
			if(_has_deriction)
			{
				rot=Quaternion.Euler(new Vector3(0, -self.direction, 0))*Direction2D.RIGHT;
			}
			else
			{
				rot=Quaternion.Euler(new Vector3(0, -90, 0))*Direction2D.RIGHT;
			}

			// Hang 0 places the effect at the ground point, using x for x and y for z, and applies
			// the play scale. Hang 3 attaches it to the first camera, hang 4 to the caster's
			// weapon, and any other value to the caster's model.
			if(hang==0)
			{
				avatar.transform.rotation = new Quaternion(0, 0, 0, 0);
				avatar.transform.rotation=rot;
				avatar.transform.localPosition = new Vector3(point.x, 0, point.y);
				avatar.transform.localScale = new Vector3(scale, scale, scale);
			}
			else if(hang==3)
			{
				avatar.transform.parent=Camera.allCameras[0].transform;
				avatar.transform.localScale=new Vector3(1,1,1);
				avatar.transform.localPosition=new Vector3(0,-288,0);
				avatar.transform.localRotation=new Quaternion(0,0,0,0);
			}else if(hang==4)
			{
				// Hang 4 casts the caster to UserPlayer to reach its weapons.
				UserPlayer up=self as UserPlayer;
				avatar.transform.parent=up.weapon.transform;
				avatar.transform.localScale=new Vector3(1,1,1);
				avatar.transform.localPosition=Vector3.zero;
				avatar.transform.localRotation=new Quaternion(0,0,0,0);
				// A second weapon gets its own clone of the model, set up the same way.
				if(up.weapon2!=null)
				{
					avator_clone=GameObject.Instantiate(avatar) as GameObject;
					avator_clone.transform.parent=up.weapon2.transform;
					avator_clone.transform.localScale=new Vector3(1,1,1);
					avator_clone.transform.localPosition=Vector3.zero;
					avator_clone.transform.localRotation=new Quaternion(0,0,0,0);
				}
			}
			else 
			{
				avatar.transform.parent = self.avatar.transform;
				avatar.transform.localScale=new Vector3(1,1,1);
				avatar.transform.localPosition=Vector3.zero;
				avatar.transform.localRotation=new Quaternion(0,0,0,0);
			}

			avatar.SetActive(true);
			// Lifetime in frames is recovery plus add_time × 30, truncated; for example, recovery
			// 20 and add_time 0.5 gives 35.
			FrameTimerManager.getInstance().add(recovery+(int)(add_time*30), 0, disposeObject);
			self.attackEffect = this;

		}

		public override void disposeObject()
		{
			// For this one effect id, AnimalPlayer.SetSkillIsAttacking is scheduled 9 frames after
			// disposal.
			if (eId == "412210003")
				FrameTimerManager.getInstance().add(9,1,AnimalPlayer.SetSkillIsAttacking);
			base.disposeObject();
			// Removing the timer stops disposeObject from firing again after an early dispose.
			FrameTimerManager.getInstance().remove(disposeObject);
			EffectManager.getInstance().returnSkillEffect(this);
		}
		
	}
}
