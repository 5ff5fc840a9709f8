/*
 * Builds the sworn-brotherhood tab and fills it from a server record of the player's brothers.
 * init builds one of two layouts once: the full sworn layout when SwornUtil.isSworned is set,
 * otherwise a single clickable instruction label. setData stores the record, and setUIData only
 * runs once both the layout exists and data is set, so either call may come first. Clicks on
 * buttons and head icons are told apart by GameObject name in onBtnClick and lookPlayerInfo, and
 * they index data.brother_list, which setUIData has already cleared of the local player. Actions
 * leave the panel as AppFacade notifications.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

/// <summary>
/// Tab panel for the sworn module; the ITabbed members at the bottom report build state and titles
/// to the tab host.
/// </summary>
public class SwornPanel : MonoBehaviour, ITabbed {

	/// <summary>
	/// Set once the layout has been built; it guards against a second build and gates setUIData.
	/// </summary>
	private bool isCreate;
	/// <summary>
	/// Last record passed to setData; setUIData removes the local player from its brother_list in
	/// place, so indexes 0 and 1 always mean the other brothers.
	/// </summary>
	private Proto.Proto50101702 data;
	/// <summary>
	/// Collects the atlas backgrounds created here, including the lazily created title.
	/// </summary>
	public List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private  UILabel lblEmotionValue;
	private  UILabel lblEmotionValue1;
	private  UILabel lblEmotionValue2;
	private  UILabel lblRoleInfo1;
	private  UILabel lblRoleInfo2;
	private  UILabel lblRoleInfo3;
	/// <summary>
	/// After createUI this holds only the third, hidden row; setUIData shows it when a second
	/// brother exists.
	/// </summary>
	private  UISprite cellbb;
	private  UISprite headIcon2;
	private  UISprite headIcon3;
	private TextArea contentInput;
	private UIAtlasSimpleBg title;
	private CheckBox checkBox;

	/// <summary>
	/// Maps the lowest sworn level of each band to a title sprite; levels 1 to 2 give "title1", 3
	/// to 5 give "title2", and 19 and 20 both give "title8".
	/// </summary>
	private Dictionary<int, string> titleConfig = new Dictionary<int, string>(){
		{1,"title1"},{3,"title2"},{6,"title3"},{9,"title4"},{12,"title5"},
		{15,"title6"},{18,"title7"},{19,"title8"},{20,"title8"}
	};

	public void init()
	{
		// Sent on every init while sworned, not only on the first build.
		if(SwornUtil.isSworned)AppFacade.getInstance().SendNotification("sOpenSwornPanel");
		if(!isCreate)
		{
			if(SwornUtil.isSworned) createUI();
			else createAnotherUI();
			this.isCreate = true;
			// Fills labels right away if setData ran before the panel was built.
			setUIData();
		}
	}

	protected void createUI()
	{
		//title
		UIAtlasSimpleBg titleBg1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sworn","title_bg","uiatlas"),196,-102,1,1);
		titleBg1.depth = 1;
		this.cleanList.Add(titleBg1);

		//set Oath
		UIAtlasSimpleBg btnBg1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sworn","oath","uiatlas"),191,-282,1,1);
		btnBg1.depth = 2;
		this.cleanList.Add(btnBg1);
		//rule
		UIAtlasSimpleBg btnBg2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sworn","rule","uiatlas"),879,-412,1,1);
		btnBg2.depth = 1;
		this.cleanList.Add(btnBg2);
		BoxCollider col = btnBg2.gameObject.AddComponent<BoxCollider>();
		col.size = new Vector3(btnBg2.width+10,btnBg2.height+10);
		UIEventListener.Get(col.gameObject).onClick = onBtnClick;

		//friend emotion value bg
		UIAtlasSimpleBg valueBg = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sworn","friend_bg","uiatlas"),738,-194,1,1);
		valueBg.depth = 4;
		this.cleanList.Add(valueBg);

		lblEmotionValue1 = UICreate.createLabel(valueBg.gameObject,"",0,0,100,30,20);
		lblEmotionValue1.effectStyle = UILabel.Effect.None;
		lblEmotionValue1.pivot = UIWidget.Pivot.Center;
		lblEmotionValue1.transform.localPosition = new Vector3(2,-28);
		lblEmotionValue1.depth = 5;

		UISprite titleBg2 = UICreate.createUISprite(btnBg1.gameObject,"titleBg2");
		titleBg2.SetDimensions(350,33);
		titleBg2.depth = 1;
		// lblFriendship (pivot TopRight) and lblEmotionValue (pivot TopLeft) share the point
		// (207,-181), so captions end and values begin at the same x.
		UILabel lblFriendship = UICreate.createLabel(this.gameObject,LanUtil.getValue(110706),0,0,100,30,20);
		lblFriendship.pivot = UIWidget.Pivot.TopRight;
		lblFriendship.transform.localPosition = new Vector3(207,-181);
		lblFriendship.depth = 1;
		lblFriendship.name = "lblFriendship";
		lblFriendship.effectStyle = UILabel.Effect.None;
		lblFriendship.spacingY = 7;
		lblEmotionValue = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		lblEmotionValue.pivot = UIWidget.Pivot.TopLeft;
		lblEmotionValue.transform.localPosition = new Vector3(207,-181);
		lblEmotionValue.depth = 1;
		lblEmotionValue.name = "lblFriendshipValue";
		lblEmotionValue.effectStyle = UILabel.Effect.None;
		lblEmotionValue.spacingY = 7;
		lblEmotionValue.color = new Color32(37,41,34,255);

		Button btnEmotionProp = UICreate.createButton(this.gameObject,LanUtil.getValue(110707),337,-231,125,60,24);
		btnEmotionProp.name = "btnEmotionProp";
		btnEmotionProp.onClick = onBtnClick;
		btnEmotionProp.setSize(105,50);
		btnEmotionProp.setDepth(5);
		btnEmotionProp.FontSize = 20;

		Button btnSetOath = UICreate.createButton(this.gameObject,LanUtil.getValue(110708),192,-404,125,60,24);
		btnSetOath.name = "btnSetOath";
		btnSetOath.onClick = onBtnClick;
		btnSetOath.setSize(105,50);
		btnSetOath.setDepth(5);
		btnSetOath.FontSize = 20;

		Button btnPartCompany = UICreate.createButton(this.gameObject,LanUtil.getValue(110709),850,-74,125,60,24);
		btnPartCompany.name = "btnPartCompany";
		btnPartCompany.onClick = onBtnClick;
		btnPartCompany.setSize(105,50);
		btnPartCompany.setDepth(5);
		btnPartCompany.FontSize = 20;

		Button btnGiveWine1 = UICreate.createButton(this.gameObject,LanUtil.getValue(110710),850,-198,125,60,24);
		btnGiveWine1.name = "btnGiveWine1";
		btnGiveWine1.onClick = onBtnClick;
		btnGiveWine1.setSize(105,50);
		btnGiveWine1.setDepth(5);
		btnGiveWine1.FontSize = 20;

		Button btnEasyFormTeam = UICreate.createButton(this.gameObject,LanUtil.getValue(110711),658,-403,125,60,24);
		btnEasyFormTeam.name = "btnEasyFormTeam";
		btnEasyFormTeam.onClick = onBtnClick;
		btnEasyFormTeam.setSize(105,50);
		btnEasyFormTeam.setDepth(5);
		btnEasyFormTeam.FontSize = 20;

		//background
		UISprite menuBasebord1 = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",657,-193);
		menuBasebord1.SetDimensions(530,364);
		menuBasebord1.depth = 1;

		// The three rows reuse cellbb; the first two sprites are only backgrounds, and the field
		// keeps the third.
		cellbb = UICreate.createUISprite(this.gameObject,"defaultBaseboard8",657,-72);
		cellbb.SetDimensions(506,92);
		cellbb.depth = 2;

		cellbb = UICreate.createUISprite(this.gameObject,"defaultBaseboard8",657,-194);
		cellbb.SetDimensions(506,92);
		cellbb.depth = 2;

		cellbb = UICreate.createUISprite(this.gameObject,"defaultBaseboard8",657,-316);
		cellbb.SetDimensions(506,92);
		cellbb.depth = 2;
		cellbb.gameObject.SetActive(false);

		// valueBg is reused here as the third row's emotion background; lblEmotionValue2 is placed
		// under it further down.
		valueBg = UICreate.createUIAtlasSimpleBg(cellbb.gameObject,UrlManager.ModuleAtlasPath("sworn","friend_bg","uiatlas"),81,0,1,1);
		valueBg.depth = 4;
		this.cleanList.Add(valueBg);

		Button btnGiveWine2 = UICreate.createButton(cellbb.gameObject,LanUtil.getValue(110710),193,-1,125,60,24);
		btnGiveWine2.name = "btnGiveWine2";
		btnGiveWine2.onClick = onBtnClick;
		btnGiveWine2.setSize(105,50);
		btnGiveWine2.setDepth(5);
		btnGiveWine2.FontSize = 20;

		lblRoleInfo3 = UICreate.createLabel(cellbb.gameObject,"",-144,-7,100,30,20);
		lblRoleInfo3.effectStyle = UILabel.Effect.None;
		lblRoleInfo3.spacingY = 10;
		lblRoleInfo3.depth = 4;

		headIcon3 = UICreate.createUISprite(cellbb.gameObject,"u0_f",-205,0);
		headIcon3.name = "headIcon3";
		headIcon3.SetDimensions(78,78);
		headIcon3.depth = 4;

		col = headIcon3.gameObject.AddComponent<BoxCollider>();
		col.size = new Vector3(headIcon3.width,headIcon3.height);
		UIEventListener.Get(col.gameObject).onClick = lookPlayerInfo;

		lblEmotionValue2 = UICreate.createLabel(valueBg.gameObject,"",0,0,100,30,20);
		lblEmotionValue2.effectStyle = UILabel.Effect.None;
		lblEmotionValue2.pivot = UIWidget.Pivot.Center;
		lblEmotionValue2.transform.localPosition = new Vector3(2,-28);
		lblEmotionValue2.depth = 5;

		UISprite cutoff = UICreate.createUISprite(this.gameObject,"cutoffRule2",657,-133);
		cutoff.SetDimensions(506,3);
		cutoff.depth = 2;

		cutoff = UICreate.createUISprite(this.gameObject,"cutoffRule2",657,-256);
		cutoff.SetDimensions(506,3);
		cutoff.depth = 2;

		// Career maps to a sprite name, e.g. career 1 gives "u0_f".
		string headIcon = "u" + (PlayerData.getInstance().data.career - 1) + "_f";
		UISprite headIcon1 = UICreate.createUISprite(this.gameObject,headIcon,452,-72);
		headIcon1.name = "headIcon1";
		headIcon1.SetDimensions(78,78);
		headIcon1.depth = 4;

		col = headIcon1.gameObject.AddComponent<BoxCollider>();
		col.size = new Vector3(headIcon1.width,headIcon1.height);
		UIEventListener.Get(col.gameObject).onClick = lookPlayerInfo;

		headIcon2 = UICreate.createUISprite(this.gameObject,headIcon,452,-194);
		headIcon2.name = "headIcon2";
		headIcon2.SetDimensions(78,78);
		headIcon2.depth = 4;
		// Hidden until setUIData fills it from brother_list[0].
		headIcon2.gameObject.SetActive(false);

		col = headIcon2.gameObject.AddComponent<BoxCollider>();
		col.size = new Vector3(headIcon2.width,headIcon2.height);
		UIEventListener.Get(col.gameObject).onClick = lookPlayerInfo;

		lblRoleInfo1 = UICreate.createLabel(this.gameObject,"",513,-78);
		lblRoleInfo1.effectStyle = UILabel.Effect.None;
		lblRoleInfo1.spacingY = 10;
		lblRoleInfo1.depth = 4;
		string lblText = LanUtil.getValue(101411) + "：" + PlayerData.getInstance().data.nickname;
		lblText += "\n" + LanUtil.getValue(100546);
		int lvl = PlayerData.getInstance().data.lvl;
		// Levels above 1000 are split into two parts, e.g. 1005 formats as 1 and 5; otherwise the
		// number is followed by a suffix text.
		lblText += lvl > 1000? string.Format(LanUtil.getValue(110215),lvl/1000,lvl%1000):lvl + LanUtil.getValue(105469);
		lblRoleInfo1.text = lblText;

		lblRoleInfo2 = UICreate.createLabel(this.gameObject,"",513,-199);
		lblRoleInfo2.effectStyle = UILabel.Effect.None;
		lblRoleInfo2.spacingY = 10;
		lblRoleInfo2.depth = 4;

		contentInput = UICreate.createArea(this.gameObject,0,0,100,30);
		contentInput.name = "contentInput";
		contentInput.transform.localPosition = new Vector3(15,-300,-1);
		contentInput.setSize(350,75);

		contentInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
		// The limits set here work alongside onTextChange, which stops typing once a width-based
		// count is used up.
		contentInput.maxBytes = 120;
		contentInput.maxLines = 2;
		contentInput.fontSize = 24;
		contentInput.onTextChange+=onTextChange;
	}

	/// <summary>
	/// Picks whose details to show from the clicked icon's name; headIcon2 and headIcon3 map to
	/// brother_list[0] and [1], so it needs setUIData to have run.
	/// </summary>
	private void lookPlayerInfo(GameObject go){
		switch(go.name){
			case "headIcon1":
				OtherPlayerData.currentWantLookRoleID = PlayerData.getInstance().data.roleId;
				break;
			case "headIcon2":
				OtherPlayerData.currentWantLookRoleID = data.brother_list[0].role_id;
				break;
			case "headIcon3":
				OtherPlayerData.currentWantLookRoleID = data.brother_list[1].role_id;
				break;
		}
		OtherPlayerData.lookType = 2;
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo",0,0,null));
	}

	/// <summary>
	/// Counts characters strictly between 0x4E00 and 0x9FBB as 2 and the rest as 1, then sets
	/// length = 24 - count/2. For example, 24 such characters give count 48 and length 0, so
	/// characterLimit is pinned to the current length and further typing stops. While room remains,
	/// characterLimit 0 lifts the limit again.
	/// </summary>
	private void onTextChange(){
		char[] chars = contentInput.label.text.ToCharArray();
		int count = 0;
		foreach(char c in chars){
			if (c > 0x4E00 && c < 0x9FBB){
				count+=2;
			}else{
				count++;
			}
		}
		int length = 24 - count/2;
		if (length <= 0){
			length = 0;
			contentInput.uiInput.characterLimit = contentInput.label.text.Length;
		}else{
			contentInput.uiInput.characterLimit = 0;
		}
	}

	/// <summary>
	/// Layout for a player who is not sworn: a baseboard and an instruction label whose click goes
	/// to closeWindow.
	/// </summary>
	private void createAnotherUI()
	{
		UISprite menuBasebord1 = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",461,-221);
		menuBasebord1.SetDimensions(902,406);
		menuBasebord1.depth = 0;


		UILabel lbUnsworn = UICreate.createLabel(this.gameObject, string.Format(LanUtil.getValue(110702),LanUtil.getValue(110724)),73,-149, 100,30,20);
		lbUnsworn.effectStyle = UILabel.Effect.None;
		lbUnsworn.spacingY = 10;
		lbUnsworn.fontSize = 24;
		lbUnsworn.name = "instruction";
		BoxCollider col = lbUnsworn.gameObject.AddComponent<BoxCollider>();
		col.size = new Vector3(lbUnsworn.width,lbUnsworn.height);
		col.center = new Vector3(lbUnsworn.width / 2f,0);
		UIEventListener.Get(col.gameObject).onClick = closeWindow;
		lbUnsworn.gameObject.AddComponent<HreflLabel>();
	}

	/// <summary>
	/// Reopens the Sworn module with the same parameters partComany uses.
	/// </summary>
	private void closeWindow(GameObject go){
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Sworn",0,2,null));
	}

	/// <summary>
	/// Routes every button click by the GameObject name given when the button was created.
	/// </summary>
	private void onBtnClick(GameObject go)
	{
		switch(go.name)
		{
			case "rule":
				TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110730),LanUtil.getValue(110732),510,350);
				break;
			case "btnEmotionProp":
				EmotionWindow.getInstance().showWindow(data.level);
				break;
			case "btnSetOath":
				AppFacade.getInstance().SendNotification("sChangeOath",contentInput.label.text);
				break;
			case "btnPartCompany":
				MyAlert.cancelEnable = true;
				MyAlert.align = NGUIText.Alignment.Left;
				MyAlert.getInstance().showWindow(LanUtil.getValue(110725),sureClick,LanUtil.getValue(110726));
				break;
			case "btnGiveWine1":
			case "btnGiveWine2":
				// Once dontAsk is set, wine goes to the chosen brother at once with count 1.
				// Otherwise a confirmation alert opens with the item's image and a checkbox, and
				// the giveWine or giveWine2 callback sends the request.
				if(SwornUtil.dontAsk){
					Hashtable param = new Hashtable();
					if(go.name == "btnGiveWine1")param["id"] = data.brother_list[0].role_id;
					else param["id"] = data.brother_list[1].role_id;
					param["count"] = 1;
					AppFacade.getInstance().SendNotification("sGiveWine",param);
				}else{
					if(go.name == "btnGiveWine1")MyAlert.getInstance().showWindow("",giveWine,LanUtil.getValue(110728),null,3400);
					else MyAlert.getInstance().showWindow("",giveWine2,LanUtil.getValue(110728),null,3400);
					ToolVO wine = MoreUtil.getVoById("200001016");
					ToolImage image = UICreate.create<ToolImage>(MyAlert.getInstance().gameObject);
					image.name = "image";
					image.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
					image.setLocation(203,-109,0);
					image.setPackImageDepth(5);
					image.cellType = CellType.TOOL;
					image.Value = wine;
					// Kept in a field so the alert callbacks can read its state after the click.
					checkBox = UICreate.createCheckBox(MyAlert.getInstance().gameObject,LanUtil.getValue("100205"),33,-201);
				}
				
				break;
			case "btnEasyFormTeam":
				AppFacade.getInstance().SendNotification("sEasyFormTeam");
				break;
		}
	}

	private void giveWine(){
		Hashtable param = new Hashtable();
		param["id"] = data.brother_list[0].role_id;
		param["count"] = 1;
		AppFacade.getInstance().SendNotification("sGiveWine",param);
		// A ticked checkbox turns on dontAsk, so later wine clicks skip the confirmation.
		SwornUtil.dontAsk = checkBox.Selected;
	}

	private void giveWine2(){
		Hashtable param = new Hashtable();
		param["id"] = data.brother_list[1].role_id;
		param["count"] = 1;
		AppFacade.getInstance().SendNotification("sGiveWine",param);
		SwornUtil.dontAsk = checkBox.Selected;
	}

	/// <summary>
	/// First confirmation for leaving the brotherhood; it closes the alert and starts a second
	/// confirmation.
	/// </summary>
	private void sureClick(){
		MyAlert.getInstance().destroy();
		StartCoroutine(sureAgain());
	}

	/// <summary>
	/// Waiting two frames puts the destroy ahead of the next MyAlert.getInstance call, which shows
	/// a second alert whose OK runs partComany.
	/// </summary>
	private IEnumerator sureAgain(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		MyAlert.cancelEnable = true;
		MyAlert.okBtnLeft = false;
		MyAlert.getInstance().showWindow(LanUtil.getValue(110727),partComany,"");
	}

	/// <summary>
	/// Sends the leave request, then reopens the Sworn module.
	/// </summary>
	private void partComany(){
		AppFacade.getInstance().SendNotification("sPartCompany");
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Sworn",0,2,null));
	}

	internal void setData(Proto.Proto50101702 data)
	{
		this.data = data;
		// Member count is taken before setUIData removes the local player from the list.
		SwornUtil.memberCount = data.brother_list.Count;
		setUIData();
	}

	private void setUIData()
	{
		// Returns until both the layout and a record exist.
		if(!isCreate||data == null)return;
		for(int i=0;i<data.brother_list.Count;i++){
			if(data.brother_list[i].role_id == PlayerData.getInstance().data.roleId)data.brother_list.RemoveAt(i);
		}
		List<object> needValues = JsonUtil.getMiniObject (SwornUtil.getSwornConfig(), "need") as List<object>;
		contentInput.label.text = data.promise;
		// Level 20 shows 0 needed; below it, the "need" config list is read at index level-1, e.g.
		// level 5 reads index 4.
		int needValue = data.level == 20 ? 0 : Convert.ToInt32(needValues[data.level-1]);
		lblEmotionValue.text = data.level + "\n" + data.total_emotion + "\n" + needValue;

		if(data.level < 20){
			// Scans adjacent key pairs for keys[i] <= level < keys[i+1], e.g. level 7 matches 6
			// and 9 and picks "title3"; the scan assumes the keys come back in the order they are
			// listed.
			for(int i = 0;i<titleConfig.Keys.Count-1;i++){
				if(data.level>=titleConfig.Keys.ToArray()[i] && data.level<titleConfig.Keys.ToArray()[i+1]){
					setTitleSpriteName(titleConfig.Values.ToArray()[i]);
					break;
				}
			}
		}else{
			setTitleSpriteName(titleConfig.Values.ToArray()[titleConfig.Values.Count-1]);
		}
		
		lblEmotionValue1.text = data.brother_list[0].emotion.ToString();
		lblRoleInfo2.text = LanUtil.getValue(101411) + "：" + data.brother_list[0].role_name + "\n" + LanUtil.getValue(100546);
		int lvl1 = data.brother_list[0].role_level;
		lblRoleInfo2.text += lvl1 > 1000? string.Format(LanUtil.getValue(110215),lvl1/1000,lvl1%1000):lvl1 + LanUtil.getValue(105469);
		string headIcon;
		headIcon = "u" + (data.brother_list[0].role_career - 1) + "_f";
		headIcon2.spriteName = headIcon;
		headIcon2.gameObject.SetActive(true);
		// Online brothers get a cyan tint on their icon.
		if(data.brother_list[0].online != 0)headIcon2.color = new Color(0,1,1,1);

		// The third row stays hidden unless a second brother remains after the local player is
		// removed.
		if(data.brother_list.Count>1){
			lblEmotionValue2.text = data.brother_list[1].emotion.ToString();
			lblRoleInfo3.text = LanUtil.getValue(101411) + "：" + data.brother_list[1].role_name + "\n" + LanUtil.getValue(100546);
			int lvl2 = data.brother_list[1].role_level;
			lblRoleInfo3.text += lvl2 > 1000? string.Format(LanUtil.getValue(110215),lvl2/1000,lvl2%1000):lvl2 + LanUtil.getValue(105469);
			cellbb.gameObject.SetActive(true);
			headIcon = "u" + (data.brother_list[1].role_career - 1) + "_f";
			headIcon3.spriteName = headIcon;
			if(data.brother_list[1].online != 0)headIcon3.color = new Color(0,1,1,1);
		}
	}

	/// <summary>
	/// Creates the title background on first use and only swaps its sprite after that.
	/// </summary>
	private void setTitleSpriteName(string spriteName){
		if(title == null)
		{
			title = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sworn",spriteName,"uiatlas"),196,-131,1,1);
			title.depth = 2;
			this.cleanList.Add(title);
		}
		else
		{
			title.spriteName = spriteName;
		}
	}

	public void dispose()
	{
		// Disposes the chest preview only when an instance exists.
		if(SwornChestPreview.instance!=null)SwornChestPreview.getInstance().dispose();
	}

	public bool isCreated()
	{
		return isCreate;
	}

	public string getTitle()
	{
		return LanUtil.getValue(110700);
	}

	public string getEnglishTitle()
	{
		return "SwornPanel";
	}
}
