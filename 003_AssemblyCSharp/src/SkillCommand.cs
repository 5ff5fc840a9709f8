/*
 * Routes skill notifications to SkillProxy. Execute looks up the proxy on first use, keeps it, and
 * calls the send method that matches the notification name. The body is passed as a Hashtable or
 * an int. Names with no case are ignored.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;
using System;
using System.Collections;
using AssemblyCSharp;
using ProtoBuf;

public class SkillCommand : SimpleCommand
{
    private SkillProxy proxy;
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        Object data = notification.Body;
        string name = notification.Name;
        if (proxy == null)
        {
            // Fetched from the facade only on the first Execute; the field keeps it for later
            // calls on this instance.
            proxy = Facade.RetrieveProxy(SkillProxy.NAME) as SkillProxy;
        }
        switch (name)
        {
            case "sSkillList":
                proxy.sSkillList();
                break;
            case "sChangeSkillScheme":
                proxy.sChangeScheme((Hashtable)data);
                break;
            case "sSkillUpgrade":
                // The body is unboxed to int; any other body type throws InvalidCastException.
                proxy.sSkillUpgrade((int)data);
                break;
            case "changeSkillPos":
                proxy.sChangePos((Hashtable)data);
                break;
        }
    }

    public SkillCommand()
    {
    }
}
