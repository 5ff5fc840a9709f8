/*
 * Turns outgoing change-life, exchange and quick-buy notifications into server requests by calling
 * the matching ChangeLifeProxy method. The proxy is fetched from the facade on the first Execute
 * and cached in a field for later calls.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

using UnityEngine;
using AssemblyCSharp;
using Proto;

public class ChangeLifeCommand : SimpleCommand
    {
		private ChangeLifeProxy proxy;
        public override void Execute(INotification notification)
        {
            base.Execute(notification);
            string name = notification.Name;	
			object body = notification.Body;
			
            if(proxy == null)
				proxy = Facade.RetrieveProxy(ChangeLifeProxy.NAME) as ChangeLifeProxy;
			
			switch(name)
			{
				case "sEnterChangeLife": proxy.sEnterChangeLife();
					break;
				case "sDoChangeLife": proxy.sDoChangeLife();
					break;
				case "sEnterExchange": proxy.sEnterExchange();
					break;
				case "sDoExchange": proxy.sDoExchange();
					break;
				// The quick-buy notification body must be a boxed int item id; any other body
				// makes this cast throw.
				case "sQuickBuy": proxy.sQuickBuy((int)body);
					break;
			}
        }
    }
