/*
 * Builds a scrolling private-chat conversation inside DragPanel. appendMessage turns each
 * ProtoChatInfo into a child panel holding a name label, either a text bubble with emoticons or a
 * voice bubble, and a clickable head. Panels stack downward by lastLineY, and messages whose
 * sender matches the local nickname are mirrored to the right. The layout methods share state:
 * msgPanel, contentLabel, contentLabelClone, lastLineY and lastDialogueHeight are set by one call
 * and read by the next. For that reason ParseStrs runs CreatNameLabel, then CreatFace and
 * CreatContentLabel, then createPop, in that order. Once totalHeight exceeds showHeight, dragging
 * is enabled and the panel springs to the newest message.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class UnifChatContainer : MonoBehaviour
{
    private bool isHaveHistoryMsgList = false;
    //总消息数  
    private int TotelMsgCount = 0;
    //最大行数---50行后删除前面的部分
    private float MaxLineCount = 50;
    //总高度
    private int totalHeight = 0;
    //消息最后一个的Y轴位置
    private float lastLineY = 138;
    //记录上次对话框的高度
    private int lastDialogueHeight = 0;
    /// <summary>
    /// 文本一行的宽度
    /// </summary>
    private float maxTextLineWidth = 400;

    /// <summary>
    /// Visible height of the scroll area; taller content enables dragging.
    /// </summary>
    private float showHeight = 308f;

    private const float offsetY = 4;

    /// <summary>
    /// Emoticon codes of the message being built; cleared for each message.
    /// </summary>
    List<string> chatStrList = new List<string>();

    /// <summary>
    /// Emoticon sprites of the current message, which moveFaceEmotion shifts.
    /// </summary>
    List<UISprite> faceSpriteList = new List<UISprite>();

    public GameObject DragPanel;
    public Transform GoTemplate;

    public PrivateChatVO vo;

    private UILabel uilbl;

    /// <summary>
    /// Voice id of the current message, used as the voice bubble's object name.
    /// </summary>
    long curentVoiceID = 0;
    private GameObject msgPanel;
    private string chatStr;
    private Transform mFaceSpObj;
    private Transform mTextObj;
    private Transform mVoiceObj;
    private Transform mPopObj;
    /// <summary>
    /// Link handler that CreatNameLabel adds to the newest name label; appendMessage then fills in
    /// its fields.
    /// </summary>
    private chatLinkEvent tevent;

    /// <summary>
    /// Starting y of the panel, used as the base for every spring target.
    /// </summary>
    private int dragPosY;

    private UILabel contentLabel;
    private float offsetX;

    /// <summary>
    /// Hidden measuring label, created once, that CreatFace uses to measure the text before each
    /// emoticon.
    /// </summary>
    private UILabel modelLabel;
    /// <summary>
    /// Holder for one message's emoticon sprites; CreatContentLabel reparents it under the content
    /// label.
    /// </summary>
    GameObject contentLabelClone;
    void Start()
    {
		UIDraggablePanel dragPanel =DragPanel.GetComponent<UIDraggablePanel> ();
        // Each finished drag schedules delaySetting to run 0.2 seconds later.
        dragPanel.onDragFinished += DragFinishedEvent;
        dragPosY = (int)DragPanel.transform.localPosition.y;
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    void DragFinishedEvent()
    {
        Invoke("delaySetting", 0.2f);
    }

	void OnEnable()
    {
        // Nothing is shown until vo is assigned.
        if (vo == null) return;
		RefreshUILabelText  ();
        // Re-enabling scrolls to the newest message again if the content overflows.
        if (totalHeight > showHeight)
        {
            DragPanel.GetComponent<UIDraggablePanel>().enabled = true;
            // Target y is totalHeight - showHeight + dragPosY + 15; 500 total, 308 shown and start
            // 0 give 207.
            SpringPanel.Begin(DragPanel, new Vector3(DragPanel.transform.localPosition.x, totalHeight - showHeight + dragPosY+15), 15);
        }
    }
	public void RefreshUILabelText(){
		// Finds and caches the header label on first use.
		if(uilbl==null) uilbl=base.transform.FindChild("dialogueLab").GetComponent<UILabel>();
		// Friends get their header text at once. Otherwise a "sIsSameFaction" notification carries
		// this component, and the answer arrives through rIsSameFaction, which relies on uilbl
		// being cached here.
		if (FriendUtil.isFriend(Convert.ToInt64(vo.roleID)))
		{
			uilbl.text = LanUtil.getValue("105122") + vo.roleName + LanUtil.getValue("105124");
		}
		else
		{
			//检查是否在同一帮派
			AppFacade.getInstance().SendNotification("sIsSameFaction", this);
		}
	}

	public void rIsSameFaction(bool isSameFaction)
	{
		if (isSameFaction)
		{  
			// The same-faction text is a format string with vo.roleName filling {0}; the other
			// texts concatenate the name.
			uilbl.text =string.Format(LanUtil.getValue(107462) + LanUtil.getValue("105124"), vo.roleName);
		}
		else
		{
			uilbl.text = LanUtil.getValue("105123") + vo.roleName + LanUtil.getValue("105124");
		}
	}

    void delaySetting()
    {
        BoxCollider dragCollider = DragPanel.GetComponent<BoxCollider>();
        if (dragCollider != null)
        {
            // Moves the collider centre against the panel's offset; a panel at y 100 puts it at
            // -255.
            dragCollider.center = new Vector3(0, -155 - DragPanel.transform.localPosition.y);
        }

    }

    public void appendOldMessage(Proto.ProtoChatInfo chatvo)
    {

    }

    /// <summary>
    /// Builds one message panel at the current lastLineY, then updates totalHeight, the message
    /// cap, the scroll position and the name label's link handler.
    /// </summary>
    public void appendMessage(ProtoChatInfo chatvo)
    {
        if (chatvo == null) return;
        chatStr = "";
        curentVoiceID = 0;

        chatStr = ChatUtil.getMsgTitlel(chatvo, "");
        chatStr = chatStr.Replace("%&", "");

        msgPanel = new GameObject();
        msgPanel.layer = DragPanel.layer;
        msgPanel.transform.parent = DragPanel.transform;
        msgPanel.transform.name = chatvo.time.ToString();
        msgPanel.transform.localScale = Vector3.one;
        // Other players' panels start at x -210; the local player's are moved to -321.
        msgPanel.transform.localPosition = new Vector3(-210, lastLineY, -1);

        //自己对话内容显示靠右
        if (PlayerData.getInstance().data.nickname == chatvo.name) msgPanel.transform.localPosition = new Vector3(-321, lastLineY, -1);
        {
            // This block runs for every sender; it resets the per-message lists before building
            // the content.
            faceSpriteList.Clear();
            chatStrList.Clear();
            curentVoiceID = chatvo.voice_id;
            ParseStrs(chatStr, chatvo.name, chatvo.type, chatvo.voice_len);
            createHead(chatvo.name, chatvo.career, chatvo.role_id);
        }

        // Dragging stays off while the layout changes and is turned back on only when the content
        // overflows.
        DragPanel.GetComponent<UIDraggablePanel>().enabled = false;
        // If ParseStrs returned early, lastDialogueHeight still holds the previous message's
        // height.
        totalHeight += lastDialogueHeight;

        int chidrenCount = DragPanel.transform.childCount;
        // TotelMsgCount is already incremented at this point, so the 51st text message makes it
        // 51. It then drops back to 50 and the oldest child panel is destroyed.
        if (TotelMsgCount > MaxLineCount)
        {
            TotelMsgCount--;
            Destroy(DragPanel.transform.GetChild(0).gameObject);
        }

        if (totalHeight > showHeight)
        {
            DragPanel.GetComponent<UIDraggablePanel>().enabled = true;
            SpringPanel.Begin(DragPanel, new Vector3(DragPanel.transform.localPosition.x, totalHeight - showHeight + dragPosY + 15), 15);
        }

        // Parks the collider centre far out of view; delaySetting restores it after the next drag.
        DragPanel.GetComponent<BoxCollider>().center = new Vector3(0, -1073741823, 0.1f);


        // Gives the handler its context: this container, the scroll panel and the new message
        // panel.
        tevent.parent = gameObject;
        tevent.DragPanel = DragPanel;
        tevent.msgPanel = msgPanel;
        tevent.type = 2;//只响应双击
    }

    private void createHead(string roleName, int career, long roleId)
    {
        // The head sprite name is "u" + (career - 1) + "_f", so career 3 gives "u2_f".
        UISprite headBg = UICreate.createUISprite(msgPanel, "u" + (career - 1) + "_f", -30f, -10f, null, null);
        headBg.transform.localPosition = new Vector3(-198f, -46.0f);
        headBg.depth = 3;

        // The local player's head moves to the right edge at x 732 and is turned 180 degrees about
        // y.
        if (PlayerData.getInstance().data.nickname == roleName)
        {
            headBg.transform.localPosition = new Vector3(732, -45f);
            headBg.transform.eulerAngles = new Vector3(0, -180);
        }

        BoxCollider col = headBg.gameObject.AddComponent<BoxCollider>();
        col.size = new Vector3(headBg.width, headBg.height);
        // Clicking one's own head opens the player info view; clicking another player's head opens
        // a ChatInfoList menu for that role, placed under the head.
        UIEventListener.Get(col.gameObject).onClick = delegate (GameObject go)
                {
                    if (PlayerData.getInstance().data.nickname == roleName)
                    {
                        OtherPlayerData.currentWantLookRoleID = roleId;
                        OtherPlayerData.lookType = 2;
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0, null));
                    }
                    else
                    {
                        
                        MenuListVO vo = new MenuListVO();
                        vo.roleID = roleId;
                        vo.roleName = roleName;
                        vo.roleLevel = 2;

                        ChatInfoList g = UICreate.createGameObject(headBg.gameObject, 0, 0, 0).AddComponent<ChatInfoList>();
                        g.name = "ChatInfoList";
                        g.setLocation(171, -69, 0);
                        g.setData(vo);
                    }

                };
    }




        private void ParseStrs(string str, string roleName, int type, int voicelength = 0)
        {
			// Created before the empty check, so every message panel has an emoticon holder.
			contentLabelClone = UICreate.createGameObject (msgPanel, 0, 0, 0);
			if (string.IsNullOrEmpty (str))
				return;
			//roleName
			int index = str.IndexOf ("♈");
			// The text before the first "♈" is the name and the rest is the body, so the marker
			// must be present for Substring to succeed.
			CreatNameLabel (str.Substring (0, index), roleName);
			str = str.Remove (0, index + 1);

			if (type == 2) {//此处为语音
				createChatVoice (str, roleName, voicelength);
				// Voice messages use a fixed height and are not counted toward TotelMsgCount.
				lastDialogueHeight = 68;
			} else {//急诶下来为文本【包含表情】
				MatchCollection mc = Regex.Matches (str, chatMsgData.getRegExp (), RegexOptions.Multiline);
				string newStr = str;
				int len = mc.Count;
				int maxFase = ChatUtil.maxChatFace;            
				for (int j = 0; j < maxFase && j < len; j++) {
					string curr = mc [j].ToString ();
					chatStrList.Add (curr);
					int i = newStr.IndexOf (curr);
					CreatFace (newStr.Substring (0, i), curr, roleName);
					Regex rl = new Regex (curr);
					// Each code becomes four spaces at its first occurrence, leaving the gap that
					// the sprite from CreatFace covers.
					newStr = rl.Replace (newStr, "    ", 1);
				}
				chatStr = newStr;
				CreatContentLabel (chatStr, roleName);
				// Type 5 keeps the template's colour; all other text turns black.
				if (type != 5)
					contentLabel.color = Color.black;
				// Must follow CreatContentLabel, because the bubble size comes from
				// contentLabel.printedSize.
				createPop (roleName, false);
				TotelMsgCount ++;
			}
        }
    //生成语音
    private void createChatVoice(string conteng,string name,int length)
    {
        // Any body text is shown in a label beside the voice bubble.
        CreatContentLabel(conteng, name);
        Transform go = null;
        if (mPopObj == null)
        {
            mPopObj = GoTemplate.FindChild("chatPop");
        }
        go = (Transform)Instantiate(mPopObj);
        go.parent = msgPanel.transform;
        UISlicedSprite bg = go.GetComponent<UISlicedSprite>();
        // Bubble width is 10 per length unit plus 55, so length 4 gives 95.
        bg.SetDimensions(length * 10 + 55, 44);
        bg.transform.localScale = Vector3.one;
        bg.depth = 2;
        bg.name = curentVoiceID.ToString();

        //创建声音图片
        UISprite voice = UICreate.createUISprite(msgPanel, "voiceChatLeft", 0f, 0f, null, null);
        voice.SetDimensions(18, 23);
        voice.transform.localScale = Vector3.one;
        voice.depth = 3;
        voice.name = "voiceflag";

        BoxCollider bc = bg.gameObject.AddWidgetCollider();
        bc.center = new Vector3(bg.width/2, -22, -1);
        bc.size = new Vector3(bg.width, bg.height, 0);
        chatLinkEvent cle = go.gameObject.AddComponent<chatLinkEvent>();
        if (PlayerData.getInstance().data.nickname == name)
        {
            
            bg.spriteName = "chatVoice2";
            voice.spriteName = "voiceChatRight";
            // The local player's bubble is right-aligned so it ends at x 690; width 95 puts it at
            // 595, the icon at 675 and the label at 570.
            go.localPosition = new Vector3(670 - bg.width + 20, -20, 0.9f);
            voice.transform.localPosition = new Vector3(System.Convert.ToInt32(go.localPosition.x) + bg.width - 15, -42f, 0);
            contentLabel.transform.localPosition = new Vector3(System.Convert.ToInt32(go.localPosition.x) - 25, contentLabel.transform.localPosition.y, 0);
    
        }
        else 
        {
            voice.spriteName = "voiceChatLeft";
            bg.spriteName = "chatVoice1";
            go.localPosition = new Vector3(-6, -20, 0.9f);
            voice.transform.localPosition = new Vector3(15f, -42f, 0);
            // For other players the label sits past the bubble, at 19 + width, which is 114 for
            // width 95.
            contentLabel.transform.localPosition = new Vector3(19 + bg.width, contentLabel.transform.localPosition.y, 0);
        }






        //对lastY坐标重新调配
        lastLineY -= bg.height + 5;
    }


    /// <summary>
    /// 生成对话的名字
    /// </summary>
    /// <param name="str"></param>
    public void CreatNameLabel(string str, string roleName)
    {

        // Clones the cached "chatLabel" template, then moves lastLineY down by the name's printed
        // height.
        Transform go = null;
        if (mTextObj == null)
        {
            mTextObj = GoTemplate.FindChild("chatLabel");
        }
        go = (Transform)Instantiate(mTextObj);
        go.parent = msgPanel.transform;
        UILabel label = go.GetComponent<UILabel>();
        label.transform.localScale = Vector3.one;
        label.fontSize = 18;
        label.transform.localPosition = new Vector3(-170, 0, 0);
        label.SetDimensions(180, 24);
        label.spacingX = 1;
        label.spacingY = 4;
        label.text = str;
        label.name = "nameLabel";
        label.effectStyle = UILabel.Effect.None;
        label.color = Color.yellow;
        lastLineY -= label.printedSize.y;//【新的位置】
        // Other players' names are left-anchored with a click collider sized to the printed text;
        // the local player's name is right-anchored at x 691 with no collider.
        if (roleName != PlayerData.getInstance().data.nickname)
        {
            label.pivot = UIWidget.Pivot.TopLeft;
            BoxCollider bc = go.gameObject.AddWidgetCollider();
            bc.center = new Vector3((label.printedSize.x) / 2, -10f, -1);
            bc.size = new Vector3(label.printedSize.x, label.printedSize.y, 0);
        }
        else
        {
            label.pivot = UIWidget.Pivot.TopRight;
            label.transform.localPosition = new Vector3(691, 0, 0);
        }



        // Stored in tevent for appendMessage to set up; UIDragPanelContents lets a drag on the
        // label scroll the list.
        tevent = go.gameObject.AddComponent<chatLinkEvent>();
        UIDragPanelContents di = go.gameObject.AddComponent<UIDragPanelContents>();
        di.draggablePanel = DragPanel.GetComponent<UIDraggablePanel>();
    }

    /// <summary>
    /// 生成对话的内容
    /// </summary>
    /// <param name="str"></param>
    public void CreatContentLabel(string str, string roleName)
    {
        Transform go = null;
        if (mTextObj == null)
        {
            mTextObj = GoTemplate.FindChild("chatLabel");
        }
        go = (Transform)Instantiate(mTextObj);
        go.parent = msgPanel.transform;
        contentLabel = go.GetComponent<UILabel>();
        contentLabel.transform.localScale = Vector3.one;
        contentLabel.fontSize = 22;
        contentLabel.transform.localPosition = new Vector3(-154, -38, 0);
        contentLabel.SetDimensions(400, 70);
        contentLabel.spacingX = 1;
        contentLabel.spacingY = 12;
        contentLabel.text = str;
        contentLabel.name = "contentLabel";
        contentLabel.effectStyle= UILabel.Effect.None;
        // Lays out in a 400x70 box first, then shrinks the widget to the printed size, plus 5 in
        // width, so the collider and bubble fit the text.
        contentLabel.SetDimensions(System.Convert.ToInt32(contentLabel.printedSize.x) + 5, System.Convert.ToInt32(contentLabel.printedSize.y));
        BoxCollider bc = go.gameObject.AddWidgetCollider();
        bc.center = new Vector3((contentLabel.printedSize.x) / 2, -10f, -1);
        bc.size = new Vector3(contentLabel.printedSize.x, contentLabel.printedSize.y, 0);
        chatLinkEvent cle = go.gameObject.AddComponent<chatLinkEvent>();

        if (roleName == PlayerData.getInstance().data.nickname)
        {
            // The local player's text is right-aligned to end at x 675, so a 200-wide text starts
            // at 475.
            contentLabel.transform.localPosition = new Vector3(675 - contentLabel.printedSize.x, -38, 0);
        }

        // Puts the emoticon holder under the content label, 5 units to the right, so the sprites
        // placed by CreatFace follow the text.
        contentLabelClone.transform.parent = contentLabel.transform;
        contentLabelClone.transform.localPosition = 5* Vector3.right;



        //内容的拖动效果
        UIDragPanelContents dic = go.gameObject.AddComponent<UIDragPanelContents>();
        dic.draggablePanel = DragPanel.GetComponent<UIDraggablePanel>();
    }



    private void createPop(string roleName, bool isVoice)
    {
        // An empty roleName leaves lastLineY and lastDialogueHeight unchanged.
        if (roleName == "") return;
        Transform go = null;
        if (mPopObj == null)
        {
            mPopObj = GoTemplate.FindChild("chatPop");
        }
        go = (Transform)Instantiate(mPopObj);
        go.parent = msgPanel.transform;
        UISlicedSprite bg = go.GetComponent<UISlicedSprite>();
        // The bubble is the text size plus 35 by 18; a 200x30 text gets a 235x48 bubble, recorded
        // below as a message height of 48 + 27 = 75.
        bg.SetDimensions(Convert.ToInt32(contentLabel.printedSize.x) + 35, Convert.ToInt32(contentLabel.printedSize.y) + 18);
        bg.transform.localScale = Vector3.one;
        bg.name = "bg";
        bg.depth = 0;
        // 我的气泡
        if (PlayerData.getInstance().data.nickname == roleName)
        {
            bg.spriteName = "chat_dialogBg_3";
            // The local player's bubble is flipped with x scale -1, so its position counts from
            // the right: 235 + 670 - 200 - 3 = 702.
            go.localPosition = new Vector3(bg.width + 670 - contentLabel.printedSize.x- 3,
                -20, 0.9f);
            go.localScale = new Vector3(-1,1);
        }
        else
        {
            bg.spriteName = "chat_dialogBg_2";
            go.localPosition = new Vector3(-170,
                -20, 0.9f);
        }
        //对lastY坐标重新调配
        lastLineY -= bg.height + 5;
        //头顶上20中线开始  下面20中线开始
        lastDialogueHeight = bg.height + 27;
    }

    /// <summary>
    /// 生成表情
    /// </summary>
    /// <param name="str"></param>
    public void CreatFace(string str, string spriteName, string roleName)
    {
        // The measuring label is created once and then reused for later messages.
        if (modelLabel == null)
        {
            Transform go = null;
            mTextObj = GoTemplate.FindChild("chatLabel");
            go = (Transform)Instantiate(mTextObj);
            go.parent = msgPanel.transform;
            modelLabel = go.GetComponent<UILabel>();
            modelLabel.transform.localScale = Vector3.one;
            modelLabel.gameObject.SetActive(false);
            modelLabel.fontSize = 22;
            modelLabel.transform.localPosition = new Vector3(-154, -38, 0);
            modelLabel.SetDimensions(400, 70);
            modelLabel.spacingX = 1;
            modelLabel.spacingY = 12;
        }
        modelLabel.text = str;

        UISprite sp = UICreate.createUISprite(contentLabelClone, "chatEmoticon00", 0f, 0f, null, null);
        sp.SetDimensions(25, 25);
        sp.pivot = UIWidget.Pivot.TopLeft;
        sp.depth = 3;
        sp.name = "face";
        sp.spriteName = "chatEmoticon" + spriteName.Replace("/", "");

        // Up to 10 wide, the sprite sits at the line start (-7), and under 380 it follows the
        // text. Otherwise it goes to the second row at y -32, with x equal to the last line's
        // width modulo 380, snapped to -7 if under 15; 395 gives x 15.
        if (modelLabel.printedSize.x <= 10)
        {
            sp.transform.localPosition = new Vector3(-7, 4, 0);
        }
        else if (modelLabel.printedSize.x < 380)
            sp.transform.localPosition = new Vector3(modelLabel.printedSize.x, 5, 0);
        else
            sp.transform.localPosition = new Vector3(modelLabel.lastPrintedSize(str).x % 380 < 15 ? -7 : modelLabel.lastPrintedSize(str).x % 380, -32, 0);

        faceSpriteList.Add(sp);
    }

    /// <summary>
    /// Shifts every emoticon of the current message down by 10. The local player's also shift right
    /// by 670 minus the text width, and others' shift left by 5. It reads contentLabel, so it needs
    /// CreatContentLabel to have run.
    /// </summary>
    public void moveFaceEmotion(string roleName)
    {
        int length = faceSpriteList.Count;
        if (roleName == PlayerData.getInstance().data.nickname)
        {
            for (int i = 0; i < length; i++)
            {
                faceSpriteList[i].transform.localPosition += new Vector3(670 - contentLabel.printedSize.x, -10, 0);
            }
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                faceSpriteList[i].transform.localPosition += new Vector3(-5, -10, 0);
            }
        }
    }
}
