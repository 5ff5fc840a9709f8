/*
 * Context menu of actions on another player. Callers pass one of the static action lists plus a
 * MenuListVO, and each visible button is named after its localized caption so that onBtnClick can
 * dispatch on the name. Start builds a fixed pool of twelve hidden buttons. A showWindow call made
 * before that only stores the list and sets isWaiting, and initUI then fills the buttons. One
 * instance is kept in a static field through getInstance, and destroy clears it along with the
 * static isCreate flag. Most actions send notifications through AppFacade and then close the menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MenuPopUpList : Popup
{
	private UISprite bgImage;
	private GameObject container;
	private List<Button> btnList;
	private UIEventListener listen;

	public static MenuPopUpList instance;

	public int BG_WIDTH = 0;
	public int BG_HEIGHT = 0;
	private int BTN_WIDTH = 112;
	private int BTN_HEIGHT = 40;
	
	/// <summary>
	/// These localized captions are also the button names that setBtnList and onBtnClick compare
	/// against.
	/// </summary>
	private static string INFO = LanUtil.getValue(100455);
	private static string CHAT_PRIVATE = LanUtil.getValue(100456);
	private static string TEAM = LanUtil.getValue(100457);
	private static string ADD_FRIEND = LanUtil.getValue(100458);
	private static string EMAIL = LanUtil.getValue(100459);
	private static string ADD_BLACK = LanUtil.getValue(100460);
	private static string OUT_TEAM = LanUtil.getValue(100461);
	private static string UP_TO_LEAGER = LanUtil.getValue(100462);
	private static string SEND_MESSAGE = LanUtil.getValue(100463);
	private static string LEAVE_TEAM = LanUtil.getValue(100464);
	private static string TRADE = LanUtil.getValue(100465);

	/// <summary>
	/// Static, so it is shared by every instance; destroy resets it.
	/// </summary>
	public static bool isCreate;

	bool isWaiting;

	List<string> tempMenuList;

	MenuListVO vo;

	UIPanel bgcontainer;

	/// <summary>
	/// Runs for each instance and appends TRADE and EMAIL to the shared static lists when those
	/// features are on. The Contains checks keep repeated constructions from adding them twice.
	/// </summary>
	public MenuPopUpList()
	{
		if(MainWinUtil.isOpenTrade)
		{
			if(!T_DEFAULT.Contains(TRADE)) T_DEFAULT.Add(TRADE);
		}
		if(MainWinUtil.isOpenMail)
		{
			if(!T_DEFAULT.Contains(EMAIL)) T_DEFAULT.Add(EMAIL);
			if(!T_CHAT.Contains(EMAIL)) T_CHAT.Add(EMAIL);
			if(!T_AREA.Contains(EMAIL)) T_AREA.Add(EMAIL);
		}
	}
	
	void Start()
	{
		isScale = false;
		initUI();
		transform.localScale = new Vector3(1f,1f,1f);
	}

	override protected void OnLaterStart()
	{
		base.OnLaterStart();
		// Pins the parent panel to a fixed starting render queue of 3500.
		getParent().gameObject.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		getParent().gameObject.GetComponent<UIPanel>().startingRenderQueue = 3500;
	}
	
	private void initUI()
	{
		btnList = new List<Button>();
		container = UICreate.createGameObject(gameObject,0,0,0);
		container.transform.localScale = Vector3.one;
		container.name = "container";
		UIPanel p = container.AddComponent<UIPanel>();
		p.widgetsAreStatic = true;
		// The buttons' panel sits one depth above the background panel created next, which is at
		// parent depth + 1.
		p.depth = getParentDepth()+2;

		bgcontainer = NGUITools.AddChild<UIPanel>(gameObject);
		bgcontainer.name = "bgcontainer";
		bgcontainer.transform.localPosition = new Vector3(0f, 0f, 0.1f);
		bgcontainer.transform.localScale = Vector3.one;
		bgcontainer.widgetsAreStatic = true;
		bgcontainer.depth = getParentDepth()+1;

		// Twelve buttons cap the menu, so entries beyond the twelfth are never shown. Row i sits
		// at y = 105 - 45i, so rows run 105, 60, 15 and onward downward.
		for(int i=0;i<12;i++)
		{
			
			Button btn = UICreate.createButton(container, "default", 0, 0, BTN_WIDTH, BTN_HEIGHT, 24);
			
			btn.styleName = "ButtonTask";
			btn.transform.localPosition = new Vector3(0, 105-(BTN_HEIGHT+5)*i, 0);
			btn.transform.localScale = Vector3.one;
			btn.name = "default";
			btn.onClick = onBtnClick;
			btn.gameObject.SetActive(false);
			btnList.Add(btn);
		}

		isCreate = true;

		bgImage = UICreate.createUISprite(bgcontainer.gameObject,"task_bg",0,-4,null,null,0);
		// Applies a list that showWindow received before the buttons existed.
		if(isWaiting)
		{
			isWaiting = false;
			setBtnList();
		}
	}

	public void showWindow( List<string> menuList,MenuListVO _vo)
	{
		// With a null argument, the menu is neither shown nor changed.
		if(menuList==null || _vo==null) return;
		show();
		vo = _vo;
		tempMenuList = menuList;
		if(!isCreate)
		{
			isWaiting = true;
		}
		else
		{
			setBtnList();
		}

	}

	private void setBtnList()
	{
		int lvl = PlayerData.getInstance().data.lvl;
		int length =  tempMenuList.Count;
		for(int i=0;i<12;i++)
		{
			if(i<length)
			{
				btnList[i].setText(tempMenuList[i]);
				btnList[i].name = tempMenuList[i];
				btnList[i].gameObject.SetActive(true);
				// When either the target or the local player is below level 2, the friend, team,
				// info and mail entries are disabled and the rest are enabled.
				if(vo.roleLevel<2 || lvl<2)
				{
					if(btnList[i].name==ADD_FRIEND||btnList[i].name==TEAM||btnList[i].name==INFO||btnList[i].name==EMAIL)
						btnList[i].enable = false;
					else
						btnList[i].enable = true;
				}
			}
			else
			{
				btnList[i].gameObject.SetActive(false);
			}
			bgImage.transform.localScale = Vector3.one;
			// The height is 52 per entry plus 1; for example, 3 entries give 157.
			bgImage.SetDimensions(125, length*52+1);
		}
		// A click on the parent object, outside the buttons, closes the menu.
		listen = UIEventListener.Get(transform.parent.gameObject);
		listen.onClick = onCloseFun;
		// Background offsets exist for one to five entries; other lengths keep the current
		// position.
		if(length==5) bgImage.gameObject.transform.localPosition = new Vector3(0,10,0);
		else if(length==4)bgImage.gameObject.transform.localPosition = new Vector3(0, 35,0);
		else if(length==3)bgImage.gameObject.transform.localPosition = new Vector3(0, 55,0);
		else if(length==2)bgImage.gameObject.transform.localPosition = new Vector3(0, 80,0);
		else if(length==1)bgImage.gameObject.transform.localPosition = new Vector3(0, 105,0);
	}

	private void onCloseFun(GameObject go)
	{
		destroy();
	}

	/// <summary>
	/// Clears the static instance and isCreate, so the next getInstance and showWindow build a new
	/// menu and wait for it.
	/// </summary>
	public override void destroy()
	{
		instance = null;
		tempMenuList = null;
		vo=null;
		UnityEngine.Object.Destroy(listen);
		base.destroy();
		isShow = false;
		isCreate = false;
	}

	private void onBtnClick(GameObject btn)
	{
		// The level checks below repeat those in setBtnList, evaluated again at the moment of the
		// click.
		if(vo!=null)
		{
			if(btn.name==CHAT_PRIVATE||btn.name==SEND_MESSAGE)
			{
				PrivateChatVO pVo = new PrivateChatVO();
				pVo.roleID = vo.roleID.ToString();
				pVo.roleName = vo.roleName;
				AppFacade.getInstance().SendNotification("chatOpenPrivtae", pVo);
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("VendettaRecord",0,2,null));
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("faction",0,2,null));
			}
			if(btn.name==TEAM)
			{
				if(vo.roleLevel>=2 && PlayerData.getInstance().data.lvl>=2) TeamUtil.createTeam(vo.roleID);
			}
			if(btn.name==ADD_FRIEND)
			{
				if(vo.roleLevel>=2 && PlayerData.getInstance().data.lvl>=2) FriendUtil.addTo(vo.roleID, FriendUtil.TYPE_GOODFRIEND);
			}
			if(btn.name==EMAIL)
			{
				// Bold markup is stripped from the name before it is stored for the mail pane. The
				// pane opens only for targets of level 2 or more, with no check on the local
				// player's level.
				WriteMailPane.sendNameStr = vo.roleName.Replace("[b]","").Replace("[/b]","");
				if(vo.roleLevel>=2 )
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("writeMail",0,0,null));
			}
			if(btn.name==INFO)
			{
				OtherPlayerData.currentWantLookRoleID = vo.roleID;
				OtherPlayerData.lookType = 2;
				// Type 1 targets use lookType 3 instead of 2.
				if(vo.type==1)
				{
					OtherPlayerData.lookType = 3;
				}
				if(vo.roleLevel>=2 && PlayerData.getInstance().data.lvl>=2) AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo",0,0,null));
			}

			if(btn.name==ADD_BLACK)
			{
				FriendUtil.addTo(vo.roleID, FriendUtil.TYPE_BLACK);
			}
			
			if(btn.name==OUT_TEAM)
			{
				// For type 1, the kick goes through a confirm dialog and returns early, so the
				// menu stays open until outTeam runs. Other types send sTeamOut at once.
				if(vo.type==1)
				{
					MyAlert.txtYOffset = 20;
					MyAlert.spaceY = 5;
					MyAlert.getInstance().showWindow(string.Format("[1a251b]是否将[00ff00]{0}[-]踢出战队?\n点击确定将目标踢出[-]",vo.roleName),outTeam,"",null,0,true,24,400,250);
					return;
				}
				AppFacade.getInstance().SendNotification("sTeamOut",vo.roleID);
			}
			if(btn.name==UP_TO_LEAGER)
			{
				if(vo.type==1)
				{
					MyAlert.txtYOffset = 20;
					MyAlert.spaceY = 5;
					MyAlert.getInstance().showWindow(string.Format("[1a251b]是否将队长职位转让给[00ff00]{0}[-]?\n点击确定将队长职位转让[-]",vo.roleName),upToLeader,"",null,0,true,24,400,250);
					return;
				}
				AppFacade.getInstance().SendNotification("sChangeToLeager",vo.roleID);
			}
			if(btn.name==LEAVE_TEAM)
			{
				AppFacade.getInstance().SendNotification("sExitTeam");
			}
			if(btn.name==TRADE)
			{
				AppFacade.getInstance().SendNotification("sRequestTrade", vo.roleID);
			}
		}

		// destroy clears vo, so every use of it must come before this call. The area menu for chat
		// is opened after the menu is gone.
		destroy();
		if(btn.name==CHAT_PRIVATE||btn.name==SEND_MESSAGE)
		{
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("area",0,2,null));
		}
	}

	private void outTeam()
	{
		// Reads vo before destroy clears it.
		AppFacade.getInstance().SendNotification("sPeakKickedTeam", vo.roleID);
		destroy();
	}

	private void upToLeader()
	{
		AppFacade.getInstance().SendNotification("sPeakAssignTeamer", vo.roleID);
		destroy();
	}

	/// <summary>
	/// Lazily creates a GameObject carrying the component. Start, and with it the buttons, runs
	/// later, which is why showWindow may have to defer.
	/// </summary>
	public static MenuPopUpList getInstance()
	{
		if(instance==null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<MenuPopUpList>();
			go.name = "menuPopUpList";
		}
		return instance;
	}

	public static List<string> T_DEFAULT;
	public static List<string> T_CHAT;
	public static List<string> T_LEAGER_TEAM;
	public static List<string> T_NOT_LEAGER_TEAM;
	public static List<string> T_AREA;
	public static List<string> T_FACTION_MEMBER;
	//巅峰对决-战队列表
	public static List<string> T_PEAK_VS_LEAdER;
	//巅峰对决-战队列表
	public static List<string> T_PEAK_VS_TEAMER;
	//巅峰对决-个人最好成绩列表
	public static List<string> T_PEAK_VS_DEFAULT;
	
	/// <summary>
	/// Runs once before first use. The static caption fields above are initialised before this
	/// body, so the lists hold the localized strings.
	/// </summary>
	static MenuPopUpList()
	{
		List<string> t1 = new List<string>();
		t1.Add( INFO );
		t1.Add( CHAT_PRIVATE );
		t1.Add( TEAM );
		t1.Add( ADD_FRIEND );
		T_DEFAULT = t1;
		
		List<string> t2 = new List<string>();
		t2.Add( INFO );
		t2.Add( CHAT_PRIVATE );
		t2.Add( TEAM );
		t2.Add( ADD_FRIEND );
		t2.Add( ADD_BLACK );
		T_CHAT = t2;
		
		List<string> t3 = new List<string>();
		t3.Add( OUT_TEAM );
		t3.Add( UP_TO_LEAGER );
		t3.Add( SEND_MESSAGE );
		t3.Add( ADD_FRIEND );
		t3.Add( LEAVE_TEAM );
		T_LEAGER_TEAM = t3;
		List<string> t4 = new List<string>();
		t4.Add( SEND_MESSAGE);
		t4.Add( ADD_FRIEND );
		t4.Add( LEAVE_TEAM );
		T_NOT_LEAGER_TEAM = t4;
		List<string> t5 = new List<string>();
		t5.Add( INFO );
		t5.Add( CHAT_PRIVATE );
		t5.Add( ADD_FRIEND );
		T_AREA = t5;
		
		List<string> t6 = new List<string>();
		t6.Add( INFO );
		t6.Add( CHAT_PRIVATE );
		t6.Add( TEAM );
		t6.Add( ADD_FRIEND );
		t6.Add( ADD_BLACK );
		t6.Add( EMAIL );
		T_FACTION_MEMBER = t6;
		
		List<string> t7 = new List<string>();
		t7.Add( INFO );
		t7.Add( ADD_FRIEND );
		t7.Add( UP_TO_LEAGER );
		t7.Add( OUT_TEAM );
		T_PEAK_VS_LEAdER = t7;
		
		List<string> t8 = new List<string>();
		t8.Add( INFO );
		t8.Add( ADD_FRIEND );
		T_PEAK_VS_TEAMER = t8;
		List<string> t9 = new List<string>();
		t9.Add( INFO );
		T_PEAK_VS_DEFAULT = t9;
	}
}
