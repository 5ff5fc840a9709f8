/*
 * Handles the client side of the Towards Welkin activity messages: send methods build requests and
 * write them to the "default" connection, and the constructor registers one handler per reply or
 * push code with MsgUtil. Each handler casts its argument to ByteCode and goes on only when
 * getErrorCode() is 0, then deserializes the body into the matching Proto type and copies its
 * fields into the static TowardsWelkinVO. After storing, a handler raises an AppFacade
 * notification such as "r_GetVotePanelInfo" or "r_GetWelkinRankInfo", so views read the new
 * statics; the statics must be assigned before the notification goes out. The attackId and
 * defenceId lists are rebuilt per message and used to set flag on players in ThingUtil.playerDic()
 * and on the local PlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class TowardsWelkinProxy : PureMVC.Patterns.Proxy {
    public static string NAME = "TowardsWelkinProxy";

    /// <summary>
    /// Fetched once in the constructor and shared by every send method.
    /// </summary>
    private IConnection con;

    /// <summary>
    /// Role ids from the latest attacker-list push, rebuilt in UpdateAttackerInfo and used only to
    /// reset flag on matching world players.
    /// </summary>
    private List<long> attackId;

    /// <summary>
    /// Role ids from the latest vote-info reply, rebuilt in rGetVoteInfo and used only to set flag
    /// on matching world players.
    /// </summary>
    private List<long> defenceId;

    /// <summary>
    /// Each string key is handed to MsgUtil.addEventListener together with the handler that decodes
    /// that message.
    /// </summary>
    public TowardsWelkinProxy() : base(NAME) {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("50401202", rEnterTowardsWelkin);
        MsgUtil.addEventListener("50401204", rGetVoteInfo);
        MsgUtil.addEventListener("50401205", rGetRankingInfo);
        MsgUtil.addEventListener("80401201", UpdateAttackerInfo);
        MsgUtil.addEventListener("80401202", UpdateMyStatue);
        MsgUtil.addEventListener("50401206", rAskWatch);
        MsgUtil.addEventListener("80401203", TimeNotices);
        MsgUtil.addEventListener("80401204", SuccessPrompt);
    }

    internal void sEnterTowardsWelkin() {
        BaseCmd bc = new BaseCmd(10401202);
        con.sendMsg<BaseCmd>(bc);
    }

    /// <summary>
    /// Opens the activity menu whatever error code the reply carries.
    /// </summary>
    private void rEnterTowardsWelkin(object bc) {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", -1, 2));

        if (((ByteCode)bc).getErrorCode() == 0) {
        }
    }

    /// <summary>
    /// Expects a Hashtable with keys attacker, whichSide and money, sent as attacker, left_or_right
    /// and stake; Convert.ToInt64/ToInt32 accept any boxed numeric type, so callers may pass int or
    /// long.
    /// </summary>
    public void sVote(object bc) {
        Hashtable data = bc as Hashtable;
        Proto11402001 msg = new Proto11402001();
        msg.attacker = System.Convert.ToInt64(data["attacker"]);
        msg.left_or_right = System.Convert.ToInt32(data["whichSide"]);
        msg.stake = System.Convert.ToInt32(data["money"]);
        con.sendMsg<Proto11402001>(msg);
    }

    /// <summary>
    /// Unlike sVote, these are direct unbox casts: data["id"] must be a boxed long and
    /// data["isClose"] a boxed int, or an InvalidCastException is thrown, which is why callers
    /// write (long)0 for id.
    /// </summary>
    public void sGetVoteInfo(object bc) {
        Proto10401204 msg = new Proto10401204();
        Hashtable data = bc as Hashtable;
        msg.attacker = (long)data["id"];
        msg.is_close = (int)data["isClose"];

        con.sendMsg<Proto10401204>(msg);
    }

    /// <summary>
    /// On success fills a VoteData from the reply and publishes it in TowardsWelkinVO.data; on a
    /// nonzero error code it sends menuOpen for TowardsWelkinWindow instead.
    /// </summary>
    private void rGetVoteInfo(object evt) {
        if (((ByteCode)evt).getErrorCode() == 0) {
            Proto50401204 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50401204)) as Proto50401204;

            VoteData votedata = new VoteData();
            votedata.attackId = data.attacker_id;
            votedata.attackMoney = data.attacker_stake;
            votedata.defenceMoney = data.defencer_stake;
            votedata.myMoney = data.self_stake;

            ///获取攻方信息           
            UsData attack = new UsData();
            attack.roleId = data.attacker_info.role_id;
            attack.kind = AnKind.USER;
            attack.nickname = data.attacker_info.role_name;
            attack.career = data.attacker_info.role_career;
            attack.category = "roles";
            attack.srcCid = AnUtil.getUserCId(attack.career, attack.gender);
            attack.attack = data.attacker_info.role_force;
            attack.vipType = data.attacker_info.vip_type;
            attack.lvl = data.attacker_info.role_level;
            EquipVO vo;
            // Appearance slots whose id is 0 are skipped; equipment goes into equipList and
            // fashion into fashionList, each keyed by PART_CLOTH or PART_WEAPON.
            if (data.attacker_shape != null) {
                if (data.attacker_shape.clothes != 0)
                {
                    vo = new EquipVO();
                    // The item id is passed as a string, and the returned object replaces vo.
                    vo = vo.getInstanceEquipVo(vo, data.attacker_shape.clothes.ToString());
                    attack.equipList.Add(ToolUtil.PART_CLOTH, vo);
                }
                if (data.attacker_shape.weapon != 0)
                {
                    vo = new EquipVO();
                    vo = vo.getInstanceEquipVo(vo, data.attacker_shape.weapon.ToString());
                    attack.equipList.Add(ToolUtil.PART_WEAPON, vo);
                }
                if (data.attacker_shape.fashion_clothes != 0)
                {
                    vo = new EquipVO();
                    vo = vo.getInstanceEquipVo(vo, data.attacker_shape.fashion_clothes.ToString());
                    attack.fashionList.Add(ToolUtil.PART_CLOTH, vo);
                }
                if (data.attacker_shape.fashion_weapon != 0)
                {
                    vo = new EquipVO();
                    vo = vo.getInstanceEquipVo(vo, data.attacker_shape.fashion_weapon.ToString());
                    attack.fashionList.Add(ToolUtil.PART_WEAPON, vo);
                }
            }
            votedata.attackData = attack;


            ///获取守方信息
            votedata.defenceDataList = new List<UsData>();
            defenceId = new List<long>();
            int defencelength = data.defencer_info_list.Count;
            for (int j = 0; j < defencelength; j ++ ) {
                // A fresh UsData is assigned to the reused variable for each defender, so the
                // attacker already stored in votedata.attackData is untouched.
                attack = new UsData();
                attack.roleId = data.defencer_info_list[j].role_id;
                defenceId.Add(data.defencer_info_list[j].role_id);
                attack.category = "roles";
                attack.nickname = data.defencer_info_list[j].role_name;
                attack.career = data.defencer_info_list[j].role_career;
                attack.srcCid = AnUtil.getUserCId(attack.career, attack.gender);
                attack.attack = data.defencer_info_list[j].role_force;
                attack.lvl = data.defencer_info_list[j].role_level;
                votedata.defenceDataList.Add(attack);
            }

            // World players whose roleId is among the defenders get flag 1; others keep their
            // current flag until UpdateAttackerInfo sets attackers to 0.
            foreach (ThingPlayer t in ThingUtil.playerDic().Values)
            {
                if (defenceId.Contains(t.data.roleId)) t.data.flag = 1;
            }

            // Any nonzero bet_flag or watch_flag counts as true.
            votedata.isCanVote = data.bet_flag == 0 ? false : true;
            votedata.isCanWatch = data.watch_flag == 0 ? false : true;
            votedata.state = data.state;
            votedata.attackIdList = data.attacker_id_list;
            votedata.leftTime = data.time_left;

            // Statics are written before the notification so listeners see the whole reply;
            // voteCount takes curr_defencer_num.
            TowardsWelkinVO.data = votedata;
            TowardsWelkinVO.voteCount = data.curr_defencer_num;
            AppFacade.getInstance().SendNotification("r_GetVotePanelInfo");
        } else {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinWindow", 0, 2));
        }
    }

    /// <summary>
    /// Handles the pushed attacker list: rebuilds attackInfoList and attackId, sets the local
    /// player's flag, refreshes the open info panel, recomputes isFighting, then asks for vote info
    /// again.
    /// </summary>
    private void UpdateAttackerInfo(object bc) {
        if (((ByteCode)bc).getErrorCode() == 0) {
            Proto80401201 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80401201)) as Proto80401201;
            int arraylength = data.attackers.Count;
            TowardsWelkinVO.attackInfoList = new List<AttackInfo>();
            attackId = new List<long>();

            // For attackers [other, self, other] the flag goes 2, 1, then stays 1; the i == 0 test
            // lets the first entry overwrite a 1 left by an earlier push, and an empty list leaves
            // the flag unchanged.
            for (int i = 0; i < arraylength; i++) {
                AttackInfo info = new AttackInfo();
                info.order = data.attackers[i].order;
                info.id = data.attackers[i].role_id;
                attackId.Add(data.attackers[i].role_id);
                info.name = data.attackers[i].role_name;
                info.state = data.attackers[i].status;
                // The local player's flag ends up 1 if any attacker in the list is the player,
                // otherwise 2.
                if (info.id == PlayerData.getInstance().data.roleId) PlayerData.getInstance().data.flag = 1;
                else if (i == 0 || PlayerData.getInstance().data.flag != 1) PlayerData.getInstance().data.flag = 2;
                TowardsWelkinVO.attackInfoList.Add(info);
            }
            // The new list and defenceCount are both in place before the info panel, if one
            // exists, is told to refresh.
            TowardsWelkinVO.defenceCount = data.defencer_num;
            if (TowardsWelkinInfoPanel.instance != null) TowardsWelkinInfoPanel.instance.UpdateInfo();

            // isFighting becomes true at the first attacker with status 2, e.g. statuses [1, 2, 3]
            // stop at index 1; an empty list leaves it false.
            TowardsWelkinVO.isFighting = false;
            for (int i = 0; i < arraylength; i++) {
                if (data.attackers[i].status == 2) 
                {
                    TowardsWelkinVO.isFighting = true;
                    break;
                }
            }

            // Matching world players get flag 0, so a role that was also in the last defender list
            // ends with 0 after this push.
            foreach (ThingPlayer t in ThingUtil.playerDic().Values)
            {
                if (attackId.Contains(t.data.roleId)) t.data.flag = 0;
            }

            // The id is boxed as long because sGetVoteInfo, which reads these same keys, unboxes
            // it with a (long) cast.
            Hashtable t1 = new Hashtable();
            t1["id"] = (long)0;
            t1["isClose"] = 1;
            AppFacade.getInstance().SendNotification("s_GetVotePanelInfo", t1);
        }
    }

    internal void sGetRankingInfo() {
        BaseCmd bc = new BaseCmd(10401205);
        con.sendMsg<BaseCmd>(bc);
    }

    /// <summary>
    /// myRank is the entry whose rank equals self_rank; it is not reset first, so with no match it
    /// keeps the value from an earlier reply, and with duplicate ranks the last match wins.
    /// </summary>
    private void rGetRankingInfo(object bc) {
        if (((ByteCode)bc).getErrorCode() == 0) {
            Proto50401205 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50401205)) as Proto50401205;
            int rankinglength = data.rank_info.Count;
            // Typed List<object> so TowardsWelkinRankWin can hand it straight to
            // DragList.setListData.
            TowardsWelkinVO.rankingData = new List<object>();
            for (int i = 0; i < rankinglength; i++) {
                ProtoCQRank p = data.rank_info[i];
                RankingData ranking = new RankingData();
                ranking.rank = p.rank;
                ranking.id = p.role_id;
                ranking.name = p.role_name;
                ranking.score = p.score;
                ranking.time = p.fight_time;
                TowardsWelkinVO.rankingData.Add(ranking);

                if (ranking.rank == data.self_rank) TowardsWelkinVO.myRank = ranking;
            }
            AppFacade.getInstance().SendNotification("r_GetWelkinRankInfo");
        }
    }

    /// <summary>
    /// On success stores the pushed state in myStatue and sends fubenButton; state 2 also opens the
    /// vote and ranking windows and uses exit state 6, while any other state uses 5.
    /// </summary>
    private void UpdateMyStatue(object bc) {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80401202 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80401202)) as Proto80401202;
            TowardsWelkinVO.myStatue = data.state;

            FubenTypeVo f = new FubenTypeVo();
            if (TowardsWelkinVO.myStatue == 2)
            {
                f.fubenExitState = 6;
                f.showFuBenPanelIndex = 1;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinWindow", 0, 2));
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinRankWin", 0, 2));
            }
            else
            {
                f.fubenExitState = 5;
                f.showFuBenPanelIndex = 1;
            }

            AppFacade.getInstance().SendNotification("fubenButton", f);
        }
    }

    /// <summary>
    /// Same strict unboxing as sGetVoteInfo: id must be a boxed long and type a boxed int.
    /// </summary>
    public void SAskWatch(object bc) {
        Proto10401206 msg = new Proto10401206();
        Hashtable data = bc as Hashtable;
        msg.target_id = (long)data["id"];
        msg.type = (int)data["type"];
        con.sendMsg<Proto10401206>(msg);
    }

    private void rAskWatch(object bc) {
        if (((ByteCode)bc).getErrorCode() == 0) {
            
        }
    }

    /// <summary>
    /// Replaces timeNotices with a new pair holding type in obj_id and time in obj_value, then
    /// sends TWTimeNotices.
    /// </summary>
    private void TimeNotices(object bc) {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80401203 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80401203)) as Proto80401203;
            TowardsWelkinVO.timeNotices = new ProtoPairObj();
            TowardsWelkinVO.timeNotices.obj_id = data.type;
            TowardsWelkinVO.timeNotices.obj_value = data.time;
            AppFacade.getInstance().SendNotification("TWTimeNotices");
        }
    }


    /// <summary>
    /// Reacts to a result push by data.type; types other than 1 to 4 do nothing.
    /// </summary>
    private void SuccessPrompt(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80401204 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80401204)) as Proto80401204;

            switch (data.type)
            {
                case 1:
                    AppFacade.getInstance().SendNotification("CantOpenActivity");
                    break;
                case 2:
                    TWEndWindow.getInstance().show();
                    break;
                case 3:
                    // Picks one of four texts: one pair when the local player is the attacker and
                    // another when not, and within each pair value 0 versus nonzero.
                    if (data.attacker_id == PlayerData.getInstance().data.roleId)
                    {
                        if (data.value == 0)
                            MyAlert.getInstance().showWindow(LanUtil.getValue(106906));
                        else
                            MyAlert.getInstance().showWindow(LanUtil.getValue(106907));
                    }
                    else
                    {
                        if (data.value == 0)
                            MyAlert.getInstance().showWindow(LanUtil.getValue(106908));
                        else
                            MyAlert.getInstance().showWindow(LanUtil.getValue(106909));
                    }
                    break;
                case 4:
                    // value is the single argument given to string.Format on the looked-up text.
                    MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(106910), data.value), null, "", null, 0, false, 30, 400, 250);
                    break;
            }
        }
    }
} //class TowardsWelkinProxy
