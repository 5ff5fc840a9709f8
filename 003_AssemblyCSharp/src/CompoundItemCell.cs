/*
 * Draws one row of the compound list: a background, an item icon, the coloured item name and a
 * badge showing how many can be made. Selection is shared through the static
 * CompoundWindow.selectCell, so only one row shows the selected background at a time. Filling a
 * row and clicking it both send "CompoundItemClick" with the selected row's data. The mediator
 * passes that data to CompoundWindow.UpdateItems, which redraws the material panel.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 合成物品窗口道具格
/// </summary>
public class CompoundItemCell : DragListCell
{
    private UISprite cellBg;

    private ToolImage toolImage;

    private UILabel nameLabel;

    private CompoundData data;

    private ToolVO vo;

    private UISprite numBg;

    private UILabel numLabel;

    private List<ProtoPairObj> needItem;

    protected override void createChildren()
    {
        onClick = new UIEventListener.VoidDelegate(onAllClick);
        base.createChildren();
        needItem = new List<ProtoPairObj>();

        cellBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 82.5f, 0);
        cellBg.SetDimensions(275, 95);
        cellBg.name = "cellBg";
        cellBg.depth = 0;

        GameObject toolImageObj = new GameObject();
        toolImage = toolImageObj.AddComponent<ToolImage>();
        toolImageObj.name = "toolImage";
        toolImageObj.transform.parent = this.transform;
        toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        toolImage.setLocation(-5, 0, 0);
        toolImage.setPackImageDepth(3);
        toolImage.showItemCount = false;

        nameLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        nameLabel.depth = 2;
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.name = "nameLabel";
        nameLabel.transform.localPosition = new Vector3(108, 0);

        numBg = UICreate.createUISprite(gameObject, "numBg", 200, 20);
        numBg.depth = 3;
        numBg.SetDimensions(25, 25);
        numBg.gameObject.SetActive(false);
        numBg.name = "Num";

        numLabel = UICreate.createLabel(numBg.gameObject, "", 0, 0, 100, 30, 20);
        numLabel.pivot = UIWidget.Pivot.Center;
        numLabel.depth = 4;
        numLabel.transform.localPosition = new Vector3(-1, -1, 0);
        numLabel.name = "numLabel";
    }

    /// <summary>
    /// Clears the highlight on the previously selected row before taking the shared selection, then
    /// tells the window to show this row's materials.
    /// </summary>
    private void onAllClick(GameObject go)
    {
        if (CompoundWindow.selectCell != null)
        {
            CompoundWindow.selectCell.selected(false);
        }
        CompoundWindow.selectCell = this;
        selected(true);
        AppFacade.getInstance().SendNotification("CompoundItemClick", data);
    }

    protected override void setData(object obj)
    {
        base.setData(data);
        data = obj as CompoundData;
        // The first row filled after the selection was cleared becomes the selected one. The
        // selection is cleared by a tab change or by the checkbox.
        if (CompoundWindow.selectCell == null)
        {
            CompoundWindow.selectCell = this;
            selected(true);
            
        }
        // Sent on every fill, always with the currently selected row's data, so the material panel
        // follows the selection rather than the row just filled.
        AppFacade.getInstance().SendNotification("CompoundItemClick", CompoundWindow.selectCell.data);
        toolImage.cellType = CellType.BAG_CELL;  
        // The icon shows the item looked up by id, with this row's bind state copied onto it.
        vo = MoreUtil.getVoById(data.id.ToString());
        vo.bind = data.bind;
        toolImage.Value = vo;
        nameLabel.text = ToolUtil.getItemNameWithColor(vo);
        needItem = data.needItem;
        numLabel.text = data.count.ToString();
        // The badge is hidden when count is 0, meaning nothing can be made.
        numBg.gameObject.SetActive(data.count > 0);
    }

    public override void selected(bool s)
    {
        base.selected(s);
        // Skipped while cellBg is missing or destroyed.
        if (cellBg) cellBg.spriteName = s ? "cellSelect" : "defaultBaseboard6";
    }
    public override void clean()
    {
        base.clean();
        // The icon is cleaned and dropped, so a second clean call leaves it alone.
        if (toolImage != null)
        {
            toolImage.Clean();
            toolImage = null;
        }
    }
}
