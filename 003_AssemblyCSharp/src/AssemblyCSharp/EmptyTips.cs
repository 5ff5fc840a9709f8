/*
 * Shows three fixed text lines and a buy button on the panel's own game object. Each widget is
 * created once in OnStart behind a null check. Clicking buy sets the mall's selected tab to
 * fashion, then sends two "menuOpen" notifications, first for "fashion" and then for "Mall".
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class EmptyTips : BasePanel
	{
		private UILabel tipsLabel1;
		private UILabel tipsLabel2;
		private UILabel tipsLabel3;

		private Button buyButton;
		
		public EmptyTips ()
		{
			
		}

		protected override void OnStart(){
			if (tipsLabel1 == null) {
				tipsLabel1 = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
				tipsLabel1.text = LanUtil.getValue (107492);	
				tipsLabel1.SetDimensions (420, 30);
				// The three lines step 30 right and 30 down each: (0,0), (30,-30), (60,-60).
				tipsLabel1.transform.localPosition=new UnityEngine.Vector3(0, 0, 0);
				tipsLabel1.depth = 1;
			}
			if (tipsLabel2 == null) {
				tipsLabel2 = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
				tipsLabel2.text = LanUtil.getValue (107493);	
				tipsLabel2.SetDimensions (400, 30);
				tipsLabel2.transform.localPosition=new UnityEngine.Vector3(30, -30, 0);
			}
			if (tipsLabel3 == null) {
				tipsLabel3 = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
				tipsLabel3.text = LanUtil.getValue (107494);	
				tipsLabel3.SetDimensions (400, 30);
				tipsLabel3.transform.localPosition=new UnityEngine.Vector3(60, -60, 0);
			}
			if (buyButton == null) {
				buyButton = UICreate.createButton(gameObject,LanUtil.getValue(100212),240,-60,125,60,24);
				buyButton.onClick = OnBuyClick;
				buyButton.setDepth(1);
			}	
		}

		/** 跳转到商城 */
		private void OnBuyClick(UnityEngine.GameObject go)
		{
			// The tab index is set before the notifications, so it is already in place when the
			// mall module opens.
			MallWindow.selectIndex = MallConfig.FASHION;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion",-1,2,null));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall",0,0,null));
		}

		public override void dispose()
		{
			base.dispose();
		}
	}
}
