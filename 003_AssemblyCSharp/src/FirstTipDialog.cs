/*
 * Shows a first-time tip dialog for an integer index whose entry comes from the "firstTips"
 * config, keyed by the index as a string. Show destroys any existing dialog, creates a new one
 * under the anchor UI, stores the index and sends hideAllMainPanel with 2. Unity then runs Start,
 * which reads the entry and builds the layout, or shows an alert and closes when the entry is
 * missing. The static instance holds the only dialog. Destroy unloads the title and illustration
 * images before destroying the object. The button closes the dialog and sends hideAllMainPanel
 * with 1, unless FactionFightingWindow is open.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FirstTipDialog : MonoBehaviour
{
    public static FirstTipDialog instance;
    private static Dictionary<string, object> _config;
    /// <summary>
    /// Loaded once on first use and cached in a static field for later calls.
    /// </summary>
    private static Dictionary<string, object> config
    {
        get
        {
            if (_config == null)
                _config = AssemblyCSharp.ConfigManager.getInstance().getMiniJson("firstTips") as Dictionary<string, object>;

            return _config;
        }
        
    }

    public int index;

    private SimpleBg title;
    private SimpleBg illustration;

    /// <summary>
    /// The lookup uses the string form of the index, so 30001 is looked up as "30001".
    /// </summary>
    public static bool IsNeedTip(int index)
    {
        return config.ContainsKey(index.ToString());
    }

    /// <summary>
    /// Destroy always leaves instance null, so the check below always passes and each call creates
    /// a new dialog.
    /// </summary>
    public static void Show(int tipIndex)
    {
        Destroy();
        if (instance == null)
        {
            instance = UICreate.create<FirstTipDialog>(DataUtils.getAnchorUIGo, 0, 0, 0);
            instance.gameObject.transform.localPosition = new Vector3(0, 0, -500);
            // The index must be set here, before Start runs, because Start reads it.
            instance.index = tipIndex;
        }
        AssemblyCSharp.AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
    }
    public static void Destroy()
    {
        if (instance != null)
        {
            if (instance.title != null)
            {
                instance.title.Unload();
            }
            if (instance.illustration != null)
            {
                instance.illustration.Unload();
            }
            GameObject.Destroy(instance.gameObject);
            instance = null;
        }
    }

    void Start()
    {


        object obj;
        // A missing entry shows an OperateAlert with the index and removes the dialog before any
        // UI is built.
        if (!config.TryGetValue(index.ToString(), out obj))
        {
            OperateAlert.getInstance().show("firstTip no index:" + index);
            Destroy();
            return;
        }
        name = "FristTipDialog";
        UIPanel uiPanel = gameObject.AddComponent<UIPanel>();
        // The depth is 100 above a freshly allocated popup depth, with render queue 3485, so the
        // dialog draws over other popups.
        uiPanel.depth = PopupUtil.getNewDepth() + 100;
        uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        uiPanel.startingRenderQueue = 3485;

        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        // The screen-sized collider catches clicks so they do not reach UI behind the dialog.
        box.size = new Vector3(Screen.width, Screen.height, 1);

        UISprite spBg = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 0, null, null, 0);
        spBg.SetDimensions(600, 400);
        spBg.depth = 0;

        UISprite spContentBg = UICreate.createUISprite(gameObject, "defaultBaseboard5", 0, 0, null, null, 0);
        spContentBg.SetDimensions(540, 250);
        spContentBg.depth = 1;

        UISprite spTitleBg = UICreate.createUISprite(gameObject, "firstTipTitleBg", 0, 155);
        spTitleBg.type = UISprite.Type.Sliced;
        spTitleBg.SetDimensions(441, 33);

        // The title image comes from firstTips/{index}.png at 230x46. The switch resizes it only
        // for the listed indexes.
        title = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("firstTips/" + index + ".png"), 0, 155, 230, 46);
        title.gameObject.name = index.ToString();
        title.depth = 2;
        switch (index)
        {
            case 30001:
                title.setSize(212, 56);
                break;
            case 30101:
                title.setSize(162, 64);
                break;
            case 30201:
                title.setSize(254, 56);
                break;
            case 30301:
                title.setSize(208, 62);
                break;
            case 30401:
                title.setSize(254, 56);
                break;
            case 40003:
                title.setSize(206, 58);
                break;
            case 40005:
                title.setSize(206, 62);
                break;
            case 40006:
                title.setSize(198, 52);
                break;
        }

        Button btnIKnow = UICreate.createButton(gameObject, LanUtil.getValue(11), 0, -160, 104, 56, 24);
        btnIKnow.onClick = OnIKnowClick;
        btnIKnow.setDepth(2);

        UILabel labContent = UICreate.createLabel(gameObject, AssemblyCSharp.JsonUtil.getString(obj, "content"), 0, 0, 100, 30, 20);
        labContent.depth = 2;
        labContent.effectStyle = UILabel.Effect.None;
        labContent.SetDimensions(500, 500);
        labContent.overflowMethod = UILabel.Overflow.ResizeHeight;
        labContent.spacingY = 3;
        labContent.pivot = UIWidget.Pivot.TopLeft;
        labContent.transform.localPosition = new Vector3(-250, 105, 0);
        {

            // A missing or zero fontSize falls back to 20.
            int fontSize = AssemblyCSharp.JsonUtil.getInt(obj, "fontSize");
            labContent.fontSize = fontSize == 0 ? 20 : fontSize;
        }

        //配图
        if (AssemblyCSharp.JsonUtil.getInt(obj, "illustration") == 1)
        {
            // The illustration loads the same image path as the title. The label then moves right
            // and narrows to 300 to make room.
            illustration = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("firstTips/" + index + ".png"), -146, 0, 220, 220);
            illustration.gameObject.name = "illustration";
            illustration.depth = 2;

            labContent.transform.localPosition = new Vector3(-30, 105, 0);
            labContent.SetDimensions(300, 500);
        }

    }
    void OnIKnowClick(GameObject go)
    {
        Destroy();
        if (FactionFightingWindow.instance == null)
            AssemblyCSharp.AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
    }



}
