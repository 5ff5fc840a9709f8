/*
 * A strangers tab built like NearPlayerPlayer, with the same two-row FriendItem list and a no-data
 * tip. Its init only builds the UI once and sends no request. setData stores its data for CreateUI
 * and shows the tip when the list is empty or not a List<object>.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class StrangerPanel : MonoBehaviour ,ITabbed{

	private DragList dragList;
	
	
	
	private UILabel tipLabel;
	private System.Object data;
	private UISprite bgSprite;
	private bool IsCreated=false;
	void Start () {
		this.gameObject.name="StrangerPanel";
		this.transform.localScale=Vector3.one;
	}
	
	protected void CreateUI() {
		if (dragList == null) {
			FriendItem.showSendFlowerButton=false;
			dragList = new DragList(this.gameObject,new Vector4(400,-148,886,396),DragList.Horizontal,"dragList");
			dragList.setCell<FriendItem>(105, 438, 2, 1,183,0);
			dragList.setLocation(53, -67, -2);
			dragList.setBarVisible(false);
			dragList.depth=PopupUtil.getNewDepth();

		}
		if(bgSprite==null)
		{
			bgSprite=UICreate.createUISprite(gameObject,"defaultBaseboard9",457,-215,null,null);
			bgSprite.SetDimensions(918,411);
			bgSprite.depth=1;
		}
	
		
		FriendUtil.friendMenuDepth=PopupUtil.getNewDepth();
		if(data!=null)
		{
			setData(data);
		}
		// Runs after the stored data is applied, so when CreateUI finishes the tip is visible
		// until the next setData call.
		setNoDataTip(true);
			IsCreated=true;
	}
	public void setData(System.Object d) {
		data=d;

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
			tipLabel = UICreate.CreateTipLabel(gameObject ,LanUtil.getValue(100034),  470, -210);
			tipLabel.fontSize = 30;
			tipLabel.depth = PopupUtil.getNewDepth();
		}
		tipLabel.gameObject.SetActive(isShow);
	}
	
	public void init(){
		if(!IsCreated)CreateUI ();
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
		return "Stranger";
	}
	
}
