/*
 * A four-button popup menu for viewing info, inviting to a team, private chat and mail, acting on
 * the player in the Hashtable given to setData. OnStart adds a UIPanel, then builds the background
 * and buttons once. It then re-applies any data stored by an earlier setData, because setData only
 * stores the table until loading has finished. Each frame a new left-mouse press is raycast, and a
 * hit outside the menu hides it. Button clicks read "id" and "name" from the table, send
 * notifications and then hide the menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;

public class CoupleMenu : BasePanel
{
	private Button lookInfo;
	private Button sendEmail;
	private Button sendMsg;
	private Button inviteTeam;
	
	private UISprite bgImage;
	private Hashtable vo;

	public int BG_WIDTH = 0;
	public int BG_HEIGHT = 0;
	private int BTN_WIDTH = 110;
	private int BTN_HEIGHT = 44;
	private string str_invite = "";
	private string str_msg = "";
	private string str_email = "";
	private string str_info = "";
	public int depth = 0;
	private List<Button> buttonList;
	private UIPanel uiPanel;
	private RaycastHit hit;
	private	bool isLoadFinish = false;
	private bool isClick = false;
	/// <summary>
	/// Localized button captions are looked up once here, before OnStart creates the buttons that
	/// use them.
	/// </summary>
	public CoupleMenu()
	{
		buttonList = new List<Button>();
		str_invite = LanUtil.getValue("100019");
		str_msg = LanUtil.getValue("100018");
		str_info = LanUtil.getValue("100022");
		str_email = LanUtil.getValue("100021");

	}
	
	protected override void OnStart()	
	{
		uiPanel = this.gameObject.AddComponent<UIPanel>();

		this.gameObject.name = "CoupleMenu";
		uiPanel.widgetsAreStatic = true;
		// Applies any depth set through setDepth before the UIPanel existed.
		setDepth(depth);
		
		if(bgImage == null)
		{
			bgImage = UICreate.createUISprite( gameObject,"cellbg1",BTN_WIDTH/2, -81);
			bgImage.pivot = UIWidget.Pivot.Top;
			// The pivot is moved to Top and the position set here replaces the one passed to
			// createUISprite.
			bgImage.transform.localPosition = new Vector3(54,38);
			bgImage.depth = NGUITools.CalculateNextDepth(this.gameObject);
		}
		
		///1
		if(lookInfo == null)
		{
			lookInfo = UICreate.createButton(gameObject ,"button", 0,0);
			lookInfo.setText(str_info);
			lookInfo.setLocation(BTN_WIDTH/2,0);
			lookInfo.setSize(BTN_WIDTH,BTN_HEIGHT);
			lookInfo.name = "lookInfo";
			lookInfo.FontSize=20;
			lookInfo.onClick = this.onBtnClick;
			buttonList.Add(lookInfo);
			lookInfo.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
		}
		
		///2
		if(inviteTeam == null)
		{
			inviteTeam = UICreate.createButton(gameObject ,"button", 0,0);
			inviteTeam.setText(str_invite);
			inviteTeam.setLocation(BTN_WIDTH/2,-BTN_HEIGHT-1);
			inviteTeam.setSize(BTN_WIDTH,BTN_HEIGHT);
			inviteTeam.name = "inviteTeam";
			inviteTeam.FontSize=20;
			inviteTeam.onClick = this.onBtnClick;
			buttonList.Add(inviteTeam);
			inviteTeam.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
			
		}
		
		///3
		if(sendMsg == null)
		{
			sendMsg = UICreate.createButton(gameObject ,"button", 0,0);
			sendMsg.setText(str_msg);
			sendMsg.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*2-2);
			sendMsg.setSize(BTN_WIDTH,BTN_HEIGHT);
			sendMsg.name = "sendMsg";
			sendMsg.FontSize=20;
			sendMsg.onClick = this.onBtnClick;
			buttonList.Add(sendMsg);
			sendMsg.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
			
		}
		
		///4
		if(sendEmail == null)
		{
			sendEmail = UICreate.createButton(gameObject ,"button", 0,0);
			sendEmail.setText(str_email);
			sendEmail.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*3-3);
			sendEmail.setSize(BTN_WIDTH,BTN_HEIGHT);
			sendEmail.name = "sendEmail";
			sendEmail.FontSize=20;
			sendEmail.onClick = this.onBtnClick;
			buttonList.Add(sendEmail);
			sendEmail.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
		}
		
		BG_WIDTH = BTN_WIDTH ;
		// With four buttons this is 44*4 + 44 + 4 = 224. autoPos sizes the background itself from
		// the number of visible buttons.
		BG_HEIGHT = BTN_HEIGHT*buttonList.Count  + BTN_HEIGHT + buttonList.Count;
		isLoadFinish = true;
		// Replays the table stored by any earlier setData call. Because isLoadFinish is now true,
		// autoPos also runs.
		setData(vo);
	}
	
	public override void onFrame()
	{
		// Reacts only to the first frame of a press; isClick is cleared again on release, by
		// setData or by a press on "manBtn".
		if(!Input.GetMouseButton(0))
			isClick = false;
		if(Input.GetMouseButton(0) && !isClick)
		{
			isClick = true;
			Ray inputRay =	UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			// If the ray hits nothing within 100 units, the menu stays open.
			if (Physics.Raycast(inputRay ,out hit, 100))
			{
				// A hit on the menu object itself, or on a direct child of it, keeps the menu
				// open.
				if(hit.collider != null && 
				   ( (hit.transform.parent != null && hit.transform.parent.name == "CoupleMenu") || 
				    hit.collider.name == "CoupleMenu"))
				{
				}
				else
				{
					if(hit.collider.name == "manBtn")
					{
						// A hit on "manBtn" leaves the menu visible and clears isClick, so the
						// same held press is raycast again on the next frame.
						isClick = false;
						return;
					}
					this.gameObject.SetActive(false);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Stores the depth so OnStart can apply it later, and pushes it to the panel at once if the
	/// panel already exists.
	/// </summary>
	public  void setDepth( int  d )
	{
		depth = d;
		if(uiPanel != null)uiPanel.depth = d;
	}
	

	void onBtnClick(GameObject btn)
	{
		// With no table stored no action is sent, but the menu is still hidden below.
		if(vo != null)
		{
			switch(btn.name)
			{
			case "lookInfo":
				// A missing "id" key returns null from the Hashtable, and Convert.ToInt64(null)
				// gives 0.
				OtherPlayerData.currentWantLookRoleID = Convert.ToInt64(vo["id"]);
				OtherPlayerData.lookType = 2;
				if(FriendWindow.instance)FriendWindow.instance.SetButtonListShow(false);
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("otherPlayerInfo"));
				break;
			case "inviteTeam":
				TeamUtil.createTeam(Convert.ToInt64(vo["id"]));
				break;
			case "sendMsg":
				// The marriage module is opened first, and the private chat request for this
				// player follows.
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("marriage",0,2));
				PrivateChatVO chatVO = new PrivateChatVO();
				chatVO.roleID = Convert.ToString(vo["id"]);
				chatVO.roleName = Convert.ToString(vo["name"]);
				AppFacade.getInstance().SendNotification("chatOpenPrivtae",chatVO);
				break;
			case "sendEmail":
				WriteMailPane.sendNameStr  = Convert.ToString(vo["name"]);
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("writeMail"));
				break;
			default:
				break;
			}
		}
		this.gameObject.SetActive(false);
	}
	
	public override void setData(object data)
	{
		// Data that is not a Hashtable becomes null. The table is still stored before load
		// finishes, so OnStart can apply it later.
		vo = data as Hashtable;
		isClick = false;
		if(!isLoadFinish)
			return;
		autoPos();

	}
	
	private void autoPos()
	{
		int count = 0;
		for(int i = 0; i < buttonList.Count; i++)
		{
			// Hidden buttons are skipped, so the visible ones are packed with no gaps.
			if(NGUITools.GetActive(buttonList[i].gameObject))
			{
				// Each visible button sits at y = -51*count - 5, giving -5, -56, -107 and -158 for
				// four buttons. The background then becomes 138 wide and count*63 tall, which is
				// 252 for four.
				buttonList[i].setLocation(BTN_WIDTH/2, (-BTN_HEIGHT-7)*count-5);
				buttonList[i].setNormalState();
				count++;
			}
		}
		bgImage.SetDimensions(138,count*63);
	}
}
