/*
 * Builds the dice panel: a bowl background, a paid-roll button, a free-roll button, two cost
 * labels and an asynchronously loaded ball effect. Both buttons check the shared DragonRoadUtil
 * state before acting. The paid one sends "showTouTian" to open the pick panel. The free one sends
 * "sDragonBoatDice" with 0, first asking the player to pay to clear the cooldown when the pet has
 * no HP. When a result arrives, beginRoll plays the throw clip and, 0.7 s later, the idle clip for
 * the rolled number.
 */
namespace AssemblyCSharp
{
		using UnityEngine;

		public class DragonRollPanel : BasePanel
		{

				public Button freeImage;

				public Button toutianImage;


			public UILabel glodCostLabel;

			public UILabel toutianCostLabel;

			private UIAtlasSimpleBg myBg;

		private GameObject freeEffect;

		/// <summary>
		/// Set on the first showFreeEffect call and not reset in this class, so the free effect is
		/// loaded at most once per panel.
		/// </summary>
		private bool isLoadFreeeffect;

				private GameObject ballEffect;
				private GameObject avatar;
				private int currentRollIndex;

				protected override void OnStart ()
				{
			
			base.gameObject.transform.localPosition=new Vector3 (0,0, 0);
			

			myBg = UICreate.createUIAtlasSimpleBg(base.gameObject,UrlManager.ModuleAtlasPath("dragonRoad","bowl","uiatlas"),
			                                      397,-255,299,216,0);

			myBg.setLocation(588,-188,-0.2f);

			myBg.setDepth(3);


						if (toutianImage == null) {
				toutianImage = UICreate.createButton(base.gameObject, LanUtil.getValue(102724), 0, 0,125,60,24) ;
				toutianImage.setSize(110,50);
					
			

				toutianImage.setLocation (490, -309, 0);
			toutianImage.onClick = toutianOnClick;
				toutianImage.setDepth (4);
						}



						if (freeImage == null) {
				freeImage = UICreate.createButton(base.gameObject, LanUtil.getValue(102725),0,0,125,60, 24);

				freeImage .setSize(140,50);
			
				freeImage.setLocation (688, -309, 0);
			freeImage.onClick = freeOnlick;
				freeImage.setDepth (4);
				
			
						}



			if (toutianCostLabel == null) {
				toutianCostLabel = UICreate.createLabel (base.gameObject, "label", 0, 0, 100, 30, 20);
				toutianCostLabel.depth=4;
				toutianCostLabel.name = "toutianCostLabel";
				toutianCostLabel.lineWidth = 150;
				toutianCostLabel.text = LanUtil.getValue(102726);
				// Overrides the depth of 4 set above and places the label above the panel's
				// current widgets.
				toutianCostLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
				toutianCostLabel.transform.localPosition = new Vector3 (442,-347,0);
		}

		if(glodCostLabel == null){
			glodCostLabel = UICreate.createLabel (base.gameObject, "label", 0, 0, 100, 30, 20);
			glodCostLabel.depth=4;
			glodCostLabel.name = "glodCostLabel";
		glodCostLabel.transform.localScale=new Vector3(1,1,1);
			glodCostLabel.lineWidth = 150;
			glodCostLabel.text =  "";
			glodCostLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
			glodCostLabel.transform.localPosition = new Vector3 (623,-346);
		}


						// Asynchronous load. prepareLoad builds the ball once the bundle arrives,
						// so avatar and ballEffect stay null until then.
						LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("500000023", "effects"), prepareLoad, null, null, null, 2);
						setLocation(px, py, pz);
				checkNewbie();
				}

		private void checkNewbie()
		{
			if(NewBieUtil.IsGuiding())
				NewBieUtil.ShowGuiding(freeImage,NewBieUtil.GuideOver,1,0.01f);
		}

		public void freeLoad(LoadParam param){
			freeEffect = Instantiate(param.assetbundle.Load("GUI_tianDiBaoKu")) as GameObject;
				freeEffect.transform.parent = base.gameObject.transform;
			freeEffect.transform.localPosition = new Vector3 (842,-187,-10);
			freeEffect.transform.localScale = new Vector3 (1,1,1);
			LoadManager.getInstance().removeResource(param.url);
		}

		public void showFreeEffect(){
			if(isLoadFreeeffect)
				return;
			isLoadFreeeffect = true;
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_tianDiBaoKu", "effects"), freeLoad, null, null, null, 2);
		}

		public void rNewBieClick(){
		freeOnlick(null);
		}


				public void prepareLoad (LoadParam param)
				{
						// avatar is the holder that rolling moves and rotates. ballEffect sits at
						// its local origin, so it follows.
						avatar =   UICreate.createGameObject(base.gameObject, 640, -250,-1);

						avatar.transform.localScale = new Vector3 (200, 200, 200);
				
						ballEffect = Instantiate (param.assetbundle.Load ("500000023")) as GameObject;
						ballEffect.transform.parent = avatar.transform;
						ballEffect.transform.localPosition = Vector3.zero;
						ballEffect.transform.localScale = new Vector3 (1, 1, 1);
						ballEffect.name = "ballEffect";

						ballEffect.animation.playAutomatically = true;
						ballEffect.animation.wrapMode = WrapMode.PingPong;
						// Only direct children get this render queue value; deeper descendants
						// keep their own.
						for (int i = 0; i < ballEffect.transform.childCount; i++) {
								ballEffect.transform.GetChild (i).renderer.material.renderQueue = 3400;
						}

						// After 0.8 s the ball is placed in its resting pose and plays "wait2".
						Invoke ("attack", 0.8f);

			LoadManager.getInstance().removeResource(param.url);
						
				}


		public void disposeBallEfect(){
			
			if (ballEffect!=null)
			{
				GameObject.Destroy (ballEffect);
				ballEffect = null;
			}
		}

		private void attack ()
		{

				rolling (false);
				avatar.transform.localRotation = Quaternion.Euler (new Vector3 (333, 309, 24));
			ballEffect.gameObject.SetActive(true);
			ballEffect.animation.Play ("wait2");
		}
		
		private void toutianOnClick(GameObject go)
		{
		if(DragonRoadUtil.isGameOver)
			{
				OperateAlert.getInstance ().show (LanUtil.getValue (102710));
				return;
			}

		if(DragonRoadUtil.petHp==0 && DragonRoadUtil.cdTime<=-1){
			OperateAlert.getInstance ().show (LanUtil.getValue (102727));
			return;
		}

		if(DragonRoadUtil.toutianCost == -1)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(102728));
			return;
		}
		
			AppFacade.getInstance ().SendNotification ("showTouTian",1);
		
		
		
		}

				private void freeOnlick (GameObject go)
				{
						if (DragonRoadUtil.isGameOver) {
								OperateAlert.getInstance ().show (LanUtil.getValue (102710));
								return;
						}

						// A roll already in progress is ignored without a message, unlike the
						// game-over case.
						if (DragonRoadUtil.isMoving) {
								return;
						}

		

		// With no HP and cdTime at -1 or below, the roll is refused. With no HP and a positive
		// cdMoney, the player must confirm paying it, and okCallBack runs only on confirm.
		if(DragonRoadUtil.petHp==0 && DragonRoadUtil.cdTime<=-1){
			
			OperateAlert.getInstance ().show (LanUtil.getValue (102727));
			return;
		}

		if(DragonRoadUtil.petHp==0 && DragonRoadUtil.cdMoney > 0){
			NoMoreTipsWindow.boxShow = true;
			NoMoreTipsWindow.showPopup("dragonRoad",string.Format(LanUtil.getValue (102706),DragonRoadUtil.cdMoney),okCallBack,null,LanUtil.getValue(102707));
		}else{
			okCallBack();
		}

						// Runs after either branch, even while the popup is still open, but not
						// after the early returns above.
						if (freeEffect != null) {
								Destroy (freeEffect);
						}

		}
		
		private void okCallBack ()
		{
			// Checked again because okCallBack can run later, from the popup's confirm.
			if(DragonRoadUtil.isMoving)
				return;
			DragonRoadUtil.isMoving = true;
			
						
		// The cooldown-clearing request goes out before the dice request.
		if(DragonRoadUtil.petHp==0 && DragonRoadUtil.cdMoney > 0){
			AppFacade.getInstance().SendNotification("sClearCoolTimeRoad");
		}

						// Body 0 marks a free roll. DragonToutianPanel sends the picked face, 1 to
						// 6, through the same notification.
						AppFacade.getInstance ().SendNotification ("sDragonBoatDice", 0);
						

		}

				private void go ()
				{
						rolling (false);
						ballEffect.animation.Play ("wait" + currentRollIndex);
						avatar.transform.localRotation = Quaternion.Euler (new Vector3 (333, 309, 24));
				}



				/// <summary>
				/// Requires prepareLoad to have run. Calling it again within 0.7 s restarts the
				/// timer, so only the latest index's clip plays. Example: index 4 plays "attack"
				/// now and "wait4" after 0.7 s.
				/// </summary>
				public void beginRoll (int index)
				{
						currentRollIndex = index;
						rolling (true);
						ballEffect.animation.Play ("attack");
						CancelInvoke ("go");
						Invoke ("go", 0.7f);
				}

				private void rolling (bool isRoll)
				{
						if (isRoll) {
								avatar.transform.localRotation = Quaternion.Euler (new Vector3 (1, 1, 1));
								avatar.transform.localPosition = new Vector3 (640, -250, -80);
						} else {
								// The resting branch only moves the avatar; callers set the
								// resting rotation afterwards.
								avatar.transform.localPosition = new Vector3 (584, -223, -80);

						}
			
				}
		
		public override void dispose ()
		{
			if (freeEffect != null) {
				Destroy (freeEffect);
			}
			
		
			
			if (avatar != null) {
				Destroy (avatar);
			}

		
			if (ballEffect != null) {
				Destroy (ballEffect);
			}

			if(myBg != null){
			myBg.Clean();
			myBg = null;
			}
			base.dispose();
		}
		}
}
