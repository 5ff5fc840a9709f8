/*
 * Builds and lays out the tooltip body for an ordinary item inside an ItemDetailWindow.
 * initComponet creates the sprites and labels, and setDatas fills them from a ToolVO. setDatas
 * stacks them top to bottom, using containMAXHeight as a negative y cursor that starts at -140 and
 * moves down by each label's printed height. A setDatas call that arrives before the widgets exist
 * is stored and replayed when initComponet finishes. The cursor's final absolute value sizes the
 * window background and is what getHeight returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalItem : BasePanel {

    /// <summary>
    /// Set true at the end of initComponet; until then setDatas only stores its arguments.
    /// </summary>
    public bool isCreate;
    private bool isWaiting = false;
    private UISprite bgSprite;
    private UISprite nameBg;

    private UILabel itemNameText;
    private UILabel itemLvlText;

    private UILabel itemDesText;
    private UILabel itemAttributeText;
    private UILabel itemBindText;
    private UILabel itemPriceText;
    private ToolImage itemImage;
    /// <summary>
    /// Running y cursor, negative downward; setDatas only adds to it and never resets it.
    /// </summary>
    public int containMAXHeight = -140;
    private UISprite moneySprite;
    private UILabel itemlistDes;
    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private int thisID;
    private GameObject go;
    /// <summary>
    /// Holds data passed before creation so initComponet can replay it; cleared once applied.
    /// </summary>
    private ToolVO tempData = null;

    /// <summary>
    /// Window being laid out; kept only until setDatas finishes, or until a deferred call is
    /// replayed.
    /// </summary>
    private ItemDetailWindow flawin;
    private UILabel defence = null;
    private UILabel tenacity = null;
    private UILabel dodge = null;
    /// <summary>
    /// Unity calls Start before the object's first Update, so the widgets are built on the first
    /// active frame.
    /// </summary>
    void Start()
    {
        initComponet();
    }
    public void initComponet()
    {

         nameBg = UICreate.createUISprite(gameObject, "titleBg2", 175.0f, -25.0f);
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;
        //名字背景

        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
        // The TopLeft pivot lets the background grow right and down from (15,-42) when setDatas
        // resizes it.
        bgSprite.pivot = UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15, -42);
        bgSprite.name = "bg";

        bgSprite.depth = 0;

        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100,30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(175, -25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;
        // Item icon at (65,-90), with the count hidden.
        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(65, -90, 0);
        go.name = "itemImage";
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable = false;

        separatorSprite1 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite1.name = "separatorSprite1";
        separatorSprite1.transform.localPosition = new Vector3(175, -135, 0);
        separatorSprite1.SetDimensions(300, 3);

        itemLvlText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.transform.localPosition = new Vector3(115, -92, 0);
        itemLvlText.name = "itemLvlText";
        itemLvlText.depth = 2;


        // The description and attribute labels use ResizeHeight at a fixed width of 300, so
        // printedSize.y gives their wrapped height for the cursor.
        itemDesText = UICreate.createNormalLabel(gameObject, "", 0, 0, 100, 30, 20, 1);
        itemDesText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemDesText.pivot = UIWidget.Pivot.TopLeft;
        itemDesText.name = "itemDesText";
        itemDesText.SetDimensions(300, 20);
        itemDesText.spacingY = 4;

        itemAttributeText = UICreate.createNormalLabel(gameObject, "", 0, 0, 100, 30, 20, 1);
        itemAttributeText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemAttributeText.pivot = UIWidget.Pivot.TopLeft;
        itemAttributeText.name = "itemAttributeText";
        itemAttributeText.SetDimensions(300, 20);
        itemAttributeText.spacingY = 4;

        itemBindText = UICreate.createLabel(gameObject, "", 22, -170, 100, 30, 20);
        itemBindText.name = "itemBindText";

        separatorSprite2 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite2.name = "separatorSprite2";
        separatorSprite2.SetDimensions(300, 3);
        separatorSprite3 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite3.name = "separatorSprite3";
        separatorSprite3.SetDimensions(300, 3);
        // Hidden until a KeepsakeVO is shown, where it closes the defence, tenacity and dodge
        // block.
        separatorSprite3.gameObject.SetActive(false);

        itemlistDes = UICreate.createNormalLabel(this.gameObject, LanUtil.getValue(105500), 0, 0, 100, 30, 20, 1);
        itemlistDes.pivot = UIWidget.Pivot.TopLeft;
        itemlistDes.name = "itemlistDes";
        itemlistDes.spacingY = 7;

        itemlistDes.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemlistDes.SetDimensions(300, 20);
        itemlistDes.color = Color.white;

        // The initial text is replaced in both price branches of setDatas.
        itemPriceText = UICreate.createLabel(gameObject, LanUtil.getValue(105501) + "  23450", 0, 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopLeft;
        itemPriceText.name = "itemPriceText";

        // Coin icon stays hidden unless the item has a positive sysPrice.
        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0f, 0f, -0.01f, 0);
        moneySprite.gameObject.SetActive(false);

        //----------饰品----
        defence = UICreate.createLabel(gameObject, "defence", 24, -177, 100, 30, 20);
        // The three keepsake stat labels start hidden and become visible only for KeepsakeVO data.
        defence.name = "defence";
        defence.color = new Color(0x04 / 255.0f, 0x4d / 255.0f, 0x83 / 255.0f);
        defence.overflowMethod = UILabel.Overflow.ResizeFreely;
        defence.pivot = UIWidget.Pivot.TopLeft;
        defence.alignment = NGUIText.Alignment.Left;
        defence.effectStyle = UILabel.Effect.None;
        defence.gameObject.SetActive(false);

        tenacity = UICreate.createLabel(gameObject, "tenacity", 24, -205, 100, 30, 20);
        tenacity.name = "tenacity";
        tenacity.color = new Color(0x04 / 255.0f, 0x4d / 255.0f, 0x83 / 255.0f);
        tenacity.overflowMethod = UILabel.Overflow.ResizeFreely;
        tenacity.effectStyle = UILabel.Effect.None;
        tenacity.alignment = NGUIText.Alignment.Left;
        tenacity.gameObject.SetActive(false);
        tenacity.pivot = UIWidget.Pivot.TopLeft;
        dodge = UICreate.createLabel(gameObject, "dodge", 24, -234, 100, 30, 20);
        dodge.name = "dodge";
        dodge.color = new Color(0x04 / 255.0f, 0x4d / 255.0f, 0x83 / 255.0f);
        dodge.overflowMethod = UILabel.Overflow.ResizeFreely;
        dodge.alignment = NGUIText.Alignment.Left;
        dodge.effectStyle = UILabel.Effect.None;
        dodge.gameObject.SetActive(false);
        dodge.pivot = UIWidget.Pivot.TopLeft;
        this.isCreate = true;
        // Replays a setDatas call that came in before creation, using the stored data and window.
        if (this.isWaiting)
        {
            this.isWaiting = false;
            setDatas(this.tempData,flawin);
        }
    }
    /// <summary>
    /// Null data is ignored. Otherwise data and window are stored first, so a call made before
    /// creation can be replayed.
    /// </summary>
    public void setDatas(ToolVO data, ItemDetailWindow fw)
    {
        if (data == null)
            return;
        this.tempData = data;
        flawin = fw;
        if (!isCreate)
        {
            this.isWaiting = true;
            return;
        }
        itemImage.Value = data;

        this.tempData = null;

        itemNameText.text = ToolUtil.getItemNameWithColor(data);
        itemLvlText.text = LanUtil.getValue("100546") + data.use_lvl;

        // Keepsakes show fixed text from LanUtil instead of their own des.
        if (data is KeepsakeVO)
        {
            itemDesText.text = LanUtil.getValue(110459);
        }
        else
        {
            itemDesText.text = HtmlUtil.Color(data.des, HtmlUtil.black);
            itemDesText.gameObject.AddComponent<HreflLabel>();
        }
        itemDesText.transform.localPosition = new Vector3(30, containMAXHeight);
        // The cursor moves down by the wrapped description height plus 10. For example, a 48-high
        // description placed at -140 leaves the cursor at -198.
        containMAXHeight -= ((int)itemDesText.printedSize.y + 10);

        if (data.proList != null)
        {
            // Moves back up 10 before placing the attribute block.
            containMAXHeight += 10;
            // An NGUI colour tag that tints all attribute lines that follow.
            itemAttributeText.text = "[0d640f]";
            for (var i = 0; i < data.proList.Count; i++)
            {
                // Each proList entry is a list whose pro[0] is a property key turned into a
                // display name and whose pro[1] is its value, giving one line each.
                var pro = (data.proList[i] as List<object>);
                itemAttributeText.text += (IntensifyUtil.switchProStringToName((pro[0].ToString())) + "：" + pro[1] + "\n");
            }
            itemAttributeText.transform.localPosition = new Vector3(30, containMAXHeight);
            // Moves down by the printed height minus 15. For example, a height of 60 lowers the
            // cursor by 45.
            containMAXHeight -= ((int)itemAttributeText.printedSize.y - 15);

        }

        // bind indexes BIND_TYPE_ARR directly; a value outside the array's range throws.
        itemBindText.text = ToolUtil.BIND_TYPE_ARR[data.bind];
        itemBindText.transform.localPosition = new Vector3(30, containMAXHeight);
        containMAXHeight -= ((int)itemBindText.printedSize.y - 2);

        separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight, 0);
        containMAXHeight -= 5;

        // Keepsake stats are stacked with a 4-unit gap each, then followed by a separator and a
        // further 7-unit gap.
        if (data is KeepsakeVO)
        {
            var tempKeepsake = data as KeepsakeVO;
            separatorSprite3.gameObject.SetActive(true);
            defence.gameObject.SetActive(true);
            tenacity.gameObject.SetActive(true);
            dodge.gameObject.SetActive(true);
            defence.text = LanUtil.getValue(110460)+tempKeepsake.defence;
            tenacity.text = LanUtil.getValue(110461)+tempKeepsake.tenacity;
            dodge.text = LanUtil.getValue(110462)+tempKeepsake.dodge;

            defence.transform.localPosition = new Vector3(30, containMAXHeight);
            containMAXHeight -= ((int)defence.printedSize.y + 4);

            tenacity.transform.localPosition = new Vector3(30, containMAXHeight);
            containMAXHeight -= ((int)tenacity.printedSize.y + 4);

            dodge.transform.localPosition = new Vector3(30, containMAXHeight);
            containMAXHeight -= ((int)dodge.printedSize.y + 4);

            separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight, 0);
            containMAXHeight -= 7;
        }
        itemlistDes.text = HtmlUtil.Color((LanUtil.getValue(100584) + data.outputDes),HtmlUtil.black);
        itemlistDes.transform.localPosition = new Vector3(30, containMAXHeight);
        itemlistDes.gameObject.AddComponent<HreflLabel>();
        // The heading text is printed even when outputDes is empty. In that case the cursor moves
        // by the height minus 25 instead of plus 5, so the price row sits closer.
        if (data.outputDes == "")
            containMAXHeight -= ((int)itemlistDes.printedSize.y - 25);
        else
            containMAXHeight -= ((int)itemlistDes.printedSize.y + 5);
        itemPriceText.transform.localPosition = new Vector3(30, containMAXHeight);
        // A positive price shows the amount and a coin sprite named from sellMoneyType; for
        // example, type 2 selects money_2.
        if (data.sysPrice > 0)
        {
            this.itemPriceText.text = LanUtil.getValue(105501) + "    " + data.sysPrice;
            moneySprite.spriteName = "money_" + data.sellMoneyType;

            // The coin sits at x 97, 10 units below the price row's top.
            moneySprite.transform.localPosition = new Vector3(97, containMAXHeight - 10);
            moneySprite.gameObject.SetActive(true);
        }
        else
        {
            itemPriceText.text = LanUtil.getValue(105502);

            moneySprite.gameObject.SetActive(false);
        }
        // Reserves 35 units for the price row before sizing.
        containMAXHeight -= 35;
        // The window background takes the total height; for example, a cursor at -420 gives 420.
        flawin.setBGsize(DataUtils.absInt(this.containMAXHeight));
        flawin.setDepth(PopupUtil.getNewDepth());
        // The inner background starts at (15,-42), so it is 30 narrower than the window and 50
        // shorter than the total height.
        bgSprite.SetDimensions(fw.w - 30, DataUtils.absInt(this.containMAXHeight) - 50);
        // The window reference is dropped once layout is done.
        flawin = null;

    }




    /// <summary>
    /// Total laid-out height as a positive number.
    /// </summary>
    public override int getHeight()
    {
        return DataUtils.absInt(this.containMAXHeight);
    }

    /// <summary>
    /// 当价格与货币icon之间需要紧挨着的时候，调用此方法
    /// 必须setData之后
    /// </summary>
    private void setMoneyLocaiton()
    {
        if(this.itemPriceText!=null&&this.moneySprite!=null)
        {
        float w = NGUIMath.CalculateRelativeWidgetBounds(this.itemPriceText.transform).size.x * this.itemPriceText.transform.localScale.x;
        moneySprite.transform.localPosition = new Vector3(this.itemPriceText.transform.localPosition.x - w+55,  this.containMAXHeight -7.5F+25, 0);
        moneySprite.gameObject.SetActive(true);
        }
    }

}
