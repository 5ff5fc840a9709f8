using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// Manages private-chat tabs and their panels, keyed by role ID string. Messages beyond the tab
/// limit are held in tempMsgDic until a tab closes.
/// </summary>
public class PrivateChatHandler : MonoBehaviour
{	
	private Transform mCloseObj;
	private Dictionary<string,GameObject> msgPanelDic = new Dictionary<string,GameObject>();
	private Dictionary<string,ArrayList> tempMsgDic = new Dictionary<string,ArrayList>();
	private Transform mLabObj;
	private bool isInit=false;
	
	public GameObject ContantPanel;
	public GameObject ImagePanel;
	public UILabel noticeMsg;
	/// <summary>
	/// Counts the people with queued messages, not the messages themselves.
	/// </summary>
	private int tempMesNum = 0;
	PrivateChatVO data;
	
	void Start ()
	{
		initPanel ();
		if (data != null)
				createImageAndPanel (data);
	}

		
	private void initPanel(){
		if (isInit)
			return;
		ContantPanel = transform.FindChild ("ContantPanel").gameObject;
		ImagePanel = transform.FindChild ("ImagePanel").gameObject;
		noticeMsg =transform.FindChild ("noticeMsg").GetComponent<UILabel>();
		isInit=true;
	}

	/// <summary>
	/// When the tab limit is reached, a new conversation only shows an alert; existing tabs are
	/// just focused.
	/// </summary>
	public void OpenNewChatWindow (PrivateChatVO vo)
	{
		if (!msgPanelDic.ContainsKey (vo.roleID)) {
				if (chatMsgData.currentPrivateChatNumber < chatMsgData.maxPrivateChatNumber) {
						createImageAndPanel (vo);
						setShowMsgPanel (vo.roleID);
				} else {
		 OperateAlert.getInstance ().show (LanUtil.getValue ("105121"));
				}
		} else {
				setShowMsgPanel (vo.roleID);
		}
	}


	/// <summary>
	/// Also called from Start with the last opened vo, so it returns early if that tab already
	/// exists.
	/// </summary>
	private void createImageAndPanel (PrivateChatVO vo)
	{
		if (msgPanelDic.ContainsKey (vo.roleID))
			return;
		data = vo;
		Transform msgTab = ChatUtil.initPrivateContainer (transform).transform;
		UnifChatContainer c = msgTab.GetComponent<UnifChatContainer> ();
		c.vo = vo;
		c.RefreshUILabelText ();

		mCloseObj = msgTab.FindChild ("closeBtn");//close button
		mCloseObj.name = vo.roleID.ToString();
		UIEventListener listen = UIEventListener.Get (mCloseObj.gameObject);
		listen.onClick = onCloseDialogue;		
		
		msgPanelDic [vo.roleID] = msgTab.gameObject;
		addChatImage (vo);//add images and open new msgpanel
	}
	
	
	public void addChatMsg(ProtoChatInfo chatinfo, bool isNew = true)
	{
		initPanel ();
		long guysID = 0;
		guysID = chatinfo.role_id;
		// For messages the player sent, the conversation partner is the target rather than the
		// sender.
		if (chatinfo.role_id == AssemblyCSharp.PlayerData.getInstance ().data.roleId) {
				guysID = chatinfo.target_id;
		}

		if (!msgPanelDic.ContainsKey (guysID.ToString ())) {
				// Over the tab limit, the message is queued under its partner; the notice counts
				// the distinct queued people.
				if (chatMsgData.currentPrivateChatNumber >= chatMsgData.maxPrivateChatNumber) {
						if (tempMsgDic.ContainsKey (guysID.ToString ())) {
								tempMsgDic [guysID.ToString ()].Add (chatinfo);
						} else {
								ArrayList tempMsgList = new ArrayList ();
								tempMsgList.Add (chatinfo);
								tempMesNum = tempMesNum + 1;
								tempMsgDic [guysID.ToString ()] = tempMsgList;
						}
						noticeMsg.text = LanUtil.getValue ("105125") + tempMesNum + LanUtil.getValue ("105126");
			return;
				}else{
						PrivateChatVO vo = new PrivateChatVO ();
						vo.roleID = guysID.ToString ();
						vo.roleName = chatinfo.name;
						createImageAndPanel (vo);

						// Keeps the focus on the current conversation if one is open.
						if (chatMsgData.currentChatPerson == -1) {
								setShowMsgPanel (vo.roleID);
						} else {
								setShowMsgPanel (chatMsgData.currentChatPerson.ToString ());
						}
						// Recursive call that now finds the new tab and appends to it.
						addChatMsg (chatinfo, isNew);
				}
		} else {
				UnifChatContainer c = (msgPanelDic [guysID.ToString ()].transform).GetComponent<UnifChatContainer> ();
				if (c != null) {
						if (isNew) {
								c.appendMessage (chatinfo);
						} else {
								c.appendOldMessage (chatinfo);
						}
				}
		}
	}
	
	/// <summary>
	/// Deselects every tab before adding the new one as selected. Tabs stack downward 60 pixels
	/// apart from y=155, e.g. the third tab sits at y=35.
	/// </summary>
	public void addChatImage(PrivateChatVO vo)
	{
		//state recover
		foreach(string pkey in chatMsgData.FriendImageDic.Keys)
		{
			GameObject go = chatMsgData.FriendImageDic[pkey];
			if(go!=null){
				go.GetComponent<PrivateChatTabPre>().setSelect(false);
			}
		}
		if (ImagePanel == null) {
			ImagePanel = transform.FindChild ("ImagePanel").gameObject;
		}
		GameObject tabptr = ChatUtil.initPrivateChat(ImagePanel, vo.roleID, -523f, 155 - chatMsgData.currentPrivateChatNumber*60, -1f);
		if (tabptr != null) {
			PrivateChatTabPre tab = tabptr.GetComponent<PrivateChatTabPre>();
			if(tab!=null){
				tab.setSelect(true);
				tab.setText(vo.roleName);
				chatMsgData.FriendImageDic[vo.roleID] = tabptr;
				
				UIEventListener listen = UIEventListener.Get(tabptr);
				// The open-tab count is only incremented when the tab component exists.
				chatMsgData.currentPrivateChatNumber++;
				listen.onClick = onClick;
			}
		}
	}
	
	private void setShowMsgPanel(string id)
	{
		//for all msgpanel, only one was openned
		foreach(KeyValuePair<string,GameObject> kv in msgPanelDic)
		{
			// Every panel key must also be in FriendImageDic, or this lookup throws.
			PrivateChatTabPre tab = chatMsgData.FriendImageDic[kv.Key].GetComponent<PrivateChatTabPre>();
			if(kv.Key!=id)
			{
				tab.setSelect(false);
				msgPanelDic[kv.Key].SetActive(false);		
			}
			else
			{
				tab.setSelect(true);
				msgPanelDic[kv.Key].SetActive(true);
				chatMsgData.currentChatPerson = System.Convert.ToInt64(id);
			}	
		}
		AppFacade.getInstance ().SendNotification ("chatNoticeChange");
    }
	void onClick(GameObject go)
	{
		if(!msgPanelDic.ContainsKey(go.name))
			return;
		setShowMsgPanel(go.name);
	}
	
	/// <summary>
	/// The close button was renamed to the role ID, so go.name keys both dictionaries.
	/// </summary>
	void onCloseDialogue(GameObject go)
	{
		DestroyObject(msgPanelDic[go.name]);
		DestroyObject(chatMsgData.FriendImageDic[go.name]);
		chatMsgData.currentPrivateChatNumber--;
		chatMsgData.currentChatPerson = -1;
		chatMsgData.FriendImageDic.Remove(go.name);
		msgPanelDic.Remove(go.name);

		int total = 0;
		// Restacks the remaining tabs with no gaps.
		foreach(KeyValuePair<string,GameObject> kv in chatMsgData.FriendImageDic)
		{
			if(kv.Key != go.name)
			{
				chatMsgData.FriendImageDic[kv.Key].transform.localPosition = new Vector3(-523f, 155 - total*60 , -1f);
				total++;
			}
		}
		// Opens only one queued conversation per close because the freed slot fits one tab; the
		// return also stops enumerating tempMsgDic after it is modified.
		if(tempMesNum > 0){
			foreach (KeyValuePair<string,ArrayList> kv in tempMsgDic)
			{
				if(kv.Key != null){
					int count = tempMsgDic[kv.Key].Count;
					ArrayList chatList = tempMsgDic[kv.Key];
					
					PrivateChatVO vo = new PrivateChatVO();
					vo.roleID = kv.Key;
					vo.roleName = (chatList[0] as ProtoChatInfo).name;
					OpenNewChatWindow(vo);
					
					for(int i = 0 ; i < count ; i++){
						addChatMsg((chatList[i] as ProtoChatInfo));
					}
					tempMesNum = tempMesNum - 1;
					tempMsgDic.Remove(kv.Key);
					setShowMsgPanel (kv.Key);
					noticeMsg.text = LanUtil.getValue ("105125") + tempMesNum + LanUtil.getValue ("105126");
					if(tempMesNum == 0){
						noticeMsg.text = "";
					}
					return ;
				}
			}
		}

		// Otherwise focuses any remaining tab.
		foreach(string key in msgPanelDic.Keys)
		{
			if(key!=go.name)
			{
				setShowMsgPanel(key);
				break;
			}	
		}
	}
}
