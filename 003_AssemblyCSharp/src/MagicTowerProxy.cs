/*
 * Handles tower requests. Window info is built locally by MagicInfoControl and published as
 * rGetWindowInfo. The team request opens the fuBenTeam menu only after the level check passes.
 * sSavePeople sends a server message carrying the given mover id.
 */
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;

 public class MagicTowerProxy:Proxy
	{		
		IConnection con;
		public static new string NAME = "MagicTowerProxy";

		public MagicTowerProxy():base(NAME)
		{
			con=ConnectionManager.getConnection();
		}


		public void sGetWindowInfo(int select)
		{
			TowerVO vo = MagicInfoControl.Instance.GetInfo(select);
			AppFacade.getInstance().SendNotification("rGetWindowInfo", vo);
		}

		public void sGetFubenTeam()
		{
			if(MagicInfoControl.Instance.FubenTeam()){
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenTeam",0,0));
			}
		}

		public void sSavePeople(long id)
		{
			Proto10400937 cmd = new Proto10400937();
			cmd.mover_id = id;
			con.sendMsg(cmd);
		}
	}
