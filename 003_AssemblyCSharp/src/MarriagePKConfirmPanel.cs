/*
 * Shows a question with two clickable choices, PK and leave, in the lower part of the screen, and
 * reports the choice through the S_CoupleIsPK notification. Start builds the UI at once and also
 * sets initUI as the drama pop-up's end callback. The null checks keep a second run from creating
 * the labels again. A click sends 1 for PK or 0 otherwise, then destroys the prompt and opens the
 * npcTalk module.
 */
using UnityEngine;
using AssemblyCSharp;
public class MarriagePKConfirmPanel : MonoBehaviour
{
    public static MarriagePKConfirmPanel instance;
    private UISprite sp_BlackBg;
    private UILabel lbl_PK;
    private UILabel lbl_Leave;
    private UILabel lbl_Ask;
    void Start()
    {
        PopupUtil.z = 15;
        PopupUtil.openNum = 0;
        // Only the first instance is kept; it is cleared on click and in OnDestroy.
        if (instance == null) instance = this;
        DramaPopup.play("0");
        DramaPopup.instance.onPlayEnd = this.initUI;
        initUI(null);
    }

    private void initUI(GameObject g)
    {
        gameObject.AddComponent<UIPanel>().depth = 200;
        gameObject.name = "MarriagePKConfirmPanel";
        // With fullScreenHeight 640, y = (-640 + 140) / 2 + 35 = -215.
        transform.localPosition = new Vector3(0, (-GlobalVar.fullScreenHeight + 140) / 2 + 35f, 0);
        if (lbl_Ask == null)
        {
            lbl_Ask = UICreate.createLabel(this.gameObject, LanUtil.getValue(110584), -112, 0, 100, 30, 20);
            lbl_Ask.name = "Ask";
            lbl_Ask.fontSize = 20;
            lbl_Ask.depth = 2;
        }
        if (lbl_PK == null)
        {
            lbl_PK = UICreate.createLabel(this.gameObject, LanUtil.getValue(110396), 52, -45, 100, 30, 20);
            lbl_PK.transform.localScale = new Vector3(1.1f, 1.1f, 1);
            lbl_PK.name = "PK";
            lbl_PK.depth = 2;

            #region  点击事件   碰撞检测
            BoxCollider _bc = lbl_PK.gameObject.AddComponent<BoxCollider>();
            // The center is shifted 40 right and the size is 100 by 40, so the click area spans x
            // from -10 to 90 relative to the label.
            _bc.center = new Vector3(40, 0, 0);
            _bc.size = new Vector3(100, 40, 0);
            UIEventListener.Get(lbl_PK.gameObject).onClick = this.onClick;
            #endregion
        }

        if (lbl_Leave == null)
        {
            lbl_Leave = UICreate.createLabel(this.gameObject, LanUtil.getValue(110397), -115, -45, 100, 30, 20);
            lbl_Leave.transform.localScale = new Vector3(1.1f, 1.1f, 1);
            lbl_Leave.name = "lbl_Leave";
            lbl_Leave.depth = 2;

            #region  点击事件   碰撞检测
            BoxCollider _bc = lbl_Leave.gameObject.AddComponent<BoxCollider>();
            _bc.center = new Vector3(40, 0, 0);
            _bc.size = new Vector3(100, 40, 0);
            UIEventListener.Get(lbl_Leave.gameObject).onClick = this.onClick;
            #endregion
        }
    }


    private void onClick(GameObject g)
    {
        // Clicks are told apart by GameObject name, so renaming "PK" would make that label report
        // 0.
        if (g.name == "PK") AppFacade.getInstance().SendNotification("S_CoupleIsPK", 1);
        else AppFacade.getInstance().SendNotification("S_CoupleIsPK", 0);

        instance = null;
        Destroy(gameObject);

        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", 0, 2));
    }

    void OnDestroy()
    {
        instance = null;
    }

}
