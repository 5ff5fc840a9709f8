/*
 * Routes client-side divine request notifications to DivineProxy, which sends the matching server
 * message. The five info-style names all send the same info request. The three draw names differ
 * only in the type number passed to sDivine. Names not listed here fall through without effect.
 */
using UnityEngine;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class DivineCommand : SimpleCommand
    {
        DivineProxy proxy;

        public DivineCommand()
        {
            // Fetched once for each command instance. DivineProxy must already be registered with
            // the facade; otherwise proxy is null and every case in Execute throws.
            proxy = Facade.RetrieveProxy(DivineProxy.NAME) as DivineProxy;
        }

        public override void Execute(INotification notification)
        {
            string name = notification.Name;
            object body = notification.Body;
            switch (name)
            {
                case "sDivineInfo":
                case "sDivineDetailInfo":
                case "sDivineOpenPanel":
                case "sGetDivineMode":
                case "sGetUnusualInfo":
                    proxy.sDivineInfo();
                    break;
                case "sDivineOnce":
                    proxy.sDivine(1);
                    break;
                case "sDivineAll":
                    proxy.sDivine(2);
                    break;
                case "sDivineAndRefresh":
                    proxy.sDivine(3);
                    break;
                case "sDivineClosePanel":
                    proxy.sDivineClosePanel();
                    break;
                case "sGetAwardRecord":
                    proxy.sGetAwardRecord();
                    break;
                case "sGetPkInfo":
                    proxy.sGetPkInfo();
                    break;
                case "sOpenPk":
                    proxy.sOpenPk();
                    break;
            }
        }
    } 
}
