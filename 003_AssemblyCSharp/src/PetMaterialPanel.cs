/*
 * Shows a clickable underlined text label that sends the player somewhere to get materials. Color,
 * position and effect style set before Start are kept in fields and applied when Start creates the
 * label; after that the setters change the label directly. The value from setType chooses the
 * route taken on click.
 */
using UnityEngine;
using AssemblyCSharp;

public class PetMaterialPanel : MonoBehaviour {

    UILabel descLabel;
    private Vector3 descPos = Vector3.zero;
    private Color color = Color.yellow;
    private bool showUnderLine = false;
    private UILabel.Effect textEffectStyle = UILabel.Effect.Shadow;

    private int _type = 0;

	void Start () {
         descLabel = UICreate.createLabel(gameObject, "[u]" + LanUtil.getValue("105472") + "[/u]", 0, 0, 80, 20, 20);
         descLabel.color = color;
         UIEventListener uil = descLabel.gameObject.AddComponent<UIEventListener>();
         uil.onClick = clickHandler;
         descLabel.transform.localPosition = descPos;
         descLabel.effectStyle = textEffectStyle;
         if (showUnderLine)
             descLabel.text = "[u]" + descLabel.text + "[/u]";

         // NGUI delivers clicks only to objects with a collider, so a collider sized to the label
         // is added.
         BoxCollider bc = NGUITools.AddWidgetCollider(descLabel.gameObject);
         UIEventListener uilClick = UIEventListener.Get(descLabel.gameObject);
         uilClick.onClick = clickHandler;
	}

    public void setType(int type)
    {
        _type = type;
    }

    private void clickHandler(GameObject g)
    {
        int temp = PlayerData.getInstance().data.lvl;
        // Type 2 presets SelectFuBenId, then opens fuBenList followed by cutePet; nothing is sent
        // when IsOpenedFunction returns false.
        if (_type == 2)
        {
            //技能书入口   20400
            if (MainWinUtil.IsOpenedFunction("20400", true))
            {
                FuBenListWindow.SelectFuBenId = 20400;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList", 0, 0, null));
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", -1, 2, null));

            }
        }
        else
        {
            // Any other type needs role level 30 and an available activity 100000002; failing
            // either check shows the same alert text.
            if (temp < 30)   
            {
                OperateAlert.getInstance().show(LanUtil.getValue("105473"));
            }
            else if (ActivityUtil.canJumpToActivityWindow(100000002))
            {
                ActivityWindow.activityId = 100000002;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", 0, 0, null));
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mount", -1, 2, null));
            }
            else
            {
                OperateAlert.getInstance().show(LanUtil.getValue("105473"));
            }
        }

    }

    public void setColor(Color color)
    {
        this.color = color;
        if (descLabel != null)
            descLabel.color = this.color;
    }

    public void setUnderLine(bool isShowUnderLine)
    {
        showUnderLine = isShowUnderLine;
        if (descLabel != null)
            descLabel.text = "[u]" + descLabel.text + "[/u]";
    }

    public void setEffectStyle(UILabel.Effect effect)
    {
        textEffectStyle = effect;
        if (descLabel != null)
            descLabel.effectStyle = textEffectStyle;
    }

    public void dispose()
    {
        if (descLabel != null)
        {
            // Destroys the label component and clears the reference, so later setter calls only
            // update the stored fields.
            Destroy(descLabel);
            descLabel = null;
        }
    }

    /// <summary>
    /// Before Start only descPos is stored; afterwards the label moves but descPos is left as it
    /// was.
    /// </summary>
    public void setVPositon(Vector3 vpos)
    {
        if (descLabel != null)
        {
            descLabel.transform.localPosition = vpos;
        }
        else
        {
            descPos = vpos;
        }
    }

}
