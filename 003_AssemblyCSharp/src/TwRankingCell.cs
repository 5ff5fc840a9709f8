/*
 * Renders one row of a ranking list that lives in a draggable list. createChildren builds a rank
 * badge, four labels for rank, name, score and time, and a divider line, all at depth 5. setData
 * fills the row from a RankingData body, picks a badge image for ranks 1 to 3, and tints the row
 * green when its rank matches TowardsWelkinVO.myRank. SetMySelfData is a public variant for the
 * player's own entry; it tints the row green without comparing ranks and hides the divider. clean
 * releases the badge.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 龙城争霸排行榜仔item
/// </summary>
public class TwRankingCell : DragListCell
{

    /// <summary>
    /// Holds the RankingData last passed to setData; it becomes null when the body is not a
    /// RankingData.
    /// </summary>
    private RankingData data;
    private UIAtlasSimpleBg rankIcon;   // 排名图标
    private UILabel rankLabel;
    private UILabel nameLabel;
    private UILabel scoreLabel;
    private UILabel timeLabel;

    private UISprite cutOff;

    protected override void createChildren()
    {
        base.createChildren();
        // The badge sits left of the rank label and starts with an empty Url; setData or
        // SetMySelfData assign its image by rank.
        rankIcon = UICreate.createUIAtlasSimpleBg(this.gameObject, "",
                   -180, -60, 30, 30, 0f);
        rankIcon.type = UISprite.Type.Sliced;
        rankIcon.setDepth(5);
        // 排名
        rankLabel = UICreate.createLabel(this.gameObject, "",
                    0, 0, 100, 30);
        rankLabel.depth = 5;
        rankLabel.fontSize = 20;
        rankLabel.name = "rankLabel";
        rankLabel.pivot = UIWidget.Pivot.Center;
        // The center pivot plus this position puts the label's middle at x = -145. The name, score
        // and time columns follow at -10, 145 and 270 on the same y = -60 row.
        rankLabel.transform.localPosition = new Vector3(-145, -60);
        // 姓名
        nameLabel = UICreate.createLabel(this.gameObject, "",
                    0, 0, 100, 30);
        nameLabel.depth = 5;
        nameLabel.fontSize = 20;
        nameLabel.name = "nameLabel";
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.transform.localPosition = new Vector3(-10, -60);
        // 积分
        scoreLabel = UICreate.createLabel(this.gameObject, "",
                     0, 0, 100, 30);
        scoreLabel.depth = 5;
        scoreLabel.fontSize = 20;
        scoreLabel.name = "scoreLabel";
        scoreLabel.pivot = UIWidget.Pivot.Center;
        scoreLabel.transform.localPosition = new Vector3(145, -60);
        // 耗时
        timeLabel = UICreate.createLabel(this.gameObject, "",
                    0, 0, 100, 30);
        timeLabel.depth = 5;
        timeLabel.fontSize = 20;
        timeLabel.name = "timeLabel";
        timeLabel.pivot = UIWidget.Pivot.Center;
        timeLabel.transform.localPosition = new Vector3(270, -60);

        // 分割线
        this.cutOff = UICreate.createUISprite(gameObject,
                        "cutoffRule", 75, -80);
        this.cutOff.type = UIBasicSprite.Type.Sliced;
        this.cutOff.name = "cutOff";
        // A 560 by 2 slice centered at (75, -80) runs across the row just below the labels.
        this.cutOff.SetDimensions(560, 2);
        this.cutOff.depth = 5;
    }

    protected override void setData(object body)
    {
        this.data = body as RankingData;
        // A body of any other type returns early, so the row's earlier texts, colors and badge
        // stay as they were.
        if (this.data == null)
            return;

        // Only ranks 1 to 3 set a badge image; any other rank unloads the badge.
        if (data.rank == 1)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "first", "uiatlas");
        else if (data.rank == 2)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "second", "uiatlas");
        else if (data.rank == 3)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "third", "uiatlas");
        else
            rankIcon.Unload();

        // Colors are reassigned only when the player's own rank is known; with myRank null the
        // labels keep their previous color. Because the match is by rank, a myRank.rank of 7 tints
        // exactly the row whose rank is 7.
        if (TowardsWelkinVO.myRank != null)
        {
            if (data.rank == TowardsWelkinVO.myRank.rank)
            {
                rankLabel.color = Color.green;
                nameLabel.color = Color.green;
                scoreLabel.color = Color.green;
                timeLabel.color = Color.green;
            }
            else
            {
                rankLabel.color = Color.white;
                nameLabel.color = Color.white;
                scoreLabel.color = Color.white;
                timeLabel.color = Color.white;
            }
        }

        rankLabel.text = data.rank.ToString();
        nameLabel.text = data.name;

        // A zero score or time skips the assignment, so that label keeps whatever text it already
        // had.
        if (data.score != 0)
            scoreLabel.text = data.score.ToString();

        if (data.time != 0)
            timeLabel.text = TimeTransform.getInstance().transSeconds5(data.time);
    }

    /// <summary>
    /// Fills the row from a RankingData like setData, but always turns all four labels green and
    /// hides the divider. For ranks above 3 no badge call is made, so the badge keeps its current
    /// image.
    /// </summary>
    public void SetMySelfData(object body)
    {
        RankingData mySelfData = body as RankingData;

        if (mySelfData == null)
            return;

        if (mySelfData.rank == 1)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "first", "uiatlas");
        else if (mySelfData.rank == 2)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "second", "uiatlas");
        else if (mySelfData.rank == 3)
            rankIcon.Url = UrlManager.ModuleAtlasPath("TowardsWelkin", "third", "uiatlas");

        rankLabel.color = Color.green;
        nameLabel.color = Color.green;
        scoreLabel.color = Color.green;
        timeLabel.color = Color.green;

        cutOff.gameObject.SetActive(false);

        rankLabel.text = mySelfData.rank.ToString();
        nameLabel.text = mySelfData.name;

        if (mySelfData.score != 0)
            scoreLabel.text = mySelfData.score.ToString();

        if (mySelfData.time != 0)
            timeLabel.text = TimeTransform.getInstance().transSeconds5(mySelfData.time);
    }

    /// <summary>
    /// Releases only the badge image and nulls the field; the labels and divider are not touched
    /// here.
    /// </summary>
    public override void clean()
    {
        if (rankIcon != null)
        {
            rankIcon.Clean();
            rankIcon = null;
        }
    }
}
