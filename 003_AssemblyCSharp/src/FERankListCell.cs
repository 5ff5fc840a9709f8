/*
 * One row of the faction express rank list, showing a FubenRankVo in four centered columns with a
 * divider sprite beneath. createChildren builds each widget only while its field is null, then
 * calls the base version. setData fills the labels, and clean drops the widget references so that
 * a later createChildren builds them again.
 */
using UnityEngine;
using AssemblyCSharp;

public class FERankListCell : DragListCell
{       
    private UISprite bgSprite;
    private UILabel tempLable;
    private UILabel indexLabel;
    private UILabel nameLabel;
    private UILabel scoreLabel;
    private UILabel awardLabel;

	protected override void createChildren()
    {
		if(bgSprite == null)
		{
            bgSprite = UICreate.createUISprite(gameObject, "cutoffRule2", 174, -30);
            bgSprite.name = "BgSprite";
            bgSprite.SetDimensions(861, 3);
            // CalculateNextDepth returns one above the highest widget depth under this object, so
            // widgets created later draw on top.
            bgSprite.depth = NGUITools.CalculateNextDepth(gameObject);
        }
        if(tempLable == null)
        {
            tempLable = UICreate.createLabel(gameObject , "", 0, 0, 100, 30, 20);
            tempLable.pivot = UIWidget.Pivot.Center;
            // -148-15 is -163, the same x as indexLabel, placing this empty label 22 units above
            // the rank number.
            tempLable.transform.localPosition = new Vector3(-148- 15, 22, 0);
            tempLable.name = "tempLable";
            UICreate.addlabelShadow(tempLable);
        }
        if (indexLabel == null)
        {
            indexLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            indexLabel.pivot = UIWidget.Pivot.Center;
            indexLabel.fontSize = 22;
            // The four data columns sit at x -163, -1, 181 and 392 relative to the cell.
            indexLabel.transform.localPosition = new Vector3(-148 - 15, 0, 0);
            indexLabel.name = "IndexLabel";
            indexLabel.depth = NGUITools.CalculateNextDepth(gameObject);

            UICreate.addlabelShadow(indexLabel);
        }
        if (nameLabel == null)
        {
            nameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            nameLabel.pivot = UIWidget.Pivot.Center;
            nameLabel.fontSize = 22;
            nameLabel.transform.localPosition = new Vector3(-1, 0, 0);
            nameLabel.name = "NameLabel";
            nameLabel.depth = NGUITools.CalculateNextDepth(gameObject);

            UICreate.addlabelShadow(nameLabel);
       }
        if (scoreLabel == null)
        {
            scoreLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            scoreLabel.pivot = UIWidget.Pivot.Center;
            scoreLabel.fontSize = 22;
            scoreLabel.transform.localPosition = new Vector3(181, 0, 0);
            scoreLabel.name = "ScoreLabel";
            scoreLabel.depth = NGUITools.CalculateNextDepth(gameObject);

            UICreate.addlabelShadow(scoreLabel);
        }
        if (awardLabel == null)
        {
            awardLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            awardLabel.pivot = UIWidget.Pivot.Center;
            awardLabel.fontSize = 22;
            awardLabel.transform.localPosition = new Vector3(392, 0, 0);
            awardLabel.name = "AwardLabel";
            awardLabel.depth = NGUITools.CalculateNextDepth(gameObject);

            UICreate.addlabelShadow(awardLabel);
        }
		base.createChildren();
	}

    protected override void setData(object data)
    {
        FubenRankVo rankVo = data as FubenRankVo;
        // Any value that is not a FubenRankVo, including null, leaves the labels with their
        // previous text.
        if (rankVo == null)
            return;
        indexLabel.text = rankVo.index.ToString();
        nameLabel.text = rankVo.name.ToString();
        // px and py are filled from pixel_x and pixel_y in FERankProxy and appear here in the
        // score and award columns.
        scoreLabel.text = rankVo.px.ToString();
        awardLabel.text = rankVo.py.ToString();
    }

    /// <summary>
    /// Only the references are cleared here; this method does not destroy the widgets' GameObjects.
    /// </summary>
    public override void clean()
    {
        bgSprite = null;
        indexLabel = null;
        nameLabel = null;
        scoreLabel = null;
        awardLabel = null;
    }
}
