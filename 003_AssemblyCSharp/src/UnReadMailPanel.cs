/*
 * Tab page for unread mail. init marks the tab as unRead and sends an sMailList request. It then
 * resets MailWindow's index to 0 and hands the noRead list, as it stands right after that request,
 * to addNewMessage.
 */
using UnityEngine;
using PureMVC.Patterns;

public class UnReadMailPanel : MonoBehaviour, ITabbed
{

    private void Start()
    {
        gameObject.name = "UnReadMailPanel";
        transform.localScale = Vector3.one;
    }
    public void init()
    {
        MailDataCenter.currentTabName = "unRead";
        Facade.Instance.SendNotification("sMailList");
        MailWindow.instance.index = 0;
        MailWindow.instance.addNewMessage(MailDataCenter.noRead, 0);
    }

    public void dispose()
    {

    }

    public bool isCreated()
    {
        return true;
    }

    public string getTitle()
    {
        return LanUtil.getValue(100039);
    }

    public string getEnglishTitle()
    {
        return "UnReadedMail";
    }

}
