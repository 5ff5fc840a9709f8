/*
 * Tab page for mail already read. init marks the current tab as haveRead, resets MailWindow's
 * index to 0 and hands MailDataCenter.haveRead to addNewMessage; dispose does nothing.
 */
using UnityEngine;

public class ReadMailPanel : MonoBehaviour, ITabbed
{

    private void Start()
    {
        gameObject.name = "ReadMailPanel";
        transform.localScale = Vector3.one;
    }
    public void init()
    {
        MailDataCenter.currentTabName = "haveRead";
        MailWindow.instance.index = 0;
        MailWindow.instance.addNewMessage(MailDataCenter.haveRead, 0);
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
        return LanUtil.getValue(100038);
    }

    public string getEnglishTitle()
    {
        return "ReadMail";
    }

}
