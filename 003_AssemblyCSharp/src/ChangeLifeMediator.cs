/*
 * Receives the proxy's "r" notifications, which carry decoded server replies, and hands each reply
 * to a window. Change-life replies go to the ChangeLifeWindow that is this mediator's view
 * component. Exchange and quick-buy replies go to the ExchangeBehaviourWindow singleton, so those
 * work without the view component.
 */
using System.Collections;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using UnityEngine;
using AssemblyCSharp;
using Proto;

public class ChangeLifeMediator : Mediator
   {
		public new const  string NAME = "ChangeLifeMediator";
		
		public ChangeLifeMediator(object viewComponent) : base(NAME, viewComponent)
        {
        }
		
		 public ChangeLifeWindow view
        {
            get { return ViewComponent as ChangeLifeWindow; }
        }
	    /// <summary>
	    /// Only these five names reach HandleNotification; each matches a name the proxy sends.
	    /// </summary>
	    public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();
           list.Add("rEnterChangeLife");
		   list.Add("rDoChangeLife");
		   list.Add("rEnterExchange");
		   list.Add("rDoExchange");
		   list.Add("rQuickBuy");
		   
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
			string name = notification.Name;	
			object body = notification.Body;
			switch(name)
			{
				case "rEnterChangeLife":
					// The as-cast gives null when the body is of another type, so the window then
					// receives null instead of an exception being thrown here.
					view.setData(body as Proto51402701);
					break;
				case "rDoChangeLife":
					view.ShowResult(body as Proto51402702);
					break;
				case "rEnterExchange":
					ExchangeBehaviourWindow.Instance.setData(body as Proto51402704);
					break;
				case "rDoExchange":
					ExchangeBehaviourWindow.Instance.ShowResult(body as Proto51402703);
					break;
				case "rQuickBuy":
					ExchangeBehaviourWindow.Instance.ShowBuyResult(body as Proto51402705);
					break;				
			}
        }
   }
