/*
 * Sends rank-list and reward requests on the "default" connection and handles their replies.
 * Successful replies are written into the AIFuBenData singleton, and then an R_ notification goes
 * out so the mediator refreshes the window.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using AssemblyCSharp;

/**AIFuBenRankProxy*/
public class AIFuBenRankProxy : Proxy
{
	
	public static string NAME = "AIFuBenRankProxy";
	
	private IConnection con;
	
	public AIFuBenRankProxy() : base(NAME)
	{	
		con=ConnectionManager.getConnection("default");

		// Reply handlers are registered once, when the proxy is built.
		MsgUtil.addEventListener("50101202", rRandkList);
		MsgUtil.addEventListener("50101203", rGetReward);

	}

	public void sGetReward(int teamFlag)
	{
		Proto.Proto10101203 sendData = new Proto.Proto10101203();
		sendData.team_script = teamFlag;
		con.sendMsg<Proto.Proto10101203>(sendData);
	}

	public void sGetRankList(int teamFlag)
	{
		Proto.Proto10101202 sendData = new Proto.Proto10101202();
		sendData.team_script = teamFlag;
		con.sendMsg<Proto.Proto10101202>(sendData);
	}

	private void rGetReward(object bc)
	{
		// Only error code 0 clears the reward flag and notifies. Any other code is ignored, and no
		// notification is sent.
		if (((ByteCode)bc).getErrorCode()==0) {
			AIFuBenData data = AIFuBenData.getInstance();
			data.isHasReward = false;
			AppFacade.getInstance().SendNotification("R_AIFUBEN_REWARD");
		}

	}

	private void rRandkList(object bc)
	{
		if (((ByteCode)bc).getErrorCode()==0) {
			Proto.Proto50101202 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto.Proto50101202)) as Proto.Proto50101202;
			AIFuBenData gdata = AIFuBenData.getInstance();
			int size;
			// The shared list is created on first use and cleared on later replies, so the window
			// never sees rows from an older reply.
			if (gdata.rankData == null) {
				gdata.rankData = new List<object>();
			}else {
				gdata.rankData .Clear();
			}

			size = data.rank_list.Count;
			AIFuBenRankCellData icell;

			for (int i = 0; i< size ; i++) {
		
				icell = new AIFuBenRankCellData();
				icell.index = data.rank_list[i].rank_post;
				icell.weekIndex = data.rank_list[i].seven_type;
				icell.name = data.rank_list[i].name;
				// model is stored as difficuty minus one, so a difficuty of 1 becomes model 0.
				icell.model = data.rank_list[i].difficuty - 1;
				icell.time = data.rank_list[i].use_time;
				gdata.rankData.Add(icell);
			}
			gdata.teamFlag = data.team_script;
			AppFacade.getInstance().SendNotification("R_AIFUBEN_RANKDATA");
		}
	
	}
}
