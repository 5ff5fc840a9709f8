/*
 * A singleton popup window that lists the player's friends in a horizontal drag list, one
 * FriendPopupItem per FriendVO. show builds the GameObject on first use, records a caller tag in
 * _WhichOneOpenMe and refreshes the list from PlayerData. Each row shows name, level and a career
 * portrait. Clicking a row or its portrait moves the shared FriendUtil highlight onto it and sends
 * "sClickFriendItem" with the row's FriendVO. destroy disposes the list, drops the shared
 * highlight reference and resets the tag and instance, so the next show builds everything again.
 */
using UnityEngine;

using AssemblyCSharp;

public class FriendPopup : Window
{
	/// <summary>
	/// Default caller tag; destroy puts this same value back.
	/// </summary>
	public static string _WhichOneOpenMe="whoKonw";
	private DragList dragList;
	public static FriendPopup instance;
	private UISprite bg;
	public  FriendPopup(){
		isDispose=true;
	}
	/// <summary>
	/// Returns instance when it exists and null otherwise.
	/// </summary>
	public static FriendPopup  friendPopUp
	{
		get{
			if (instance != null) {
				return instance;
			}
			else
				return null;
		}
	}

	protected override void OnStart ()
	{
		setSize(350, 455);
		setBGStyle("defaultBaseboard7");
		initUI();
	}

	public static string WhichOneOpenMe 
	{
		get {
			return _WhichOneOpenMe;
		}
	}

	public static void show (string names)
	{
		// The window is built once and reused; later calls only refresh and re-show it.
		if (instance == null) {
			GameObject g = new GameObject ();
			instance = g.AddComponent<FriendPopup> ();
			g.name="friendPopUp";
			g.transform.localPosition = new Vector3 (0, 0, -10);
		}
		instance.callShow ();
		// The z of -10 given at creation is replaced with 0 on every show, while x and y are kept.
		instance.transform.localPosition = new Vector3(instance.transform.localPosition.x,instance.transform.localPosition.y, 0);
		_WhichOneOpenMe = names;
		instance.gameObject.SetActive(true);
		if (PlayerData.getInstance().data.friendList.friendList != null) {
			// When dragList is not built yet, this refresh is skipped; initUI loads the same
			// friend list when it builds dragList.
			if (instance.dragList != null) {
				instance.dragList.setListData( PlayerData.getInstance().data.friendList.friendList );
			}
		}

	}
	public override void destroy() { 
		bg = null;
		// Assumes initUI has run, since dragList is used without a null check.
		dragList.dispose();
		dragList=null;
		if(FriendUtil.lightBg!=null)
		{
			FriendUtil.lightBg=null;
		}
		_WhichOneOpenMe="whoKonw";
		instance=null;
		base.destroy();
	}
	void callShow ()
	{
		this.show ();
	}
	protected void initUI() {
		if (bg == null) {
			this.bg = UICreate.createUISprite (gameObject, "defaultBaseboard2", 174, -228, null, null);
			bg.name = "bg";
			bg.SetDimensions(325, 425);
		}
		if (dragList == null) {
			// One row of horizontal cells, each 90 by 300, filled from the player's friendList.
			dragList = new DragList(this.gameObject,new Vector4(125,-156,300,410),DragList.Horizontal,"dragList");
			dragList.setCell<FriendPopupItem>(90, 300, 1, 1,120,0);
			dragList.setLocation(45, -75, -2);
			dragList.setBarVisible(false);
			dragList.depth=PopupUtil.getNewDepth();
			
		}
		if (PlayerData.getInstance().data.friendList.friendList != null) {
		dragList.setListData( PlayerData.getInstance().data.friendList.friendList );
		}
		
	}


}
namespace AssemblyCSharp {
	public class FriendPopupItem : DragListCell
	{
		private UILabel playerNameLabel;
		private UILabel lvLabel;
		private UISprite headImage;

		UISprite itemBg;
		
		public FriendPopupItem():base() {
			
		}

		
		protected override void createChildren() {
			onClick=onAllClick;
			if(itemBg == null) {
				itemBg = UICreate.createUISprite(gameObject,"defaultBaseboard6",120+7,   0,null,null);
				itemBg.SetDimensions(295, 85);
				itemBg.depth=NGUITools.CalculateNextDepth(gameObject);
				itemBg.name="itemBg";
			}
			if (headImage == null) {
				headImage = UICreate.createUISprite(gameObject,"u1_f",   20,   0,null,null);
				headImage.SetDimensions(78, 78);
				headImage.name = "HeadImage";
				// The portrait gets its own listener that forwards to onAllClick, so clicking it
				// acts like clicking the row.
				headImage.gameObject.AddComponent<UIEventListener>().onClick=onHeadImageClick;
				headImage.depth=NGUITools.CalculateNextDepth(gameObject);
			}
			if(playerNameLabel == null) {
				playerNameLabel = UICreate.createLabel(gameObject,"label", 0,0,100, 30, 20);
				playerNameLabel.depth=NGUITools.CalculateNextDepth(gameObject);
				playerNameLabel.name="playerNameLabel";
				playerNameLabel.transform.localPosition = new Vector3(52.3f+9,13.4f,0);
				playerNameLabel.SetDimensions(220, 30); 
			}
			
			if(lvLabel == null) {
				lvLabel = UICreate.createLabel(gameObject,"label", 0,0,100, 30, 20);
				lvLabel.depth=NGUITools.CalculateNextDepth(gameObject);
				lvLabel.name="lvLabel";
				lvLabel.fontSize = 18;
				lvLabel.transform.localPosition = new Vector3(68,-18,0);
				lvLabel.SetDimensions(150, 30); 
			}
			

			base.createChildren();
		}
		
		private void onHeadImageClick(GameObject go){
			onAllClick(go);
		}
		private void onAllClick ( GameObject go)
		{
			AudioUtil.biaoqianClickBtnSound();
			// Arguments map by position to z, w, x, h, y and depth, so the highlight is the cell
			// width w wide, 97 high, at x 127.
			FriendUtil.showLightBg(gameObject,true,0,(int)w,127,97,0,NGUITools.CalculateNextDepth(gameObject));
			FriendUtil.showLightBg(gameObject,true,0,(int)w,127,97,0,NGUITools.CalculateNextDepth(gameObject));
			// data holds the FriendVO set in setData and is what listeners receive.
			AppFacade.getInstance().SendNotification("sClickFriendItem",data);
		}

		
		/// <summary>
		/// Values that are not a FriendVO are ignored, and the labels keep their previous text.
		/// </summary>
		protected override void setData(System.Object v) {
			FriendVO vo = v as FriendVO;
			if (vo == null)
				return;
			data=vo;

			playerNameLabel.text = vo.name;
			
			// Levels above 1000 are split for a localized format; for example, 1025 gives 1 and
			// 25. A level of exactly 1000 takes the plain branch.
			if (vo.lvl > 1000)
				lvLabel.text =  string.Format(LanUtil.getValue(100362),vo.lvl / 1000, vo.lvl % 1000);
			else
				lvLabel.text =  vo.lvl + LanUtil.getValue(100363);
			// The sprite name is built from career minus one; for example, career 2 gives "u1_f",
			// the same sprite createChildren starts with.
			headImage.spriteName = "u" + (vo.career - 1) + "_f";
			// Offline players are tinted gray.
			headImage.color = vo.isOnline ? Color.white : Color.gray;

		}
		/// <summary>
		/// Requires data to hold a FriendVO; otherwise the cast gives null before id is read.
		/// </summary>
		public long GetId() {
			return (data as FriendVO).id;
		}
		
		/// <summary>
		/// Only the portrait reference is dropped; the labels and background are kept.
		/// </summary>
		public override void clean ()
		{
			if(headImage!=null)
			{
				headImage=null;
			}
		}
	}
}
