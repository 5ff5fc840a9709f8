/*
 * Displays one talisman as a list cell and keeps a single selection across all cells through the
 * static TalismanData.selectItem. createChildren builds the widgets once, setData fills them from
 * a TalismanVo, and selected swaps the background and shows or hides the quality badge. A click,
 * or the first cell to get data while nothing is selected, becomes the selection and sends a
 * "ClickTalisman" notification with its data. clean releases the atlas sprites.
 */
using UnityEngine;
using AssemblyCSharp;

public class TalismanItem : DragListCell
{
    private UIAtlasSimpleBg itemBg;
    private UIAtlasSimpleBg itemHead;
    private UIAtlasSimpleBg itemName;
    private UIAtlasSimpleBg activityFlag;
    private UIAtlasSimpleBg qualityBg;
    private UILabel qualityLabel;

    private TalismanVo data;

    protected override void createChildren()
    {
        onClick = OnAllClick;
        base.createChildren();
        itemBg = UICreate.createUIAtlasSimpleBg(gameObject, "", 0, 0, 250, 85, 0);
        itemBg.depth = 0;
        // Created at 1x1 with no sprite; setData assigns the Url later.
        itemHead = UICreate.createUIAtlasSimpleBg(gameObject, "", -65, 7, 1, 1, 0);
        itemHead.MakePixelPerfect();
        itemHead.depth = 1;
        itemName = UICreate.createUIAtlasSimpleBg(gameObject, "", 70, 0, 1, 1, 0);
        itemName.depth = 2;
        itemName.MakePixelPerfect();
        // Kept hidden until setData knows the activity state.
        activityFlag = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("talisman", "canActivity", "uiatlas"), 65, 0, 108, 80, 0);
        activityFlag.depth = 5;
        activityFlag.gameObject.SetActive(false);

        qualityBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("talisman", "qualityBg", "uiatlas"), 177, 0, 35, 80, 0);
        qualityBg.depth = 2;
        qualityBg.gameObject.SetActive(false);
        // The label sits over qualityBg at the same position and size, and ShrinkContent fits the
        // text into that narrow 35x80 badge.
        qualityLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        qualityLabel.pivot = UIWidget.Pivot.Center;
        qualityLabel.name = "qualityLabel";
        qualityLabel.color = new Color32(0xff, 0xff, 0xd9, 0xff);
        qualityLabel.fontSize = 24;
        qualityLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        qualityLabel.SetDimensions(35, 80);
        qualityLabel.transform.localPosition = new Vector3(177, 0);
        qualityLabel.depth = 3;
        qualityLabel.gameObject.SetActive(false);
    }

    private void OnAllClick(GameObject go)
    {
        if (TalismanData.selectItem == this) return;//在选中背景上时 不显示选中特效
        // Deselect the previous cell first, so only one cell ever shows the selected background.
        if (TalismanData.selectItem != null)
            TalismanData.selectItem.selected(false);
        TalismanData.selectItem = this;
        selected(true);
        // Sent after selectItem is updated, so it already points at this cell.
        AppFacade.getInstance().SendNotification("ClickTalisman", data);
        TalismanData.lastRankStar = -1;
        TalismanData.lastQualityStar = -1;
    }

    protected override void setData(object obj)
    {
        base.setData(obj);
        // obj must be a TalismanVo, because data is used without a null check.
        data = obj as TalismanVo;
        // Upgrade mode names the rank level, otherwise the quality level, e.g. isUpgrade false
        // with qualityLvl 4 gives GetLvlName(4, false).
        if (data.isUpgrade)
        {
            qualityLabel.text = TalismanData.GetLvlName(data.rankLvl, data.isUpgrade);
        }
        else
        {
            qualityLabel.text = TalismanData.GetLvlName(data.qualityLvl, data.isUpgrade);
        }
        // The key is built by concatenation, e.g. id 3 and rankGrade 2 give "3.srcId.2". The
        // result is written back into the shared TalismanVo.
        data.srcId = JsonUtil.getString(TalismanData.getConfig(), data.id + ".srcId."+data.rankGrade);
        data.skillId = JsonUtil.getInt(TalismanData.getConfig(), data.id + ".skillId");
        itemName.Url = UrlManager.ModuleAtlasPath("talisman", "name_" + data.id, "uiatlas");
        itemHead.Url = UrlManager.ModuleAtlasPath("talisman", data.srcId, "uiatlas");
        // States 0 and 2 look the same grey, and state 2 also shows the activity flag. Any other
        // value leaves the background and grey state unchanged.
        if (data.activityState == 0)
        {
            itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
            itemName.setGray(true);
            itemHead.setGray(true);
        }
        else if (data.activityState == 1)
        {
            // Keeps the selected background when the selected cell's data is refreshed.
            if (TalismanData.selectItem == this )
                itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "selectBg", "uiatlas");
            else
                itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "activityBg", "uiatlas");
            itemName.setGray(false);
            itemHead.setGray(false);
        }
        else if (data.activityState == 2)
        {
            itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
            itemName.setGray(true);
            itemHead.setGray(true);
        }

        activityFlag.gameObject.SetActive(data.activityState == 2);

        // With no selection yet, the first cell to receive data selects itself and notifies as a
        // click would.
        if (TalismanData.selectItem == null)
        {
            TalismanData.selectItem = this;
            TalismanData.selectItem.selected(true);
            AppFacade.getInstance().SendNotification("ClickTalisman", data);
        }
        // Only shows the badge. Hiding happens in selected(false).
        if (TalismanData.selectItem == this)
        {
            qualityBg.gameObject.SetActive(true);
            qualityLabel.gameObject.SetActive(true);

        }
    }

    public override void selected(bool s)
    {
        base.selected(s);
        if (s)
        {
            itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "selectBg", "uiatlas");

            qualityBg.gameObject.SetActive(true);
            qualityLabel.gameObject.SetActive(true);
        }
        else
        {
            // When deselected, only state 1 gets the active background. States 0, 2 and any other
            // state fall back to unActivityBg.
            if (data.activityState == 1)
            {
                itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "activityBg", "uiatlas");
            }
            else
                itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
            qualityBg.gameObject.SetActive(false);
            qualityLabel.gameObject.SetActive(false);
        }
    }

    public override void clean()
    {
        base.clean();
        // Each widget is cleaned and then nulled, so the null checks make a second clean call do
        // nothing.
        if (itemBg != null)
        {
            itemBg.Clean();
            itemBg = null;
        }
        if (itemHead != null)
        {
            itemHead.Clean();
            itemHead = null;
        }
        if (itemName != null)
        {
            itemName.Clean();
            itemName = null;
        }
        if (activityFlag != null)
        {
            activityFlag.Clean();
            activityFlag = null;
        }
        if (qualityBg != null)
        {
            qualityBg.Clean();
            qualityBg = null;
        }
    }
}
