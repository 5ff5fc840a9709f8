/*
 * Good-friend tab. init builds the scrolling list and background once (tracked by IsCreated),
 * requests the friend data with "sGoodFriendInfo" and marks this as the current friend window. The
 * reply is expected to come back through setData, which fills the list and shows a "no data" label
 * when the list is empty. It sets the static FriendItem.showSendFlowerButton to true, a flag
 * FriendManager sets to false.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class FriendPanel : MonoBehaviour, ITabbed
{
	private DragList dragList;
	
	private UILabel tipLabel;
	
	private object data;
	
	private bool IsCreated;
	
	private UISprite bgSprite;
	
	private void Start()
	{
		this.gameObject.name="FriendPanel";
		this.transform.localScale=Vector3.one;
	}
	
	protected void CreateUI()
	{
		if(dragList == null) {
			FriendItem.showSendFlowerButton=true;
			dragList=new DragList(this.gameObject,new Vector4(400,-148,886,396),DragList.Horizontal,"dragList");
			dragList.setCell<FriendItem>(105,438,2,1,183);
			dragList.setLocation(53,-67,-2);
			dragList.setBarVisible(false);
			dragList.depth=PopupUtil.getNewDepth();
		}
		if(bgSprite == null) {
			bgSprite=UICreate.createUISprite(this.gameObject,"defaultBaseboard3",457,-215);
			bgSprite.SetDimensions(900,400);
			bgSprite.depth=0;
		}
		// Reserves a new depth for the popup menu.
		FriendUtil.friendMenuDepth=PopupUtil.getNewDepth();
		IsCreated=true;
	}

	public void setNoDataTip(bool isShow)
	{
		// The label is created on first use and afterwards only shown or hidden.
		if(tipLabel == null) {
			tipLabel=UICreate.CreateTipLabel(this.gameObject,LanUtil.getValue(100035),470,-210);
			tipLabel.fontSize=30;
			tipLabel.depth=PopupUtil.getNewDepth();
		}
		tipLabel.gameObject.SetActive(isShow);
	}
	
	public void setData(object d)
	{
		data=d;
		// Data that arrives before CreateUI is stored in data but not shown; init does not replay
		// it.
		if(dragList!=null) {
			dragList.setListData(d as List<object>);
			// An empty list shows the tip and a non-empty one hides it.
			setNoDataTip((d as List<object>).Count>0?false:true);
		}
	}
	
	public void init()
	{
		if(!IsCreated) CreateUI();
		AppFacade.getInstance().SendNotification("sGoodFriendInfo");
		FriendUtil.currentWinIndex=FriendUtil.TYPE_GOODFRIEND_WINDOW;
	}

	
	public void dispose()
	{
		// Only the list is disposed; the label and sprite fields are just cleared.
		if(tipLabel!=null) {
			tipLabel=null;
		}
		if(dragList!=null) {
			dragList.dispose();
			dragList=null;
		}
		if(bgSprite!=null) {
			bgSprite=null;
		}
	}
	
	public bool isCreated()
	{
		return true;
	}
	
	public string getTitle()
	{
		return LanUtil.getValue(100000);
	}
	
	public string getEnglishTitle()
	{
		return "GoodFriend";
	}

}
