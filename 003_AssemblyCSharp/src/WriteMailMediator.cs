/*
 * Relays three notifications to the WriteMailPane given as its view; that pane registers the
 * mediator on start and removes it by NAME on destroy. A friend click closes FriendPopup and fills
 * in the recipient, but only when the popup was opened by writeMail. sPutItemInMail hands its body
 * to setItemMailNumber, and rSendMail passes its body, cast to int, to retunWriteMail.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;


public class WriteMailMediator : Mediator
{
    public new const string NAME = "WriteMailMediator";

    public WriteMailMediator(object viewComponent)
        : base(WriteMailMediator.NAME, viewComponent)
    {
    }


    public new WriteMailPane getView()
    {
        return base.ViewComponent as WriteMailPane;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("sClickFriendItem");
        list.Add("rSendMail");
        list.Add("sPutItemInMail");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;
        switch (name)
        {
            case "sPutItemInMail":

                getView().setItemMailNumber(data);
                break;
            case "sClickFriendItem":

                if (FriendPopup.WhichOneOpenMe == "writeMail")
                {
                    FriendPopup.friendPopUp.destroy();
                    getView().setSendMail((data as FriendVO).name);
                }
                break;
            case "rSendMail":
                getView().retunWriteMail((int)data);
                break;

        }
    }
}
