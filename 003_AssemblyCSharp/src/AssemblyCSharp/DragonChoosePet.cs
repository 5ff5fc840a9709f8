/*
 * Shows three pet images and a start button. One click sends a begin request and starts a
 * highlight that steps through the three pets every 0.15 seconds. The chosen index arrives
 * separately through rSelectPetIndex. The cycle stops only after at least 16 ticks, on the tick
 * where the rotating index equals that value, and then sends a notification. UI pieces are created
 * only when their fields are null, and dispose releases the pet images and the atlas background.
 */
namespace AssemblyCSharp
{
		using UnityEngine;

		public class DragonChoosePet : BasePanel
		{
		/// <summary>
		/// Holds -1 until rSelectPetIndex supplies the chosen pet. The values 0, 1 and 2 match
		/// item1 to item3.
		/// </summary>
		private int serverSelectIndex = -1;
				private CustomInlayButton beginBtn;
				private UISprite bg;
				private UIAtlasImage item1;
				private UIAtlasImage item2;
				private UIAtlasImage item3;
				private bool isMoving;
				private int currentSelectIndex;
				private int totalIndex;
				/// <summary>
				/// Set by the first click and never cleared in this class, so the start button acts
				/// only once per panel.
				/// </summary>
				private bool isBegin;
				private UILabel lbl;
			private UIAtlasSimpleBg myBg2;
				protected override void OnStart ()
				{
			myBg2 = UICreate.createUIAtlasSimpleBg(base.gameObject,UrlManager.ModuleAtlasPath("dragonRoad","di","uiatlas"),13,13,798,353,0);

			myBg2.setDepth(1);
						if (bg == null) {
								bg = UICreate.createUISprite (base.gameObject, "defaultBaseboard5", 12, -7, null, null, 0);
			bg.SetDimensions(774,290);

			bg.depth = 2;

			// The label is parented to bg, so its position is relative to the baseboard.
			lbl = UICreate.createLabel(bg.gameObject, "",0,0,100,30,20);

			lbl.fontSize = 20;
			lbl.pivot = UIWidget.Pivot.Left;
			lbl.transform.localPosition = new Vector3(-185,0);
			lbl.effectStyle = UILabel.Effect.None;
			lbl.text = LanUtil.getValue(102722);
			lbl.depth = 3;
						}

						if (item1 == null) {
								item1 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "pet1", "uiatlas"), 402, -257, 73, 73);
								item1.setLocation (-100, 83, 0);
								item1.setDepth (3);
						}

						if (item2 == null) {
								item2 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "pet2", "uiatlas"), 402, -257, 73, 73);
								item2.setLocation (19, 83, 0);
								item2.setDepth (3);
						}

						if (item3 == null) {
								item3 = UICreate.createUIAtlasImage (base.gameObject, UrlManager.ModuleAtlasPath ("dragonRoad", "pet3", "uiatlas"), 402, -257, 73, 73);
								item3.setLocation (137, 83, 0);
								item3.setDepth (3);
						}

						if (beginBtn == null) {
			beginBtn = UICreate.createCustomInlayButton(base.gameObject, "beginBtn", "btnNormal","btnPress", "",0,0,  onBeginBtnClick,"dragonRoad", false);
			beginBtn.fontSize = 24;
			beginBtn.setText(LanUtil.getValue(102723), true);
			beginBtn.setTextlabelPosition(Vector3.zero);
			beginBtn.setTextlabelColor(Color.white);
			beginBtn.setSize(120,55);
			beginBtn.onClick = onBeginBtnClick;
			beginBtn.setLocation (19, -81, -10);
			beginBtn.setDepth (5);
						}
			// Runs last because the guide points at beginBtn, which must exist by now.
			checkNewbie();
				}

		private void checkNewbie()
		{
			if(NewBieUtil.IsGuiding())
			{
				NewBieUtil.ShowGuiding(beginBtn,NewBieUtil.GuideOver,1,0.01f);
			}
		}

				private void beginSelectAnimation ()
				{
						if (isMoving)
								return;
						isMoving = true;
						currentSelectIndex = 0;
						totalIndex = 0;
						// The first tick comes after 0.15 s, then one every 0.15 s until goEffect
						// cancels itself.
						InvokeRepeating ("goEffect", 0.15f, 0.15f);
				}

				private void goEffect ()
				{

						totalIndex++;
						// The stop check runs before the highlight, so the stopping tick still
						// lights the chosen pet. Example with serverSelectIndex 1: tick 16 has
						// index 0 and tick 17 has index 1, so the cycle ends on tick 17, about
						// 2.55 s after the click.
						if (totalIndex > 15 && currentSelectIndex == serverSelectIndex) {
								CancelInvoke ("goEffect");
				AppFacade.getInstance().SendNotification("choosePetOverDragonRoad");
						}


						if (currentSelectIndex == 0) {
								FriendUtil.showLightBg (item1.gameObject, true, 0, 100, 0, 100, -3, NGUITools.CalculateNextDepth(base.gameObject));
						} else if (currentSelectIndex == 1) {

								FriendUtil.showLightBg (item2.gameObject, true, 0, 100, 0, 100, -3, NGUITools.CalculateNextDepth(base.gameObject));
						} else {

								FriendUtil.showLightBg (item3.gameObject, true, 0, 100, 0, 100, -3, NGUITools.CalculateNextDepth(base.gameObject));
						}
						currentSelectIndex ++;
						if (currentSelectIndex > 2)
								currentSelectIndex = 0;
				}

				public void rSelectPetIndex (int index)
				{
						serverSelectIndex =  index;
				}

				private void onBeginBtnClick (GameObject btn)
				{
						if (isBegin)
								return;
						isBegin = true;
		AppFacade.getInstance().SendNotification ("sBeginDragonRoad",1);	
						beginSelectAnimation ();
				}

				public override void dispose ()
				{
						if (item1 != null) {
								item1.Clean ();
								item1 = null;
						}
						if (item2 != null) {
			item2.Clean();
								item2 = null;
						}
						if (item3 != null) {
								item3.Clean ();
								item3 = null;
						}
						if (myBg2 != null) {
								myBg2.Clean ();
								myBg2 = null;
						}
						base.dispose ();
				}
		}
}
