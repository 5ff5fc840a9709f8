/*
 * Builds the friend-management tab: a background sprite, a two-row scrolling list of FriendItem
 * cells filled from the player's stored friend list, and a row of five action buttons beneath it.
 * Each button handler walks the list's current cells. Invert, delete-selected and delete-all
 * collect the ids of selected cells and hand them to delFriend, which parks them in currentDelList
 * and opens a confirmation window whose callback sends "sDelFriend". Move-to-black sends the
 * selected ids straight out as "sAddFriendToList", and cancel only clears selections. InitUI
 * builds each piece only while its field is null, and dispose releases the list and nulls the
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FriendManager : MonoBehaviour,ITabbed
	{
		private Button invertDelBtn;
		private Button chooseDelBtn;
		private Button allDelBtn;
		private Button moveToBlackBtn;
		private Button allCancelBtn;

		private GameObject thisObject;
		
		private UIPanel uiPanel;
		private UIDraggablePanel uiDPanel;
		
		private DragList dragList;
		/// <summary>
		/// Ids waiting for confirmation. delFriend sets it and delCallBack reads it, so each
		/// non-empty request replaces the previous one.
		/// </summary>
		private List<long> currentDelList;
		
		private object data;
		
		private UISprite bgSprite;
		
		private void Start()
		{
			this.gameObject.name = "FriendManager";
			this.transform.localScale = Vector3.one;
		}
		
		protected void InitUI()
		{
			// Reread on every InitUI call, but the list is filled from it only when it is first
			// built; later refills go through setData.
			data = PlayerData.getInstance().data.friendList.friendList;
			if(bgSprite == null) {
				bgSprite = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",457f,-181f,null);
				bgSprite.SetDimensions(918,318);
				bgSprite.depth=1;
			}
			if(dragList == null) {
				// This flag is static and FriendPanel sets it to true, so whichever tab built its
				// list last leaves its value in place.
				FriendItem.showSendFlowerButton = false;
				dragList = new DragList(this.gameObject,new Vector4(400,-104,925,309),DragList.Horizontal,"dragList");
				dragList.setCell<FriendItem>(105,438,2,1,183);
				dragList.setLocation(53,-76,-2);
				dragList.isHorizontalPage=false;
				dragList.setBarVisible(false);
				dragList.depth=PopupUtil.getNewDepth();
				if(data!=null) setData(data);
			}
		
			if(invertDelBtn == null) {
				// The five buttons share one size and row (y -375) and step 150 along x: 135, 285,
				// 435, 585, 735.
				invertDelBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				invertDelBtn.setText(LanUtil.getValue("100012"));
				invertDelBtn.setLocation(135,-375,-10);
				invertDelBtn.setSize(125,60);
				invertDelBtn.gameObject.name="invertDelBtn";
				invertDelBtn.onClick=oninvertDelBtnBtnClick;
			}
			
			if(chooseDelBtn == null) {
				chooseDelBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				chooseDelBtn.setText(LanUtil.getValue("100013"));
				chooseDelBtn.setLocation(285,-375,-10);
				chooseDelBtn.setSize(125,60);
				chooseDelBtn.gameObject.name="chooseDelBtn";
				chooseDelBtn.onClick=onchooseDelBtnBtnClick;
			}
			
			if(allDelBtn == null) {
				allDelBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				allDelBtn.setText(LanUtil.getValue("100014"));
				allDelBtn.setLocation(435,-375,-10);
				allDelBtn.setSize(125,60);
				allDelBtn.gameObject.name="allDelBtn";
				allDelBtn.onClick=onallDelBtnBtnClick;
			}
			
			if(moveToBlackBtn == null) {
				moveToBlackBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				moveToBlackBtn.setText(LanUtil.getValue("100015"));
				moveToBlackBtn.setLocation(585,-375,-10);
				moveToBlackBtn.setSize(125,60);
				moveToBlackBtn.gameObject.name="moveToBlackBtn";
				moveToBlackBtn.onClick=onmoveToBlackBtnBtnClick;
			}
			
			if(allCancelBtn == null) {
				allCancelBtn=UICreate.createButton(this.gameObject,"button",0,0,125,60);
				allCancelBtn.setText(LanUtil.getValue("100016"));
				allCancelBtn.setLocation(735,-375,-10);
				allCancelBtn.setSize(125,60);
				allCancelBtn.gameObject.name="allCancelBtn";
				allCancelBtn.onClick=onallCancelBtnBtnClick;
			}
		}

		private void oninvertDelBtnBtnClick(GameObject btn)
		{
			// Each cell's selection is flipped, then the ids that are now selected are sent for
			// deletion. For example, with A selected and B not, A is cleared, B is selected and
			// only B's id reaches delFriend.
			List<long> result=new List<long>();
			List<ListCell> cells=dragList.list.cellList;
			ListCell item;
			int max=cells.Count;
			for(int i=0; i<max; i++) {
				item=cells[i];
				(item as FriendItem).Selected=!(item as FriendItem).Selected;
				if((item as FriendItem).Selected) {
					result.Add((item as FriendItem).GetId());
				}
			}
			
			delFriend(result);
		}

		private void onchooseDelBtnBtnClick(GameObject btn)
		{
			// Keeps the selection unchanged. With nothing selected, result stays empty and
			// delFriend shows the empty-selection notice instead of a confirmation.
			List<long> result=new List<long>();
			List<ListCell> cells=dragList.list.cellList;
			ListCell item;
			int max=cells.Count;
			for(int i=0; i<max; i++) {
				item=cells[i];
				if((item as FriendItem).Selected) {
					result.Add((item as FriendItem).GetId());
				}
			}

			delFriend(result);
		}

		private void onallDelBtnBtnClick(GameObject btn)
		{
			// Marks every cell selected and collects every id. An empty list yields an empty
			// result, so delFriend shows the notice.
			List<long> result=new List<long>();
			List<ListCell> cells=dragList.list.cellList;
			ListCell item;
			int max=cells.Count;
			for(int i=0; i<max; i++) {
				item=cells[i];
				(item as FriendItem).Selected=true;
				result.Add((item as FriendItem).GetId());
			}
			
			delFriend(result);
		}

		private void onmoveToBlackBtnBtnClick(GameObject btn)
		{
			// Unlike the delete buttons, this path has no confirmation and no empty check; the
			// Hashtable carries the id list under "list" and the number 3 under "type".
			List<long> result=new List<long>();
			List<ListCell> cells=dragList.list.cellList;
			ListCell item;
			int max=cells.Count;
			for(int i=0; i<max; i++) {
				item=cells[i];
				if((item as FriendItem).Selected) {
					result.Add((item as FriendItem).GetId());
				}
			}
			
			Hashtable param=new Hashtable();
			param.Add("list",result);
			param.Add("type",3);
			AppFacade.getInstance().SendNotification("sAddFriendToList",param);
		}
		
		/// <summary>
		/// A non-empty request is stored and confirmed. An empty one only shows the notice and
		/// leaves currentDelList as it was.
		/// </summary>
		private void delFriend(List<long> result)
		{
			if(result.Count > 0) {
				currentDelList=result;
				
				// delCallBack is passed as the confirm action, so nothing is sent until the user
				// accepts.
				MyAlert.getInstance().showWindow(LanUtil.getValue(100031),delCallBack,LanUtil.getValue(100032),null,0,false,24,400,250);
			} else {
				OperateAlert.getInstance().show(LanUtil.getValue("100017"));
			}
		}
		
		private void delCallBack()
		{
			// Sends the list stored when the window opened, not a fresh read of the cells.
			if(currentDelList!=null) {
				AppFacade.getInstance().SendNotification("sDelFriend",currentDelList);
			}
		}

		/// <summary>
		/// Changes only the cells' visual selection; nothing is sent.
		/// </summary>
		private void onallCancelBtnBtnClick(GameObject btn)
		{
			List<ListCell> cells=dragList.list.cellList;
			ListCell item;
			int max=cells.Count;
			for(int i=0; i<max; i++) {
				item=cells[i];
				(item as FriendItem).Selected=false;
			}
		}

		
		/// <summary>
		/// A value that is not a List&lt;object&gt; reaches the list as null. Before the list
		/// exists, d is only kept in data, and InitUI overwrites that field before building the
		/// list.
		/// </summary>
		public void setData(object d)
		{
			data=d;
			if(dragList==null) return;
			dragList.setListData(d as List<object>);
			dragList.refresh();
		}
		
		/// <summary>
		/// Builds the UI first, then records this tab as the current friend window and reserves a
		/// new depth for the popup menu.
		/// </summary>
		public void init()
		{
			InitUI();
			FriendUtil.currentWinIndex=FriendUtil.TYPE_FRIEND_MANAGE_WINDOW;
			FriendUtil.friendMenuDepth=PopupUtil.getNewDepth();

		}
		
		/// <summary>
		/// Returns true whether or not InitUI has run.
		/// </summary>
		public bool isCreated()
		{
			return true;
		}
		
		public string getTitle()
		{
			return LanUtil.getValue(100004);
		}
		
		public string getEnglishTitle()
		{
			return "FriendManager";
		}
		
		public void dispose()
		{
			// The list is disposed and nulled so a later init builds a new one; the button and
			// sprite fields are only cleared.
			if(dragList!=null) {
				dragList.dispose();
				dragList=null;
			}
			if(invertDelBtn!=null) invertDelBtn=null;
			if(chooseDelBtn!=null) chooseDelBtn=null;
			if(allCancelBtn!=null) allCancelBtn=null;
			if(moveToBlackBtn!=null) moveToBlackBtn=null;
			if(allDelBtn!=null) allDelBtn=null;
			if(bgSprite!=null) {
				bgSprite=null;
			}
		}

	}
}
