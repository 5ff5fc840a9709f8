/*
 * Talks to the server for the faction fighting feature over the "default" connection. Each public
 * s-method sends one request, and the constructor registers a handler for each reply and for each
 * message the server pushes unasked. Every handler does nothing unless the error code is 0. On
 * success it unpacks the body, turns it into Hashtables or VO objects and sends a PureMVC
 * notification. Push handlers also write shared static state in FactionFightingUtil and open
 * windows directly, so onEnterFactionFighting and onUpdateFighterData both feed the same
 * fightingData object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
public class FactionFightingProxy : Proxy 
{
    public static string NAME = "FactionFightingProxy";

    /// <summary>
    /// Set once in the constructor, and every s-method sends through it.
    /// </summary>
    private IConnection con;

	public FactionFightingProxy() : base(NAME)
    {
        this.con = ConnectionManager.getConnection("default");
        // Reply handlers are private and reached only through MsgUtil by message ID; each r-method
        // below handles the reply to the s-method of the same name.
        MsgUtil.addEventListener("50100629", rRegisterFactionFighting);
        MsgUtil.addEventListener("50100630", rEnterFactionFighting);
        MsgUtil.addEventListener("50400306", rGetFactionFightingPlayerList);
        MsgUtil.addEventListener("50400307", rGetFactionFightingFactionList);
        MsgUtil.addEventListener("50400308", rOpenFactionFightingWindow);
        MsgUtil.addEventListener("50400309", rGetFactionFightingAward);
		MsgUtil.addEventListener("50400310", rCloseFactionFightingWindow);
        MsgUtil.addEventListener("50400311", rGetFactionFightingState);

        // The handlers from here on serve messages the server sends without a request from this
        // class, so none of them has a matching s-method.
        MsgUtil.addEventListener("80400336", onFactionFightingResultListNoti);
        MsgUtil.addEventListener("80400337", onEnterFactionFighting);
        MsgUtil.addEventListener("80400338", onFactionFightingResult);
        MsgUtil.addEventListener("80400339", onAcceptFactionFightingPlayer);
        MsgUtil.addEventListener("80400340", onUpdateFighterData);
    }

    /// <summary>
    /// Sends a request with no body; rRegisterFactionFighting handles the reply.
    /// </summary>
    public void sRegisterFactionFighting()
    {
        BaseCmd cmd = new BaseCmd(10100629);
		con.sendMsg(cmd);
    }

    /// <summary>
    /// On success the window is told first, then page 1 of both the faction list and the player
    /// list is requested, so a fresh signup refreshes both rankings from the start.
    /// </summary>
    private void rRegisterFactionFighting(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            SendNotification("rRegisterFactionFighting");
            sGetFactionFightingFactionList(1);
            sGetFactionFightingPlayerList(1);
        }
    }

    public void sEnterFactionFighting()
    {
        BaseCmd cmd = new BaseCmd(10100630);
        con.sendMsg(cmd);
    }
    /// <summary>
    /// On success this opens a menu module through the app facade before the local notification
    /// goes out.
    /// </summary>
    private void rEnterFactionFighting(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", -1,2));
            SendNotification("rEnterFactionFighting");
        }
    }

    /// <summary>
    /// page is sent as given; the window passes values starting at 1.
    /// </summary>
    public void sGetFactionFightingPlayerList(int page)
    {
        Proto10400306 cmd = new Proto10400306();
        cmd.page_index = page;
        con.sendMsg(cmd);
    }
    private void rGetFactionFightingPlayerList(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto50400306 proto = (Proto50400306)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50400306));

            // The Hashtable always carries currPage, totalPage and itemList, and carries myInfo
            // only when the server sends the player's own row; the window hides its own-row cell
            // when myInfo is missing.
            Hashtable data = new Hashtable();
            data["currPage"] = proto.page_index;
            data["totalPage"] = proto.total_page;

            List<object> list = new List<object>();
            // Rows keep the server's order. An empty role_set gives an empty itemList, which still
            // replaces the list shown in the window.
            for(int i = 0; i < proto.role_set.Count; i++)
            {
                ProtoLMRole player = proto.role_set[i];
                FactionFightingPersonListItemVO vo = new FactionFightingPersonListItemVO();
                vo.rank = player.rank_index;
                vo.playerId = player.role_id;
                vo.playerName = player.role_name;
                vo.factionName = player.league_name;
                vo.force = player.role_force;
                vo.score = player.fight_score;
                list.Add(vo);
            }

            // The player's own row is built the same way as the list rows but kept apart under
            // myInfo.
            if (proto.self_role != null)
            {
                FactionFightingPersonListItemVO myInfo = new FactionFightingPersonListItemVO();
                myInfo.rank = proto.self_role.rank_index;
                myInfo.playerId = proto.self_role.role_id;
                myInfo.playerName = proto.self_role.role_name;
                myInfo.factionName = proto.self_role.league_name;
                myInfo.force = proto.self_role.role_force;
                myInfo.score = proto.self_role.fight_score;
                data["myInfo"] = myInfo;
            }
            
            data["itemList"] = list;
            SendNotification("rGetFactionFightingPlayerList", data);
        }
    }

    public void sGetFactionFightingFactionList(int page)
    {
        Proto10400307 cmd = new Proto10400307();
        cmd.page_index = page;
        con.sendMsg(cmd);
    }

    /// <summary>
    /// Same shape as the player list reply: currPage, totalPage, an itemList of
    /// FactionFightingFactionListItemVO and an optional myInfo for the player's own faction.
    /// </summary>
    private void rGetFactionFightingFactionList(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto50400307 proto = (Proto50400307)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50400307));

            Hashtable data = new Hashtable();
            data["currPage"] = proto.page_index;
            data["totalPage"] = proto.total_page;

            List<object> list = new List<object>();
            for (int i = 0; i < proto.league_set.Count; i++)
            {
                ProtoMarLeague league = proto.league_set[i];
                FactionFightingFactionListItemVO vo = new FactionFightingFactionListItemVO();
                vo.rank = league.rank;
                vo.factionId = league.league_id;
                vo.leaderName = league.leader_name;
                vo.factionName = league.league_name;
                vo.factionForce = league.league_force;
                vo.factionScore = league.league_score;
                list.Add(vo);
            }

            if (proto.self_league != null)
            {
                FactionFightingFactionListItemVO myInfo = new FactionFightingFactionListItemVO();
                myInfo.rank = proto.self_league.rank;
                myInfo.factionId = proto.self_league.league_id;
                myInfo.leaderName = proto.self_league.leader_name;
                myInfo.factionName = proto.self_league.league_name;
                myInfo.factionForce = proto.self_league.league_force;
                myInfo.factionScore = proto.self_league.league_score;
                data["myInfo"] = myInfo;
            }

            data["itemList"] = list;
            SendNotification("rGetFactionFightingFactionList", data);
        }
    }

    public void sOpenFactionFightingWindow()
    {
        BaseCmd cmd = new BaseCmd(10400308);
		con.sendMsg(cmd);
    }

    private void rOpenFactionFightingWindow(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto50400308 proto = (Proto50400308)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50400308));
            // Packs sign_flag, reward_flag and left_time under hadSign, hadAward and leftTime.
            // FactionFightingWindow.setUIData reads hadSign and leftTime by these keys and casts
            // them to int.
            Hashtable data = new Hashtable();
            data["hadSign"] = proto.sign_flag;
            data["hadAward"] = proto.reward_flag;
            data["leftTime"] = proto.left_time;

            SendNotification("rOpenFactionFightingWindow", data);
        }
    }

    public void sGetFactionFightingAward()
    {
        BaseCmd cmd = new BaseCmd(10400309);
		con.sendMsg(cmd);
    }
    private void rGetFactionFightingAward(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            SendNotification("rGetFactionFightingAward");
        }
    }
    public void sCloseFactionFightingWindow()
    {
        BaseCmd cmd = new BaseCmd(10400310);
		con.sendMsg(cmd);
    }

    private void rCloseFactionFightingWindow(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            SendNotification("rCloseFactionFightingWindow");
        }
    }
    public void sGetFactionFightingState()
    {
        BaseCmd cmd = new BaseCmd(10400311);
		con.sendMsg(cmd);
    }
    private void rGetFactionFightingState(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto50400311 proto = (Proto50400311)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50400311));
            // Only open_flag is forwarded, as the notification body.
            SendNotification("rGetFactionFightingState", proto.open_flag);
        }
    }

    private void onFactionFightingResultListNoti(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto80400336 proto = (Proto80400336)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto80400336));

            // Builds one result entry and puts it at the front of FactionFightingUtil.resultList,
            // so the list runs newest first. The notification carries no body because the window
            // rereads the whole shared list.
            Hashtable data = new Hashtable();
            data["winnerID"] = proto.win_id;
            data["winnerName"] = proto.win_name;
            data["winnerFaction"] = proto.win_league;
            data["loserID"] = proto.lose_id;
            data["loserName"] = proto.lose_name; 
            data["loserFaction"] = proto.lose_league;
            data["fightState"] = proto.fight_state;

            FactionFightingUtil.addResultList(data);
            SendNotification("onFactionFightingResultListNoti");
        }
    }

    private void onEnterFactionFighting(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto80400337 proto = (Proto80400337)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto80400337));
            // A new FactionFightingVO replaces the old one, so hp and mp values that
            // onUpdateFighterData stored for an earlier fight are lost with it. first_role and
            // second_role are read without null checks.
            FactionFightingUtil.fightingData = new FactionFightingVO();
            FactionFightingUtil.fightingData.leftTime = proto.left_time;
            FactionFightingUtil.fightingData.currState = proto.martial_state;
            FactionFightingUtil.fightingData.totalTime = proto.total_time;

            FactionFightingUtil.fightingData.aID = proto.first_role.role_id;
            FactionFightingUtil.fightingData.aName = proto.first_role.role_name;
            FactionFightingUtil.fightingData.aSex = proto.first_role.role_sex;
            FactionFightingUtil.fightingData.aForce = proto.first_role.role_force;
            FactionFightingUtil.fightingData.aCarrer = proto.first_role.role_career;

            FactionFightingUtil.fightingData.bID = proto.second_role.role_id;
            FactionFightingUtil.fightingData.aLv = proto.first_role.role_level;
            FactionFightingUtil.fightingData.bLv = proto.second_role.role_level;
            FactionFightingUtil.fightingData.bName = proto.second_role.role_name;
            FactionFightingUtil.fightingData.bSex = proto.second_role.role_sex;
            FactionFightingUtil.fightingData.bForce = proto.second_role.role_force;
            FactionFightingUtil.fightingData.bCarrer = proto.second_role.role_career;
            // Must run after fightingData is filled: updateFightingScene sets up the fight scene
            // only when fightingData is non-null.
            FactionFightingUtil.updateFightingScene();
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", 0,2));
        }
    }

    /// <summary>
    /// result_state 0 shows a message and clears AreaUtil.isWin, so the sound and KO window
    /// below treat a draw as not won.
    /// </summary>
    private void onFactionFightingResult(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto80400338 proto = (Proto80400338)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto80400338));
            // A result_state other than 0, 1 or 2 shows no message and leaves AreaUtil.isWin at
            // its earlier value, which then picks the sound and the KO window.
            switch (proto.result_state)
            {
                case 0:
                    OperateAlert.getInstance().show(LanUtil.getValue("104824"));
                    AreaUtil.isWin = false;
                    break;
                case 1:
                    OperateAlert.getInstance().show( LanUtil.getValue("104825"));
                    AreaUtil.isWin = true;
                    break;
                case 2:
                    OperateAlert.getInstance().show(LanUtil.getValue("104826"));
                    AreaUtil.isWin = false;
                    break;
            }
            // These four AreaUtil fields are set to -1 on every result, whatever result_state was.
            AreaUtil.addnima = -1;
            AreaUtil.addExp = -1;
            AreaUtil.resultRank = -1;
            AreaUtil.rankChange = -1;
            // Reuses the result-list notification name, so listeners for new result rows also run
            // after a fight ends.
            SendNotification("onFactionFightingResultListNoti");


            // The sound and the KO window both follow isWin as the switch above left it.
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
    }

    private void onAcceptFactionFightingPlayer(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto80400339 proto = (Proto80400339)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto80400339));

            // left_time goes straight to the countdown window, which shows it and counts it down
            // once per second.
            FactionFightingCountDownWindow.getInstance().showWindow(proto.left_time);
        }
        
    }

    private void onUpdateFighterData(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;
        if (byteCode.getErrorCode() == 0)
        {
            Proto80400340 proto = (Proto80400340)MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto80400340));


            // Creates the VO when this update arrives before onEnterFactionFighting has made one.
            // A later enter push still replaces it and drops these values.
            if (FactionFightingUtil.fightingData == null)
            {
                FactionFightingUtil.fightingData = new FactionFightingVO();
            }
            FactionFightingUtil.fightingData.aHp = proto.first_cur_blood;
            FactionFightingUtil.fightingData.aMaxHp = proto.first_total_blood;
            FactionFightingUtil.fightingData.aMp = proto.first_cur_magic;
            FactionFightingUtil.fightingData.aMaxMp = proto.first_total_magic;

            FactionFightingUtil.fightingData.bHp = proto.second_cur_blood;
            FactionFightingUtil.fightingData.bMaxHp = proto.second_total_blood;
            FactionFightingUtil.fightingData.bMp = proto.second_cur_magic;
            FactionFightingUtil.fightingData.bMaxMp = proto.second_total_magic;
            // Sent with no body; listeners read the values from FactionFightingUtil.fightingData.
            SendNotification("onUpdateFighterData");
        }
    }
}
}
