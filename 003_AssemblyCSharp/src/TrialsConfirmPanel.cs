/*
 * Plays drama popup "21". When it ends, builds a depth-200 panel with a title label and two
 * clickable labels near the bottom of the screen. Clicking either label closes the panel, sends
 * "menuOpen" and opens a TrialsInfoPanel.
 */
using UnityEngine;
using AssemblyCSharp;

public class TrialsConfirmPanel : MonoBehaviour
{
	private UILabel label1;
	private UILabel label2;
	
	private void Start()
	{
		DramaPopup.play("21");
		DramaPopup.instance.onPlayEnd = initUI;
	}
	
	private void initUI(GameObject g)
	{
		this.gameObject.AddComponent<UIPanel>().depth = 200;
		// The y offset is (-fullScreenHeight + 140)/2 + 35. With a height of 640 that gives -215.
		transform.localPosition = new Vector3(0, (-GlobalVar.fullScreenHeight + 140f)/2f + 65 - 30, 0);
		
		UILabel label = UICreate.createLabel(gameObject, LanUtil.getValue("100112"), -80, 0, 100, 30);
		label.fontSize = 20;
		label1 = UICreate.createLabel(gameObject, LanUtil.getValue("100113"), -155 + 40, -45, 100, 30);
		label1.transform.localScale = new Vector3(1.1f, 1.1f, 1);
		label2 = UICreate.createLabel(gameObject, LanUtil.getValue("100114"), 52, -45, 100, 30);
		label2.transform.localScale = new Vector3(1.1f, 1.1f, 1);
		
		// The labels need a BoxCollider to receive NGUI clicks. Both share onClick, so the two
		// choices act alike.
		BoxCollider col = label1.gameObject.AddComponent<BoxCollider>();
		col.center = new Vector3(40,0,0);
		col.size = new Vector3(164, 50, 0);
		UIEventListener.Get(label1.gameObject).onClick = onClick;
		
		col = label2.gameObject.AddComponent<BoxCollider>();
		col.center = new Vector3(27,0,0);
		col.size = new Vector3(164, 50, 0);
		UIEventListener.Get(label2.gameObject).onClick = onClick;
	}
	
	private void onClick(GameObject g)
	{
		Destroy(this.gameObject);
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk",-1,2));
		UICreate.create<TrialsInfoPanel>(DataUtils.getMainUIGo);
	}
}
