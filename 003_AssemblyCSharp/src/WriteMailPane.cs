/*
 * Compose window for a new mail. OnStart builds a recipient field prefilled from the static
 * sendNameStr, a title field, a clipped body area, a fixed cost display and a send button. It then
 * registers WriteMailMediator so friend picks and send results reach this pane. Sending disables
 * the button and posts sSendMail; retunWriteMail re-enables the button and closes the window on
 * success. destroy empties the fields and sendNameStr, unregisters the mediator and closes the
 * pack view when one is attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class WriteMailPane : Window
{
    private UISprite bgSprite;
    private UISprite titleBg;

    private UILabel title;
    private UILabel sendLb;
    private TextInput sendNameInput;
    private UILabel titleLb;
    private TextInput titleInput;
    private TextArea contentInput;
    private UILabel moneyMailCost;
    private UISprite friendListBtn;
    private UILabel frankLb;
    private UISprite moneyIcon;
    /// <summary>
    /// Recipient preset when the pane opens. ReadMailPane's reply writes it before opening this
    /// window, and destroy resets it to empty.
    /// </summary>
    public static string sendNameStr = "";

    /// <summary>
    /// When set, destroy closes the pack view through a menuOpen notification and then clears this
    /// field.
    /// </summary>
    public PackViewWindow pack;

    public static WriteMailPane instance;
    public Button sendMailBtn;
    /// <summary>
    /// Stores this object in the static instance, which destroy clears.
    /// </summary>
    public WriteMailPane()
    {
        isDispose = true;
        isModel = true;
        instance = this;
    }

    protected override void OnStart()
    {
        z = -300;
        setBGStyle("defaultBaseboard7");

        setSize(445, 450);
        setLocation(-242, 220 ,-10f);

        gameObject.name = "writeMail";

        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 222, -140);
        bgSprite.SetDimensions(424, 344);
        bgSprite.depth = 1;
        bgSprite.name = "bgSprite";

        titleBg = UICreate.createUISprite(content, "titleBg2", 220, 10);
        titleBg.SetDimensions(395, 32);
        titleBg.depth = 2;
        titleBg.name = "rightBg";

        title = UICreate.createLabel(content, LanUtil.getValue("100082"), 190, 10, 100, 30, 20);
        title.depth = 3;
        title.name = "title";

        sendLb = UICreate.createBlackLabel(content, LanUtil.getValue("100083"), 30, -30, 100, 30, 20);
        sendLb.depth = 3;
        sendLb.name = "sendLb";

        titleLb = UICreate.createBlackLabel(content, LanUtil.getValue("100084"), 30, -70, 100, 30, 20);
        titleLb.depth = 3;
        titleLb.name = "titleLb";

        // The friend icon is a plain sprite, made clickable by a 60 by 60 collider and an event
        // listener. A click opens FriendPopup tagged writeMail, and WriteMailMediator checks that
        // tag before accepting a selection.
        friendListBtn = UICreate.createUISprite(content, "chatFriend", 0, 0);
        friendListBtn.transform.localScale = Vector3.one;
        friendListBtn.depth = 2;
        friendListBtn.SetDimensions(60, 60);
        friendListBtn.transform.localPosition = new Vector3(390, -45, 0);
        BoxCollider bc = friendListBtn.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(60, 60, 1);
        bc.center = new Vector3(0, 0, -1);
        UIEventListener uiEvent = UIEventListener.Get(friendListBtn.gameObject);
        uiEvent.onClick = this.onSelectName;

        sendNameInput = UICreate.createInput(content, 0, 0, 100, 30);
        sendNameInput.name = "sendNameInput";
        sendNameInput.transform.localPosition = new Vector3(110, -10f, -1f);
        sendNameInput.setSize(240, 30);
        // The recipient is capped at 14 characters and 14 bytes. The title below is capped at 22
        // and 22, and the body at 200 characters, 400 bytes and 10 lines.
        sendNameInput.maxChars = 14;
        sendNameInput.maxBytes = 14;
        sendNameInput.setDepth(3);
        
        sendNameInput.setText(sendNameStr);
        
        titleInput = UICreate.createInput(content, 0, 0, 100, 30);
        titleInput.name = "titleInput";
        titleInput.transform.localPosition = new Vector3(110, -50f, -1f);
        titleInput.setSize(240,30);
        titleInput.SetoverflowMethod(UILabel.Overflow.ClampContent);
        titleInput.setText(LanUtil.getValue(100064));
        titleInput.setDepth(3);
        titleInput.maxChars = 22;
        titleInput.maxBytes = 22;

        contentInput = UICreate.createArea(content, 0, 0, 100, 30);
        contentInput.name = "contentInput";
        contentInput.transform.localPosition = new Vector3(21, -90f, -1f);
        contentInput.setSize(405, 210);
        contentInput.setText("");
        contentInput.maxChars = 200;
        contentInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
        contentInput.maxBytes = 400;
        contentInput.maxLines = 10;
        contentInput.setDepth(3);
        contentInput.onTextChange = OnInPut;

        AddCompontentToContent();

        sendMailBtn = UICreate.createButton(gameObject, LanUtil.getValue(100021), 360, -400, 125, 60, 24);
        sendMailBtn.name = "schemeBtn3";
        sendMailBtn.onClick = sendMailHandler;

        frankLb = UICreate.createLabel(content, LanUtil.getValue("100085"), 20, -335, 100, 30, 20); ;
        frankLb.depth = 3;
        frankLb.name = "frankLb";

        // Shows the literal 100 next to the money_0 icon; the value is not computed from the mail.
        moneyMailCost = UICreate.createLabel(content, "100", 0, 0, 100, 30, 20);
        moneyMailCost.transform.localPosition = new Vector3(70, -335, -1);
        moneyMailCost.pivot = UIWidget.Pivot.Left;
        moneyMailCost.name = "moneyMailCost";


        moneyIcon = UICreate.createUISprite(content, "money_0", 130, -335);
        moneyIcon.name = "bangtong";
        moneyIcon.depth = 2;
        moneyIcon.SetDimensions(30, 28);

        if (sendNameStr != "" && sendNameInput != null)
        {
            sendNameInput.setText(sendNameStr);
        }

        // Registered last, once every widget exists, because the mediator's handlers call into
        // sendNameInput, sendMailBtn and the other fields.
        AppFacade.getInstance().RegisterMediator(new WriteMailMediator(this));
    }
    private void OnInPut()
    {
    }
    /// <summary>
    /// Gives the body area its own soft-clipped panel of 410 by 220, one depth above a new popup
    /// depth, so text growing under ResizeHeight is clipped to the box.
    /// </summary>
    private void AddCompontentToContent()
    {
        UIPanel panel = contentInput.gameObject.AddComponent<UIPanel>();
        panel.depth = PopupUtil.getNewDepth() + 1;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(202, -110, 410, 220);
    }
    private void deleteItem(GameObject go)
    {

    }

    private void onSelectName(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        FriendPopup.show("writeMail");
    }   
    private void onOpenPack(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        ShowWin.getInstance().showCoexistWins("writeMail", "packView", 11, null);

    }

    /// <summary>
    /// Clears the three fields, the static recipient and instance, and re-enables the send button.
    /// It removes the mediator by name, so notifications stop reaching this pane. The window is
    /// moved to (-w/2, h/2) before base.destroy runs.
    /// </summary>
    public override void destroy()
    {
        moneyIcon = null;

        friendListBtn = null;
        sendMailBtn.enable = true;
        titleInput.setText("");
        sendNameInput.setText("");
        contentInput.setText("");
        sendNameStr = "";

        instance = null;
        AppFacade.getInstance().RemoveMediator("WriteMailMediator");

        if (pack != null)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("packView", -1, 0, null));
            pack = null;
        }
        setLocation(-w/2 , h/2, -10f);
        base.destroy();
    }

    Hashtable tempData;

    /// <summary>
    /// Expects a Hashtable whose count entry is an int. A count of 1 sets NumberWheel.selectValue
    /// to 1 and goes straight to setItemInPut. Larger counts open the NumberWheel with count and 1,
    /// passing setItemInPut as its callback.
    /// </summary>
    public void setItemMailNumber(object data)
    {
        tempData = data as Hashtable;

        if ((int)tempData["count"] == 1)
        {
            NumberWheel.selectValue = 1;
            setItemInPut();
        }
        else
            NumberWheel.getInstance().showWindow((int)tempData["count"], 1, setItemInPut);

    }
    void setItemInPut()
    {

    }

    /// <summary>
    /// Ignores null or empty names, so a blank selection keeps the current recipient.
    /// </summary>
    public void setSendMail(string str)
    {
        if (str == null || str == "") return;
            sendNameInput.setText(str);
    }
    /// <summary>
    /// Receives the rSendMail result through WriteMailMediator and re-enables the button either
    /// way. A result of 1 shows the success text and closes the window; any other value shows the
    /// failure text and leaves the draft open.
    /// </summary>
    public void retunWriteMail(int types)
    {
        sendMailBtn.enable = true;
        if (types == 1)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100065));
            destroy();
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100066));
        }
    }


    /// <summary>
    /// An empty recipient returns without sending and without any message. Title and content pass
    /// through FilterText with argument 0, while the recipient is sent as typed. The button stays
    /// disabled until retunWriteMail runs.
    /// </summary>
    private void sendMailHandler(GameObject go)
    {
        if (sendNameInput.getText() == "") return;
        MailInfoVO info = new MailInfoVO();
        info.gold = 0;
        info.copper = 0;
        info.mail_title = FilterText.GetInstance().GetFilterStr(titleInput.getText(), 0);
        info.role_name = sendNameInput.getText();
        info.mail_content = FilterText.GetInstance().GetFilterStr(contentInput.getText(), 0);
        sendMailBtn.enable = false;
        AppFacade.getInstance().SendNotification("sSendMail", info);
    }

    /// <summary>
    /// Moves the window back to the position OnStart uses.
    /// </summary>
    public void SetLocalPos()
    {
        setLocation(-242, 220, -10);
    }
}


/// <summary>
/// Request body for sDeleteMail, holding a del_type and the ids to delete. The constructor supplies
/// an empty list so ids can be added directly.
/// </summary>
public class deleteMailVO
{
    public int del_type;
    public List<long> del_list;
    public deleteMailVO()
    {
        del_list = new List<long>();
    }
}
