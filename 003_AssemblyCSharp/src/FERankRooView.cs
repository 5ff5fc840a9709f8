/*
 * Builds the content of the faction express rank window: layered backgrounds, a description line,
 * four column headers and a DragList of FERankListCell rows. CreateSubviews fills the list from
 * FactionExpressUtil.lastRankList, which FERankProxy fills before it opens the window.
 * DestroySubviews drops the widget references and disposes the list. Each widget takes the next
 * depth in creation order, so the backgrounds created first sit below the text.
 */
using UnityEngine;
using AssemblyCSharp;

public class FERankRooView : MonoBehaviour
{
    private UISprite titleBg;
    private UILabel descLabel;
    private UISprite rankBg;
    private UISprite listBg;
    private UILabel t_index;
    private UILabel t_name;
    private UILabel t_score;
    private UILabel t_award;
    public DragList dragList;

    public void CreateSubviews()
    {
        // rankBg, listBg and titleBg are created in this order, so the list background lies over
        // the outer board and the header strip lies over both.
        rankBg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 88, -278);
        rankBg.SetDimensions(928, 477);
        rankBg.name = "rankBGSprite";
        rankBg.depth = NGUITools.CalculateNextDepth(gameObject);



        listBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 87, -284);
        listBg.SetDimensions(900, 401);
        listBg.name = "ListBGSprite";
        listBg.depth = NGUITools.CalculateNextDepth(gameObject);


        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 82, -63);
        titleBg.SetDimensions(874, 33);
        titleBg.name = "TitleBGSprite";
        titleBg.depth = NGUITools.CalculateNextDepth(gameObject);


        descLabel = UICreate.createLabel(gameObject, LanUtil.getValue(102415), 0, 0, 100, 30, 20);
        descLabel.pivot = UIWidget.Pivot.Center;
        descLabel.fontSize = 20;
        descLabel.transform.localPosition = new Vector3(430, -500, 0);
        descLabel.name = "DescLabel";
        descLabel.depth = NGUITools.CalculateNextDepth(gameObject);


        // The four header labels sit at x -252, -99, 93 and 305, with y -65 matching the titleBg
        // strip at -63.
        t_index = UICreate.createLabel(gameObject, LanUtil.getValue(102416), 0, 0, 100, 30, 20);
        t_index.pivot = UIWidget.Pivot.Center;
        t_index.fontSize = 22;
        t_index.transform.localPosition = new Vector3(-252, -65, 0);
        t_index.name = "T_Index";
        t_index.depth = NGUITools.CalculateNextDepth(gameObject);

        UICreate.addlabelShadow(t_index);
        


        t_name = UICreate.createLabel(gameObject, LanUtil.getValue(102417), 0, 0, 100, 30, 20);
        t_name.pivot = UIWidget.Pivot.Center;
        t_name.fontSize = 22;
        t_name.transform.localPosition = new Vector3(-99, -65, 0);
        t_name.name = "T_Name";
        t_name.depth = NGUITools.CalculateNextDepth(gameObject);

        UICreate.addlabelShadow(t_name);


        t_score = UICreate.createLabel(gameObject, LanUtil.getValue(102418), 0, 0, 100, 30, 20);
        t_score.pivot = UIWidget.Pivot.Center;
        t_score.fontSize = 22;
        t_score.transform.localPosition = new Vector3(93, -65, 0);
        t_score.name = "T_Score";
        t_score.depth = NGUITools.CalculateNextDepth(gameObject);

        UICreate.addlabelShadow(t_score);


        t_award = UICreate.createLabel(gameObject, LanUtil.getValue(102419), 0, 0, 100, 30, 20);
        t_award.pivot = UIWidget.Pivot.Center;
        t_award.fontSize = 22;
        t_award.transform.localPosition = new Vector3(305, -65, 0);
        t_award.name = "T_Award";
        t_award.depth = NGUITools.CalculateNextDepth(gameObject);

        UICreate.addlabelShadow(t_award);


        // The list is parented to this view's GameObject and gets its depth from
        // PopupUtil.getNewDepth rather than from CalculateNextDepth.
        dragList = new DragList(gameObject, new Vector4(160 + 15, -167, 902, 406), DragList.Horizontal, "dragList");
        dragList.setLocation(-89, -119, 0);
        dragList.setCell<FERankListCell>(65, 890, 1, 1, 176, 0);
        dragList.depth = PopupUtil.getNewDepth();
        // Rows come from the list's contents at this point, so it has to be filled before the
        // window opens.
        dragList.setListData(FactionExpressUtil.lastRankList);
    }

    public void DestroySubviews()
    {
        titleBg = null;
        descLabel = null;
        rankBg = null;
        listBg = null;
        t_index = null;
        t_name = null;
        t_score = null;
        t_award = null;
        // The null check lets DestroySubviews run even when CreateSubviews never did.
        if (dragList != null)
        {
            dragList.dispose();
        }
    }
}
