/*
 * Shows a yes/no prompt as a static singleton. Start closes all popups, resets PopupUtil's depth
 * and count, plays drama "0" and builds the UI 0.2 s later. Either answer opens "npcTalk"; "Yes"
 * also opens "loopTaskWindow" when the player is level 32 or higher. The panel then destroys
 * itself, and OnDestroy clears instance.
 */
using UnityEngine;

public class LoopTaskConfirmPanel : MonoBehaviour
{
	public static LoopTaskConfirmPanel instance;
	private UILabel label1;
	private UILabel label2;
	private void Start ()
	{
		PopupUtil.closeAllWin();
		PopupUtil.z = 15;
		PopupUtil.openNum = 0;
		instance = this;
		DramaPopup.play("0");//--特别显示层导致 新手指引不可见
		DramaPopup.instance.onPlayEnd = onOver;
		Invoke("initUI",0.2f);
	}

	private void onOver(GameObject g){

	}

	private void initUI(){
		gameObject.name = "LoopTaskConfirmPanel";
		gameObject.AddComponent<UIPanel>().depth = 500;
		gameObject.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		gameObject.GetComponent<UIPanel>().startingRenderQueue = 4500;
		// Places the panel near the bottom edge: with fullScreenHeight 640, y is (-640 + 140) / 2
		// + 35 = -215.
		transform.localPosition = new Vector3(0,(-AssemblyCSharp.GlobalVar.fullScreenHeight + 140f)/2 + 35,0);


		UICreate.createLabel(gameObject,LanUtil.getValue(110376),-175,0,100,30).fontSize = 20;//--你确定要进行高级试炼吗?
		label1 = UICreate.createLabel(gameObject,LanUtil.getValue(110377),-115,-60,100,30);//--是
		label1.transform.localScale = new Vector3(1.1f,1.1f,1);
		label1.name = "Yes";
		label2 = UICreate.createLabel(gameObject,LanUtil.getValue(110378),52,-60,100,30);//--否
		label2.transform.localScale = new Vector3(1.1f,1.1f,1);
		label2.name = "No";
		BoxCollider collider2 = label1.gameObject.AddComponent<BoxCollider>();
		collider2.center = new Vector3(35,0,0);
		collider2.size = new Vector3(85,50,0);
		UIEventListener.Get(label1.gameObject).onClick = onClick;
		collider2 = label2.gameObject.AddComponent<BoxCollider>();
		collider2.center = new Vector3(45,0,0);
		collider2.size = new Vector3(100,50,0);
		UIEventListener.Get(label2.gameObject).onClick = onClick;
	}

	/// <summary>
	/// The two labels are told apart by the names "Yes" and "No"; npcTalk opens for both before the
	/// Yes check.
	/// </summary>
	private void onClick(GameObject g){
		AssemblyCSharp.AppFacade.getInstance().SendNotification("menuOpen",new AssemblyCSharp.ModuleParam("npcTalk",-1,2));
		if(g.name == "Yes")
		{
			if(AssemblyCSharp.PlayerData.getInstance().data.lvl >= 32)
				AssemblyCSharp.AppFacade.getInstance().SendNotification("menuOpen",new AssemblyCSharp.ModuleParam("loopTaskWindow",0,0));
		}
		Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		instance = null;
	}

}
