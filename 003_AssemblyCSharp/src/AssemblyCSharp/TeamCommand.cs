using System;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes team notifications to TeamProxy; role ids come as Int64, invite and apply answers as
	/// the Hashtable TeamAlert builds.
	/// </summary>
	class TeamCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
			TeamProxy proxy = Facade.RetrieveProxy(TeamProxy.NAME) as TeamProxy;
			switch (notification.Name)
			{
				case "sTeamInfo":
					// 0 (or no body) asks without refreshing the list, 1 with.
					proxy.sTeamInfo(Convert.ToInt32(data));
					break;
				case "sCreateTeam":
					proxy.sCreateTeam();
					break;
				case "sChangeToLeager":
					proxy.sChangeToLeager(Convert.ToInt64(data));
					break;
				case "sTeamOut":
					proxy.sTeamOut(Convert.ToInt64(data));
					break;
				case "sExitTeam":
					proxy.sExitTeam();
					break;
				case "sInviteToTeam":
					proxy.sInviteTeam(data as Hashtable);
					break;
				case "sApplyToTeam":
					proxy.sApplyTeam(data as Hashtable);
					break;
				case "sJoinTeam":
					proxy.sJoinTeam(Convert.ToInt64(data));
					break;
				case "S_TEAM_APPLYIN":
					proxy.sApplyIn(data.ToString());
					break;
				case "sMiniMapOpen":
					proxy.sMiniMapOpen();
					break;
				case "sMiniMapClose":
					proxy.sMiniMapClose();
					break;
			}
		}
	}
}
