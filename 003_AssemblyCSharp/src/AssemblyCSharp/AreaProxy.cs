/*
 * Handles the arena's network traffic on the "default" connection. The s methods send requests,
 * and the constructor registers an r handler for each incoming message code. Each handler acts
 * only when the error code is 0: it deserializes the body into its proto type, writes the result
 * into static state on AreaUtil or FactionFightingUtil, then sends a facade notification or opens
 * a popup. UI code therefore reads that static state once the notification arrives. A reply with a
 * nonzero error code is dropped without any notification.
 */
using System.Collections.Generic;
using Proto;
using PureMVC.Patterns;
using UnityEngine;

namespace AssemblyCSharp
{
	internal class AreaProxy : Proxy
	{
		/// <summary>
		/// The name this proxy is registered under in PureMVC; other code looks the proxy up by it.
		/// </summary>
		public static string NAME = "AreaProxy";

		private IConnection con;

		public AreaProxy() : base(AreaProxy.NAME)
		{
			// All requests go out on this connection; the handlers below are keyed by message code
			// strings.
			this.con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("50101001", new MsgUtil.funcDelegate(this.rGetInfo));
			MsgUtil.addEventListener("50101006", new MsgUtil.funcDelegate(this.rGetMoneyByTime));
			MsgUtil.addEventListener("50101004", new MsgUtil.funcDelegate(this.rGetTime));
			MsgUtil.addEventListener("50101003", new MsgUtil.funcDelegate(this.rFight));
			MsgUtil.addEventListener("50101002", new MsgUtil.funcDelegate(this.rReward));
			MsgUtil.addEventListener("80400347", new MsgUtil.funcDelegate(this.rResult));
			MsgUtil.addEventListener("80400348", new MsgUtil.funcDelegate(this.rDoubleKill));
			MsgUtil.addEventListener("80400349", new MsgUtil.funcDelegate(this.rFirstPlace));
			MsgUtil.addEventListener("80400350", new MsgUtil.funcDelegate(this.onUpdateFighterData));
			MsgUtil.addEventListener("80400351", new MsgUtil.funcDelegate(this.rEnterInfo));
			MsgUtil.addEventListener("50101005", new MsgUtil.funcDelegate(this.rAreaCoolTime));
			MsgUtil.addEventListener("80400352", new MsgUtil.funcDelegate(this.beginGame));
			MsgUtil.addEventListener("80101410", new MsgUtil.funcDelegate(this.rCoupleResult));
		}

		public void sGetInfo()
		{
			// A request with no body, identified only by its command id; sGetMoneyByTime,
			// sGetTime, sReward, sCloseArea and sAreaCoolTime follow the same pattern.
			BaseCmd info = new BaseCmd(10101001);
			this.con.sendMsg<BaseCmd>(info);
		}

		/// <summary>
		/// The body is deserialized only after the error check, so a failed reply leaves AreaUtil
		/// untouched.
		/// </summary>
		private void rGetInfo(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto50101001 proto50101001_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50101001)) as Proto50101001;
				// The player's own arena state is copied into static AreaUtil fields, overwriting
				// the values from the previous reply.
				AreaUtil.rank = proto50101001_.rank;
				AreaUtil.fighting = proto50101001_.force;
				AreaUtil.sex = proto50101001_.sex;
				AreaUtil.left_times = proto50101001_.left_times;
				AreaUtil.left_coolTime = proto50101001_.left_cool_time;
				AreaUtil.anima = proto50101001_.anima;
				AreaUtil.bind_copper = proto50101001_.money;
				AreaUtil.next_time = proto50101001_.next_time;
				// Flags arrive as integers; only 1 counts as true, so 0 or any other value gives
				// false.
				AreaUtil.have_reward = (proto50101001_.have_reward == 1);
				long roleId = PlayerData.getInstance().data.roleId;
				AreaVo areaVo = null;
				// Both lists are rebuilt from scratch on each reply, so old opponents and records
				// do not linger.
				AreaUtil.listData = new List<object>();
				for (int i = 0; i < proto50101001_.area_role.Count; i++)
				{
					areaVo = new AreaVo();
					areaVo.data = new UsData();
					areaVo.data.roleId = proto50101001_.area_role[i].id;
					areaVo.data.nickname = proto50101001_.area_role[i].name;
					areaVo.data.fighting = proto50101001_.area_role[i].force;
					areaVo.data.gender = proto50101001_.area_role[i].sex;
					areaVo.rank = proto50101001_.area_role[i].rank;
					areaVo.data.lvl = proto50101001_.area_role[i].level;
					areaVo.data.career = proto50101001_.area_role[i].career;
					// Each listed role becomes a displayable user model: the source id comes from
					// career and sex, hp is fixed at 1 and kind is USER.
					areaVo.data.srcCid = AnUtil.getUserCId(proto50101001_.area_role[i].career, proto50101001_.area_role[i].sex);
					areaVo.data.category = "roles";
					areaVo.data.hp = 1;
					areaVo.data.kind = AnKind.USER;
					// An item id of 0 is skipped. Any other id becomes an EquipVO stored under the
					// cloth or weapon slot, and fashion items go into a separate list.
					if (proto50101001_.area_role[i].clothes != 0)
					{
						EquipVO equipVO = new EquipVO();
						equipVO = equipVO.getInstanceEquipVo(equipVO, proto50101001_.area_role[i].clothes.ToString());
						areaVo.data.equipList.Add(ToolUtil.PART_CLOTH, equipVO);
					}
					if (proto50101001_.area_role[i].weapon != 0)
					{
						EquipVO equipVO2 = new EquipVO();
						equipVO2 = equipVO2.getInstanceEquipVo(equipVO2, proto50101001_.area_role[i].weapon.ToString());
						areaVo.data.equipList.Add(ToolUtil.PART_WEAPON, equipVO2);
					}
					if (proto50101001_.area_role[i].fashion_clothes != 0)
					{
						EquipVO equipVO3 = new EquipVO();
						equipVO3 = equipVO3.getInstanceEquipVo(equipVO3, proto50101001_.area_role[i].fashion_clothes.ToString());
						areaVo.data.fashionList.Add(ToolUtil.PART_CLOTH, equipVO3);
					}
					if (proto50101001_.area_role[i].fashion_weapon != 0)
					{
						EquipVO equipVO4 = new EquipVO();
						equipVO4 = equipVO4.getInstanceEquipVo(equipVO4, proto50101001_.area_role[i].fashion_weapon.ToString());
						areaVo.data.fashionList.Add(ToolUtil.PART_WEAPON, equipVO4);
					}
					AreaUtil.listData.Add(areaVo);
				}
				AreaUtil.bottomData = new List<AreaBottomVo>();
				AreaBottomVo areaBottomVo = null;
				for (int j = 0; j < proto50101001_.area_record.Count; j++)
				{
					areaBottomVo = new AreaBottomVo();
					areaBottomVo.passTime = proto50101001_.area_record[j].pass_time;
					areaBottomVo.type = proto50101001_.area_record[j].type;
					// A record state of 1 means a win, and a rank_change of 1 sets rankChange;
					// other values give false.
					areaBottomVo.isWin = (proto50101001_.area_record[j].state == 1);
					areaBottomVo.name = proto50101001_.area_record[j].name;
					areaBottomVo.rank = proto50101001_.area_record[j].rank;
					areaBottomVo.rankChange = (proto50101001_.area_record[j].rank_change == 1);
					AreaUtil.bottomData.Add(areaBottomVo);
				}
				// Sent only after both lists are complete, so listeners see consistent data.
				AppFacade.getInstance().SendNotification("rGetAreaInfo");
			}
		}

		public void sGetMoneyByTime()
		{
			BaseCmd info = new BaseCmd(10101006);
			this.con.sendMsg<BaseCmd>(info);
		}

		private void rGetMoneyByTime(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto50101006 proto50101006_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50101006)) as Proto50101006;
				// The money amount is passed as the notification body rather than stored.
				AppFacade.getInstance().SendNotification("rGetAreaTimeMoney", proto50101006_.money);
			}
		}

		public void sGetTime()
		{
			BaseCmd info = new BaseCmd(10101004);
			this.con.sendMsg<BaseCmd>(info);
		}

		private void rGetTime(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto50101004 proto50101004_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50101004)) as Proto50101004;
				// Only the remaining attempts are refreshed; the other AreaUtil values keep what
				// the last rGetInfo set.
				AreaUtil.left_times = proto50101004_.left_times;
				AppFacade.getInstance().SendNotification("rGetAreaTime");
			}
		}

		public void sFight(int rank)
		{
			Proto10101003 proto10101003_ = new Proto10101003();
			// The request carries only a rank value.
			proto10101003_.rank = rank;
			this.con.sendMsg<Proto10101003>(proto10101003_);
		}

		private void rFight(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				// A successful fight reply opens the area module with parameter 2.
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("area", 0, 2, null));
			}
		}

		public void sReward()
		{
			BaseCmd info = new BaseCmd(10101002);
			this.con.sendMsg<BaseCmd>(info);
		}

		private void rReward(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto50101002 proto50101002_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50101002)) as Proto50101002;
				int last_rank = proto50101002_.last_rank;
				int add_anima = proto50101002_.add_anima;
				int add_copper = proto50101002_.add_copper;
				// The reward values go straight into the AreaReward popup without being stored.
				AreaReward.getInstance().showWindow(add_anima, add_copper, last_rank);
			}
		}

		private void rResult(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto80400347 proto80400347_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80400347)) as Proto80400347;
				// A fight_state of 1 is a win; the results are stored first so that later screens
				// can read them from AreaUtil.
				AreaUtil.isWin = (proto80400347_.fight_state == 1);
				AreaUtil.addnima = proto80400347_.add_anima;
				AreaUtil.addExp = proto80400347_.add_exp;
				AreaUtil.resultRank = proto80400347_.rank;
				AreaUtil.rankChange = proto80400347_.rank_change;
				AreaUtil.rankDiff = proto80400347_.rank_differ;
				// Inside the area, the KO popup is shown with a sound. Elsewhere, the result popup
				// opens directly with scene id 50001, which makes it show the rank and reward
				// panels.
				if (FuBenUtil.isInArea)
				{
					if (AreaUtil.isWin)
					{
						AudioManager.play("areako", false);
					}
					else
					{
						AudioManager.play("areaYouLose", false);
					}
					AreaKo.getInstance().showWindow(AreaUtil.isWin);
				}
				else
				{
					AreaResult.getInstance().showWindow(AreaUtil.isWin, AreaUtil.addnima, AreaUtil.addExp, AreaUtil.resultRank, AreaUtil.rankChange, AreaUtil.rankDiff, 50001);
				}
			}
		}

		/// <summary>
		/// Only the win flag is updated here; the rank and reward fields in AreaUtil keep their
		/// earlier values.
		/// </summary>
		private void rCoupleResult(object obj)
		{
			if ((obj as ByteCode).getErrorCode() == 0)
			{
				Proto80101410 proto80101410_ = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80101410)) as Proto80101410;
				AreaUtil.isWin = (proto80101410_.result == 1);
				if (proto80101410_.result == 1)
				{
					AudioManager.play("areako", false);
				}
				else
				{
					AudioManager.play("areaYouLose", false);
				}
				AreaKo.getInstance().showWindow(AreaUtil.isWin);
			}
		}

		public void sCloseArea()
		{
			BaseCmd info = new BaseCmd(10101007);
			this.con.sendMsg<BaseCmd>(info);
		}

		private void rDoubleKill(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto80400348 proto80400348_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80400348)) as Proto80400348;
				DoubleKillVo doubleKillVo = new DoubleKillVo();
				doubleKillVo.winNmae = proto80400348_.win_name;
				doubleKillVo.loseName = proto80400348_.lose_name;
				doubleKillVo.count = proto80400348_.win_count;
				Module module = ModuleConfig.getInstance().getModule("area", false);
				AreaWindow areaWindow = module as AreaWindow;
				// If the area window is open, the event goes out now; otherwise it is kept in
				// AreaUtil.doubleSkillVo, replacing any earlier one.
				if (areaWindow != null)
				{
					AppFacade.getInstance().SendNotification("rAreaDoubleKillInfo", doubleKillVo);
				}
				else
				{
					AreaUtil.doubleSkillVo = doubleKillVo;
				}
			}
		}

		private void rFirstPlace(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto80400349 proto80400349_ = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80400349)) as Proto80400349;
				DoubleKillVo doubleKillVo = new DoubleKillVo();
				doubleKillVo.winNmae = proto80400349_.win_name;
				doubleKillVo.loseName = proto80400349_.lose_name;
				// Reuses DoubleKillVo with a count of 1 and notifies even when the area window is
				// closed.
				doubleKillVo.count = 1;
				AppFacade.getInstance().SendNotification("rAreaDoubleKillInfo", doubleKillVo);
			}
		}

		private void onUpdateFighterData(object evt)
		{
			if ((evt as ByteCode).getErrorCode() == 0)
			{
				Proto80400350 proto80400350_ = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400350)) as Proto80400350;
				// The shared fight data is created on first use, so either this handler or
				// rEnterInfo may arrive first.
				if (FactionFightingUtil.fightingData == null)
				{
					FactionFightingUtil.fightingData = new FactionFightingVO();
				}
				// Fields prefixed a hold the first fighter and fields prefixed b the second, with
				// current and maximum values kept apart.
				FactionFightingUtil.fightingData.aHp = proto80400350_.first_cur_blood;
				FactionFightingUtil.fightingData.aMaxHp = proto80400350_.first_total_blood;
				FactionFightingUtil.fightingData.aMp = proto80400350_.first_cur_magic;
				FactionFightingUtil.fightingData.aMaxMp = proto80400350_.first_total_magic;
				FactionFightingUtil.fightingData.bHp = proto80400350_.second_cur_blood;
				FactionFightingUtil.fightingData.bMaxHp = proto80400350_.second_total_blood;
				FactionFightingUtil.fightingData.bMp = proto80400350_.second_cur_magic;
				FactionFightingUtil.fightingData.bMaxMp = proto80400350_.second_total_magic;
				this.SendNotification("onUpdateFighterData");
			}
		}

		private void rEnterInfo(object evt)
		{
			if ((evt as ByteCode).getErrorCode() == 0)
			{
				Proto80400351 proto80400351_ = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400351)) as Proto80400351;
				if (FactionFightingUtil.fightingData == null)
				{
					FactionFightingUtil.fightingData = new FactionFightingVO();
				}
				FactionFightingUtil.fightingData.aName = proto80400351_.first_role.role_name;
				FactionFightingUtil.fightingData.aLv = proto80400351_.first_role.role_level;
				FactionFightingUtil.fightingData.aSex = proto80400351_.first_role.role_sex;
				FactionFightingUtil.fightingData.aCarrer = proto80400351_.first_role.role_career;
				FactionFightingUtil.fightingData.bName = proto80400351_.second_role.role_name;
				FactionFightingUtil.fightingData.bLv = proto80400351_.second_role.role_level;
				FactionFightingUtil.fightingData.bSex = proto80400351_.second_role.role_sex;
				FactionFightingUtil.fightingData.bCarrer = proto80400351_.second_role.role_career;
				FactionFightingUtil.fightingData.leftTime = proto80400351_.left_time;
				this.SendNotification("onUpdateAreaData");
			}
		}

		public void sAreaCoolTime()
		{
			BaseCmd info = new BaseCmd(10101005);
			this.con.sendMsg<BaseCmd>(info);
		}

		private void rAreaCoolTime(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				// A successful reply clears the cooldown locally without reading any body.
				AreaUtil.left_coolTime = 0;
				AppFacade.getInstance().SendNotification("rGetAreaCoolTime");
			}
		}

		private void beginGame(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				// The flag stays set until other code clears it; this proxy never resets it.
				AreaUtil.isBeginGame = true;
				AppFacade.getInstance().SendNotification("rAreaBegin");
			}
		}
	}
}
