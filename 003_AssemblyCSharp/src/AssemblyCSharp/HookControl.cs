using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The auto-play (hook) controller. While GlobalVar.hooking is on and not paused, it checks
	/// every 10 frames: the role, when idle, attacks the selected target or else the nearest
	/// attackable monster with its basic skill. autoProduce walks the role to the nearest
	/// gatherable instead.
	/// </summary>
	public class HookControl
	{
		private static HookControl _instance;
		public static HookControl Instance
		{
			get
			{
				if (_instance == null)
					_instance = new HookControl();
				return _instance;
			}
		}

		/// <summary>True while auto-gathering; target selection then leaves the selection alone.</summary>
		public static bool isAutoProduce = false;
		public bool isPause = false;
		public bool IsCanPickUp = true;
		/// <summary>The last gatherable the role collected.</summary>
		public long lastThingID = 0;
		/// <summary>Reset to -1 whenever a new drop appears.</summary>
		public long minProtectedTime = -1;

		public void Start()
		{
			GlobalVar.hooking = true;
			isPause = false;
			IsCanPickUp = true;
			FrameTimerManager.getInstance().remove(onHook);
			FrameTimerManager.getInstance().add(10, 0, onHook);
			AppFacade.getInstance().SendNotification(NotiConst.S_START_HOOKING);
			AppFacade.getInstance().SendNotification(NotiConst.CHANGE_HOOK_STATES, true);
		}

		public void Stop()
		{
			bool wasHooking = GlobalVar.hooking;
			GlobalVar.hooking = false;
			isPause = false;
			isAutoProduce = false;
			FrameTimerManager.getInstance().remove(onHook);
			FrameTimerManager.getInstance().remove(checkProduce);
			if (!wasHooking)
				return;
			AppFacade.getInstance().SendNotification(NotiConst.S_STOP_HOOKING);
			AppFacade.getInstance().SendNotification(NotiConst.CHANGE_HOOK_STATES, false);
		}

		public void HookChange()
		{
			if (GlobalVar.hooking)
				Stop();
			else
				Start();
		}

		public void Pause()
		{
			if (GlobalVar.hooking)
				isPause = true;
		}

		public void Resume()
		{
			isPause = false;
		}

		/// <summary>Forgets the gathering state; with stop true auto-play ends too (scene change).</summary>
		public void Reset(bool stop)
		{
			lastThingID = 0;
			isAutoProduce = false;
			FrameTimerManager.getInstance().remove(checkProduce);
			if (stop)
				Stop();
		}

		/// <summary>Looks for the next gatherable after the given number of frames.</summary>
		public void autoProduce(int frames)
		{
			isAutoProduce = true;
			FrameTimerManager.getInstance().remove(checkProduce);
			FrameTimerManager.getInstance().add(frames, 1, checkProduce);
		}

		public void checkProduce()
		{
			RolePlayer role = RolePlayer.getInstance();
			if (role == null || GlobalVar.isDramaing)
			{
				isAutoProduce = false;
				return;
			}
			ThingPlayer best = null;
			float bestDis = float.MaxValue;
			foreach (ThingPlayer thing in ThingUtil.things().Values)
			{
				if (thing == null || thing is RolePlayer || !thing.data.canSelect || !FightControl.canCollect(thing.data.cid))
					continue;
				float dis = Vector2.Distance(thing.currentPoint, role.currentPoint);
				if (dis < bestDis)
				{
					bestDis = dis;
					best = thing;
				}
			}
			if (best == null)
			{
				isAutoProduce = false;
				return;
			}
			FightConfig.selectedId = best.data.roleId;
			role.moveToObject(best, RolePlayer.PRODUCE);
		}

		private void onHook()
		{
			RolePlayer role = RolePlayer.getInstance();
			if (!GlobalVar.hooking || isPause || isAutoProduce || GlobalVar.isDramaing || role == null || role.isDead || role.isMove() || GlobalVar.fight == null)
				return;
			AnimalPlayer target = FightConfig.selectedId > 0 ? ThingUtil.getThingById(FightConfig.selectedId) as AnimalPlayer : null;
			if (target == null || !target.CanBeAttacked() || !GlobalVar.fight.canAttack(target))
			{
				target = TabThing.getInstance().nextThing(AnKind.MONSTER) as AnimalPlayer;
				if (target == null || !target.CanBeAttacked() || !GlobalVar.fight.canAttack(target))
					return;
				FightConfig.selectedId = target.data.roleId;
			}
			GlobalVar.fight.useSkill(PlayerData.getInstance().baseSkill);
		}
	}
}
