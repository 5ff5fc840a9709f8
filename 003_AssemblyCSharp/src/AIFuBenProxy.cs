/*
 * Acts as a PureMVC proxy that exchanges this dungeon's messages with the server over the
 * "default" connection. The send methods build request protos and hand them to that connection.
 * The constructor subscribes handlers to incoming message codes. The panel-info handler copies the
 * reply into the shared AIFuBenData singleton and then broadcasts R_AIFUBEN_INFO, so views read
 * the refreshed data only after that notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;

public class AIFuBenProxy : Proxy
{
	public static string NAME = "AIFuBenProxy";
	public const string R_AIFUBEN_INFO = "R_AIFUBEN_INFO";
	public const string S_AIFUBEN_INFO = "S_AIFUBEN_INFO";
	public const string S_AIFUBEN_SINGLE = "S_AIFUBEN_SINGLE";
	private IConnection con;

	public AIFuBenProxy() : base(NAME)
	{
		// The connection is fetched once here, and both send methods depend on it.
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener ("50101201", rPanelInfo);//进度副本面板信息
		MsgUtil.addEventListener ("50101204 ", rEnterSingle);//进入复本结果
	}
	/**
	 * 发送 队伍进度副本面板信息 10101201 
	 * team_script	 int	 1	 队伍进度副本面板信息 0=×个人 1=多 人
	 */
	public void sGetPanelInfo(int teamFlag)
	{
		Proto10101201 pro = new Proto10101201 ();
		pro.team_script = teamFlag;
		con.sendMsg<Proto10101201>(pro);
	}
	/**
	 * 发送 进入副本 10101204 
	 * script_sort	 int	 2	 难度
	 */
	public void sEnterSigle(int difficule)
	{
		Proto10101204 pro = new Proto10101204 ();
		pro.script_sort = difficule;
		con.sendMsg<Proto10101204>(pro);
	}
	
	private void rPanelInfo(object bc)
	{
		// A non-zero error code leaves AIFuBenData unchanged and sends no notification.
		if(((ByteCode)bc).getErrorCode() == 0)
		{
			Proto50101201 pro = MsgUtil.unSerialize (((ByteCode)bc).getBody (), typeof(Proto50101201)) as Proto50101201;
			AIFuBenData data = AIFuBenData.getInstance ();
			data.best_difficuty = pro.best_difficuty;
			data.best_pass_time = pro.best_pass_time;
			data.best_role_name = pro.best_role_name;
			data.current_pass_time = pro.current_pass_time;
			data.current_rank_pos = pro.current_rank_pos;
			// The reply's current difficulty is stored as current_model, and the history fields
			// become the mybest values.
			data.current_model = pro.current_difficuty;
			data.mybest_difficuty = pro.history_difficuty;
			data.mybest_pass_time = pro.history_pass_time;
			data.mybest_rank_pos = pro.history_rank_pos;
			data.index = pro.current_script_type;
			// Only has_award equal to 1 counts as having a reward; any other value is false.
			data.isHasReward = pro.has_award==1?true:false;
			data.teamFlag = pro.team_script;
			data.last_model = pro.last_difficuty;
			data.last_pass_time = pro.last_pass_time;
			data.last_rank = pro.last_rank;
			AppFacade.getInstance().SendNotification("R_AIFUBEN_INFO");
		}
	}
	private void rEnterSingle(object bc)
	{
		
	}
}
