/*
 * List cell for one EquipVO that can be put on the mount. createChildren builds a background, a
 * coloured name label, a fixed put-in label and an EquipImage. setData fills these from the
 * EquipVO, and a click sends "putInMountEquip" with the item's index.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class MountEquipListItem : DragListCell
{
    private UISprite cellBg;
    private UILabel lblName;
    private UILabel lblPutIn;
    private EquipImage equipImage;
    private EquipVO data;
    /// <summary>
    /// Atlas backgrounds created for this cell.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    protected override void createChildren()
    {
        onClick = onAllClick;
        base.createChildren();
        cellBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard6", 82.5f, 0, null, null, 0);
        cellBg.SetDimensions(280, 100);
        cellBg.name = "cellBg";
        cellBg.depth = 0;
        lblName = UICreate.createLabel(this.gameObject, "", 72, 13, 100, 30, 20);
        lblName.fontSize = 24;
        lblName.depth = 1;
        lblName.name = "lblName";
        lblName.effectStyle = UILabel.Effect.None;
        lblPutIn = UICreate.createLabel(this.gameObject, LanUtil.getValue(110908), 80, -20, 100, 30, 20);
        lblPutIn.depth = 1;
        lblPutIn.name = "lblPutIn";
        lblPutIn.effectStyle = UILabel.Effect.None;
        GameObject childItem = UICreate.createGameObject(this.gameObject, 0, 0, 0);
        childItem.name = "equipImage";
        // The count, grid and bind markers are turned off so only the icon shows; depth 2 puts it
        // above the background at depth 0 and the labels at depth 1.
        equipImage = UICreate.create<EquipImage>(childItem, 0, 0, 0);
        equipImage.cellType = 0;
        equipImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        equipImage.showItemCount = false;
        equipImage.ShowSingleGrid = false;
        equipImage.showBind = false;
        equipImage.setPackImageDepth(2);

        UIAtlasSimpleBg childItemBg0 = UICreate.createUIAtlasSimpleBg(equipImage.gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "single_grid", "uiatlas"), 0, 0, 1, 1, 0);
        childItemBg0.depth = 2;
        cleanList.Add(childItemBg0);
    }

    private void onAllClick(GameObject go)
    {
        // The notification body is the bound EquipVO's index, boxed as an int.
        AppFacade.getInstance().SendNotification("putInMountEquip", this.data.index);
    }

	protected override void setData(object obj)
	{
        // The base receives obj directly; this.data is reassigned on the next line.
        base.setData(obj);
        this.data = obj as EquipVO;
        // The labels exist only after createChildren, so data set before then is stored but not
        // drawn until setData runs again.
        if (this.lblName != null)
        {
            // The colour tag comes from ToolUtil.QuasInt, indexed by the equip colour; the closing
            // "[-]" ends the NGUI colour tag so only the name is tinted.
            String qua = "[" + ToolUtil.QuasInt[this.data.color] + "]";
            this.lblName.text = qua + this.data.name + "[-]";
            this.equipImage.Value = this.data;
        }
	}

    public override void selected(bool s)
    {
        base.selected(s);
    }

    public override void clean()
    {
        base.clean();
    }
}
