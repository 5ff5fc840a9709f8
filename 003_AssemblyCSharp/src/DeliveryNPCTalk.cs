/*
 * A lazily created, single popup on the main UI that offers to start a self delivery. GetInstance
 * gives it its own UIPanel at a new popup depth, and Show adds the two buttons once. Confirming
 * closes all popups, reopens the NPC talk view and opens SelfDeliveryWindow; cancelling only
 * reopens the NPC talk view. Both paths then destroy the popup.
 */
using UnityEngine;
using AssemblyCSharp;

public class DeliveryNPCTalk : MonoBehaviour {
	private static DeliveryNPCTalk instance;
	public static DeliveryNPCTalk GetInstance(){
		if (instance == null) {
			instance = UICreate.create<DeliveryNPCTalk>(DataUtils.getMainUIGo,0,0);
			instance.gameObject.name = "DeliveryNPCTalk";
			instance.gameObject.AddComponent<UIPanel>().depth = PopupUtil.getNewDepth();
		}
		return instance;
	}

	private Button OKBtn;
	private Button cancleBtn;

	void OnOKBtnClick(GameObject obj){
		PopupUtil.closeAllWin ();
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk",2));
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("SelfDeliveryWindow"));
		DistroySubviews ();
	}

	void OnCancleBtnClick(GameObject obj){
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk",2));
		DistroySubviews ();
	}

	public void Show(){
		if (OKBtn == null) {
			OKBtn = UICreate.createButton(gameObject,LanUtil.getValue(102411),-90,-290,180,50,24);
			OKBtn.setDepth(10);
			OKBtn.onClick = OnOKBtnClick;
		}
		if (cancleBtn == null) {
			cancleBtn = UICreate.createButton (gameObject,LanUtil.getValue(102412),133,-290,180,50,24);
			cancleBtn.setDepth(10);
			cancleBtn.onClick = OnCancleBtnClick;
		}
	}
	public void DistroySubviews(){
		OKBtn = null;
		cancleBtn = null;
		// Clearing the static reference makes the next GetInstance call build a fresh object.
		instance = null;
		Destroy (gameObject);
	}
}
