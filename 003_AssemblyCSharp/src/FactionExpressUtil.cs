/*
 * Static state and lookups shared by the faction express screens. The fields keep paging,
 * positions, a flag, a faction name and the last rank list, which FERankProxy fills and
 * FERankRooView reads. The WithCarType methods map Bronze, Silver and Gold to an atlas path or a
 * localized string, and CalcPageNum moves currPage within 1 to allPage.
 */
using System.Collections.Generic;

public class FactionExpressUtil
{
    public static int currPage = 1;
    public static int allPage = 1;
    public static List<FECarInfoVO> positionList = new List<FECarInfoVO>();
    public static bool ClickRankRoad = false;
    public static string factionName = "";
    /// <summary>
    /// Typed as object so it can be passed straight to DragList.setListData; FERankProxy stores
    /// FubenRankVo items in it.
    /// </summary>
    public static List<object> lastRankList = new List<object>();

    /// <summary>
    /// Any car type other than the three listed returns an empty string, and the same holds for the
    /// other three lookups.
    /// </summary>
    public static string SpriteNameWithCarType(FactionExpressCarType type)
    {
        string spriteName = "";
        switch (type)
        {
            case FactionExpressCarType.Bronze:
                spriteName = UrlManager.ModuleAtlasPath("factionExpress", "greenCar", "uiatlas");
                break;
            case FactionExpressCarType.Silver:
                spriteName = UrlManager.ModuleAtlasPath("factionExpress", "blueCar", "uiatlas");
                break;
            case FactionExpressCarType.Gold:
                spriteName = UrlManager.ModuleAtlasPath("factionExpress", "goldCar", "uiatlas");
                break;
        }
        return spriteName;
    }


    public static string TitleNameWithCarType(FactionExpressCarType type)
    {
        string titleName = "";
        switch(type)
        {
            case FactionExpressCarType.Bronze:
                titleName = LanUtil.getValue(102406);
                break;
            case FactionExpressCarType.Silver:
                titleName = LanUtil.getValue(102407);
                break;
            case FactionExpressCarType.Gold:
                titleName = LanUtil.getValue(102408);
                break;
        }
        return titleName;
    }

    public static string LevelStringWithCarType(FactionExpressCarType type)
    {
        string levelString = "";
        switch(type)
        {
            case FactionExpressCarType.Bronze:
                levelString = LanUtil.getValue(102403);
                break;
            case FactionExpressCarType.Silver:
                levelString = LanUtil.getValue(102404);
                break;
            case FactionExpressCarType.Gold:
                levelString = LanUtil.getValue(102405);
                break;
        }
        return levelString;
    }

    public static string CostStringWithCarType(FactionExpressCarType type)
    {
        string costString = "";
        switch(type)
        {
            case FactionExpressCarType.Bronze:
                costString = LanUtil.getValue(102400);
                break;
            case FactionExpressCarType.Silver:
                costString = LanUtil.getValue(102401);
                break;
            case FactionExpressCarType.Gold:
                costString = LanUtil.getValue(102402);
                break;
        }
        return costString;
    }

    /// <summary>
    /// type 1 moves forward and type -1 moves back, clamped: with allPage 3, type 1 from page 3
    /// gives 3, and type -1 from page 1 gives 1; any other type resets to page 1.
    /// </summary>
    public static int CalcPageNum(int type)
    {
        if(type==1)
        {
            currPage++;
            currPage = currPage > allPage ? allPage : currPage;
        }
        else if(type==-1)
        {
            currPage--;
            currPage = currPage < 1 ? 1 : currPage;
        }
        else
        {
            currPage = 1;
        }
        return currPage;
    }
}
