/*
 * Connects DragonRoadWindow to the notifications raised by DragonRoadProxy: each handled name is
 * forwarded to one window method, with the body unboxed where the window needs an index or a step.
 * The window registers this mediator when it starts and removes it when it is destroyed.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

namespace AssemblyCSharp
{
    public class DragonRoadMediator : Mediator
    {
        /// <summary>
        /// Hides the base NAME; the window removes the mediator by this constant, so it must stay
        /// the name passed to base.
        /// </summary>
        public new const string NAME = "DragonRoadMediator";
        public DragonRoadMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }
        public DragonRoadWindow getView()
        {
            return this.ViewComponent as DragonRoadWindow;
        }

        /// <summary>
        /// Only names in this list reach HandleNotification, so a new case below also needs its
        /// name added here.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();
            list.Add("rFriendPushInfo");
            list.Add("rBeginDragonRoad");
            list.Add("choosePetOverDragonRoad");
            list.Add("rDragonBoatDice");
            list.Add("rNewRoundDragonRoad");
            list.Add("showTouTian");
            list.Add("rGetWardDragonroad");
            list.Add("S_NEWBIE_FREE_CLICK");
            list.Add("rUpdateCd");
			
            return list;
        }
        public override void HandleNotification(INotification notification)
        {
            string name = notification.Name;
            object data = notification.Body;
            switch (name)
            {
                case "rBeginDragonRoad":
                    // DragonRoadProxy sends the chosen pet index here as a boxed int.
                    getView().rBeginGame((int)data);
                    break;
                case "choosePetOverDragonRoad":
                    getView().rPetSelectOver();
                    break;
                case "rDragonBoatDice":
                    // The DragonStepVo built by DragonRoadProxy from the dice reply.
                    getView().rDice((DragonStepVo)data);
                    break;
                case "rNewRoundDragonRoad":
                    getView().rNewRoundData();
                    break;
                case "showTouTian":
                    getView().showToutianPanel((int)data);
                    break;
                case "rGetWardDragonroad":
                    getView().rGetReward();
                    break;

                case "S_NEWBIE_FREE_CLICK":
                   getView().rNewBieClick();
                    break;
                case "rUpdateCd":
                    
                    getView().rUpdateCd();
                    break;
            }
        }
    }
}
