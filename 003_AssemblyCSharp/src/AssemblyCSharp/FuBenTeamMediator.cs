/*
 * Routes team and dungeon notifications to the team window it holds: team info, ready states, left
 * use times, a scene change that destroys the window, and a dungeon switch that only non-leader
 * members follow.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenTeamMediator:Mediator
	{
		public new const string NAME = "FuBenTeamMediator";
		/// <summary>
		/// Unlike the recruit mediator, the registered name is fixed to NAME.
		/// </summary>
		public FuBenTeamMediator(object viewComponent = null):base(NAME,viewComponent)
		{

		}
        public new FuBenTeamWindow view{
			get{
				return ViewComponent as FuBenTeamWindow;
			}
		}

		
		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			
			list.Add("rTeamInfo");
			list.Add("rFubenPrepareUpdate");
			list.Add("rFubenSwitch");

            list.Add("rSceneChanged");
            list.Add("rTeamLeftTimes");
			return list;
		}
		
		public override void HandleNotification (INotification notification)
		{
			string name = notification.Name;
			object body = notification.Body;
            switch (name)
            {
                case "rTeamInfo":
                    {
                        view.updateTeam();
                    }
                    break;
                case "rFubenPrepareUpdate":
                    {
                        view.updateState(body as Proto80100404);
                    }
                    break;
                case "rFubenSwitch":
                    {
                        // The body is a dungeon id string, so "28120" sets selectedId to 28120 and
                        // grade to its fourth digit, 2, before the window changes dungeon.
                        if (PlayerData.getInstance().data.teamVo != null && PlayerData.getInstance().data.teamVo.hasTeam && !PlayerData.getInstance().data.teamVo.isLeager)
                        {
                            FuBenTeamWindow.selectedId = int.Parse(body.ToString());
                            FuBenTeamWindow.grade = int.Parse(body.ToString().Substring(3, 1));
                            view.changeFuben2(int.Parse(body.ToString()));
                        }
                    }
                    break;
                case "rSceneChanged":
                    {
                        // A scene change closes the window outright rather than refreshing it.
                        view.destroy();
                    } 
                    break;
                case "rTeamLeftTimes":
                    {
                        view.setLeftTimes(body as List<ProtoFBUseTimes>);
                    } 
                    break;
            }
		}
	}
}
