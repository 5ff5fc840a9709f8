/*
 * A nearby-players tab. On its first init it builds a two-row horizontal list of FriendItem cells
 * and a background, then sends "sNearInfo" and records the near window as current. setData stores
 * its data, so data that arrives before the UI exists is applied in CreateUI, and setData also
 * toggles a no-data tip.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class NearPlayerPlayer : MonoBehaviour,ITabbed {

	private DragList dragList;
	private UILabel tipLabel;
	private System.Object data;
	private UISprite bgSprite;
	private bool IsCreated=false;
	void Start () {
		this.gameObject.name="NearPlayerPlayer";
		this.transform.localScale=Vector3.one;
	}

	protected void CreateUI() {
		if (dragList == null) {
			// This flag is static, so it hides the flower button for every FriendItem.
			FriendItem.showSendFlowerButton=false;
			dragList = new DragList(this.gameObject,new Vector4(400,-148,886,396),DragList.Horizontal,"dragList");
			dragList.setCell<FriendItem>(105, 438, 2, 1,183,0);
			dragList.setLocation(53, -67, -2);
			dragList.setBarVisible(false);
			dragList.depth=PopupUtil.getNewDepth();
		}
		if(bgSprite==null)
		{
			bgSprite=UICreate.createUISprite(gameObject,"defaultBaseboard3",457,-215,null,null);
			bgSprite.SetDimensions(900,400);
			bgSprite.depth=1;
		}
		
		FriendUtil.friendMenuDepth=PopupUtil.getNewDepth();
		if(data!=null)
		{
			setData(data);
		}
		IsCreated=true;
	}
	public void setData(System.Object d) {
		data=d;
		// The tip is shown first and stays visible when dragList is not built yet.
		setNoDataTip(true);
		if(dragList!=null)
		{
			dragList.setListData(d as List<object>);
			// A d that is not a List<object> makes the cast null, and the tip is shown.
			List<object> list = d as List<object>;
			setNoDataTip(list!=null && list.Count>0?false:true);
		}
	}
	public void setNoDataTip(bool isShow)
	{
		if(tipLabel == null) {
			tipLabel = UICreate.CreateTipLabel(gameObject,LanUtil.getValue(100034),  470, -210);
			tipLabel.fontSize = 30;
			tipLabel.depth = PopupUtil.getNewDepth();
		}
		tipLabel.gameObject.SetActive(isShow);
	}

	public void init(){
		// The UI is built once; every init still sends the request and sets the tab index.
		if(!IsCreated)CreateUI ();
		AppFacade.getInstance().SendNotification ("sNearInfo");
		FriendUtil.currentWinIndex=FriendUtil.TYPE_NEAR_WINDOW;
	}
	/// <summary>
	/// Returns true whether or not CreateUI has run.
	/// </summary>
	public bool isCreated ()
	{
		return true;
	}
	public  void dispose ()
	{
		if (dragList != null) {
			dragList.dispose();
			dragList=null;
		}
		if(bgSprite!=null)
		{
			bgSprite=null;
		}
		
	}
	public  string getTitle (){
		return LanUtil.getValue (100001);
	}
	public  string getEnglishTitle (){
		return "NearPlayer";
	}



}
