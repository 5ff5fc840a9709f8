/*
 * Gift panel with two vertical drag lists: gift packs in GiftItem cells and the contents of one
 * pack in PackItem cells, plus a redemption code input. OnStart builds each widget once, keeps the
 * code label, input and button hidden, and then asks for the pack list with "sGetGiftPackList".
 * setGiftPackList fills the pack list and shows the code controls, or shows an empty message and
 * hides them when no packs come back. setPackDetailList fills the contents list and the
 * description, and onGetGift sends the typed code or shows an alert when the input is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GiftPanel:BasePanel
	{
		private UIAtlasSimpleBg panelBg;
		private UIAtlasSimpleBg sp_bg;

		private DragList packList;
		private DragList giftList;

		private UILabel packLabel;
		private UILabel giftLabel;
		private UILabel giftDesc;

		private UILabel activityCodeLabel;

		private UIAtlasSimpleBg sp_title;

		private UISprite titleBg;
		

		private SimpleBg sp_board;

		private TextInput activityInput;
		private Button activityBtn;

	

		private TextInput codeInput;


		protected override void OnStart ()
		{
			// The base start runs first; after that, every widget is created only while its field
			// is null.
			base.OnStart ();
			if (panelBg == null) {
				panelBg = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath ("checkin", "board", "uiatlas"), 571, -327, 800, 476);
			}
			if (packLabel == null) {
				packLabel = UICreate.createLabel (gameObject, LanUtil.getValue (101329), 523, -115, 100, 30, 20);
				packLabel.depth = 2;
				packLabel.fontSize = 24;
				packLabel.effectStyle = UILabel.Effect.None;
			}

			if (giftLabel == null) {
				giftLabel = UICreate.createLabel (gameObject, "", 218, -370, 100, 30, 20);
				giftLabel.fontSize = 24;
				giftLabel.color = Color.black;
				giftLabel.effectStyle = UILabel.Effect.None;
			}

			if (giftDesc == null) {
				giftDesc = UICreate.createBlackLabel (gameObject, "", 222, -494, 100, 30, 20);
				giftDesc.color = Color.black;
			}

			if (activityCodeLabel==null) {
				activityCodeLabel = UICreate.createLabel (gameObject, LanUtil.getValue(101330), 274, -532, 100,30,20);
				// The code label, input and button start hidden and are shown only after
				// setGiftPackList receives at least one pack.
				activityCodeLabel.gameObject.SetActive (false);
				activityCodeLabel.fontSize = 24;
				activityCodeLabel.color = Color.black;
				activityCodeLabel.effectStyle = UILabel.Effect.None;
			}
			if(titleBg == null)
			{
				titleBg = UICreate.createUISprite(this.gameObject, "titleBg6", 571, -115, null, null);
				titleBg.SetDimensions(400,33);
				titleBg.depth = 1;
			}

			if (sp_bg == null) {
				sp_bg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("checkin","itemBg","uiatlas"),571,-452,780,200);
				sp_bg.depth = 1;
			}

			if (activityInput==null) {
				activityInput = UICreate.createInput (this.gameObject, 570, -514, 250, 30);
				activityInput.styleName = "GiftInput";
				activityInput.name = "activityInput";
				activityInput.setDepth (1);
				activityInput.gameObject.SetActive (false);
			}
			if (activityBtn==null) {
				activityBtn = UICreate.createButton(this.gameObject,LanUtil.getValue(101331),894,-520,120,52,24);
				activityBtn.styleName = "Button_yellow";
				activityBtn.setDepth (2);
				activityBtn.name = "activityBtn";
				activityBtn.onClick = onGetGift;
				activityBtn.gameObject.SetActive (false);
			}

			if (sp_board==null) {
				sp_board = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 500, -290, 0, 0);
				sp_board.name = "sp_board";
				// The board sits at depth -1, and the title is placed one level above it.
				sp_board.depth = -1;
				sp_board.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
				sp_board.setSize(1028,616);
			}

			if (sp_title==null) {
				sp_title = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("checkin","title_GetGift","uiatlas"),498,-55,154,44);
				sp_title.name = "sp_title";
				sp_title.depth = sp_board.depth + 1;
			}

			if (packList==null) {
				packList = new DragList(gameObject,new Vector4(358,-2,788,216),DragList.Vertical,"dragList");
				packList.setCell<GiftItem>(212,263,1,1,100f,0);
				packList.setLocation(211,-243);
				// Both lists take their depth from WelfareUtil.depth plus one.
				packList.depth = WelfareUtil.depth+1;
				packList.setBarVisible (false);
			}
			if (giftList==null) {
				giftList = new DragList(gameObject,new Vector4(349,0,714,82),DragList.Vertical,"dragList");
				giftList.setCell<PackItem>(75,100,1,1,38f,0);
				giftList.setLocation(220,-432);
				giftList.depth = WelfareUtil.depth+1;
				giftList.setBarVisible (false);
			}
			// The request goes out last, because setGiftPackList touches packList and the code
			// controls, which must exist by then.
			AppFacade.getInstance().SendNotification ("sGetGiftPackList");
		}

		public void setGiftPackList(List<System.Object> data)
		{
			// data must not be null. An empty list takes the else branch.
			if(data.Count > 0)
			{
				packList.setListData(data);
				// The label moves between two layouts: a heading under the pack list at (218,
				// -370), or the empty message at (400, -250).
				giftLabel.transform.localPosition = new Vector3(218,-370);
				giftLabel.text = LanUtil.getValue(101332);
				activityCodeLabel.gameObject.SetActive (true);
				activityInput.gameObject.SetActive (true);
				activityBtn.gameObject.SetActive (true);
			}
			else
			{
				giftLabel.transform.localPosition = new Vector3(400,-250,0);
				giftLabel.text = LanUtil.getValue(101333);
				activityCodeLabel.gameObject.SetActive (false);
				activityInput.gameObject.SetActive (false);
				activityBtn.gameObject.SetActive (false);
			}
		}
		public void setPackDetailList(List<System.Object> data,GiftVo giftVo)
		{
			// giftVo must be non-null, because its desc fills the description label.
			giftList.setListData (data);
			giftDesc.text = giftVo.desc;
		}

		public void onGetGift(GameObject go)
		{
			// Only an exactly empty string counts as missing; text made only of spaces is still
			// sent.
			if(activityInput.getText()!="")
			{
				String code = activityInput.getText();
				AppFacade.getInstance ().SendNotification("sGetGiftByCode",code); 
			}
			else
			{
				OperateAlert.getInstance ().show (LanUtil.getValue(101334));
			}
		}

		public override void dispose ()
		{
			// Resets the shared gift highlight flag and releases WelfareUtil.giftLightBg, so the
			// next time the panel opens it builds a new one. The atlas images are then cleaned
			// before the base dispose runs.
			WelfareUtil.initShowGiftBg = false;
			if (WelfareUtil.giftLightBg != null) {
				WelfareUtil.giftLightBg.Clean ();
				WelfareUtil.giftLightBg = null;
			}
			if (sp_bg!=null) sp_bg.Clean();
			
			if (panelBg!=null) panelBg.Clean();
			if (sp_title!=null) sp_title.Clean();
			base.dispose ();
		}

	}
}
