/*
 * Shows a two-button choice overlay as a lazily created singleton under the main UI object, in its
 * own UIPanel at depth 200 so it sits above it. GetInstance creates the object, and Show adds the
 * buttons if they are missing. Both buttons send a "menuOpen" notification for "npcTalk"; the OK
 * button also opens "factionExpressCarWindow". Either click then destroys the view and clears the
 * singleton, so the next GetInstance builds a new one.
 */
using UnityEngine;
using AssemblyCSharp;

public class FECarChooseView : MonoBehaviour {
    private static FECarChooseView instance;

    private Button OKButton;
    private Button cancleButton;
    public static FECarChooseView GetInstance()
    {
        if (instance == null)
        {
			instance = UICreate.create<FECarChooseView>(DataUtils.getMainUIGo, 0f, 0f, 0f);
            instance.gameObject.name = "FECarChooseView";
            instance.gameObject.AddComponent<UIPanel>().depth = 200;
        }
        return instance;
    }

    private void OnOKButtonClick(GameObject obj)
    {
        AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("npcTalk", 2, 0));
        AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("factionExpressCarWindow", 0, 0));
        DistroySubviews();
    }

    private void OnCancleButtonClick(GameObject obj) {
        AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("npcTalk", 2, 0));
        DistroySubviews();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        if (OKButton == null)
        {
            OKButton = UICreate.createButton(gameObject, LanUtil.getValue(102411), -90, -290, 180, 50, 24);
            OKButton.onClick = OnOKButtonClick;
        }

        if (cancleButton == null)
        {
            cancleButton = UICreate.createButton(gameObject, LanUtil.getValue(102412), 133, -290, 180, 50, 24);
            cancleButton.onClick = OnCancleButtonClick;
        }
    }

    public void DistroySubviews()
    {
        // Clearing the static instance before Destroy makes GetInstance create a new object rather
        // than return the destroyed one.
        OKButton = null;
        cancleButton = null;
        instance = null;
        GameObject.Destroy(gameObject);
    }
}
