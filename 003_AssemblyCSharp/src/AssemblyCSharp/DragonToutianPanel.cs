/*
 * Lets the player pick one of six dice faces for a paid roll. Each face image is named "1" to "6".
 * A click parses that name into currentSelectIndex and moves a single shared highlight frame under
 * the clicked image. Confirming checks that a face was picked and no move is running, and asks for
 * confirmation when toutianCost is positive. It then sets the shared moving flags, sends
 * "sDragonBoatDice" with the face and closes the panel through "showTouTian" with 0, the same
 * notification the back button sends.
 */
namespace AssemblyCSharp
{
		using UnityEngine;

		public class DragonToutianPanel : BasePanel
		{
				private Button backBtn;

				private Button okBtn;

				private UIAtlasImage item1;
				private UIAtlasImage item2;
				private UIAtlasImage item3;
				private UIAtlasImage item4;
				private UIAtlasImage item5;
				private UIAtlasImage item6;


				/// <summary>
				/// -1 means no face has been picked yet; after a click it holds 1 to 6.
				/// </summary>
				private int currentSelectIndex = -1;
				private UILabel tipLabel;
		public UIAtlasSimpleBg lightBg;

				protected override void OnStart ()
				{

						base.gameObject.transform.localPosition=new Vector3 (0,0, 0);
			
						if (item1 == null) {
								item1 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "dot1", "uiatlas"), 402, -257, 67, 68);
								// The name must stay a number, because itemOnClick turns it into
								// the index sent with the dice request.
								item1.name = "1";
								item1.setLocation (346, -134, 0.1f);
								item1.onClick = itemOnClick;
								item1.setDepth (3);
						}
			
			
			
						if (item2 == null) {
								item2 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "dot2", "uiatlas"), 402, -257, 67, 68);
								item2.name = "2";
								item2.setLocation (437, -134, 0.1f);
								item2.onClick = itemOnClick;
								item2.setDepth (3);
						}
			
			
						if (item3 == null) {
								item3 = UICreate.createUIAtlasImage(base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "dot3", "uiatlas"), 402, -257, 67, 68);
            			item3.name = "3";
						item3.setLocation (526, -134, 0.1f);
						item3.onClick = itemOnClick;
								item3.setDepth (3);
						}


						if (item4 == null) {
								item4 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "dot4", "uiatlas"), 402, -257, 67, 68);
        			item4.name = "4";
						item4.setLocation (346, -215, 0.1f);
						item4.onClick = itemOnClick;
								item4.setDepth (3);
						}
			
			
			
						if (item5 == null) {
								item5 = UICreate.createUIAtlasImage(base.gameObject,
				                                     UrlManager.ModuleAtlasPath ("dragonRoad", "dot5", "uiatlas"), 402, -257, 67, 68);
               				item5.name = "5";
						item5.setLocation (437, -215, 0.1f);
						item5.onClick = itemOnClick;
								item5.setDepth (3);
						}
			
			
						if (item6 == null) {
								item6 = UICreate.createUIAtlasImage (base.gameObject, 
				                                   UrlManager.ModuleAtlasPath ("dragonRoad", "dot6", "uiatlas"), 402, -257, 67, 68);
        			item6.name = "6";
			
					item6.setLocation (526, -215, 0.1f);
					item6.onClick = itemOnClick;
					item6.setDepth (3);
						}


						if (tipLabel == null) {
				tipLabel = UICreate.createLabel(base.gameObject,"label",0,0,100,30,20);
				tipLabel.name="tipLabel";
				// Placeholder text; setCostTip at the end of OnStart replaces it with the real
				// total.
				tipLabel.text = string.Format(LanUtil.getValue(102731),6);
				tipLabel.lineWidth = 220;
					tipLabel.pivot = UIWidget.Pivot.Center;
				tipLabel.depth = 3;
				tipLabel.transform.localPosition = new Vector3 (431,-280,0);
				
		}

			if(backBtn==null)
			{
				backBtn = UICreate.createButton(base.gameObject, "button",0,0,125,60, 24) ;
				backBtn.setText(LanUtil.getValue(102732));
				backBtn.setLocation (361,-319, -10);
				backBtn.setSize(100,45);
				backBtn.name = "backBtn";
				backBtn.onClick = onBackBtnClick;
				backBtn.setDepth(3);
			}


			if(okBtn == null)
			{
				okBtn = UICreate.createButton(base.gameObject, "button" ,0,0,125,60, 24) ;
				okBtn.setText(LanUtil.getValue(102730));
				okBtn.setLocation (509,-319, -10);
				okBtn.setSize(100,45);
				okBtn.name = "okBtn";
				okBtn.onClick = onOkBtnClick;
				okBtn.setDepth(3);
			}

						setLocation(px, py, pz);
			
			setCostTip();
			


				}

		private void itemOnClick(GameObject go)
			{
			showLightBg(go.gameObject,true,-0.1f,79,0,79,0);
			// int.Parse throws if the clicked object's name is not a number, so only the six items
			// should use this handler.
			currentSelectIndex = int.Parse(go.name);
			}

			/// <summary>
			/// Creates the frame on first use and reuses it afterwards, so only one face is
			/// highlighted at a time. itemOnClick does not use the default sizes; it passes a 79 by
			/// 79 frame centred on the item.
			/// </summary>
			public void showLightBg (GameObject parent, bool isShow, float z = 0, int w = 357, int x = 147, int h = 97, int y = 0)
		{

		if(lightBg == null)
			{
			lightBg=UICreate.createUIAtlasSimpleBg(base.gameObject,UrlManager.ModuleAtlasPath("dragonRoad","kuang","uiatlas"),
			                                       397,-255,79,79,0);
		
			
			}
		
		lightBg.gameObject.transform.parent=null;
		lightBg.gameObject.transform.parent = parent.transform;
		lightBg.gameObject.SetActive (isShow);

		lightBg.setLocation(x,y,z);
		lightBg.setSize(w,h);

			lightBg.setDepth(4);

		}

		private void onBackBtnClick(GameObject go)
			{
			
				AppFacade.getInstance ().SendNotification ("showTouTian",0);
			}

			public void setCostTip()
			{
			// Unity's bool conversion skips the update when the label is missing or destroyed.
			if(tipLabel)
					{
					// Shows the sum of both costs; with glodCost 10 and toutianCost 20 the tip
					// shows 30.
					tipLabel.text = string.Format(LanUtil.getValue(102731),(DragonRoadUtil.glodCost +  DragonRoadUtil.toutianCost));
					
					}
			}

			private void onOkBtnClick(GameObject go)
			{
					if (currentSelectIndex < 0) {
							OperateAlert.getInstance ().show (LanUtil.getValue (102734));
							return;
					}
					
					if(DragonRoadUtil.isMoving)
						return;
					// A zero or negative toutianCost skips the popup and rolls straight away.
					if (DragonRoadUtil.toutianCost > 0) {
							NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup ("dragonRoad",string.Format(LanUtil.getValue (102733),(DragonRoadUtil.glodCost +  DragonRoadUtil.toutianCost)),okCallBack,null,LanUtil.getValue(102707));
					} else {
							okCallBack ();
					}
			}

			private void okCallBack ()
			{
			// isToutian marks the coming roll as a picked-face roll for any code that reads the
			// shared state.
			DragonRoadUtil.isMoving = true;
			DragonRoadUtil.isToutian = true;
					AppFacade.getInstance ().SendNotification ("sDragonBoatDice", currentSelectIndex);
					AppFacade.getInstance ().SendNotification ("showTouTian",0);
			}

				public override void dispose ()
				{
						// lightBg is released first; after any click it sits under one of the
						// items.
						if(lightBg != null){
			lightBg.Clean();
			lightBg = null;
						}
						if (item1 != null) {
								item1.Clean ();
								item1 = null;
						}
						if (item2 != null) {
								item2.Clean ();
								item2 = null;
						}
						if (item3 != null) {
								item3.Clean ();
								item3 = null;
						}
						if (item4 != null) {
								item4.Clean ();
								item4 = null;
						}
						if (item5 != null) {
								item5.Clean ();
								item5 = null;
						}
						if (item6 != null) {
								item6.Clean ();
								item6 = null;
						}

						base.dispose ();
				}


		}

}
