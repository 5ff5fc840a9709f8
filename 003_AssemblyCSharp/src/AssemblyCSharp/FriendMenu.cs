/*
 * A popup of actions for one player record (FriendVO). OnStart builds nine buttons in a column
 * over a background sprite, all wired to onBtnClick, which dispatches on the clicked GameObject's
 * name. setData stores the record. Once OnStart has finished, setData also shows the buttons that
 * match vo.priority, hides email when mail is closed and calls autoPos, which restacks the visible
 * buttons and sizes the background to them. A setData call before OnStart only stores vo; OnStart
 * replays it at its end. Any button click hides the menu, and onFrame hides it on a press that
 * lands elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class FriendMenu : BasePanel
	{
		/// <summary>
		/// OnStart sets these to 112 and 275 (45*5+45+5). That value does not depend on how many
		/// buttons setData later shows.
		/// </summary>
		public int BG_WIDTH=130;
		public int BG_HEIGHT=0;
		private int BTN_WIDTH=112;
		private int BTN_HEIGHT=45;
		
		/// <summary>
		/// Filled in the constructor from LanUtil keys and used as the button captions.
		/// </summary>
		private string CHAT_PRIVATE="";
		private string TEAM="";
		private string ADD_FRIEND="";
		private string EMAIL="";
		private string CHECK_INFO="";
		private string ADD_BLACK="";
		private string DEL_FRIEND="";
		private string DEL_BLACK="";
		
		private Button chatPrivateBtn;
		private Button teamBtn;
		private Button addFriendBtn;
		private Button delFriendBtn;
		private Button emailBtn;
		private Button checkInfoBtn;
		private Button addBlackBtn;
		private Button delBlackBtn;
		private Button goBtn;
		
		private UISprite bgImage;
		
		private UIPanel container;
		private UIPanel uiPanel;
		
		private FriendVO vo;
		
		/// <summary>
		/// The order buttons are added here is the top-to-bottom order autoPos uses: chat, team,
		/// add friend, delete friend, email, info, add black, delete black, go.
		/// </summary>
		private List<Button> buttonList;
		
		/// <summary>
		/// Kept so that a depth set before OnStart can be applied once the panel component exists.
		/// </summary>
		public int depth=0;
		
		public FriendMenu ()
		{
			buttonList=new List<Button>();
			
			CHAT_PRIVATE=LanUtil.getValue("100018");
			TEAM=LanUtil.getValue("100019");
			ADD_FRIEND=LanUtil.getValue("100020");
			EMAIL=LanUtil.getValue("100021");
			CHECK_INFO=LanUtil.getValue("100022");
			ADD_BLACK=LanUtil.getValue("100023");
			DEL_FRIEND=LanUtil.getValue("100024");
			DEL_BLACK=LanUtil.getValue("100025");
		}
		
		/// <summary>
		/// Before OnStart, uiPanel is null and only the field is updated; OnStart calls this again
		/// with the stored value.
		/// </summary>
		public void setDepth(int d)
		{
			depth=d;
			if(uiPanel!=null) uiPanel.depth=d;
		}
		
		/// <summary>
		/// Guards setData from touching buttons before OnStart has created them.
		/// </summary>
		private bool isLoadFinish=false;
 		protected override void OnStart()
		{
			uiPanel=this.gameObject.AddComponent<UIPanel>();
			uiPanel.widgetsAreStatic=true;
			this.gameObject.name="FriendMenu";
			setDepth(depth);
			if(bgImage==null) {
				// Placed at x 56 (BTN_WIDTH/2), the same x as every button. Its y and size are
				// reset by autoPos.
				bgImage=UICreate.createUISprite(this.gameObject,"cellbg1",BTN_WIDTH/2,-100);
				bgImage.depth=NGUITools.CalculateNextDepth(this.gameObject);
			}
		
			
			
			// The starting positions last only until setData runs, since autoPos moves every
			// visible button. Each button takes the next depth under this object, so it draws
			// above the background and the buttons made before it.
			if(chatPrivateBtn == null) {
				chatPrivateBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				chatPrivateBtn.setText(CHAT_PRIVATE);
				chatPrivateBtn.setLocation(BTN_WIDTH/2,0,0);
				chatPrivateBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				chatPrivateBtn.gameObject.name="chatPrivateBtn";
				chatPrivateBtn.onClick=onBtnClick;
				chatPrivateBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(chatPrivateBtn);
			}

			if(teamBtn == null) {
				teamBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				teamBtn.setText(TEAM);
				teamBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT-5,0);
				teamBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				teamBtn.gameObject.name="teamBtn";
				teamBtn.onClick=onBtnClick;
				teamBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(teamBtn);
			}

			if(addFriendBtn == null) {
				addFriendBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				addFriendBtn.setText(ADD_FRIEND);
				addFriendBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*2-10,0);
				addFriendBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				addFriendBtn.gameObject.name="addFriendBtn";
				addFriendBtn.onClick=onBtnClick;
				addFriendBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(addFriendBtn);
			}
		
			if(delFriendBtn == null) {
				delFriendBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				delFriendBtn.setText(DEL_FRIEND);
				delFriendBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*2-10,0);
				delFriendBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				delFriendBtn.gameObject.name="delFriendBtn";
				delFriendBtn.onClick=onBtnClick;
				delFriendBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(delFriendBtn);
			}
			
			if(emailBtn == null) {
				emailBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				emailBtn.setText(EMAIL);
				emailBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*3-15,0);
				emailBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				emailBtn.gameObject.name="emailBtn";
				emailBtn.onClick=onBtnClick;
				emailBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(emailBtn);
			}
		
			if(checkInfoBtn == null) {
				checkInfoBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				checkInfoBtn.setText(CHECK_INFO);
				checkInfoBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*4-20,0);
				checkInfoBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				checkInfoBtn.gameObject.name="checkInfoBtn";
				checkInfoBtn.onClick=onBtnClick;
				checkInfoBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(checkInfoBtn);
			}
			
			if(addBlackBtn == null) {
				addBlackBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				addBlackBtn.setText(ADD_BLACK);
				addBlackBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*5-25,0);
				addBlackBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				addBlackBtn.gameObject.name="addBlackBtn";
				addBlackBtn.onClick=onBtnClick;
				addBlackBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(addBlackBtn);
			}
		
			if(delBlackBtn == null) {
				delBlackBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				delBlackBtn.setText(DEL_BLACK);
				delBlackBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*5-5,0);
				delBlackBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				delBlackBtn.gameObject.name="delBlackBtn";
				delBlackBtn.onClick=onBtnClick;
				delBlackBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(delBlackBtn);
			}
			
			if(goBtn == null) {
				goBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				goBtn.setText(LanUtil.getValue("100072"));
				goBtn.setLocation(BTN_WIDTH/2,-BTN_HEIGHT*5-5,0);
				goBtn.setSize(BTN_WIDTH,BTN_HEIGHT);
				goBtn.gameObject.name="goBtn";
				goBtn.onClick=onBtnClick;
				goBtn.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
				buttonList.Add(goBtn);
			}
			
			// BG_HEIGHT = 45*5+45+5 = 275.
			BG_WIDTH=BTN_WIDTH;
			BG_HEIGHT=BTN_HEIGHT*5+BTN_HEIGHT+5;
			
			// Set before the replay so that setData(vo) gets past its guard and applies visibility
			// to the new buttons.
			isLoadFinish=true;
			setData(vo);
		}
 		
		private void onBtnClick(GameObject btn)
		{
			// With no record, no action runs, but the menu is still hidden below.
			if(vo!=null) {
				switch(btn.name) {
				case "chatPrivateBtn":
					// Opens the friend module first, then asks chat to open a private conversation
					// keyed by the id as a string plus the name.
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("friend",0,2,null));
					PrivateChatVO chat=new PrivateChatVO();
					chat.roleID=vo.id.ToString();
					chat.roleName=vo.name;
					AppFacade.getInstance().SendNotification("chatOpenPrivtae",chat);
					break;
				case "teamBtn":
					TeamUtil.createTeam(vo.id);
					break;
				case "addFriendBtn":
					FriendUtil.addTo(vo.id,FriendUtil.TYPE_GOODFRIEND);

					break;
				case "delFriendBtn":
					List<long> dellist=new List<long>();
					dellist.Add(vo.id);
					AppFacade.getInstance().SendNotification("sDelFriend",dellist);
					break;
				case "emailBtn":
					WriteMailPane.sendNameStr=vo.name;
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("writeMail",0,0,null));
					break;
				case "checkInfoBtn":
					// The target id and look type are stored in static fields before the info
					// module is opened. The friend window's button list is hidden only if a window
					// instance exists.
					OtherPlayerData.currentWantLookRoleID=vo.id;
					OtherPlayerData.lookType=2;
					if(FriendWindow.instance)FriendWindow.instance.SetButtonListShow(false);
					
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("otherPlayerInfo",0,0,null));
					break;
				case "addBlackBtn":
					FriendUtil.addTo(vo.id,FriendUtil.TYPE_BLACK);
					break;
				case "delBlackBtn":
					List<long> delBlackList=new List<long>();
					delBlackList.Add(vo.id);
					AppFacade.getInstance().SendNotification("sDelBlack",delBlackList);
					break;
				case "goBtn":
					// In the foes window, only an online foe triggers "sGoToFoe"; an offline one
					// gets a notice. Everywhere else the go button stops HookControl, routes to
					// the record's scene and position, and sends a friend "menuOpen".
					if(FriendUtil.currentWinIndex==FriendUtil.TYPE_FOES_WINDOW){
						if(vo.isOnline){
							AppFacade.getInstance().SendNotification("sGoToFoe",vo.id);
						}else{
							OperateAlert.getInstance().show(LanUtil.getValue("100078"));
						}
						break;
					}
					HookControl.Instance.Stop();
					WorldMapUtil.endPoint=new AutoRouteVO(){absolute=new Vector2(vo.posX,vo.posY),sceneId=vo.sceneId};
					WorldMapUtil.moveTo(WorldMapUtil.endPoint);
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("friend",-1,2,null));
					break;
				}
			}
			
			// Runs for every click, including one with no record.
			this.gameObject.SetActive(false);
		}
		
		private RaycastHit hit;
		private bool isClick=false;
		/// <summary>
		/// Hides the menu on a press whose ray hits a collider that is not part of the menu.
		/// isClick limits this to the first frame of each press; it is cleared on release and by setData.
		/// </summary>
		public override void onFrame()
		{
			if(!Input.GetMouseButton(0))
				isClick=false;
			if(Input.GetMouseButton(0) && !isClick) {
				isClick=true;
				Ray ray=UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				// The ray reaches at most 100 units. A press that hits nothing leaves the menu
				// open; only a hit on another collider closes it.
				if(Physics.Raycast(ray,out hit,100)) {
					// A hit counts as inside when the collider is named "FriendMenu" or its
					// transform's direct parent is.
					if(hit.collider!=null && (hit.transform.parent!=null && hit.transform.parent.name=="FriendMenu" ||
					   hit.collider.name=="FriendMenu")) {
						
					} else {
						this.gameObject.SetActive(false);
					}
				}
			}
		}
 		
		public override void setData(object data)
		{
			// A value that is not a FriendVO makes vo null. isClick is reset so the next press is
			// checked again.
			this.vo=data as FriendVO;
			isClick=false;
			if(!isLoadFinish) return;
			if(vo!=null) {
				// Visible counts per priority: 1 and 2 show six buttons each (1 has delete-friend,
				// 2 has add-friend), 3 shows info and delete-black, 4 shows add-friend and info, 5
				// shows info and go, and 6 shows chat, team, add-friend, info and go. A null
				// record or any other priority keeps the previous visibility.
				if(vo.priority==1) {
					chatPrivateBtn.gameObject.SetActive(true);
					teamBtn.gameObject.SetActive(true);
					addFriendBtn.gameObject.SetActive(false);
					delFriendBtn.gameObject.SetActive(true);
					emailBtn.gameObject.SetActive(true);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(true);
					delBlackBtn.gameObject.SetActive(false);
					goBtn.gameObject.SetActive(false);
				} else if(vo.priority==2) {
					chatPrivateBtn.gameObject.SetActive(true);
					teamBtn.gameObject.SetActive(true);
					addFriendBtn.gameObject.SetActive(true);
					delFriendBtn.gameObject.SetActive(false);
					emailBtn.gameObject.SetActive(true);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(true);
					delBlackBtn.gameObject.SetActive(false);
					goBtn.gameObject.SetActive(false);
				} else if(vo.priority==3) {
					chatPrivateBtn.gameObject.SetActive(false);
					teamBtn.gameObject.SetActive(false);
					addFriendBtn.gameObject.SetActive(false);
					delFriendBtn.gameObject.SetActive(false);
					emailBtn.gameObject.SetActive(false);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(false);
					delBlackBtn.gameObject.SetActive(true);
					goBtn.gameObject.SetActive(false);
				} else if(vo.priority==4) {
					chatPrivateBtn.gameObject.SetActive(false);
					teamBtn.gameObject.SetActive(false);
					addFriendBtn.gameObject.SetActive(true);
					delFriendBtn.gameObject.SetActive(false);
					emailBtn.gameObject.SetActive(false);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(false);
					delBlackBtn.gameObject.SetActive(false);
					goBtn.gameObject.SetActive(false);
				} else if(vo.priority==5) {
					chatPrivateBtn.gameObject.SetActive(false);
					teamBtn.gameObject.SetActive(false);
					addFriendBtn.gameObject.SetActive(false);
					delFriendBtn.gameObject.SetActive(false);
					emailBtn.gameObject.SetActive(false);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(false);
					delBlackBtn.gameObject.SetActive(false);
					goBtn.gameObject.SetActive(true);
				} else if(vo.priority==6) {
					chatPrivateBtn.gameObject.SetActive(true);
					teamBtn.gameObject.SetActive(true);
					addFriendBtn.gameObject.SetActive(true);
					delFriendBtn.gameObject.SetActive(false);
					emailBtn.gameObject.SetActive(false);
					checkInfoBtn.gameObject.SetActive(true);
					addBlackBtn.gameObject.SetActive(false);
					delBlackBtn.gameObject.SetActive(false);
					goBtn.gameObject.SetActive(true);
				}
			}
			
			// Applied after the table, and also when vo is null. With mail closed, priority 1
			// drops from six buttons to five.
			if(!MainWinUtil.isOpenMail) emailBtn.gameObject.SetActive(false);
			autoPos();
		}
		
		private void autoPos()
		{
			// Visible buttons are packed from y 0 in 50-unit steps (45 height plus 5 gap), so the
			// third visible button lands at -100.
			int count=0;
			for(int i=0; i<buttonList.Count; i++) {
				if(NGUITools.GetActive(buttonList[i].gameObject)) {
					buttonList[i].setLocation(BTN_WIDTH/2,-BTN_HEIGHT*count-count*5,0);
					count++;
				}
			}
			// Six buttons get a 130x326 background at y -125, and five get 130x278 at y -99. Other
			// counts use y -22 and height 450*count/6 with integer division: 2 gives 150, 1 gives
			// 75 and 0 gives 0.
			if(count==6) {
				bgImage.transform.localPosition=new Vector3(BTN_WIDTH/2,-125,0);
				bgImage.SetDimensions(130,326);
			} else if(count==5) {
				bgImage.transform.localPosition=new Vector3(BTN_WIDTH/2,-99,0);
				bgImage.SetDimensions(130,278);
			} else {
				bgImage.transform.localPosition=new Vector3(BTN_WIDTH/2,-22,0);
				bgImage.SetDimensions(130,450*count/6);
			}
			// The scale is reset to 1 after SetDimensions.
			bgImage.transform.localScale=new Vector3(1,1,1);
		}
	}
}
