/*
 * Shows one skill book as a clickable ToolImage inside a draggable panel, built from a book id
 * alone. Init must run before SetData.
 */
using UnityEngine;

public class MixMixItem : MonoBehaviour
{
	private ToolImage thingImage;

	private ToolVO toolVO;

	public void Init()
	{
		this.thingImage = UICreate.create<ToolImage>(base.gameObject, 0f, 0f, 0f);
		this.thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.thingImage.showBind = true;
		this.thingImage.showItemCount = false;
		// Cell type 31 and can_click set the behaviour of this image, unlike the type 12 images in
		// the merge slots.
		this.thingImage.cellType = 31;
		this.thingImage.setPackImageDepth(5);
		this.thingImage.can_click = true;
		// The panel is two parents up. This relies on the item being placed under
		// MixSkillPanelItem inside a draggable panel.
		this.thingImage.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = this.gameObject.transform.parent.parent.GetComponent<UIDraggablePanel>();
	}

	public void SetData(string id)
	{
		this.toolVO = new ToolVO();
		this.toolVO = MoreUtil.PackVo(id);
		// No count is applied, and showItemCount is off.
		this.thingImage.Value = this.toolVO;
	}
}
