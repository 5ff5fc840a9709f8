/*
 * A table cell showing one activity title in the window's left list. SetData sets the title text,
 * picks the normal or pressed background from isSelected, and shows a badge with the waiting-award
 * count found at this cell's index in WonderActivityUtil.awardCountList. Selecting the cell with a
 * non-null object asks for that activity's details by sending S_GetWonderActivityInfo with the
 * cell index.
 */
using UnityEngine;
using AssemblyCSharp;

public class WAThemeCell : XTableViewCell
{
    private UIAtlasSimpleBg bgSprite;
    private UILabel label;
    private UISprite tipSprite;
    private UILabel tipLabel;

    public override void CreateSubviews(Vector2 boxSize)
    {
        base.CreateSubviews(boxSize);
        bgSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_button_normal", "uiatlas"), 0, 0, 140, 58);
        bgSprite.name = "BgSprite";
        bgSprite.type = UISprite.Type.Sliced;
        bgSprite.depth = NGUITools.CalculateNextDepth(this.gameObject);
        label = UICreate.createColorLabel(gameObject, "", 0, 0, 100, 30, 20);
        label.name = "Label";
        label.pivot = UIWidget.Pivot.Center;
        label.fontSize = 23;
        label.effectStyle = UILabel.Effect.Shadow;
        label.overflowMethod = UILabel.Overflow.ShrinkContent;
        label.transform.localPosition = Vector3.zero;
        label.SetDimensions(130, 30);
        label.depth = NGUITools.CalculateNextDepth(this.gameObject);
        tipSprite = UICreate.createUISprite(gameObject, "numBg", 62, 22);
        tipSprite.name = "TipSprite";
        tipSprite.depth = NGUITools.CalculateNextDepth(this.gameObject);
        tipLabel = UICreate.createLabel(tipSprite.gameObject, "label", 0, 0, 100, 30, 20);
        tipLabel.name = "TipLabel";
        tipLabel.fontSize = 15;
        tipLabel.pivot = UIWidget.Pivot.Center;
        tipLabel.transform.localPosition = Vector3.zero;
        tipLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
        // The badge starts hidden and appears only once SetData finds a nonzero count for this
        // cell.
        tipSprite.gameObject.SetActive(false);
    }

    public override void SetData(object data)
    {
        base.SetData(data);

        string title = data.ToString();
        label.text = title;
        UpdataBgSprite();
        //更新tip
        if (WonderActivityUtil.awardCountList == null || WonderActivityUtil.awardCountList.Count <= cellIndex)
            return;
        // Reached only when the count list has an entry for this cell; otherwise the early return
        // leaves the badge in whatever state it already had. A count of 3 shows the badge reading
        // "3", and a count of 0 hides it.
        if (WonderActivityUtil.awardCountList[cellIndex] == 0)
        {
            tipSprite.gameObject.SetActive(false);
        }
        else
        {
            tipSprite.gameObject.SetActive(true);
            tipLabel.text = WonderActivityUtil.awardCountList[cellIndex].ToString();
        }
    }

    private void UpdataBgSprite()
    {
        if (isSelected)
        {
            bgSprite.Url = UrlManager.ModuleAtlasPath("wonderActivity", "wa_button_click", "uiatlas");//资源优化增加domain
        } else
        {
            bgSprite.Url = UrlManager.ModuleAtlasPath("wonderActivity", "wa_button_normal", "uiatlas");//资源优化增加domain
        }
    }

    public override void CellDidSelected(GameObject obj)
    {
        UpdataBgSprite();
        // A request is sent only for a non-null obj while the cell is selected. A selection passed
        // with a null object just repaints the background.
        if (obj != null && isSelected)
        {
            AppFacade.getInstance().SendNotification("S_GetWonderActivityInfo", cellIndex);
        }
    }

    public override void DestroySubviews()
    {
        if (bgSprite != null)
        {
            bgSprite.Clean();
            bgSprite = null;
        }
        label = null;
        base.DestroySubviews();
    }
}
