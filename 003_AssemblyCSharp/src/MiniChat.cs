using System.Collections.Generic;
using System.Text.RegularExpressions;
using Proto;
using UnityEngine;
using AssemblyCSharp;


/// <summary>
/// Compact chat preview that shows only the newest message; each append destroys the previous
/// message panel.
/// </summary>
public class MiniChat : MonoBehaviour {
	private int MaxLineWidth = 330;
	private int TotelMsgCount = 0;
	
	private float lastLineY = 140;
	private float MaxLineCount = 100;
	private float showHeight = 300;

	public int px;
	public int py;
	public int pz;

	public GameObject chatWindow;
	public GameObject miniChatWindow;

	public Transform GoTemplate;
	public GameObject miniPanel;
	public UISlicedSprite backGround;
	public UISprite chatSprite;
	private GameObject msgPanel;
	private Transform mFaceSpObj;
	private Transform mTextObj;
	public UISprite msgSP;
	private string chatStr;
	public static MiniChat instance;
	private UISprite tipsSprite;
	List<string> chatStrList = new List<string>();
	private UILabel modelLabel;
	
	void Start () {
		instance = this;
        Transform chatWin = transform.parent.FindChild("chatwindow2");
        chatWindow = chatWin.gameObject;
        GoTemplate = chatWin.FindChild("GoTemplate2");
		if(GoTemplate == null)GoTemplate = ChatUtil.initGoTemplate(chatWin).transform;

		Transform mininchatWindow = transform.FindChild ("miniPanel");
		miniPanel = mininchatWindow.gameObject;
		backGround = mininchatWindow.FindChild ("shadowBG").GetComponent<UISlicedSprite> ();

		chatSprite = mininchatWindow.FindChild ("NewChat").GetComponent<UISprite>();
		chatSprite.depth = backGround.depth+1;

		UIEventListener.Get (this.gameObject).onClick = onCkick;
		mTextObj = GoTemplate.FindChild ("chatLabel");
		mFaceSpObj = GoTemplate.FindChild ("chatSprite");
		miniPanel.transform.localPosition = new Vector3 (-173, -93, 0);
		
		// msgSP may have been handed over by ChatUtil.initChatPrefab; the click is hooked either way.
		if (msgSP == null)
			msgSP = chatSprite.GetComponent<UISprite>();
		UIEventListener listen = chatSprite.GetComponent<UIEventListener>();
		listen.onClick += onCkick;
	}

	void changePanel(GameObject go){
		AudioUtil.playClickBtnSound ();
		AppFacade.getInstance ().SendNotification ("chatOpenClose",1);

	}

	/// <summary>
	/// Unread total is the per-person private counts plus team and faction counts; the chatNumDic
	/// lookups require both keys to exist.
	/// </summary>
	public void checkNewPrivateMsg(){
		int num = 0;
		foreach(int i in chatMsgData.newMessageGuys.Values)
			num += i;
		num += ChatUtil.chatNumDic["team"];
		num += ChatUtil.chatNumDic["faction"];
		ShowTips (num>0);
		if(num > 0){
			msgSP.spriteName = "chatPopNormal";
		}else{
			msgSP.spriteName = "chatPopNormal";
		}
	}

	/// <summary>
	/// Creates the tips icon once and destroys it when hidden, so repeated calls never stack icons.
	/// </summary>
	public void ShowTips(bool show){
		if (show) {
			if (tipsSprite == null) {
				tipsSprite = UICreate.createUISprite (msgSP.gameObject, "tipsIcon", 15f, 10, null, null, 0);
				tipsSprite.name = "tipsSprite";
				tipsSprite.depth = 3;
				tipsSprite.SetDimensions (15, 15);
			}
		} else {
			if(tipsSprite!=null){
				Destroy(tipsSprite.gameObject);
				tipsSprite = null;
			}
		}
	}

	/// <summary>
	/// Opens the first channel with unread messages, in the order private (5), team (2), faction
	/// (3); otherwise it opens the selected channel.
	/// </summary>
	void onCkick(GameObject go){
		AudioUtil.biaoqianClickBtnSound ();
		int val = 0;
		foreach(int i in chatMsgData.newMessageGuys.Values)val+=i;
		if (val > 0)
			AppFacade.getInstance ().SendNotification ("chatSelectMenu", 5);
        else if (ChatUtil.chatNumDic["team"] > 0)
			AppFacade.getInstance ().SendNotification ("chatSelectMenu", 2);
        else if (ChatUtil.chatNumDic["faction"] > 0)
			AppFacade.getInstance ().SendNotification ("chatSelectMenu", 3);
		else{
		// An index of -1 means no channel is selected, and this falls back to channel 0.
		int chdata = ChannelChange.currSelectIndex==-1?0  :  ChannelChange.chIndexs [ChannelChange.currSelectIndex];
        // During the peak stages channel 6 overrides the selected channel.
        if (FuBenUtil.isPeakPromot() || FuBenUtil.isPeakEliminate())
            chdata = 6;
		AppFacade.getInstance ().SendNotification ("chatSelectMenu", chdata);
		}
	}


	/// <summary>
	/// A null message is ignored; otherwise only the newest message is kept, so the old panel and
	/// parsed text are discarded first.
	/// </summary>
	public void appendMessage(ProtoChatInfo chatvo)
	{
		if (chatvo == null) return;
		if (msgPanel != null)
						GameObject.Destroy (msgPanel);
		chatSprite.transform.localPosition = new Vector3 (-26, -5, 0);
		chatStrList.Clear ();
		chatStr = "";


			chatStr =ChatUtil. getMsgTitlel (chatvo,"mini");
			msgPanel = new GameObject ();
			msgPanel.layer = miniPanel.layer;
			msgPanel.transform.parent = miniPanel.transform;
			msgPanel.transform.name = chatvo.time.ToString();
			msgPanel.transform.localScale = Vector3.one;
			msgPanel.transform.localPosition = new Vector3 (0, 0, -1);
		// ParseStr must run after msgPanel exists, because the emoticon sprites are parented to
		// it, and it rewrites chatStr before the label is built.
		ParseStr (ChatUtil. getMsgTitlel (chatvo,"mini"));
		CreatTextLabel (chatStr,chatvo.channel);

		// Moves the panel up by the growth of the background over its 40-pixel base, so taller
		// messages grow upward.
		miniPanel.transform.localPosition = new Vector3 (-173, -93 + backGround.height - 40, 0);
	}

	public void clear(){
		if(msgPanel!=null)
			Destroy(msgPanel);
	}

	/// <summary>
	/// Line breaks become spaces so the message flows within the three-line limit.
	/// </summary>
	public void CreatTextLabel (string _str, int channel) {
		string str = _str.Replace("\r\n", " ").Replace("\n", " ");

		Transform t = null;
		if(mTextObj == null)
		{
			mTextObj = GoTemplate.FindChild ("chatLabel");
		}
		
		t =  (Transform)Instantiate(mTextObj);
		t.parent = msgPanel.transform;
		UILabel label = t.GetComponent("UILabel") as UILabel;
		label.pivot = UIWidget.Pivot.Left;
		label.alignment = NGUIText.Alignment.Left;
		label.transform.localScale = Vector3.one;
		label.fontSize = 18;
		label.transform.localPosition = new Vector3(0,-8,0);
		label.SetDimensions(MaxLineWidth,  80);
		label.maxLineCount = 3;
		label.spacingX = 1;
		label.spacingY = 4;
		label.text = str;
        label.effectStyle = UILabel.Effect.Shadow;
		
		ChatUtil.chatColor (label, channel, "mini", "");

		// The background height follows the printed text plus 23 pixels; the click collider is
		// sized to match.
		backGround.SetDimensions (360, System.Convert.ToInt32(label.printedSize.y) +23);
		
		var collider = gameObject.GetComponent<BoxCollider>();
		collider.size = new Vector3(380, backGround.height,0);
		
		// Thresholds of 30 and 50 pixels roughly mark two and three printed lines; the second
		// block overrides the first for three lines.
		if (label.printedSize.y > 30) {
						chatSprite.transform.localPosition = new Vector3 (-26, -10, 0);
						
						collider.center = new Vector3 (-33, -80, 0);
						label.transform.localPosition = new Vector3 (0, -18, 0);
				}

		if(label.printedSize.y >50){
			chatSprite.transform.localPosition = new Vector3(-26,-18,0);
	
			collider.center = new Vector3 (-33, -70, 0);

			label.transform.localPosition = new Vector3(0,-28,0);
		}
	}
	
	/// <summary>
	/// Replaces up to maxChatFace emoticon tokens with five spaces each, placing a sprite where
	/// each token began; later tokens stay as text.
	/// </summary>
	void ParseStr(string str)
	{
		if (string.IsNullOrEmpty(str)) return;
		MatchCollection mc = Regex.Matches(str, chatMsgData.getRegExp(), RegexOptions.Multiline);
		string text = str;
		int len = mc.Count;
		int max = ChatUtil.maxChatFace;
		string exp;
		for(int i = 0; i<max && i<len; i++)
		{
			exp = mc[i].ToString();
			// Uses the first remaining occurrence; because earlier tokens are already replaced,
			// this lines up with match i.
			int pos = text.IndexOf(exp);
			CreatFace (text.Substring(0, pos), exp);
			// The token is used as a regex pattern, so regex metacharacters in it are interpreted.
			Regex regex = new Regex(exp);
			text = regex.Replace(text, "     ", 1);
		}
		// Strips the %& marker left in the title text.
		text = text.Replace("%&", "");
		chatStr = text;
	}
	
	/// <summary>
	/// Measures the text before an emoticon with a hidden copy of the label to find the sprite
	/// position.
	/// </summary>
	public void CreatFace (string str, string spriteName) {
		if(modelLabel == null)
		{
			Transform t = null;
			mTextObj = GoTemplate.FindChild ("chatLabel");
			
			t =  (Transform)Instantiate(mTextObj);
			t.parent = msgPanel.transform;
			modelLabel = t.GetComponent("UILabel") as UILabel;
			modelLabel.transform.localScale = Vector3.one;
			modelLabel.gameObject.SetActive(false);
			modelLabel.fontSize = 18;
			modelLabel.transform.localPosition = new Vector3(10,0,0);
			modelLabel.SetDimensions(MaxLineWidth,  80);
			modelLabel.spacingX = 1;
			modelLabel.spacingY = 3;
		}
		
		modelLabel.text = str;
		UISprite sp = UICreate.createUISprite (msgPanel, "chatEmoticon00", 0, 0, null, null, 0);
		sp.SetDimensions (25, 25);
		sp.pivot = UIWidget.Pivot.TopLeft;
		sp.depth = 1;
		// Below 310 pixels the text is taken as one line; otherwise the width of the last printed
		// line is used.
		if (modelLabel.printedSize.x < 310) {
			sp.transform.localPosition = new Vector3 (modelLabel.printedSize.x, 31-modelLabel.printedSize.y, 0);	
		} else {
			sp.transform.localPosition = new Vector3(modelLabel.lastPrintedSize(str).x-3,29-modelLabel.printedSize.y,0);
		}
		// VIP tokens are shown as a VIP badge in place of the emoticon; the three characters after
		// the first 'p' are parsed as the VIP type.
		if (spriteName.IndexOf("vip") != -1) {
			VIPSprite vipd = UICreate.CreateVIPSprite(msgPanel, 0, 0, 0, 44, 60);
			string vipst = spriteName.Substring(spriteName.IndexOf("p")+1, 3);
			vipd.SetSize(32, 16);
			vipd.SetType(int.Parse(vipst), false);
			vipd.transform.localPosition = new Vector3(sp.transform.localPosition.x + 13, sp.transform.localPosition.y - 8);
			sp.gameObject.SetActive(false);
		} else {
			sp.spriteName = "chatEmoticon"+ spriteName.Replace("/","");
		}
	}
}
