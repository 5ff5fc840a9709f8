/*
 * Shows incoming chat messages one at a time as a banner. AddMsg queues a ProtoChatInfo and starts
 * the showHorn coroutine when none is marked as running. That coroutine shows the oldest message
 * every five seconds and hides the panel once the queue is empty. For each message, showOneHorn
 * clears the previous emoticons and VIP badge, ParseStr places emoticon sprites and strips their
 * codes, and CreatTextLabel sets the final text and sizes the background. The widgets used here
 * must be built by Start before the first AddMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using Proto;
using UnityEngine;
///聊天横幅
public class ShowHorn : MonoBehaviour
{
    /// <summary>
    /// Holds the raw title first; ParseStr overwrites it with the code-stripped text that
    /// CreatTextLabel shows.
    /// </summary>
    private string chatStr;
    /// <summary>
    /// First-in first-out queue: AddMsg appends and showOneHorn removes index 0.
    /// </summary>
    private ArrayList msgList = new ArrayList();
    /// <summary>
    /// Shared by AddMsg, the coroutine and OnDisable so a second coroutine is not started while one
    /// is looping.
    /// </summary>
    private bool showing = false;
    private UISprite bg;
    private VIPSprite vip;
    private UISprite horn;
    private UILabel lblHorn;
    private GameObject msgPanel;
    private GameObject faceGroup;
    /// <summary>
    /// Set by ParseStr from the last emoticon code it handled; showOneHorn reads it to pick the
    /// label's x offset.
    /// </summary>
    private bool isVip = false;

    private UIEffect effect;

    void Start()
    {
        name = "HornWindow";
        //消息区域
        msgPanel = UICreate.createGameObject(gameObject, 0, 0, 0);
        msgPanel.transform.localScale = Vector3.one;
        msgPanel.transform.localPosition = new Vector3(0, 0, -1);

        // Hidden until showHorn has a message to display.
        msgPanel.gameObject.SetActive(false);

        msgPanel.name = "msgPanel";

        //消息
        lblHorn = UICreate.createLabel(msgPanel, "label", 0, 0, 100, 30, 20);
        lblHorn.pivot = UIWidget.Pivot.Left;
        // Together with maxLineCount 3, ShrinkContent scales long text down instead of letting it
        // overflow the 290x58 box.
        lblHorn.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblHorn.alignment = NGUIText.Alignment.Left;
        lblHorn.transform.localScale = Vector3.one;
        lblHorn.fontSize = 18;
        lblHorn.transform.localPosition = new Vector3(-109, -3, 0);
        lblHorn.SetDimensions(290, 58);
        lblHorn.maxLineCount = 3;
        lblHorn.spacingX = 1;
        lblHorn.spacingY = 8;
        lblHorn.effectStyle = UILabel.Effect.Shadow;
        lblHorn.name = "lblHorn";

        bg = UICreate.createUISprite(msgPanel, "shadowBG", 0f, 0f, null, null);
        // Height 40 is only a start; CreatTextLabel resizes it to the printed text height plus 23.
        bg.SetDimensions(360, 40, 1);

        horn = UICreate.createUISprite(msgPanel, "horn", -178f, 0f, null, null);

        effect= UICreate.createEffect(msgPanel, UrlManager.ModelPath("GUI_DLB", "effects/mainUI"), 0f, 0f, 0f, null);
    }

    void OnDisable()
    {
        // Without this reset, the next AddMsg after re-enabling would assume a coroutine is still
        // running and never start one.
        showing = false;
    }

    public void AddMsg(ProtoChatInfo info)
    {
        // Messages that arrive while the banner is inactive are dropped rather than queued.
        if (!gameObject.activeInHierarchy)
            return;
        msgList.Add(info);

        if (!showing)
            StartCoroutine(showHorn());
    }


    /// <summary>
    /// Messages added during a wait are picked up by the same loop, so three queued messages keep
    /// the panel up for about 15 seconds.
    /// </summary>
    private IEnumerator<WaitForSeconds> showHorn()
    {
        showing = true;
        msgPanel.SetActive(true);
        while (msgList.Count > 0)
        {
            showOneHorn();
            yield return new WaitForSeconds(5);
        }
        msgPanel.SetActive(false);
        showing = false;
    }

    private void showOneHorn()
    {

        // Safe to index 0 because showHorn loops only while the list is non-empty.
        var info = msgList[0] as ProtoChatInfo;
        msgList.RemoveAt(0);

        // Clears the previous message's emoticons and VIP badge before new ones are built.
        Destroy(faceGroup);
        if (vip != null)
            Destroy(vip.gameObject);
        // Emoticons sit in a group under the label, 26 units up, so they move with it.
        faceGroup = UICreate.createGameObject(lblHorn.gameObject, 0f, 26, 0f);
        // This raw text survives only if ParseStr returns early on an empty string.
        chatStr = ChatUtil.getMsgTitlel(info, "mini");
        ParseStr(ChatUtil.getMsgTitlel(info, "mini"));
        CreatTextLabel(chatStr, info.channel);
        msgPanel.transform.name = info.time.ToString();
        // Stacks the banner above the mini chat: -105 + bg.height/2 + backdrop height. A 63-high
        // background and a 200-high backdrop give -105 + 31 + 200 = 126, using integer division.
        msgPanel.transform.localPosition = new Vector3(-20, -105 + bg.height / 2 + MiniChat.instance.backGround.height, 0);

        // Vertical scale is the background height over 90, plus 0.1; a 63-high background gives
        // 0.7 + 0.1 = 0.8.
        effect.transform.localScale = new Vector3(1, bg.height / 90.0f + 0.1f);

        // With a VIP badge the label keeps x -109, next to the badge at -131; without one it moves
        // left to -135.
        if (!isVip)
			lblHorn.transform.localPosition = new Vector3(-135, -3);
    }

    private void ParseStr(string str)
    {

        if (string.IsNullOrEmpty(str)) return;
        // Only the first ChatUtil.maxChatFace matches are handled, in order of appearance.
        MatchCollection mc = Regex.Matches(str, chatMsgData.getRegExp(), RegexOptions.Multiline);


        string newStr = str;
        int len = mc.Count;
        int maxFase = ChatUtil.maxChatFace;

        for (int j = 0; j < maxFase && j < len; j++)
        {
            string curr = mc[j].ToString();
            // Only the first occurrence counts, so the text before it decides where CreatFace
            // places the sprite.
            int i = newStr.IndexOf(curr);
            CreatFace(newStr.Substring(0, i), curr);
            Regex rl = new Regex(curr);
            if (rl.ToString().IndexOf("vip") != -1)
            {
                isVip = true;
                // A VIP code is removed outright because a badge shows it; other codes become five
                // spaces, leaving a gap under the emoticon sprite.
                newStr = rl.Replace(newStr, "", 1);
            }
            else
            {
                isVip = false;
                newStr = rl.Replace(newStr, "     ", 1);
            }

        }
        newStr = newStr.Replace("%&", "");
        chatStr = newStr;
    }

    /// <summary>
    /// 生成文本
    /// </summary>
    /// <param name="str"></param>
    public void CreatTextLabel(string str, int channel)
    {
        // Text is set before reading printedSize; two lines printing 52 high give a 75-high
        // background.
        lblHorn.text = str;

        ChatUtil.chatColor(lblHorn, channel, "mini", "");

        bg.SetDimensions(360, System.Convert.ToInt32(lblHorn.printedSize.y) + 23);
        // Both checks can run: above 20 the group goes to y 13, and above 50 the second check
        // overrides that with 27.
        if (lblHorn.printedSize.y > 20)
        {
            lblHorn.transform.localPosition = new Vector3(-109, -3, 0);
            faceGroup.transform.localPosition = new Vector3(0, 13);
        }
        if (lblHorn.printedSize.y>50)
        {
            lblHorn.transform.localPosition = new Vector3(-109, -3, 0);
            faceGroup.transform.localPosition = new Vector3(0, 27);
        }

    
    }

    /// <summary>
    /// 生成表情
    /// </summary>
    /// <param name="str"></param>
    public void CreatFace(string str, string spriteName)
    {
        // Temporarily shows only the text before the emoticon so printedSize gives the sprite's
        // position; CreatTextLabel later sets the full text.
        lblHorn.text = str;
        UISprite face = UICreate.createUISprite(faceGroup, "chatEmoticon00", 0f, 0f, null, null);
        face.SetDimensions(25, 25);
        face.pivot=UIWidget.Pivot.TopLeft;
        face.depth = 1;
        face.transform.localPosition = new Vector3(lblHorn.printedSize.x,lblHorn.printedSize.y);

        // Under 270 units wide the sprite follows the text end; wider text uses the last wrapped
        // line. The y value is 31 minus the printed height, so a 20-high line gives 11.
        if (lblHorn.printedSize.x < 270f)
        {
            face.transform.localPosition = new Vector3(lblHorn.printedSize.x + 2, 31 - lblHorn.printedSize.y, 0);
        }
        else
        {
           face.transform.localPosition = new Vector3(lblHorn.lastPrintedSize(str).x - 6, 29 - lblHorn.printedSize.y, 0);
        }
        if (spriteName.IndexOf("vip") != -1)
        {
            if (vip != null)
                Destroy(vip.gameObject);
            vip = UICreate.CreateVIPSprite(msgPanel, 0, 0f, 0f, 44, 60);
            // Reads the three characters after the first 'p' as the VIP level, so int.Parse needs
            // them to be present and numeric.
            string viplv = spriteName.Substring(spriteName.IndexOf("p") + 1, 3);

			vip.SetSize(32,16);
            vip.SetType(int.Parse(viplv), false);
            vip.transform.localPosition = new Vector3(-131, 3);
            // The placeholder emoticon is hidden because the VIP badge takes its place.
            face.gameObject.SetActive(false);
        }
        else
        {
            // The sprite name is "chatEmoticon" plus the code with its slashes removed.
            face.spriteName = "chatEmoticon" + spriteName.Replace("/", "");
        }
    }
}
