/*
 * Shows one row of the pack list in the merge window: item image, name and a click tip, built from
 * a PackageItemVO. A click on a real item calls MixDataCenter.TakeOut with the item's id, which
 * moves one unit into the bottom slots and refreshes the window.
 */
using Proto;
using System;
using UnityEngine;
using AssemblyCSharp;

public class LeftItem : DragListCell
{
	private ToolImage thingImage;

	private UILabel lblName;

	private UILabel lblTip;

	private UISprite spriteBg;

	private ToolVO toolVO;

	private PackageItemVO myVO;

	protected override void createChildren()
	{
        // The click handler is set here, on the cell itself.
        this.onClick = new UIEventListener.VoidDelegate(this.ClickBtn);
		base.createChildren();
		this.thingImage = UICreate.create<ToolImage>(base.gameObject, 0f, 0f, 0f);
		this.thingImage.transform.localPosition = new Vector3(-77f, 0f, 0f);
		this.thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.thingImage.showBind = true;
		this.thingImage.isCountLabelShow = true;
		this.thingImage.cellType = 12;
		// The image gets its own 100x100 collider so it can take input on its own.
		this.thingImage.setBoxColliderPro(Vector3.zero, new Vector3(100f, 100f, 1f));
		this.thingImage.setPackImageDepth(5);
		this.spriteBg = UICreate.createUISprite(base.gameObject, "defaultBaseboard6", 0f, 0f, null, null);
		this.spriteBg.SetDimensions(287, 92);
		this.spriteBg.depth = 1;
		this.lblName = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.lblName.pivot = UIWidget.Pivot.Center;
		this.lblName.transform.localPosition = new Vector3(44f, 15f, 0f);
		this.lblName.depth = 5;
		this.lblTip = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.lblTip.pivot = UIWidget.Pivot.Center;
		this.lblTip.transform.localPosition = new Vector3(44f, -15f, 0f);
		this.lblTip.depth = 5;
		// Drags that start on the image are forwarded to the UIDraggablePanel three parents up, so
		// the list still scrolls. This depends on the cell sitting at exactly that depth under the
		// panel.
		this.thingImage.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = this.gameObject.transform.parent.parent.parent.GetComponent<UIDraggablePanel>();
	}

	protected override void setData(object data)
	{
		base.setData(data);
		this.myVO = (data as PackageItemVO);
		// ID "0" is an empty row. The image and name are cleared.
		if (this.myVO.ID.Equals("0"))
		{
			this.thingImage.Value = null;
			this.lblName.text = "";
		}
		else
		{
			this.toolVO = new ToolVO();
			this.toolVO = MoreUtil.PackVo(this.myVO.ID);
			// The count from the row data replaces the count of the looked-up item, so the image
			// shows how many remain in the pack list.
			this.toolVO.counts = this.myVO.count;
			this.thingImage.Value = this.toolVO;
			this.lblName.text = this.toolVO.name;
            this.lblTip.text = "点击放入";
		}
	}

	private void ClickBtn(GameObject go)
	{
        // The check on toolVO stops clicks on a cell that has never shown a real item.
        if (this.myVO == null || this.toolVO == null || this.myVO.ID.Equals("0"))
        {
            return;
        }
        MixDataCenter.Instance.TakeOut(this.toolVO.id);
	}
}
