/*
 * Holds two types. TitleBasePanel is a tab panel with a one-column scrolling list of TitleListItem
 * cells and two labels. TitleListItem is one cell in that list. setData shows a type 1 title as an
 * atlas sprite; for other types it loads a separate atlas background and hides the sprite.
 * Clicking a cell highlights it and either requests details or shows the text through
 * TitlePanel.setTitleInfo. Ticking its checkbox sends "sChooseTitle" or "sDropTitle", resets every
 * cell through TitlePanel.clearCheckStatus, then re-ticks as needed. The static currTitleId is
 * shared by all cells.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TitleBasePanel : MonoBehaviour,ITabbed {
	public DragList dragList;
	public UILabel titleDesc;
	public UILabel titleOutput;


	
	void Start () {
		createChildren();
	}

	protected virtual void createChildren(){
		gameObject.transform.localScale = Vector3.one;
		if (dragList == null) {
			dragList = new DragList (gameObject,new Vector4(100,-190,200,380), DragList.Horizontal);
			dragList.setCell<TitleListItem>(60, 200, 1, 1,100f,-30);
			dragList.setLocation(25, 0, -2);
			dragList.setBarLocation(225, -190, 0);
			dragList.depth =FashionUtil.depth;
			dragList.refresh();
		}

		if (titleDesc == null) {
			titleDesc = UICreate.createLabel(gameObject, "",270,-50,100,30,20);
			titleDesc.depth = NGUITools.CalculateNextDepth (this.gameObject);
			titleDesc.pivot = UIWidget.Pivot.TopLeft;
		}

		if (titleOutput == null) {
			titleOutput = UICreate.createLabel(gameObject, "",270,-295,100,30,20);
			titleOutput.depth = NGUITools.CalculateNextDepth (this.gameObject);
			titleOutput.pivot = UIWidget.Pivot.TopLeft;
		}
	}

	
	public void setListData(List<object> arr){
		dragList.setListData(arr);
	}

	public void init(){
		// Only sends the request notification; the list is filled later through setListData.
		AppFacade.getInstance ().SendNotification ("sGetTitleInfo");
	}

	/** 清空选择的状态 */
	public void clearCheckStatus(){
		// Unticks each cell and passes the cells' items back to setListData, so the list redraws
		// with the same items. dragList must already exist.
		int len = dragList.list.cellList.Count;
		TitleListItem item=null;
		List<object> arrayList = new List<object>();
		for(int i=0;i<len;i++){
			item = dragList.list.cellList[i] as TitleListItem;
			item.checkBox.Selected = false;
			arrayList.Add(item.vo);
		}
		setListData(arrayList);
	}

	void onCheckBoxClick(GameObject gameObject){
		
	}

	public void dispose () {

	}

	public bool isCreated () {
		return true;
	}

	public string getTitle () {
		return "";
	}

	public string getEnglishTitle () {
		return "";
	}
}

namespace AssemblyCSharp {
	public class TitleListItem : DragListCell {
		public CheckBox checkBox;
		public UISprite titleImage;
		public UISprite titleBgImage;
		public TitleVo vo =null;
		/// <summary>
		/// Shared by every cell. setData sets it whenever a current title is shown, and onChecked
		/// refuses checkbox changes while it holds one fixed id.
		/// </summary>
		private static int currTitleId;
		private UIAtlasSimpleBg grayTitle;

		/// <summary>
		/// The separately loaded background is released before the base cleanup, so a reused cell
		/// does not keep it.
		/// </summary>
		public override void clean()
		{
			if (grayTitle != null)
			{
				grayTitle.Clean();
				grayTitle = null;
			}
			base.clean();
		}

		protected override void createChildren(){
			// The title sprite starts fully transparent and becomes visible only when setData
			// receives a type 1 title.
			onClick = onCellClick;


			if (checkBox == null) {
				checkBox = UICreate.createCheckBox(gameObject, "checkbox",0,0);
				checkBox.setText("");
				checkBox.gameObject.SetActive(true);
				checkBox.setLocation(225,-38,-2);
				checkBox.onClick = onChecked;
			}
			if (titleBgImage == null) {
				titleBgImage = UICreate.createUISprite(gameObject, "defaultBaseboard5", 120, -38);
				titleBgImage.name = "titleBgImage";
				titleBgImage.SetDimensions(270, 76);
			}
			if (titleImage == null) {
				GameObject titleImageObj=new GameObject();
				titleImage = titleImageObj.AddComponent<UISprite>();				
				titleImageObj.layer = gameObject.layer;
				titleImageObj.transform.parent = gameObject.transform;
				titleImage.transform.localPosition=new Vector3(120,-38,-1);
				titleImage.SetDimensions(235,65);
				titleImage.atlas = MyUISettings.atlas3;
				titleImage.depth = 2;
				titleImage.transform.localScale =Vector3.one;
				// UIDragPanelContents passes drags on the image to the scroll panel, so dragging a
				// title still scrolls the list.
				titleImage.gameObject.AddComponent<UIDragPanelContents> ();
				titleImage.alpha=0;

			}
			base.createChildren ();
		}

		/** 复选框的处理 */    
		private void onChecked(GameObject btn){
			// While the shared id equals this fixed value, the checkbox only shows an alert and
			// unticks; no notification is sent.
			if (currTitleId == 1000034) {
				OperateAlert.getInstance().show(LanUtil.getValue(110287));
				checkBox.Selected =false;
			} else {
				FashionUtil.showLightTitleBg(gameObject,true,-1);
				FashionUtil.showLightTitleBg(gameObject,true,-1);

				// Only type 1 titles can be chosen. A current one is dropped, every cell is reset,
				// and only two fixed ids are re-ticked. Otherwise the title is chosen and stored
				// in the player's title slot.
				if (vo.type == 1) {
					TitlePanel.setTitleInfo(vo);
					if(vo.is_current == 1){
						AppFacade.getInstance().SendNotification("sDropTitle",vo);
						TitlePanel.getInstance().clearCheckStatus();
						if(vo.id == 1000033 || vo.id == 1000034){
							checkBox.Selected = true;
						}else{
							checkBox.Selected =false;
						}
					}else{
						AppFacade.getInstance().SendNotification("sChooseTitle",vo);
						TitlePanel.getInstance().clearCheckStatus();
						// This must follow clearCheckStatus, because TitlePanel.clearCheckStatus
						// sets is_current to 0 on every listed item, including this one.
						vo.is_current = 1;
						PlayerData.getInstance().data.titleList[ToolUtil.PART_TITLE] = vo;
						checkBox.Selected = true;
					}
				} else {
					checkBox.Selected =false;
					OperateAlert.getInstance().show(LanUtil.getValue(101015));
					FashionUtil.showLightTitleBg(gameObject,true,-1);
					FashionUtil.showLightTitleBg(gameObject,true,-1);
				}
				TitlePanel.setTitleInfo(vo);
			}
		}

		/** 列表项的点击事件 */
		private void onCellClick(GameObject btn){
			FashionUtil.showLightTitleBg(gameObject,true,-1);
			FashionUtil.showLightTitleBg(gameObject,true,-1);
			AppFacade.getInstance().SendNotification("setCurrentTitleImage",vo);
			// Type 1 titles ask for details with "sGetOneTitle" and the id; other types show their
			// text straight away.
			if (vo.type == 1) {
				AppFacade.getInstance().SendNotification ("sGetOneTitle", vo.id);
			} else {
				TitlePanel.setTitleInfo(vo);
			}

		}

		private void clickProcess(){
			// For a type 1 title that is not current, this opens the "titleauto" menu. It then
			// adds the title to TitleWindow, resets all checkboxes, and ticks this one only for
			// type 1.
			if (vo.type == 1 && vo.is_current == 0) {
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("titleauto",0,0,null));
			}
			TitleWindow.addData(vo);
			TitlePanel.getInstance().clearCheckStatus();
			if (vo.type == 1) {
				checkBox.Selected = true;
			} else {
				checkBox.Selected = false;
			}
		}

		public TitleVo titleVo{get{return vo;}}

		protected override void setData(object data){
			TitleVo titleVO = data as TitleVo;
			// Data that is not a TitleVo is ignored, so the cell keeps its previous item.
			if (titleVO == null) {
				return;
			}

			vo = titleVO;

			

			if (vo.type == 1) {
				// The sprite name is the id as text; for example, id 42 gives sprite "42" and
				// object "Image42".
				titleImage.spriteName=vo.id+"";			
				titleImage.name="Image"+vo.id;
				titleImage.SetDimensions(235,65);
				titleImage.alpha=1;
			} else {
				titleImage.alpha=0;
				// Each call for a non type 1 title cleans the previous background before loading a
				// new one from the title atlas path for that id.
				if (grayTitle != null) {
					grayTitle.Clean();
				}
				grayTitle = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("title",vo.id + "","uiatlas"), 120, -38,235, 65, 0);
				grayTitle.depth = 2;
			}

			// Cells that are not current leave currTitleId unchanged, so it holds the last current
			// title seen.
			if(vo.is_current == 1){
				currTitleId = vo.id;
				checkBox.Selected = true;
				FashionUtil.showLightTitleBg(gameObject,true,-1);
			} else {
				checkBox.Selected = false;
			}
		}

	}
		
}
