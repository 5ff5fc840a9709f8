/*
 * Connects the equipment inheritance window to facade notifications. It subscribes to three names
 * and passes each body to a method on the wrapped EquipInheritWindow: TransEquipInfo goes to
 * SetImageData and SendEquipList to SetNewListData, both unchanged.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

/// <summary>
/// 装备继承Mediator
/// </summary>
public class EquipInheritMediator : Mediator
{
    public const String NAME = "EquipInheritMediator";

    public EquipInheritMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    /// <summary>
    /// Null if the view component is not an EquipInheritWindow.
    /// </summary>
    public EquipInheritWindow view { get { return this.ViewComponent as EquipInheritWindow; } }

    /// <summary>
    /// 获取本界面所关注通知事件
    /// </summary>
    /// <returns></returns>
    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        list.Add("rEquipInherit");
        list.Add("TransEquipInfo");
        list.Add("SendEquipList");

        return list;
    }

    /// <summary>
    /// 绑定本界面所关注事件通知处理
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;

        System.Object body = notification.Body;
        switch (name)
        {
            case "rEquipInherit":
                // The cast requires an int body; EquipInheritProxy sends the reply's item_des_id
                // here.
                view.rInheritEquip((int)body);
                break;
            case "TransEquipInfo":
                view.SetImageData(body);
                break;
            case "SendEquipList":
                view.SetNewListData(body);
                break;

        }

    }
}
