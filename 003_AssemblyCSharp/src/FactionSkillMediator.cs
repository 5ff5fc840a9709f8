/*
 * Links the faction skill window to PureMVC notifications. It subscribes to four names and passes
 * each body, cast to the type the window expects, to the matching FactionSkillWindow method.
 * clickFactionSkill carries a FactionSkillItemVO, rFactionSkill and rLearnFactionSkill carry a
 * Hashtable, and initFactionSkillItem carries a skill id string. A body of any other type throws
 * on the cast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;



    public class FactionSkillMediator :Mediator
    {
        /// <summary>
        /// new hides the base NAME. Registering and removing this mediator use this string.
        /// </summary>
        public new const string NAME = "FactionSkillMediator";

        public FactionSkillMediator(System.Object viewComponent)
            : base(FactionSkillMediator.NAME, viewComponent)
        {
        }

        public FactionSkillWindow view
        {
            // Null when the view component is not a FactionSkillWindow.
            get { return (ViewComponent as FactionSkillWindow); }
        }

        override public IList<string> ListNotificationInterests()
        {
            List<string> notificationList = new List<string>();
      
      

            notificationList.Add("clickFactionSkill");
            notificationList.Add("rFactionSkill");
            notificationList.Add("rLearnFactionSkill");

            notificationList.Add("initFactionSkillItem");
                
            return notificationList;
        }
			
        override public void HandleNotification(INotification notification)
        {
            string name = notification.Name;
            object body = notification.Body;
            switch(name)
            {
                case "clickFactionSkill":
                view.returnClickSkill((FactionSkillItemVO)body);
                break;

                case "rFactionSkill":
                view.returnSkills((Hashtable)body);
                break;

                case "rLearnFactionSkill":
                view.returnUpgradeSkills((Hashtable)body);
                break;

                case "initFactionSkillItem":
                    view.returnInitItem((string)body);
                break;
                
            }
        }

      
    }
