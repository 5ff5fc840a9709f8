/*
 * Shows one skill-book item in the pet skill pack list and asks the player to confirm teaching it
 * to the current pet. setData turns a PageVO into a ToolVO for the image, or clears the image when
 * the id is "0". A click on a filled cell opens a confirmation alert. Confirm then sends an
 * sAddSkill notification carrying the item id and the current pet's id.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using Proto;

//背包萝卜头格子
public class PetSkillPageItem : DragListCell
{
    private ToolImage thingImage;
    private ToolVO toolVO;
    private PageVO vo;
    private string itemColorName = "";
    protected override void createChildren()
    {
        base.createChildren();
        thingImage = UICreate.create<ToolImage>(this.gameObject, 0, 0, 0);
        thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);

        thingImage.showBind = true;
        thingImage.isCountLabelShow = true;
        thingImage.cellType = 12;
        thingImage.can_click = false;
        thingImage.setBoxColliderPro(Vector3.zero, new Vector3(100, 100, 1));
        thingImage.onClick = (GameObject go) =>
        {
            // Empty cells ignore clicks, so Confirm only runs after setData has filled the cell
            // with an item.
            if (vo.ID.Equals("0")) return;
            MyAlert.getInstance().showWindow(
string.Format("[000000]要让{0}学习{1}吗？[-]", MountAndPetDataCenter.currentVO.petName, itemColorName)
            , Confirm, "技能", null, 0, true, 24, 400, 250);
        };
        bgCollider.enabled = false;
        // Drags are passed to the UIDraggablePanel three parents up, so the cell must sit at that
        // depth inside the list; otherwise GetComponent finds no panel.
        thingImage.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = this.gameObject.transform.parent.parent.parent.GetComponent<UIDraggablePanel>();
    }

    protected override void setData(object data)
    {
        vo = data as PageVO;
        if (vo.ID.Equals("0"))
        {
            thingImage.Value = null;
        }
        else
        {
            toolVO = new ToolVO();
            toolVO = MoreUtil.PackVo(vo.ID);
            toolVO.counts = vo.count;
            thingImage.Value = toolVO;
            // The colour picks a hex code from QuasInt, so it must be 0 to 6. For example, colour
            // 3 wraps the name as [0066ff]name[-].
            itemColorName = "[" + QuasInt[toolVO.color] + "]" + toolVO.name + "[-]";
        }
    }

    private string[] QuasInt = new string[] { "000000", "ffffff", "169a25", "0066ff", "cc00ff", "ff7e00", "FF0000" };


    private void Confirm()
    {
        Proto11400504 pro = new Proto11400504();
        pro.item_id=Convert.ToInt32(toolVO.id);
        pro.beast_id = MountAndPetDataCenter.currentVO.petID;
        AppFacade.getInstance().SendNotification("sAddSkill", pro);
    }
    public override GameObject owner
    {
        get { return this.thingImage.gameObject; }
    }
}
