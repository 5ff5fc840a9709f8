/*
 * Renders one row of the faction shop list: an item icon, the name, a price or material text, and
 * a remaining-count label. createChildren builds the widgets once. setData fills them from a
 * FactionShopListVO, records the entry in FactionShopUtil.shopWindowData by id and sends
 * initFactionShopItem with that id. updateLeftCount later writes the remaining times into both the
 * label and the shared dictionary, and isThisId lets callers find the row for an id.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class FactionShopListItem : DragListCell
{
    private ToolImage itemImage;
    private UILabel itemNameText;
    private UILabel materialText;
    private UILabel leftCountText;
    private Button exchangeBtn;

    private ToolVO toolData;
    private FactionShopListVO itemData;
    private UISprite bgImage;

    protected override void createChildren()
    {
        // The click handler is assigned before base.createChildren runs.
        this.onClick = onAllClick;
        base.createChildren();

        bgImage = UICreate.createUISprite(this.gameObject, "defaultBaseboard5", 68, -35, null, null, 0);
        bgImage.SetDimensions(230, 124);
        // Depth -1 keeps the background under the icon and labels, which take later depths from
        // CalculateNextDepth.
        bgImage.depth = -1;

        UnityEngine.GameObject factionShopItem = new UnityEngine.GameObject();
        this.itemImage = factionShopItem.AddComponent<ToolImage>();
        factionShopItem.name = "itemImage";
        factionShopItem.layer = this.gameObject.layer;
        factionShopItem.transform.parent = this.gameObject.transform;
        this.itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        this.itemImage.setLocation(8, -48, 0);
        // UIDragPanelContents lets a drag that starts on the icon scroll the list panel.
        this.itemImage.gameObject.AddComponent<UIDragPanelContents>();
        this.itemImage.setDepth(NGUITools.CalculateNextDepth(this.gameObject));

        this.leftCountText = UICreate.createBlackLabel(this.gameObject, "", 50, -65, 100, 30, 20);
        this.leftCountText.name = "leftCountText";
        this.leftCountText.depth = NGUITools.CalculateNextDepth(this.gameObject);
        this.leftCountText.fontSize = 18;
        this.leftCountText.color = new Color(1, 1f, 1f, 1f);

        this.materialText = UICreate.createBlackLabel(this.gameObject, "", 51, -28, 100, 30, 20);
        this.materialText.name = "materialText";
        this.materialText.multiLine = true;
        this.materialText.transform.localPosition = new Vector3(50, -28, 0);
        this.materialText.depth = NGUITools.CalculateNextDepth(this.gameObject);
        this.materialText.fontSize = 18;
        this.materialText.color = new Color(1, 1f, 1f, 1f);

        this.itemNameText = UICreate.createBlackLabel(this.gameObject, "", 40, 0, 100, 30, 20);
        this.itemNameText.name = "itemNameText";
        this.itemNameText.color = new Color(1, 1f, 1f, 1f);
        this.itemNameText.depth = NGUITools.CalculateNextDepth(this.gameObject);
    }
    private void onAllClick(GameObject gameObject)
    {

    }

    protected override void setData(object v)
    {
        // Expects v to be a FactionShopListVO; the lines below read its fields without a null
        // check.
        this.itemData = v as FactionShopListVO;
        this.itemImage.cellType = 10;
        this.itemImage.showItemCount = false;

        // Tool data is built from the entry id, and the bind flag is copied from the entry.
        this.toolData = MoreUtil.PackVo(this.itemData.id);
        this.toolData.bind = this.itemData.bind;
        // The icon count shows how many units the current contribution affords, never below 1; a
        // donateCost of 0 shows 1.
        if (itemData.donateCost > 0 && FactionShopWindow.instance.currentContri / itemData.donateCost > 0)
            this.toolData.counts = FactionShopWindow.instance.currentContri / itemData.donateCost;
        else
            this.toolData.counts = 1;
        
        this.itemImage.Value = this.toolData;
        this.itemNameText.text = toolData.name;

        // The shared dictionary is created on first use and keyed by item id, so a later row with
        // the same id replaces the stored entry.
        if (FactionShopUtil.shopWindowData == null)
        {
            FactionShopUtil.shopWindowData = new Dictionary<string, FactionShopListVO>();
        }
        if (FactionShopUtil.shopWindowData.ContainsKey(itemData.id))
        {
            FactionShopUtil.shopWindowData[itemData.id] = itemData;
        }
        else
        {
            FactionShopUtil.shopWindowData.Add(itemData.id, itemData);
        }

        materialText.text = "";
        // Type 4 shows a label plus donateCost. Type 5 lists each material as name x count, one
        // per line, reading each materialArr element as an ArrayList of id and count; for example
        // [[a,2],[b,1]] gives the name of a then x2, a newline, then the name of b then x1. Any
        // other type shows price followed by MoneyConfig.MONEY_TYPE_ARR indexed by materialType.
        if (itemData.materialType == 4)
        {
            materialText.text = LanUtil.getValue(100662) + this.itemData.donateCost;
        }
        else if (itemData.materialType == 5)
        {
            int length = itemData.materialArr.Count;
            for (int j = 0; j < length; j++)
            {
                materialText.text += MoreUtil.PackVo(((ArrayList)(itemData.materialArr[j]))[0].ToString()).name + "x" + ((ArrayList)itemData.materialArr[j])[1].ToString();

                if (j < length - 1)
                    materialText.text += "\n";
            }
        }
        else
        {
            materialText.text = this.itemData.price + MoneyConfig.MONEY_TYPE_ARR[itemData.materialType];
        }

        // Sent with the entry id once the row is filled.
        AppFacade.getInstance().SendNotification("initFactionShopItem", this.itemData.id);
    }

    /// <summary>
    /// Requires setData to have run first, because it sets itemData and creates the shared
    /// dictionary. The count goes into the label and into itemData.times before the dictionary
    /// entry is refreshed.
    /// </summary>
    public void updateLeftCount(int count)
    {
        leftCountText.text = LanUtil.getValue(100655) + count;
        itemData.times = count;
        if (FactionShopUtil.shopWindowData.ContainsKey(itemData.id))
        {
            FactionShopUtil.shopWindowData[itemData.id] = itemData;
        }
        else
        {
            FactionShopUtil.shopWindowData.Add(itemData.id, itemData);
        }
    }

    public bool isThisId(string id)
    {
        // Returns false when no data has been set.
        if (itemData != null && itemData.id == id)
            return true;
        else
            return false;
    }

    private void onExchangeClick(GameObject gameObject)
    {

        // 兑换
        FactionShopUtil.onItemClick(this.itemData.id);
    }

    public override void clean()
    {
    }
}
