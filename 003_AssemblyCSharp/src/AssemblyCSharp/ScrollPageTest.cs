/*
 * A test window for paged scrolling. It fills a vertical DragList with ten generated FriendVO
 * entries, each shown as a full-page ScrollTestItem, with page dots below. It also adds a button
 * whose click handler is empty and starts a coroutine that only waits two seconds. The page
 * callback call is empty as well.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
public class ScrollPageTest :  Window
{
	private DragList dragList;
	
	protected override void OnStart ()
	{
		UrlManager.serverRes=false;
		setSize(450, 480);
		initUI();
	}
	
	private void call(int page,bool isDiff=true){
	}

	private void btnClick(GameObject btn)
	{
	}
	
	protected void initUI() {
		
		
		if (dragList == null) {
			dragList = new DragList(this.gameObject,new Vector4(0,-160,400,400),DragList.Vertical,"dragList");
			// Each cell is 410 by 410, one per page, so the horizontal page flag and page dots
			// step through entries one at a time.
			dragList.setCell<ScrollTestItem>(410, 410, 1, 1,2,-155);
			dragList.setLocation(220, -88, -2);
			dragList. pageScrollCallBack=call;
			dragList. isHorizontalPage=true;
			dragList. showPageDot(new Vector3(65, -462, 0),30);
			dragList.depth=getParentDepth()+1;
		}
		
		string  defalutUrl=UrlManager.GetImagesPath("newbie/icon0.png");
		string  selectUrl=UrlManager.GetImagesPath("newbie/icon0.png");
		string  disableUrl=UrlManager.GetImagesPath("newbie/icon0.png");
		

		CustomButton button= UICreate.createCustomButton(content,"btn",defalutUrl,"",disableUrl,60,-200, 107, 42);
		button.onClick=btnClick;
		button.setEnable(true);
		StartCoroutine(begin());

		List<object> li=new List<object>();
		for(int i=0;i<10;i++)
		{
			FriendVO fvo=new FriendVO();
			// The integer Random.Range excludes its upper bound, so ids fall in 1 to 999 and can
			// repeat.
			fvo.id=Random.Range(1,1000);
			fvo.name=LanUtil.getValue(107503);
			fvo.lvl=100;
			fvo.priority=1;
			li.Add(fvo);
		}
		
		dragList.setListData(li);
		if ( PlayerData.getInstance().data.friendList. friendList != null) {
			
		}
		
	}
	/// <summary>
	/// Destroys the base window first, then disposes the list.
	/// </summary>
	public override void onClose(GameObject gameobject)
	{
		base.destroy();
		dragList.dispose();
	}
	
	IEnumerator begin() {

		yield return new WaitForSeconds(2);
		
		
	}
	
}

namespace AssemblyCSharp{
	using System;
	
	public class ScrollTestItem:DragListCell {
		

		private SimpleBg headImage;

		private UILabel playerNameLabel;
		
		
		public ScrollTestItem():base() {
			
		}

		
		protected override void createChildren() {
			if (headImage == null) {
				string url = UrlManager.GetImagesPath ("diagram.jpg");
				headImage = UICreate.createSimpleBg (gameObject, url, 0, 0,400,400);
				headImage.setLocation (0, -155, -1);

			}
			
			if(playerNameLabel == null) {
				playerNameLabel = UICreate.createLabel(this.gameObject,"label", 0,0,100, 30, 20);
				playerNameLabel.depth=1;
				playerNameLabel.name="playerNameLabel";
				playerNameLabel.transform.localPosition = new Vector3(-44, 9,0);
				playerNameLabel.text="xxxxxxxxx";
			}
			
			
			base.createChildren();
		}

		
		/// <summary>
		/// Entries that are not a FriendVO are ignored. Every other entry shows the same diagram
		/// image, whatever its fields.
		/// </summary>
		protected override void setData(object v) {
			FriendVO svo = v as FriendVO;
			if (svo == null)
				return;
			
			string url = UrlManager.GetHeadPath (svo.career, svo.gender, true);
			headImage.Url = UrlManager.GetImagesPath("diagram.jpg");
		}

		public long GetId() {
			return (data as FriendVO).id;
		}
	}

}
