/*
 * Asks the player to accept a marriage from the partner named in MarryUtil, using Yes and No
 * labels in the lower part of the screen. The answer goes out as sResponseMarry with 1 or 0, which
 * MarryCommand parses from its text and passes to MarryProxy. The panel then destroys itself and
 * reopens npcTalk.
 */
using UnityEngine;
using AssemblyCSharp;
public class MarryConfirmPanel : MonoBehaviour
{
    public static MarryConfirmPanel instance;

    private UILabel label1;
    private UILabel label2;

    void Start ()
	{
        PopupUtil.z = 15;
        PopupUtil.openNum = 0;
        // Unlike MarriagePKConfirmPanel, the latest instance always replaces the static one.
        instance = this;
        DramaPopup.play("0");
        DramaPopup.instance.onPlayEnd = this.initUI;
        initUI(null);
    }

	/// <summary>
	/// Runs from Start and again as the drama pop-up's end callback. The labels here are not
	/// null-guarded, so each run creates a new set.
	/// </summary>
	private void initUI(GameObject g)
	{
        gameObject.AddComponent<UIPanel>().depth = 200;
        transform.localPosition = new Vector3(0, (-GlobalVar.fullScreenHeight + 140) / 2 + 35f, 0);
        UILabel lbl = UICreate.createLabel(this.gameObject, string.Format(LanUtil.getValue(110395), MarryUtil.partnerName), -175, 0, 100, 30, 20);
        lbl.fontSize = 20;

        label1 = UICreate.createLabel(this.gameObject, LanUtil.getValue(110396), -115, -45, 100, 30, 20);
        label1.transform.localScale = new Vector3(1.1f, 1.1f, 1);
        label1.name = "Yes";
        label1.depth = 2;

        label2 = UICreate.createLabel(this.gameObject, LanUtil.getValue(110397), 52, -45, 100, 30, 20);
        label2.transform.localScale = new Vector3(1.1f, 1.1f, 1);
        label2.name = "No";
        label2.depth = 2;

        BoxCollider _bc = label1.gameObject.AddComponent<BoxCollider>();
        // Each click area is 50 by 50 around a point 10 units right of the label origin.
        _bc.center = new Vector3(10, 0, 0);
        _bc.size = new Vector3(50, 50, 0);
        UIEventListener.Get(label1.gameObject).onClick = this.onClick;


        _bc = label2.gameObject.AddComponent<BoxCollider>();
        _bc.center = new Vector3(10, 0, 0);
        _bc.size = new Vector3(50, 50, 0);
        UIEventListener.Get(label2.gameObject).onClick = this.onClick;
    }

    private void onClick(GameObject g)
    {
        if (g.name == "Yes") AppFacade.getInstance().SendNotification("sResponseMarry", 1);
        else AppFacade.getInstance().SendNotification("sResponseMarry", 0);
        instance = null;
        Destroy(gameObject);
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", -1, 2));
    }

    void OnDestroy()
    {
        instance = null;
    }
}
