/*
 * Shows a debug log of messages inside a tab. Start builds the controls and registers onMsg as
 * DebugConfig.msgFun, so each reported message is filtered by type id and appended to a shared
 * text buffer. The scroll container built first is only a placeholder: when it reports completion,
 * addChild destroys it and puts a label, an input and a drag area into a clipped panel instead.
 * The checkbox toggles DebugConfig.isDebug, the clear button empties the buffer, and as an ITabbed
 * page, init fills the filter box the first time it runs.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class OutPutPanel : MonoBehaviour, ITabbed
{
    private UILabel txtMessage;
    private UIPanel txtPanel;
    private UIDraggablePanel draggable;
    /// <summary>
    /// Holds a comma separated list of type ids whose messages are dropped; init fills it with
    /// "50001".
    /// </summary>
    private TextInput txtFilter;
    private ScrollContainer container;
    private UIInput input;

    private bool inited = false;

    // Use this for initialization
    private void Start()
    {
        createChildren();
        DebugConfig.msgFun = onMsg;
    }

    protected void createChildren()
    {
        this.gameObject.transform.localScale = Vector3.one;
        this.container = UICreate.createScrollContainer(this.gameObject);
        this.container.setSize(370, 330);
        this.container.setLocation(8, -6, 0);
        this.container.onComplete = addChild;

        this.txtFilter = UICreate.createInput(this.gameObject, 4, -340, 380, 30);

        Button btn_clear = UICreate.createButton(this.gameObject, "清 除", 155, -388, 104, 50, 24);
        btn_clear.onClick = onClear;

        CheckBox sel = UICreate.createCheckBox(this.gameObject, "开始", 36, -388);
        sel.onStateChange = onSelect;
        // isReceive is static, so a panel created later shows the checkbox in the state the last
        // one left it.
        sel.Selected = isReceive;

        this.txtPanel = UICreate.create<UIPanel>(gameObject, 0, 0, 0);
        txtPanel.name = "MsgPanel";
        txtPanel.clipping = UIDrawCall.Clipping.SoftClip;
        txtPanel.clipRange = new Vector4(182, -172, 380, 330);
        txtPanel.depth = 50;
        draggable = txtPanel.gameObject.AddComponent<UIDraggablePanel>();
    }

    /* 滚动面板 */
    private void addChild(GameObject g)
    {
        // Runs only through the container's onComplete callback; the container is removed and the
        // message view is rebuilt in txtPanel, so onMsg has nowhere to show text until then.
        Destroy(container.gameObject);
        txtMessage = UICreate.createLabel(txtPanel.gameObject, "", 0, 0, 100, 30, 20);
        txtMessage.pivot = UIWidget.Pivot.TopLeft;
        txtMessage.transform.localPosition = new Vector3(7, -335, 0);
        txtMessage.SetDimensions(370, 330);
        txtMessage.overflowMethod = UILabel.Overflow.ShrinkContent;
        txtMessage.leftAnchor.target = gameObject.transform;
        txtMessage.rightAnchor.target = gameObject.transform;
        txtMessage.rightAnchor.SetVertical(txtPanel.transform, 370);

        UIDragPanelContents content = UICreate.create<UIDragPanelContents>(txtPanel.gameObject, 192, -172, 0);
        // The label is driven through a UIInput, and onMsg sets both the label text and
        // input.value.
        input = content.gameObject.AddComponent<UIInput>();
        input.label = txtMessage;
        UISprite sp = content.gameObject.AddComponent<UISprite>();
        sp.depth = 4;
        UIAnchor bottom = sp.gameObject.AddComponent<UIAnchor>();
        bottom.runOnlyOnce = false;
        content.name = "drag"; //作用的拖动区域以及容器限制
        // The collider gives the drag area a hit box of the visible size, so dragging anywhere on
        // the text scrolls the panel.
        BoxCollider bc = content.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(370, 330, 1);
        content.draggablePanel = draggable;
    }

    //初次显示
    private void initFilterText()
    {
        this.txtFilter.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        this.txtFilter.setText("50001");
    }

    private static bool isReceive = false;
    /// <summary>
    /// msgStr is static, so the log is shared by every instance of this panel and outlives any one
    /// of them.
    /// </summary>
    private static string msgStr = "";
    private void onMsg(object msgObj, string type, string ba)
    {
        int typeId = 0;
        int errorCode = 0;
        object obj = msgObj;
        // The type id comes from getTypeId for ByteCode and BaseCmd; only ByteCode also carries an
        // error code, so other types log 0.
        if (msgObj is ByteCode)
        {
            typeId = (msgObj as ByteCode).getTypeId();
            errorCode = (msgObj as ByteCode).getErrorCode();
        }
        else if (msgObj is BaseCmd)
        {
            typeId = (msgObj as BaseCmd).getTypeId();
        }
        else
        {
            // For any other object the id is read as the text after its first 11 characters;
            // int.Parse throws if that remainder is not a number.
            typeId = int.Parse(msgObj.ToString().Substring(11, msgObj.ToString().Length - 11));
        }

        string msg = type + " " + typeId + ":";

        //过滤（如果有消息返回且消息在过滤列表中，被过滤掉）
        if (txtFilter != null && txtFilter.label != null)
        {
            // Example: filter "50001,50002" with typeId 50002 returns before anything is logged.
            // Entries are compared as raw strings, so " 50002" with a leading space would not
            // match.
            string[] re = txtFilter.getText().Split(',');
            foreach (string id in re)
            {
                if (id == typeId.ToString()) return;
            }
        }

        // Dashes are stripped from the payload text, so "0A-1B" is logged as "0A1B" after a line
        // of type, id and error code.
        ba = ba.Replace("-", "");
        msg += errorCode + "\n" + ba;
        msgStr += msg + "\n";

        // Keeps only the newest 2500 characters: at 2600 the first 100 are cut, which can split
        // the oldest entry.
        if (msgStr.Length > 2500) msgStr = msgStr.Substring(msgStr.Length - 2500);
        // Messages arriving before addChild has run are still buffered and appear once the next
        // message comes in after the label exists.
        if (txtMessage != null) 
        {
            txtMessage.text = msgStr;
            input.value = msgStr;
        }
    }

    private void onClear(GameObject g)
    {
        this.txtMessage.text = "";
        msgStr = "";
    }

    private void onSelect(bool s)
    {
        // Checking the box also switches DebugConfig.isDebug, not only the local flag.
        DebugConfig.isDebug = s;
        isReceive = s;
    }

    #region ITabbed 成员

    public void init()
    {
        // inited keeps later init calls from resetting the filter to its default.
        if (!inited)
        {
            initFilterText();
            inited = true;
        }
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
        return "输出";
    }
    public string getEnglishTitle()
    {
        return "tab2";
    }

    #endregion
}
