/*
 * A popup menu of actions on another player, opened from chat. showWindow or setData must store
 * the target MenuListVO and y position before OnStart builds the lists and calls initUI. Each icon
 * is named with its localised label, so onBtnClick dispatches by name. Any click, including one on
 * the full-screen background, runs the matching action and then destroys the panel.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class ChatInfoList:BasePanel
{
	public static ChatInfoList instance = null;
	private MenuListVO vo;
	private UISprite 	bgImage;
	/// <summary>
	/// These localised strings double as icon object names, which onBtnClick compares against the
	/// clicked object's name.
	/// </summary>
	private String INFO = LanUtil.getValue(100455) ;//资料
	private String CHAT_PRIVATE = LanUtil.getValue(100456) ;//私聊
	private String TEAM = LanUtil.getValue(100457) ;//组队
	private String ADD_FRIEND = LanUtil.getValue(100458) ;//加好友
	private String EMAIL = LanUtil.getValue(100459) ;//邮件
	private String ADD_BLACK = LanUtil.getValue(100460) ;//黑名单
	private String OUT_TEAM = LanUtil.getValue(100461);//退出队伍
	private String UP_TO_LEAGER = LanUtil.getValue(100462);//提升为队长
	private String SEND_MESSAGE = LanUtil.getValue(100463);//传送消息
	private String LEAVE_TEAM  = LanUtil.getValue(100464) ;//离开队伍

	private List<String> T_CHAT;
	private List<String> spriteList ;
	private bool isClick =false;
	private int posY;
	private RaycastHit hit;
	protected override void OnStart ()
	{
		base.OnStart();
		T_CHAT = new List<String>{INFO,CHAT_PRIVATE,TEAM,ADD_FRIEND,ADD_BLACK};


		if (MainWinUtil.isOpenMail)
		{
			if(!T_CHAT.Contains(EMAIL))T_CHAT.Add(EMAIL);
		}
		if (FuBenUtil.isPeakPromot () || FuBenUtil.isPeakEliminate ()) {
			spriteList = new List<String>{
				"chat_rf_info",
			};
		} else {
			// Entries pair with T_CHAT by index. The email sprite is last, which matches EMAIL
			// being appended after ADD_BLACK.
			spriteList = new List<String>{
				"chat_rf_info",
				"chat_rf_private",
				"chat_rf_team",
				"chat_rf_addFriend",
				"chat_rf_blackList",
				"chat_rf_email",
			};
		}
		initUI();
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	private void initUI()
	{
		UIPanel p=gameObject.AddComponent<UIPanel>();
		p.widgetsAreStatic = true;
		p.depth = PopupUtil.getNewDepth();
		BoxCollider box=gameObject.gameObject.AddComponent<BoxCollider>();
		// A full-screen collider catches clicks outside the icons. Those clicks hit the panel
		// object, whose name matches no action, so the menu just closes.
		box.size = new Vector3(GlobalVar.fullScreenWidth, GlobalVar.fullScreenHeight);
		UIEventListener listenerClick = gameObject.AddComponent<UIEventListener>();
		listenerClick.onClick = onBtnClick;

		bgImage = UICreate.createUISprite(gameObject.gameObject,"chat_roleFunc_bg",0,2,null,null,0);
		bgImage.SetDimensions(403,77);
		bgImage.name = "bgImage";
		// A negative y flips the background vertically.
		if(posY < 0 )bgImage.transform.localScale = new Vector3(1,-1,1); 
		if(spriteList.Count == 1)
		{
			bgImage.width = 100;
			bgImage.transform.localPosition = new Vector3(-160f,2,0);
		}
		// The loop stops at the shorter list, so the peak-match case builds only the info icon.
		// Icons sit 65 apart from -160: index 4 is at x = 100.
		for(int i = 0;i < T_CHAT.Count && i< spriteList.Count; i++)
		{
			UISprite bg = UICreate.createUISprite(gameObject,spriteList[i],-160+65*i,0,onBtnClick,null,0);
			bg.name = T_CHAT[i];
			bg.depth = 2;
			// vo must already be set here. If either player is below level 2, the team, friend and
			// email icons are hidden.
			if(vo.roleLevel < 2 || PlayerData.getInstance().data.lvl < 2)
			{
				if(bg.name == ADD_FRIEND || bg.name == TEAM || bg.name == EMAIL)
					bg.gameObject.SetActive(false);
				else
				 	bg.gameObject.SetActive(true);
			}
		}
	}
	
	private void onBtnClick(GameObject btn)
	{

		if(vo != null)
		{
			if(btn.name == CHAT_PRIVATE || btn.name == SEND_MESSAGE)
			{
				PrivateChatVO privatechat = new PrivateChatVO();
				privatechat.roleID = vo.roleID.ToString();
				privatechat.roleName = vo.roleName;
				AppFacade.getInstance().SendNotification("chatOpenPrivtae", privatechat);
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("VendettaRecord",0,2,null));
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Treasure",0,2,null));
			}
			if(btn.name == TEAM)
			{
				if(vo.roleLevel >=2 && PlayerData.getInstance().data.lvl >= 2)
					TeamUtil.createTeam(vo.roleID);
			}

			if(btn.name == ADD_FRIEND)
			{
				if(vo.roleLevel >=2 && PlayerData.getInstance().data.lvl >= 2)
					FriendUtil.addTo(vo.roleID, FriendUtil.TYPE_GOODFRIEND);
			}
			if(btn.name == EMAIL)
			{
				WriteMailPane.sendNameStr = vo.roleName;
				if(vo.roleLevel >=2 ) AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("writeMail",0,0,null));
			}
			if(btn.name == INFO)
			{
				OtherPlayerData.currentWantLookRoleID = vo.roleID;
				OtherPlayerData.lookType = 2;
				if (FuBenUtil.isPeakPromot () || FuBenUtil.isPeakEliminate ()) {
					OtherPlayerData.lookType = 3;
				}
				if(vo.roleLevel >=2 && PlayerData.getInstance().data.lvl >= 2)
					AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo",0,0,null));
			}
			if(btn.name == ADD_BLACK)
			{
				FriendUtil.addTo(vo.roleID, FriendUtil.TYPE_BLACK);
			}
		}
		// The target is cleared and the panel destroyed after every click, whether or not an
		// action ran.
		vo = null;
		dispose();
	}


	public void showWindow(MenuListVO _vo ,GameObject p,int y = 0)
	{
		// A null target is ignored and leaves the previous one in place.
		if(_vo == null)return;
		vo = _vo;
		posY = y;
		isClick = false;
	}
	public override void setData(object data)
	{
		base.setData(data);
		if(data == null)return;
		vo = data as MenuListVO;
		isClick = false;
	}

	public override void dispose()
	{
		base.dispose ();
		
		if (bgImage != null)
			bgImage = null ;
		Destroy(gameObject);
	}
}
