/*
 * Shows the blacklist as one tab of the friend window: a horizontally scrolling list of FriendItem
 * cells on a backing sprite, with a "no data" tip label. init builds the UI once, guarded by
 * IsCreated, and then sends "sBlackInfo". The list contents arrive later through setData, which
 * fills the list and shows or hides the tip. dispose drops the widget references and clears
 * IsCreated so that the next init builds everything again.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
public class BlackFriend : MonoBehaviour ,ITabbed{
	
	private DragList dragList;
	private UILabel tipLabel;
	object data;

    private bool IsCreated = false;
    private UISprite bgSprite;
    void Start () {
		this.gameObject.name = "BlackFriend";
		this.transform.localScale = Vector3.one;
	}
	
	
	protected void CreateUI()
	{

        if (dragList == null) {
            // This is a static field, so it applies to every FriendItem, not just the cells in
            // this list; it is set before the list is created.
            FriendItem.showSendFlowerButton = false;
            dragList = new DragList(this.gameObject, new Vector4(400, -148, 886, 396), DragList.Horizontal, "dragList");
            dragList.setCell<FriendItem>(105, 438, 2, 1, 183);
            dragList.setLocation(53, -67,-2);
            dragList.setBarVisible(false);
            dragList.depth = PopupUtil.getNewDepth();
        }
        // This is taken again on every CreateUI call; FriendWindow.showFriendMenu later passes it
        // to the menu's setDepth.
        FriendUtil.friendMenuDepth = PopupUtil.getNewDepth(); //显示好友菜单的层级
        //背景
        if (bgSprite == null) {
            bgSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 457, -215);
            bgSprite.SetDimensions(900, 400);
            bgSprite.depth = 1;
        }
        
		IsCreated = true;
	}

	public void setNoDataTip(bool isShow)
	{
		if (!tipLabel)
		{
			tipLabel = UICreate.CreateTipLabel (gameObject, LanUtil.getValue(100033),470,-210);
		    tipLabel.fontSize =30;
            tipLabel.depth = PopupUtil.getNewDepth();
		}
		tipLabel.gameObject.SetActive (isShow);
	}
	public void setData(object d)
	{
        data = d;
        // The tip is shown before the null check, so if init has not run yet (no dragList), the
        // tip stays visible and no list is filled.
        setNoDataTip(true);
		if (dragList != null)
		{
			dragList.setListData (d as List<object>);
			// d must be a List<object>: any other type casts to null and Count throws; an empty
			// list keeps the tip visible.
			setNoDataTip((d as List<object>).Count>0?false:true);
		}
	}
 
    public void init()
    {
        if (!IsCreated) CreateUI();
        AppFacade.getInstance().SendNotification("sBlackInfo");
        FriendUtil.currentWinIndex = FriendUtil.TYPE_BLACK_WINDOW;
	}
  
	public void dispose  ()
	{
        if (tipLabel != null) {
            tipLabel = null;
        }
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        if (bgSprite != null) {
            bgSprite = null;
        }
        // With dragList also set to null, the next init calls CreateUI and builds a new list and
        // background.
        IsCreated = false;
	}
    public bool isCreated()
    {
        return true;
    }
	public string getTitle()
	{
		return LanUtil.getValue(100002);
	}
	public string getEnglishTitle()
	{
		return "BlackFriend";
	}
}
