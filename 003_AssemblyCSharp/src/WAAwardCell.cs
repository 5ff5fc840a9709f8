/*
 * Builds and fills one row of a reward table: a background, a description label, a row of reward
 * icons and a claim button. CreateSubviews makes the fixed widgets once. SetData then sets the
 * text, rebuilds the icons from the reward list and sets the button's label and enabled state from
 * the draw flag, and DestroySubviews tears it all down. A click sends a notification carrying the
 * activity index and this row's index. The isSingle flag decides whether the text is shown and
 * where the icon row starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class WAAwardCell : XTableViewCell {

    /// <summary>
    /// Added to every depth computed below and read while widgets are built, so it must be set
    /// before CreateSubviews and SetData to take effect.
    /// </summary>
    public int BaseDepth = 0;
    /// <summary>
    /// Left end of the icon row; its starting value is the same one the isSingle setter restores
    /// for false.
    /// </summary>
    Vector2 BasePoint = new Vector2(-153, 0);
    /// <summary>
    /// Horizontal spacing between icons: icon n sits at BasePoint.x + 75 * n.
    /// </summary>
    private const int MarginOfPointX = 75;
    List<ToolImage> imageList = new List<ToolImage>();
    private UISprite bgSprite;
    private UILabel descLabel;
    public Button button;
    private bool _isSingle = false;


    public override void CreateSubviews(Vector2 boxSize)
    {
        base.CreateSubviews(boxSize);

        bgSprite = UICreate.createUISprite(gameObject, "yellowCellBg", 0, 0, null, null, 0);
        bgSprite.name = "BgSprite";
        bgSprite.SetDimensions(565, 80);
        // Each widget takes the next free depth under this object plus BaseDepth, so widgets
        // created later draw above the background.
        bgSprite.depth = NGUITools.CalculateNextDepth(gameObject) + BaseDepth;


        descLabel = UICreate.createColorLabel(gameObject, "", -235, 0);
        descLabel.name = "DescLabel";
        descLabel.pivot = UIWidget.Pivot.Center;
        descLabel.fontSize = 20;
        descLabel.effectStyle = UILabel.Effect.Shadow;
        descLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        descLabel.transform.localPosition = Vector3.zero;
        descLabel.SetDimensions(82, 62);
        descLabel.depth = NGUITools.CalculateNextDepth(gameObject) + BaseDepth;
        descLabel.transform.localPosition = new Vector3(-235, 0, 0);

        button = UICreate.createButton(gameObject, "Button", 232, 0, 125, 60);
        button.setText(LanUtil.getValue(107202));
        button.setDepth(NGUITools.CalculateNextDepth(gameObject) + BaseDepth);
        // The button starts with the same text that drawFlag 0 gives it in UpdataButtonStatus.
        button.onClick = OnButtonDidClick;
    }

    void DestroyImageList()
    {
        // Returns at once for a null or empty list; otherwise each icon is cleaned before its
        // GameObject is destroyed, and the list is then emptied so SetData can refill it.
        if (imageList == null || imageList.Count == 0) return;
        for (int i = imageList.Count, index = 0; index < i; index++)
        {
            imageList[index].Clean();
            GameObject.Destroy(imageList[index].gameObject);
        }
        imageList.Clear();
    }

    public override void DestroySubviews()
    {
        DestroyImageList();
        // button is used without a null check, so CreateSubviews must have run first.
        button.Clean();
        button = null;
        bgSprite = null;
        descLabel = null;
        base.DestroySubviews();
    }


    public override void SetData(object data)
    {
        base.SetData(data);

        WAAwardVO vo = data as WAAwardVO;
        // In single mode the description is blanked rather than hidden.
        if (!isSingle)
        {
            descLabel.text = vo.content;
        }
        else
        {
            descLabel.text = "";
        }



        // Old icons are removed first so repeated SetData calls do not stack icons on top of each
        // other.
        DestroyImageList();

        for (int i = vo.rewardList.Count, index = 0; index < i; index++)
        {
            ToolVO tool = vo.rewardList[index];
            ToolImage img = UICreate.create<ToolImage>(gameObject);
            img.setPackImageDepth(NGUITools.CalculateNextDepth(gameObject) + BaseDepth);
            img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            img.cellType = 12;
            // Example: not single, third reward (index 2) gives x = -153 + 150 = -3; in single
            // mode it gives -168 + 150 = -18.
            img.setLocation(MarginOfPointX * index + BasePoint.x, BasePoint.y, 0);
            img.Value = tool;

            imageList.Add(img);

        }

        UpdataButtonStatus(vo);

    }

    void UpdataButtonStatus(WAAwardVO vo)
    {
        // Flag 0 enables the button with its default text; 1 and 2 disable it, each with its own
        // text; any other value leaves the button as it was.
        switch (vo.drawFlag)
        {
            case 0:
                button.setText(LanUtil.getValue(107202));
                button.enable = true;
                button.setEffect(true, false);
                break;
            case 1:
                button.setText(LanUtil.getValue(107203));
                button.enable = false;
                button.setEffect(false, false);
                break;
            case 2:
                button.setText(LanUtil.getValue(107204));
                button.enable = false;
                button.setEffect(false, false);
                break;
        }
    }


    void OnButtonDidClick(GameObject obj)
    {
        // The two indices together identify the activity and the row whose reward is being
        // requested; cellIndex comes from the base table cell.
        Hashtable table = new Hashtable();
        table["first"] = WonderActivityUtil.lastIndex;
        table["second"] = cellIndex;
        AppFacade.getInstance().SendNotification("S_GetWonderAcitvityAward", table);
    }

    public bool isSingle
    {
        set
        {
            // BasePoint moves only when the value actually changes, and it affects only icons
            // built afterwards, so isSingle must be set before SetData.
            if (_isSingle != value)
            {
                _isSingle = value;
                if (_isSingle)
                {
                    BasePoint = new Vector2(-168, 0);
                }
                else
                {
                    BasePoint = new Vector2(-153, 0);
                }
            }
        }
        get
        {
            return _isSingle;
        }


    }
}
