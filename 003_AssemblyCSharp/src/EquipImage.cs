/*
 * Displays an equipment icon with two extras on top of the base tool image. One is a yellow "+N"
 * label for an intensify level above zero. The other, at level 8 or more on gear coloured above
 * green, is an intensify effect chosen by colour. SetValue rebuilds both each time a value is set,
 * and Unload hides the label and destroys the effect.
 */
using UnityEngine;

public class EquipImage : ToolImage
{

    UIEffect queipEffect;
    UILabel qianghuaLvl;
    string effectUrl;
    string str = "";
    /// <summary>
    /// List cells set this to false so they show only the level label.
    /// </summary>
    public bool showEffect = true;

    public EquipImage()
    {

    }

    protected override void createChildren()
    {
        base.createChildren();
    }

    protected override void SetValue(IToolVO data)
    {
        base.SetValue(data);
        if (data == null) return;
        // Any earlier effect is destroyed first, so setting a new value never stacks effects.
        if (queipEffect != null)
        {
            GameObject.Destroy(queipEffect.gameObject);
            queipEffect = null;
        }
        //强化等级
        if ((data as EquipVO).intensifyLevel > 0 && (data as EquipVO).packType != PackType.PACKTYPE_DEL)
        {
            // The label is created once and reused; later calls only reposition, update and
            // reactivate it.
            if (qianghuaLvl == null) qianghuaLvl = UICreate.createLabel(gameObject, "");
            qianghuaLvl.transform.localScale = Vector3.one;
            qianghuaLvl.pivot = UIWidget.Pivot.BottomRight;
            qianghuaLvl.transform.localPosition = new Vector3(30, 13, 0);
            // Kept four above baseDepth so it draws over the icon; setPackImageDepth reapplies the
            // same offset.
            qianghuaLvl.depth = 4 + baseDepth;
            qianghuaLvl.name = "qianghuaLvl";
            qianghuaLvl.gameObject.SetActive(true);
            qianghuaLvl.text = "[FFFF00]+" + (data as EquipVO).intensifyLevel + "[-]";
        }
        else if ((data as EquipVO).intensifyLevel == 0 && (data as EquipVO).packType != PackType.PACKTYPE_DEL)
        {
            if (qianghuaLvl != null)
            {
                qianghuaLvl.text = "";
                qianghuaLvl.gameObject.SetActive(false);
            }
        }
        //特效
        if ((data as EquipVO).intensifyLevel >= 8 && ((data as EquipVO).color) > ColorType.GREEN && showEffect)
        {
            switch ((data as EquipVO).color)
            {
                case ColorType.BLUE:
                    str = "GUI_qianghua_blue"; break;
                case ColorType.VIOLET:
                    str = "GUI_qianghua_purple"; break;
                case ColorType.ORANGE:
                case ColorType.RED:
                    str = "GUI_qianghua_gold"; break;
            }
            queipEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath(str, "effects/equipEffect"), 0, 0, 0, null);
        }
    }

    public override void setPackImageDepth(int d)
    {
        base.setPackImageDepth(d);
        if (qianghuaLvl != null)
            qianghuaLvl.depth = 4 + baseDepth;
    }


    protected override void Unload()
    {
        base.Unload();
        if (qianghuaLvl != null)
        {
            qianghuaLvl.text = "";
            qianghuaLvl.gameObject.SetActive(false);
        }
        if (queipEffect != null)
        {
            GameObject.Destroy(queipEffect.gameObject);
            queipEffect = null;
        }
    }

    public override void Clean()
    {
        base.Clean();
    }

    protected override void clickEquip()
    {
        base.clickEquip();
    }
}
