/*
 * Bottom-of-screen yes/no prompt asking the player to swear a bond with their partner. Start plays
 * a drama clip and builds two clickable labels. A click sends sSworn with the answer, destroys the
 * prompt and reopens the NPC talk menu.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;


	public class SwornConfirmPanel : MonoBehaviour{
	public static SwornConfirmPanel instance;
	private UILabel label1;
	private UILabel label2;
		
		void Start()
		{
		PopupUtil.z = 15;
		PopupUtil.openNum = 0;
		instance = this;
		DramaPopup.play ("0");
		DramaPopup.instance.onPlayEnd = initUI;
		initUI(null);
	}
		
		private void initUI(GameObject g)
		{	
		gameObject.AddComponent<UIPanel>().depth=200;
		// Places the prompt near the bottom edge: with a screen height of 640, y = (-640+140)/2+35
		// = -215.
		transform.localPosition = new Vector3(0,(-GlobalVar.fullScreenHeight+140)/2+35,0);

		UILabel label = UICreate.createLabel(gameObject, string.Format(LanUtil.getValue(110701),SwornUtil.getPartnerName()), -175, 0);
		label.fontSize = 20;

		label1 = UICreate.createLabel(gameObject, LanUtil.getValue(110396), -115, -45);
		label1.transform.localScale = new Vector3(1.1f,1.1f,1f);

		label1.name = "Yes";
		label1.depth = 2;
		label2 = UICreate.createLabel(gameObject, LanUtil.getValue(110397), 52, -45);
		label2.transform.localScale = new Vector3(1.1f,1.1f,1f);
		label2.name = "No";
		label2.depth = 2;
		
		// Labels need a collider to receive UIEventListener clicks; the 50×50 box is shifted 10
		// units right.
		BoxCollider box = label1.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (10f, 0, 0);
		box.size = new Vector3 (50, 50, 0);
		UIEventListener.Get(label1.gameObject).onClick = onClick;
		box = label2.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (10f, 0, 0);
		box.size = new Vector3 (50, 50, 0);
		UIEventListener.Get(label2.gameObject).onClick = onClick;
	}

	private void onClick(GameObject g) {
		// Dispatch relies on the label names "Yes" and "No" set in initUI.
		if (g.name == "Yes") {
			// Below level 30 only a notice is shown and no sSworn is sent, but the prompt still
			// closes. Team leaders must first confirm in an alert.
			if(PlayerData.getInstance().data.lvl >= 30)
			{
				if (PlayerData.getInstance().data.teamVo.isLeager) {
					MyAlert.cancelEnable = true;
					MyAlert.getInstance().showWindow(LanUtil.getValue(110741),
					                                 () => {
						AppFacade.getInstance().SendNotification("sSworn", true);
					},
					                                 
					                                 string.Empty, null, 3400, false, 24, 400, 250);
				} 
				else
					AppFacade.getInstance().SendNotification("sSworn", true);
			}
			else 
				OperateAlert.getInstance().show(LanUtil.getValue(110737));
		}
		else
			AppFacade.getInstance().SendNotification("sSworn", false);
		instance = null; 
		Destroy(gameObject);

		AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam("npcTalk"));
	}

	private void OnDestroy() {
		instance = null;
	}
}
