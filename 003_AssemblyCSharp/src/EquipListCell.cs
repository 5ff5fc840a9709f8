/*
 * Builds one row of a draggable equipment list: a background, an equipment icon without effect or
 * count, the item name, a recommendation label, an operability badge and an overlay for items of
 * another career. Rows coordinate selection through the static PlayerEquipBase.selectCell and
 * selectIndex. setData picks a default or remembered row and announces it, and a click moves the
 * selection and announces the clicked item. The notification sent depends on the HandleType
 * carried with the equipment in EquipListData.
 */
using System.Collections;
using AssemblyCSharp;
using UnityEngine;

public class EquipListCell : DragListCell
{
    UISprite cellBg;
    EquipImage equipImage;
    UILabel nameLabel;
    UILabel tipLabel;
    UISprite signSprite;
    EquipListData listData;
    UISprite shieldSprite;

    protected override void createChildren()
    {
        onClick = onAllClick;
        base.createChildren();
        cellBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 82.5f, 0);
        cellBg.SetDimensions(270, 95);
        cellBg.gameObject.name = "cellBg";
        cellBg.depth = 0;

        //职业
        shieldSprite = UICreate.createUISprite(gameObject, "itemSelect", 82.5f, 0);
        shieldSprite.SetDimensions(270, 95);
        shieldSprite.name = "shieldSprite";
        shieldSprite.depth = 10;
        shieldSprite.gameObject.SetActive(false);

        //物品
        GameObject go = new GameObject();
        equipImage = go.AddComponent<EquipImage>();
        go.name = "equipImage";
        go.transform.parent = transform;
        equipImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        equipImage.setLocation(-5, 0, 0);
        equipImage.setPackImageDepth(3);
        // List rows never show the intensify effect, only the level label.
        equipImage.showEffect = false;
        equipImage.isCountLabelShow = false;
        //名字
        nameLabel = UICreate.createLabel(gameObject, "");
        nameLabel.depth = 2;
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.name = "nameLabel";
        nameLabel.transform.localPosition = new Vector3(120, 10);
        //推荐
        tipLabel = UICreate.createLabel(gameObject, LanUtil.getValue(100583), 78, -22);
        tipLabel.depth = 2;
        tipLabel.name = "tipLabel";
        //可操作符号
        signSprite = UICreate.createUISprite(gameObject, "numBg", 205, 35);
        signSprite.SetDimensions(15, 15);
        signSprite.name = "signSprite";
        signSprite.depth = 2;
        signSprite.gameObject.SetActive(false);
    }
    /// <summary>
    /// 按到哪个就显示哪件
    /// </summary>
    /// <param name="go"></param>
    private void onAllClick(GameObject go)
    {
        // Clicking clears the remembered index, so later setData calls use the selectCell rule
        // instead of matching by index.
        PlayerEquipBase.selectIndex = -1;
        if (PlayerEquipBase.selectCell != null)
        {
            // Only one row stays highlighted: the previous row is unhighlighted before this one
            // takes over.
            PlayerEquipBase.selectCell.selected(false);
        }
        PlayerEquipBase.selectCell = this;
        this.selected(true);
        // Wash lists send a non-batch wash request carrying the item; every other list type sends
        // TransEquipInfo with the item.
        if (listData.type == HandleType.Wash)
        {
            Hashtable h = new Hashtable();
            h["is_batch"] = 0;
            h["item"] = listData.equipVo;
            AppFacade.getInstance().SendNotification("sEquipWashInfo", h); //快速洗练时清空默认属性组
        }
        else
            AppFacade.getInstance().SendNotification("TransEquipInfo", listData.equipVo);
    }

    protected override void setData(object data)
    {
        base.setData(data);
        // Input that is not EquipListData leaves listData null and returns before any widget is
        // touched.
        listData = data as EquipListData;
        if (listData == null) return;
        //选中
        if (listData.type == HandleType.Intensify || listData.type == HandleType.Upgrade || listData.type == HandleType.Wash || listData.type == HandleType.Inlay || listData.type == HandleType.ToOrange)
        {
            if (PlayerEquipBase.selectIndex == -1)
            {
                if (PlayerEquipBase.selectIndex == -1 && PlayerEquipBase.selectCell == null)
                {
                    PlayerEquipBase.selectCell = this;
                    this.selected(true);

                    AppFacade.getInstance().SendNotification("TransEquipInfo", listData.equipVo);//默认选中一项
                }
            }
            else
            {

                if (listData.equipVo != null && listData.equipVo.index == PlayerEquipBase.selectIndex)
                {
                    PlayerEquipBase.selectCell = this;
                    this.selected(true);
                    AppFacade.getInstance().SendNotification("TransEquipInfo", listData.equipVo);//默认选中一项
                }
            }
        }

        equipImage.cellType = ItemCell.EQUIP;
        equipImage.Value = listData.equipVo;
        // The overlay marks equipment whose career differs from the player's.
        shieldSprite.gameObject.SetActive(listData.equipVo.career != PlayerData.getInstance().data.career);
        //名字
        nameLabel.text = ToolUtil.getEquipItemName(listData.equipVo);
        //是否可操作显示
        if (listData.type == HandleType.Intensify)
            signSprite.gameObject.SetActive(PlayerEquipPanel.IsCanIntensify(listData.equipVo));
        else if (listData.type == HandleType.Upgrade)
            signSprite.gameObject.SetActive(PlayerEquipPanel.IsCanUpgrade(listData.equipVo));
        else if (listData.type == HandleType.Inlay)
            signSprite.gameObject.SetActive(PlayerEquipPanel.isCanInlay(listData.equipVo));
        else if (listData.type == HandleType.Resolve && NewBieUtil.IsGuiding("EquipResolve"))
        {
            if (listData.equipVo.intensifyLevel == 0 && EquipResolveWindow.NonIntensifyCell == null)
            {
                if (cellSeqIndex <= 3)
                    EquipResolveWindow.NonIntensifyCell = this;
            }
        }

    }
    public override void selected(bool s)
    {
        base.selected(s);
        // The background sprite doubles as the selection highlight.
        if (cellBg)
            cellBg.spriteName = s ? "cellSelect" : "defaultBaseboard3";
    }

    public override void clean()
    {
        base.clean();

        if (equipImage != null)
        {
            equipImage.Clean();
            equipImage = null;
        }
    }
}
public class EquipListData
{
    public EquipVO equipVo;
    public HandleType type;
}
