/*
 * Registers the activity window as a PureMVC mediator under a fixed name. On
 * L_RefleshWonderActivityPanel it has the window rebuild its panels from WonderActivityUtil. The
 * window registers this mediator when it starts and removes it by NAME when it is destroyed.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using System.Collections.Generic;

public class WonderActivityMediator : Mediator
{
    public new const string NAME = "WonderActivityMediator";

    public WonderActivityMediator(object viewcomponent)
        : base(WonderActivityMediator.NAME, viewcomponent)
    {
    }

    //窗口实例
    public WonderActivityWindow GetView()
    {
        return this.ViewComponent as WonderActivityWindow;
    }

    //注册要监听的事件
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("L_RefleshWonderActivityPanel");
        return list;
    }

    //处理命令，命名规则
    public override void HandleNotification(INotification notification)
    {
        string cmd = notification.Name;
        object obj = notification.Body;
        switch (cmd)
        {
            case "L_RefleshWonderActivityPanel":
                //更新面板
                GetView().UpdataWAPanel();
                break;
        }
    }
}
