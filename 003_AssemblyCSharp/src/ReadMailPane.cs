/*
 * Shows one received mail in a popup. showWindow records the requested id and sends a detail
 * request. When setMailData gets data with that id, it fills in the sender, title, body, four
 * currency amounts and an item grid. Title and body sit in soft-clipped draggable panels whose
 * colliders are resized to the printed text each time the text changes. The id of the loaded mail
 * is kept in a static field, which the extract, delete and re-request actions send through the
 * facade; destroy clears that field and the static instance, so getInstance builds a fresh pane.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

public class ReadMailPane : Window
{
    /// <summary>
    /// Set by the constructor and cleared by destroy; getInstance creates a new pane whenever it is
    /// null.
    /// </summary>
    public static ReadMailPane instance;
    private UISprite bgSprite;
    private UISprite titleBg;

    private UILabel title;
    private UILabel sendLb;
    private UILabel titleLb;
    private UILabel sendName;
    private UISprite vipSprite;
    private UILabel mailTitle;

    private UILabel MailContent;
    private GameObject contentArea;

    private UILabel yblab;
    private UILabel ljLab;
    private UILabel tbLab;
    private UILabel btLab;

    private Button tiquBtn;
    private Button replyBtn;
    private Button deleteBtn;
    private UILabel itemLb;

    private DragList dragList;
    private List<object> itemList;
    private UILabel moneyLb;

    /// <summary>
    /// Id of the mail whose data setMailData last applied. It is static, so it outlives the pane
    /// until destroy resets it to 0. Extract, delete and requestInfoAgain all send this value, not
    /// mailId.
    /// </summary>
    private static long thisMailId;

    /// <summary>
    /// True from showWindow until destroy.
    /// </summary>
    public static bool isOpened;

    /// <summary>
    /// Makes this object the static instance that getInstance returns.
    /// </summary>
    public ReadMailPane()
    {
        isDispose = true;
        instance = this;
    }

    /// <summary>
    /// Builds the fixed layout once: a 450 by 525 frame, an empty item list, then every widget in
    /// initUI.
    /// </summary>
    protected override void OnStart()
    {
        gameObject.name = "readMail";

        setSize(450, 525);

        setBGStyle("defaultBaseboard7");

        itemList = new List<object>();

        initUI();
    }

    /// <summary>
    /// Reused for each of the four currency icons, so after initUI it refers only to the last one;
    /// the others remain as children of content.
    /// </summary>
    private UISprite moneyIcon;

    /// <summary>
    /// Reused for every input-style background sprite, so it ends up holding only the last one
    /// created.
    /// </summary>
    private UISprite textBg;
    /// <summary>
    /// Creates every widget at fixed coordinates inside content. The title and body labels must
    /// exist before AddCompontentToTitle and AddCompontentToContent run, because those methods size
    /// colliders from the labels' printed text.
    /// </summary>
    private void initUI()
    {
        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 225, -92);
        bgSprite.SetDimensions(420, 255);
        bgSprite.depth = 1;
        bgSprite.name = "bgSprite";
        titleBg = UICreate.createUISprite(content, "titleBg2", 225, 12);
        titleBg.SetDimensions(400, 32);
        titleBg.depth = 2;
        titleBg.name = "rightBg";

        title = UICreate.createLabel(content, LanUtil.getValue("100086"), 200, 11, 100, 30, 20);
        title.depth = 3;
        title.name = "title";

        sendLb = UICreate.createBlackLabel(content, LanUtil.getValue("100089"), 35, -35, 100, 30, 20);
        sendLb.depth = 3;
        sendLb.name = "sendLb";

        titleLb = UICreate.createBlackLabel(content, LanUtil.getValue("100084"), 35, -70, 100, 30, 20);
        titleLb.depth = 3;
        titleLb.name = "titleLb";


        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 240, -30);
        textBg.name = "fromNameBg";
        textBg.depth = 3;
        textBg.SetDimensions(260, 30);

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 240, -67);
        textBg.name = "headLineBg";
        textBg.depth = 3;
        textBg.SetDimensions(260, 30);

        moneyIcon = UICreate.createUISprite(content, "money_3", 95, -332);
        moneyIcon.name = "yuanbao";
        moneyIcon.depth = 2;
        moneyIcon.SetDimensions(35, 25);

        moneyIcon = UICreate.createUISprite(content, "money_2", 285, -332);
        moneyIcon.name = "lijin";
        moneyIcon.depth = 2;
        moneyIcon.SetDimensions(32, 27);

        moneyIcon = UICreate.createUISprite(content, "money_1", 95, -374);
        moneyIcon.name = "tongbi";
        moneyIcon.depth = 2;
        moneyIcon.SetDimensions(27, 26);

        moneyIcon = UICreate.createUISprite(content, "money_0", 285, -374);
        moneyIcon.name = "bangtong";
        moneyIcon.depth = 2;
        moneyIcon.SetDimensions(30, 25);


        tiquBtn = UICreate.createButton(content, LanUtil.getValue(100067), 0, 0, 125, 60, 24);
        tiquBtn.name = "tiquBtn";
        tiquBtn.transform.localPosition = new Vector3(85, -435, 0);
        tiquBtn.onClick = extractAttachment;
        // The reply button exists only when MainWinUtil.isOpenMail is true, which is why
        // setMailData null-checks replyBtn.
        if (MainWinUtil.isOpenMail)
        {
            replyBtn = UICreate.createButton(content, LanUtil.getValue(100068), 0, 0, 125, 60, 24);
            replyBtn.name = "replyBtn";
            replyBtn.transform.localPosition = new Vector3(225, -435, 0);
            replyBtn.onClick = replyMail;
        }


        deleteBtn = UICreate.createButton(content, LanUtil.getValue(100069), 0, 0, 125, 60, 24);
        deleteBtn.name = "deleteBtn";
        deleteBtn.transform.localPosition = new Vector3(365, -435, 0);
        deleteBtn.onClick = deleteMail;

        sendName = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        sendName.name = "sendName";
        sendName.transform.localPosition = new Vector3(118, -30, -1);
        sendName.text = "";
        sendName.depth = 4;

        vipSprite = UICreate.createUISprite(content, "vip-0", 200, -27);
        vipSprite.SetDimensions(52, 42);
        vipSprite.depth = 4;
        vipSprite.name = "vipSprite";

        mailTitle = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        mailTitle.name = "mailTitle";
        // ResizeFreely with a single line lets a long title grow past its 282 width. The panel
        // added in AddCompontentToTitle shows a 258-wide clipped window onto it, which can be
        // dragged sideways.
        mailTitle.overflowMethod = UILabel.Overflow.ResizeFreely;
        mailTitle.SetDimensions(282, 18);
        mailTitle.transform.localPosition = new Vector3(118, -67, -1);
        mailTitle.maxLineCount = 1;
        mailTitle.text = LanUtil.getValue(100064);

        AddCompontentToTitle();
        contentArea = UICreate.createGameObject(content, 25, 0, 0);
        contentArea.name = "contentArea";


        MailContent = UICreate.createLabel(contentArea, "label", 0, 0, 100, 30, 20);
        MailContent.name = "MailContent";
        MailContent.pivot = UIWidget.Pivot.TopLeft;
        MailContent.text = "";
        // ResizeHeight keeps the 370 width and lets long text grow; with the TopLeft pivot that
        // growth goes downward from the label's origin.
        MailContent.overflowMethod = UILabel.Overflow.ResizeHeight;
        MailContent.transform.localPosition = new Vector3(15, -100, -1);
        MailContent.SetDimensions(370, 126);
        MailContent.gameObject.AddComponent<HreflLabel>();
        AddCompontentToContent();

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 226, -151);
        textBg.name = "contentBg";
        textBg.depth = 3;
        textBg.SetDimensions(392, 122);

        moneyLb = UICreate.createLabel(content, LanUtil.getValue("100088"), 17, -335, 100, 30, 20);
        moneyLb.depth = 3;
        moneyLb.name = "moneyLb";


        yblab = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        yblab.name = "yblab";
        yblab.transform.localPosition = new Vector3(120, -335, -1);
        yblab.text = "0";

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 160, -335);
        textBg.name = "yblabBg";
        textBg.SetDimensions(175, 30);

        ljLab = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        ljLab.name = "ljLab";
        ljLab.transform.localPosition = new Vector3(310, -335, -1);
        ljLab.text = "0";

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 350, -335);
        textBg.name = "ljLabBg";
        textBg.SetDimensions(175, 30);

        tbLab = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        tbLab.name = "tbLab";
        tbLab.transform.localPosition = new Vector3(120, -375, -1);
        tbLab.text = "0";

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 160, -375);
        textBg.name = "tbLabBg";
        textBg.SetDimensions(175, 30);
        
        btLab = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        btLab.name = "btLab";
        btLab.transform.localPosition = new Vector3(310, -375, -1);
        btLab.text = "0";

        textBg = UICreate.createUISprite(content, "ComboBox_defaultImage", 350, -375);
        textBg.name = "btLabBg";
        textBg.SetDimensions(175, 30);

        itemLb = UICreate.createLabel(content, LanUtil.getValue("100087"), 17, -275, 100, 30, 20);
        itemLb.depth = 3;
        itemLb.name = "itemLb";

        // Attachment grid with one cell per entry of itemList; setMailData supplies the entries
        // through setListData.
        dragList = new DragList(content, new Vector4(139, -3, 370, 84), DragList.Vertical, "dragList");
        dragList.setCell<MainItemCell>(80, 95, 1, 1, 0, -10);
        dragList.setLocation(113, -268, -1);
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();
    }
    /// <summary>
    /// Makes contentArea a soft-clipped panel that drags vertically only (scale Vector3.up), and
    /// stays still when the body fits. The collider on the body label receives the drags. It is
    /// offset down by half the printed height because the label is pivoted at its top-left corner.
    /// </summary>
    private void AddCompontentToContent()
    {
        UIPanel panel = contentArea.AddComponent<UIPanel>();
        panel.depth = PopupUtil.getNewDepth() + 1;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(201, -153, 388, 120);

        UIDraggablePanel draggablePanel = contentArea.AddComponent<UIDraggablePanel>();
        draggablePanel.scale = Vector3.up;
        draggablePanel.disableDragIfFits = true;

        contentBc = MailContent.gameObject.AddComponent<BoxCollider>();
        contentBc.center = new Vector3(MailContent.printedSize.x / 2, -MailContent.printedSize.y / 2);
        contentBc.size = new Vector3(MailContent.printedSize.x, MailContent.printedSize.y);
        MailContent.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
    }
    /// <summary>
    /// Same scheme as the body but horizontal (Vector3.right), so a long title can be dragged
    /// sideways inside its clip region. Unlike the body's collider, this centre has no vertical
    /// offset.
    /// </summary>
    private void AddCompontentToTitle()
    {
        UIPanel panel = mailTitle.gameObject.AddComponent<UIPanel>();
        panel.depth = PopupUtil.getNewDepth() + 1;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(121f, 3f, 258, 30);

        UIDraggablePanel draggablePanel = mailTitle.gameObject.AddComponent<UIDraggablePanel>();
        draggablePanel.scale = Vector3.right;
        draggablePanel.disableDragIfFits = true;

        titleBc = mailTitle.gameObject.AddComponent<BoxCollider>();
        titleBc.center = new Vector3(mailTitle.printedSize.x / 2, 0);
        titleBc.size = new Vector3(mailTitle.printedSize.x, mailTitle.printedSize.y);
        mailTitle.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
    }
    public void setMailData(MailInfoVO mailInfo)
    {
        // Drops data for any mail other than the one last requested through showWindow, so a late
        // reply for an earlier mail cannot overwrite the current view.
        if (mailInfo.mail_id != mailId) return;
        // For mail_type 302 the sender line shows a fixed localized text, reply is disabled and
        // the VIP badge is hidden. Every other type shows the sender's role name and enables
        // reply.
        if (mailInfo.mail_type == 302)
        {
            sendName.text = LanUtil.getValue(100060);
            if (replyBtn != null) replyBtn.enable = false;
            vipSprite.gameObject.SetActive(false);
        }
        else
        {
            sendName.text = mailInfo.role_name;
            if (replyBtn != null) replyBtn.enable = true;
            vipSprite.gameObject.SetActive(true);
            // A roleVipType of 0 leaves the badge with its previous sprite and position.
            if (mailInfo.roleVipType != 0)
            {
                // The level is the value modulo 100, plus one from 100 upward: 5 gives vip-5,
                // while 105 gives 5 + 1, which is vip-6.
                int vipLevel = mailInfo.roleVipType%100 + (mailInfo.roleVipType < 100 ? 0 : 1);
                vipSprite.spriteName = "vip-" + vipLevel;
                // Places the badge 25 units past the right end of the sender name, measured from
                // the name's x of 118.
                vipSprite.transform.localPosition = new Vector3(118 + sendName.printedSize.x + 25, -27);
            }
        }
        mailTitle.text = mailInfo.mail_title;
        // The colliders were sized from the placeholder text in initUI. They are resized after
        // every text change so that drags match the text now shown.
        titleBc.center = new Vector3(mailTitle.printedSize.x / 2, 0);
        titleBc.size = new Vector3(mailTitle.printedSize.x, mailTitle.printedSize.y);

        MailContent.text = mailInfo.mail_content;
        contentBc.center = new Vector3(MailContent.printedSize.x / 2, -MailContent.printedSize.y / 2);
        contentBc.size = new Vector3(MailContent.printedSize.x, MailContent.printedSize.y);

        // From here on, extract, delete and re-request target this mail.
        thisMailId = mailInfo.mail_id;
        yblab.text = mailInfo.gold.ToString();
        ljLab.text = mailInfo.coupon.ToString();
        tbLab.text = mailInfo.copper.ToString();
        btLab.text = mailInfo.bind_copper.ToString();

        // A new list is built each time, so no entry from a previous mail remains.
        itemList = new List<object>();
        if (mailInfo.goods_list.Count > 0)
        {
            for (int i = 0; i < mailInfo.goods_list.Count; i++)
            {
                int index = mailInfo.goods_list[i].index;
                // Each goods entry is looked up as a ToolVO by its id, then given this mail's
                // index, amount and bind flag. Equipment also receives the entry's equipment data
                // through PackUtil.
                ToolVO info = MoreUtil.getVoById(mailInfo.goods_list[i].id.ToString());
                info.index = mailInfo.goods_list[i].index;
                info.counts = mailInfo.goods_list[i].amount;
                info.bind = mailInfo.goods_list[i].bind;
                if (info as EquipVO != null)
                {
                    PackUtil.SetEquipWashInfo(info as EquipVO,mailInfo.goods_list[i].equipment);
                }
                itemList.Add(info);
            }
        }
        else
        {
            // With no attachments, four null entries fill the grid with empty cells.
            for (int i = 0; i < 4; i++)
            {
                itemList.Add(null);
            }
        }
        dragList.setListData(itemList);
        // Dragging is enabled only for more than four entries, so the four placeholder nulls leave
        // it off.
        dragList.uiDPanel.enabled = itemList.Count > 4;


    }



    /// <summary>
    /// Requests the detail again for the loaded mail, using thisMailId rather than mailId.
    /// </summary>
    public void requestInfoAgain()
    {
        Facade.Instance.SendNotification("sMailDetailInfo", thisMailId);
    }





    /// <summary>
    /// Sends the loaded mail's id for attachment extraction; the pane stays open.
    /// </summary>
    private void extractAttachment(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sSubmitAttachment", thisMailId);
    }
    /// <summary>
    /// Id requested by showWindow; setMailData compares incoming data against it.
    /// </summary>
    long mailId;
    /// <summary>
    /// Shows the pane and requests the detail for mailID. The widgets keep their current content
    /// until matching data reaches setMailData.
    /// </summary>
    public void showWindow(long mailID)
    {
        gameObject.name = "readMail";
        show();
        isOpened = true;
        mailId = mailID;
        Facade.Instance.SendNotification("sMailDetailInfo", mailID);

    }

    /// <summary>
    /// WriteMailPane reads sendNameStr when it builds its recipient field, so the name must be
    /// stored before the writeMail menu opens; this pane then closes.
    /// </summary>
    private void replyMail(GameObject go)
    {
        WriteMailPane.sendNameStr = sendName.text;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("writeMail", 0, 0, null));
        destroy();
    }

    /// <summary>
    /// When MailDataCenter.isOneHaveFJ is true for the loaded mail, an alert runs the parameterless
    /// deleteMail only after confirmation. Otherwise the mail is deleted at once.
    /// </summary>
    private void deleteMail(GameObject go)
    {
        if (MailDataCenter.isOneHaveFJ(thisMailId))
        {
            MyAlert.getInstance().showWindow(LanUtil.getValue(100045), deleteMail, LanUtil.getValue(100046));
        }
        else
            deleteMail();
    }
    /// <summary>
    /// Sends a delete request with del_type 3 listing only the loaded mail, then closes the pane.
    /// </summary>
    public void deleteMail()
    {

        deleteMailVO tempData = new deleteMailVO();
        tempData.del_type = 3;
        tempData.del_list = new List<long> { thisMailId };
        AppFacade.getInstance().SendNotification("sDeleteMail", tempData);
        destroy();
    }

    /// <summary>
    /// Colliders on the body and title labels, kept so setMailData can resize them to fit new text.
    /// </summary>
    private BoxCollider contentBc;
    private BoxCollider titleBc;

    /// <summary>
    /// Runs base.destroy first and then resets the statics: isOpened, thisMailId back to 0 and
    /// instance to null, so the next getInstance builds a new pane. It also disposes the item grid
    /// and empties the labels.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        isOpened = false;
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }

        textBg = null; moneyIcon = null;
        sendName.text = "";
        mailTitle.text = "";
        MailContent.text = "";
        thisMailId = 0;
        instance = null;
    }
    /// <summary>
    /// Returns the current pane, or creates one on a new GameObject. Adding the component already
    /// runs the constructor, which sets instance, so the assignment here stores the same object.
    /// </summary>
    public static ReadMailPane getInstance()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject();
            instance = gameObject.AddComponent<ReadMailPane>();
            gameObject.name = "ReadMailPane";
        }

        return instance;
    }
}
