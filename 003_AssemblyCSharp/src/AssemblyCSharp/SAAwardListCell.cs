/*
 * Shows one award item in a drag list. On first build it creates an item image with a grid
 * background under the cell. Each data assignment binds a ToolVO to that image and toggles a light
 * effect, which is created once, for items that showLighEffect marks. The effect shows only while
 * showTogether is set.
 */
using UnityEngine;

namespace AssemblyCSharp
{
public class SAAwardListCell : DragListCell
{
    public LockImage itemImage;
    public ToolVO data;
    public UISlicedSprite itemBg;
    /// <summary>
    /// Must be true for the light effect to appear; both setData and showEffect check it.
    /// </summary>
    public bool showTogether = false;
    private UIEffect effect;
    private bool haveEffect;

    public override void clean()
    {
        base.clean();
    }

    protected override void createChildren()
    {
        // Children are built only once, so a reused cell keeps its existing image and background.
        if (itemImage == null)
        {
            GameObject go = new GameObject();
            go.AddComponent<UIDragPanelContents>();
            itemImage = go.AddComponent<LockImage>();
            go.name = "itemImage";
            go.layer = gameObject.layer;
            go.transform.parent = gameObject.transform;
            itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            itemImage.setBoxColliderPro(Vector3.zero, new Vector3(100, PackUtil.packImageHeight));
            itemImage.setLocation(40, 3 , -1);
            itemImage.cellType = 12;
            itemImage.setPackImageDepth(2);

            itemBg = UICreate.createImageGrid(itemImage.gameObject, 0f, 0f);
            itemBg.depth = 1;
        }
        base.createChildren();
    }

    protected override void setData(object data)
    {
        this.data = data as ToolVO;
        base.setData(data);

        itemImage.Value = this.data;
        haveEffect = ServingActivityUtil.showLighEffect(this.data.id);
        if (effect == null && haveEffect)
        {
            effect = UICreate.createEffect(itemImage.gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), 0f, 0f, 0f, null);
        }
        // Runs even when the effect was made for an earlier item, so reusing the cell for an unlit
        // item hides it.
        if (effect != null) effect.gameObject.SetActive(haveEffect && showTogether);

        bgCollider.enabled = false;
    }

    public override void showEffect(bool canSelfShow)
    {
        if (effect != null) effect.gameObject.SetActive(canSelfShow && showTogether && haveEffect);
    }
}
}
