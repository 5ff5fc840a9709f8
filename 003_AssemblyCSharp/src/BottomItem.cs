/*
 * Shows one slot of the bottom material row in the merge window: a ToolImage for a placed item, an
 * empty slot with a tip label, or a locked slot. SetData picks the look from the slot's BottomVO,
 * and a click hands the slot's index and ID to MixDataCenter.TakeIn, which moves the item back to
 * the pack list and refreshes the window. Init must run once before SetData, since SetData uses
 * the image it creates.
 */
using Proto;
using System;
using UnityEngine;

public class BottomItem : MonoBehaviour
{
    private ToolImage thingImage;

    private BottomVO myVO;

    private ToolVO toolVO;

    private UILabel lblTip;

    public void Init()
    {
        this.thingImage = UICreate.create<ToolImage>(base.gameObject, 0f, 0f, 0f);
        this.thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        this.thingImage.showBind = true;
        this.thingImage.showItemCount = false;
        this.thingImage.cellType = 12;
        this.thingImage.setPackImageDepth(5);
        // The 100x100 collider gives the whole slot a click area, so OnClickBtn fires even when
        // the image is empty.
        base.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBtn);
    }

    public void SetData(BottomVO vo)
    {
        // The VO is kept so that OnClickBtn can later send its index and ID.
        this.myVO = vo;
        // Lock state and tip are reset first so that a slot reused for a new VO never keeps the
        // look of its last state.
        this.thingImage.LockTool(false);
        this.ShowTipLabel(false);
        // ID "0" is an open but empty slot and shows the tip label. ID "1" is a locked slot and
        // shows the image's lock state. Both clear the image.
        if (vo.ID.Equals("0") || vo.ID.Equals("1"))
        {
            this.thingImage.Value = null;
            if (vo.ID.Equals("0"))
            {
                this.ShowTipLabel(true);
            }
            if (vo.ID.Equals("1"))
            {
                this.thingImage.LockTool(true);
            }
        }
        else
        {
            this.toolVO = new ToolVO();
            this.toolVO = MoreUtil.PackVo(vo.ID);
            // Only the count from the VO is applied on top of the item data looked up by ID.
            this.toolVO.counts = vo.count;
            this.thingImage.Value = this.toolVO;
        }
    }

    public void OnClickBtn(GameObject go)
    {
        // Empty slots ignore clicks. A locked "1" slot passes this check, but TakeIn returns
        // without change for any index at or beyond 10 - lockNum, which is where SetBottomData
        // puts locked slots.
        if (myVO == null || myVO.ID == "0")
        {
            return;
        }
        MixDataCenter.Instance.TakeIn(myVO.index, myVO.ID);
    }

    private void ShowTipLabel(bool isShow)
    {
        if (isShow)
        {
            // The label is built on first show and only toggled after that, so repeated SetData
            // calls never stack labels.
            if (this.lblTip == null)
            {
                this.lblTip = UICreate.createLabel(base.gameObject, "放入\n材料", 0, 0, 100, 30, 20);
                this.lblTip.pivot = UIWidget.Pivot.Center;
                this.lblTip.transform.localPosition = Vector3.zero;
                this.lblTip.depth = 5;
            }
            else
            {
                this.lblTip.gameObject.SetActive(true);
            }
        }
        else if (this.lblTip != null)
        {
            this.lblTip.gameObject.SetActive(false);
        }
    }
}
