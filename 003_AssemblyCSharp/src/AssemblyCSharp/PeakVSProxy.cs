/*
 * Client-side gateway for the peak match feature. The constructor takes the "default" connection
 * and registers one handler per server message key, and the public methods at the bottom build
 * request objects and send them on that connection. Response handlers check the error code,
 * deserialize the body into the matching Proto type and republish it as a PureMVC notification,
 * mostly with "r" names, for mediators to pick up. Others re-request team data after a change. The
 * handlers on keys starting with 8 skip the error check and act directly: they store match data in
 * the static PeakVSData, drive panels through their static instances, or open modules through
 * "menuOpen".
 */
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	/// <summary>
	/// //巅峰对决相关
	/// </summary>
	public class PeakVSProxy : Proxy
	{
		/// <summary>
		/// Registration name passed to the base Proxy; new hides the inherited static NAME so
		/// lookups through PeakVSProxy.NAME get this value.
		/// </summary>
		public new static string NAME = "PeakVSProxy";

		/// <summary>
		/// Fetched once in the constructor and used by every request method below.
		/// </summary>
		private IConnection con;

		public PeakVSProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection ("default");
			
			// Listeners are registered as soon as the proxy is built; each handler receives the
			// raw ByteCode as an object and casts it itself.
			MsgUtil.addEventListener ("50101515", onEnroll);
			MsgUtil.addEventListener ("50101501", onMyTeamInfo);
            MsgUtil.addEventListener("50101502", onCreateTeam);
            MsgUtil.addEventListener("50101513", onDissolutionTeam);
            MsgUtil.addEventListener("50101514", onExitTeam);
			MsgUtil.addEventListener ("50101503", onGetTeamList);
			MsgUtil.addEventListener ("50101509", onGetDivision);
			MsgUtil.addEventListener ("50101505", onGetRequestList);
			MsgUtil.addEventListener ("50101506", onResponseJoinTeam);
			MsgUtil.addEventListener ("50101504", onJoinTeam);
			MsgUtil.addEventListener ("50101510", onGetTeamInfo);
			MsgUtil.addEventListener ("50101508", onKickedTeamer);
			MsgUtil.addEventListener ("50101507", onAssignmentTeamer);
			MsgUtil.addEventListener ("50101511", onInvite);
			MsgUtil.addEventListener ("50101516", onGetSchemeList);
			MsgUtil.addEventListener ("50101517", onBid);
			MsgUtil.addEventListener ("50101518", onMyBidInfo);
			MsgUtil.addEventListener ("50101519", onCombatResultList);
			MsgUtil.addEventListener ("50101520", onMyRecord);
			MsgUtil.addEventListener ("50101521", onWorthRank);
			MsgUtil.addEventListener ("50101522", onBidList);


			MsgUtil.addEventListener ("80101501", onRequestPromp);
			MsgUtil.addEventListener ("80101502", onMemberHeadInfo);
			MsgUtil.addEventListener ("80101503", onCombatResult);
			MsgUtil.addEventListener ("80101504", onCombatResultLose);
			MsgUtil.addEventListener ("80101505", onCombatResultWin);
			MsgUtil.addEventListener ("80101506", onEliminateUpdate);
			MsgUtil.addEventListener ("80101507", onPromotUpdate);
			MsgUtil.addEventListener ("80101508", onPairSuccess);
            MsgUtil.addEventListener("80101509", onTeamUpdate);
		}

		private void onEnroll(object data)
		{
            // Only a zero error code counts as success: it re-requests team info, whose answer
            // arrives in onMyTeamInfo, and shows a success alert. Nonzero codes are ignored.
            if ((data as ByteCode).getErrorCode() == 0)
			{
				getMyTeamInfo ();
				OperateAlert.getInstance ().show ("报名成功");
			}
		}

		private void onMyTeamInfo(object data)
		{
			// Failed responses stop here, so rPeakMyTeamInfo listeners always get a deserialized
			// Proto50101501 from this handler.
			if((data as ByteCode).getErrorCode() != 0) return;
			Proto50101501 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101501)) as Proto50101501;
			SendNotification ("rPeakMyTeamInfo", body);
		}

        private void onCreateTeam(object data)
        {
            if ((data as ByteCode).getErrorCode() == 0)
            {
                getMyTeamInfo();
                // On success, team info is re-requested and menuOpen is sent for peakVsCreateTeam
                // with parameter 0 before the alert shows.
                SendNotification("menuOpen", new ModuleParam("peakVsCreateTeam", 0));
                OperateAlert.getInstance().show("战队创建成功");
            }
		}

        private void onDissolutionTeam(object data)
        {
            // onDissolutionTeam, onExitTeam, onAssignmentTeamer and onKickedTeamer all react the
            // same way: on success they re-request the player's team, so the onMyTeamInfo path
            // publishes the changed roster.
            if ((data as ByteCode).getErrorCode() == 0) getMyTeamInfo();
		}

        private void onExitTeam(object data)
        {
            if ((data as ByteCode).getErrorCode() == 0) getMyTeamInfo();
        }

		private void onResponseJoinTeam(object data)
		{
			// Answering an application changes the pending list, so it is fetched again through
			// getRequestList and republished by onGetRequestList.
			if ((data as ByteCode).getErrorCode () == 0) getRequestList ();
		}

		private void onAssignmentTeamer(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) getMyTeamInfo ();
		}

		private void onKickedTeamer(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) getMyTeamInfo ();
		}

		private void onGetTeamInfo(object data)
		{
			if((data as ByteCode).getErrorCode() != 0) return;
			Proto50101510 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101510)) as Proto50101510;
			SendNotification ("rPeakTeamInfo", body);
		}

		private void onJoinTeam(object data)
		{
            if ((data as ByteCode).getErrorCode() == 0)
            {
				OperateAlert.getInstance ().show ("申请成功，请等待对方确认");
                // rPeakJoinTeam carries no body; it only tells listeners the application request
                // succeeded.
                SendNotification("rPeakJoinTeam");
            }
		}

		private void onInvite(object data)
		{
            if((data as ByteCode).getErrorCode() == 0)
            {
				OperateAlert.getInstance ().show ("邀请已发送");
            }
		}

        private void onResponseInvite(object data)
        {
            if ((data as ByteCode).getErrorCode() != 0)
            {
            }
        }

        private void onTeamUpdate(object data)
        {
            // Runs on every message of this key with no error check: re-requests team info and
            // sends menuOpen for peakVsJoinTeam with parameter -1.
            getMyTeamInfo();
			SendNotification("menuOpen", new ModuleParam("peakVsJoinTeam", -1));
        }

		private void onGetTeamList(object data)
		{
			if ((data as ByteCode).getErrorCode () != 0) return;
			Proto50101503 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101503)) as Proto50101503;
			// Only the team_list field is forwarded here, not the whole body. onMyBidInfo,
			// onWorthRank and onBidList likewise pass on a single field.
			SendNotification ("rPeakTeamList", body.team_list);
		}

		private void onGetDivision(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101509 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101509)) as Proto50101509;
				SendNotification ("rPeakDivisionInfo", body);
			}
		}

		private void onGetRequestList(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101505 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101505)) as Proto50101505;
				SendNotification ("rPeakRequestList", body);
			}
		}

		private void onBid(object data)
		{
            if ((data as ByteCode).getErrorCode() == 0)
            {
				// After a successful bet, menuOpen goes to peakVsBid, an alert is shown and the
				// scheme list is re-requested, so onGetSchemeList republishes it.
				SendNotification("menuOpen", new ModuleParam("peakVsBid", 0));
				OperateAlert.getInstance ().show ("下注成功");
                getSchemeList();
            }
		}

		private void onMyBidInfo(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101518 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101518)) as Proto50101518;
				SendNotification ("rPeakMyBidInfo", body.bet_list);
			}
		}

		private void onMyRecord(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101520 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101520)) as Proto50101520;
				SendNotification ("rPeakMyRecord", body);
			}
		}

		private void onWorthRank(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101521 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101521)) as Proto50101521;
				SendNotification ("rPeakWorthRank", body.ranker_list);
			}
		}

		private void onBidList(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101522 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101522)) as Proto50101522;
				// PeakVsBidMediator casts this copper field to List<int>, so a value of any other
				// type reaches setBidList as null.
				SendNotification ("rPeakBidList", body.copper);
			}
		}

		private void onMemberHeadInfo(object data)
		{
			Proto80101502 head = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto80101502)) as Proto80101502;
			// The top bar is created at MainPanel.topMiddle, offset (0, -45), only when no
			// instance exists, and is reused after that. The next line relies on
			// PeakVsTopbar.instance being set once the create call has run.
			if(PeakVsTopbar.instance==null)UICreate.create<PeakVsTopbar>(MainPanel.topMiddle, 0, -45);
			PeakVsTopbar.instance.setData(head);
		}

		private void onCombatResult(object data)
		{
			Proto80101503 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto80101503)) as Proto80101503;
			// Stored in the static PeakVSData.combatResultData before menuOpen, so the result is
			// already in place when the peakVsResult module is opened with parameters 0 and 1.
			PeakVSData.combatResultData = body;
			SendNotification ("menuOpen", new ModuleParam("peakVsResult", 0, 1));
		}

		private void onCombatResultList(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101519 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101519)) as Proto50101519;
				SendNotification ("rPeakCombatResult", body);
			}
		}

		private void onGetSchemeList(object data)
		{
			if ((data as ByteCode).getErrorCode () == 0) {
				Proto50101516 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto50101516)) as Proto50101516;
				SendNotification ("rPeakVsSchemeList", body);
			}
		}

		private void onCombatResultLose(object data)
		{
			// Shared outcome flag in PeakVSData: 2 after a loss message, 1 after a win message;
			// neither handler reads the message body.
			PeakVSData.result = 2;
		}

		private void onCombatResultWin(object data)
		{
			PeakVSData.result = 1;
		}

		private void onEliminateUpdate(object data)
		{
			Proto80101506 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto80101506)) as Proto80101506;
			// Updates are dropped when the panel has no live instance; nothing here caches them
			// for later. The same holds for onPromotUpdate.
			if(PeakVsEliminatePanel.instance!=null)PeakVsEliminatePanel.instance.setData (body);
		}

		private void onPromotUpdate(object data)
		{
			Proto80101507 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto80101507)) as Proto80101507;
			if(PeakVsPromotPanel.instance!=null)PeakVsPromotPanel.instance.setData (body);
		}

		private void onPairSuccess(object data)
		{
			// All popups are closed first. The pair is then stored in PeakVSData.pairData before
			// menuOpen, because PeakVsCombatWindow builds its whole layout from that field.
			PopupUtil.closeAllWin ();
			Proto80101508 body = MsgUtil.unSerialize ((data as ByteCode).getBody (), typeof(Proto80101508)) as Proto80101508;
			PeakVSData.pairData = body;
			SendNotification ("menuOpen", new ModuleParam("peakVsCombatInfo", 0));
		}

        private void onRequestPromp(object data)
        {
            Proto80101501 body = MsgUtil.unSerialize((data as ByteCode).getBody(), typeof(Proto80101501)) as Proto80101501;
            // A Hashtable with type 2 is appended to TeamUtil.iconList, then sShowIcon asks for a
            // team icon that carries the deserialized body, with isRemove set to false.
            Hashtable table = new Hashtable();
            table["type"] = 2;
            TeamUtil.iconList.Add(table);
            IconVo vo = new IconVo();
            vo.type = IconPanel.ICON_TEAM;
            vo.data = body;
            vo.isRemove = false;
            AppFacade.getInstance().SendNotification("sShowIcon", vo);
        }

		/***************************以下为向服务器发送请求****************************/

		public void enter()
		{
			// Requests without a payload go out as a BaseCmd holding only the command number;
			// their replies come back through the listeners registered in the constructor.
			BaseCmd req = new BaseCmd (10401701);
			con.sendMsg (req);
		}

		public void enroll()
		{
			BaseCmd req = new BaseCmd (10101515);
			con.sendMsg (req);
		}

		/// <summary>
		/// The bid list is requested per round number; the reply reaches onBidList, which forwards
		/// only its copper field.
		/// </summary>
		public void getBidList(int turns)
		{
			Proto10101522 req = new Proto10101522 ();
			req.promot_turns = turns;
			con.sendMsg (req);
		}

		/// <summary>
		/// One bet is for a round, a team id and a copper amount. A successful reply in onBid
		/// refreshes the scheme list.
		/// </summary>
		public void bid(int turns, long teamId, int copper)
		{
			Proto10101517 req = new Proto10101517 ();
			req.promot_turns = turns;
			req.bet_team_id = teamId;
			req.copper = copper;
			con.sendMsg (req);
		}

		public void getMyBidInfo()
		{
			BaseCmd req = new BaseCmd (10101518);
			con.sendMsg (req);
		}

		public void getMyRecord()
		{
			BaseCmd req = new BaseCmd (10101520);
			con.sendMsg (req);
		}

		public void getMyTeamInfo()
		{
			BaseCmd req = new BaseCmd (10101501);
			con.sendMsg (req);
		}
	
		public void getSchemeList()
		{
			BaseCmd req = new BaseCmd (10101516);
			con.sendMsg (req);
		}

		/// <summary>
		/// Asks for the results between a left and a right team in a given round; the reply reaches
		/// onCombatResultList.
		/// </summary>
		public void getCombatResultList(int turns, long teamId, long teamId2)
		{
			Proto10101519 req = new Proto10101519 ();
			req.promot_turns = turns;
			req.left_team_id = teamId;
			req.right_team_id = teamId2;
			con.sendMsg (req);
		}

		public void createTeam(int iconId, string name)
		{
			Proto10101502 req = new Proto10101502 ();
			// The server index is one less than the caller's value: iconId 1 is sent as team_icon
			// 0, so callers pass the icon number counted from 1.
			req.team_icon = iconId - 1;
			req.team_name = name;
			con.sendMsg (req);
		}

        public void dissolutionTeam()
        {
            BaseCmd req = new BaseCmd(10101513);
            con.sendMsg(req);
        }

        public void exitTeam()
        {
            BaseCmd req = new BaseCmd(10101514);
            con.sendMsg(req);
        }

		public void joinTeam(long team_id)
		{
			Proto10101504 req = new Proto10101504 ();
			req.team_id = team_id;
			con.sendMsg (req);
		}

		/// <summary>
		/// apply_id names the pending application and reply carries the caller's answer unchanged;
		/// a successful reply refreshes the request list.
		/// </summary>
		public void responseJoinTeam(long apply_id,int reply)
		{
			Proto10101506 req = new Proto10101506 ();
			req.apply_id = apply_id;
			req.reply = reply;
			con.sendMsg (req);
		}

		public void assignmentTeamer(long target_id)
		{
			Proto10101507 req = new Proto10101507 ();
			req.target_id = target_id;
			con.sendMsg (req);
		}

		public void kickedTeamer(long teamer_id)
		{
			Proto10101508 req = new Proto10101508 ();
			req.teamer_id = teamer_id;
			con.sendMsg (req);
		}

		public void getTeamInfo(long team_id)
		{
			Proto10101510 req = new Proto10101510 ();
			req.team_id = team_id;
			con.sendMsg (req);
		}

		/// <summary>
		/// Invitations go by role name rather than id; success only shows an alert in onInvite.
		/// </summary>
		public void invite(string role_name)
		{
			Proto10101511 req = new Proto10101511 ();
			req.role_name = role_name;
			con.sendMsg (req);
		}

		public void responseInvite(long team_id,int type)
		{
			Proto10101512 req = new Proto10101512 ();
			req.team_id = team_id;
			req.reply_type = type;
			con.sendMsg (req);
		}

		public void getWorthRank(int type)
		{
			Proto10101521 req = new Proto10101521 ();
			req.data_type = type;
			con.sendMsg (req);
		}

		/// <summary>
		/// Both the data type and the full-team filter flag are ints passed to the server as given.
		/// </summary>
		public void getTeamList(int type,int full)
		{
			Proto10101503 req = new Proto10101503 ();
			req.data_type = type;
			req.show_no_full = full;
			con.sendMsg (req);
		}

		public void getDivision(int type)
		{
			Proto10101509 req = new Proto10101509();
			req.data_type = type;
			con.sendMsg (req);
		}

		public void toWaitScene()
		{
			BaseCmd req = new BaseCmd (10401703);
			con.sendMsg (req);
		}

		public void getRequestList()
		{
			BaseCmd req = new BaseCmd (10101505);
			con.sendMsg (req);
		}
	}
}
