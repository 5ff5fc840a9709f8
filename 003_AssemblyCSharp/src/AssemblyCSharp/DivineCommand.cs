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
            proxy = Facade.RetrieveProxy(DivineProxy.NAME) as DivineProxy;
        }

        /// <summary>
        /// The notification is read but nothing is acted on.
        /// </summary>
        public override void Execute(INotification notification)
        {
            string name = notification.Name;
            object body = notification.Body;
        }
    } 
}
