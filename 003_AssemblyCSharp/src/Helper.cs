/*
 * Shows help topics from SettingUtil.getConfig as pages of five icon buttons with left and right
 * arrows, above a horizontal drag list of HelpItem cells. OnStart reads the config and counts
 * pages, and CreateChildren builds the list, background and arrows, shows page one and selects its
 * first icon. setPageData destroys the previous page's icons and creates new ones, each named with
 * its 1-based config key. Clicking an icon passes that key to setListData and highlights the
 * icon's background. The static initIndex lets a caller preselect an icon on page one, and dispose
 * resets it to -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class Helper : BasePanel
{
    /// <summary>
    /// 1-based page number; the arrow visibility set in setPageData keeps it between 1 and
    /// Configcount.
    /// </summary>
    private int currentPage = 1;
    /// <summary>
    /// Number of five-icon pages, e.g. 12 config entries give 3 pages and 5 entries give 1.
    /// </summary>
    private int Configcount = 0;

    private CustomInlayButton LeftArrow;
    private CustomInlayButton RightArrow;

    private List<UIAtlasImage> itemImgList;
    private List<UISprite> itemImgBgList;

    private DragList dragList;
    private Dictionary<string, object> objArr;
    private UISprite imgBg;

    /// <summary>
    /// When not -1, this is an index into the first page's icons, so only 0 to 4 select anything.
    /// </summary>
    public static int initIndex = -1;
    public static bool isHelper = false;
    private UIAtlasImage img;

    private UISprite rightBg;

    protected override void OnStart()
    {
        objArr = SettingUtil.getConfig();
        // Dividing by 5d keeps the fraction, so Ceiling rounds up; integer division would turn 12
        // / 5 into 2 and lose the last page.
        Configcount = (int)Math.Ceiling(objArr.Count / 5d);
        itemImgList = new List<UIAtlasImage>();
        itemImgBgList = new List<UISprite>();

        CreateChildren();
        transform.localPosition = new Vector3(0, 15, 0);
    }

    public void CreateChildren()
    {
        if (dragList == null)
        {
            dragList = new DragList(gameObject, new Vector4(372, -186, 772, 374), DragList.Horizontal, "dragList");
            dragList.setCell<HelpItem>(92, 566, 1, 1, 283, -40);
            dragList.setLocation(202, -152, 0);
            dragList.depth = depth;
            dragList.setBarVisible(false);
        }

        rightBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 572, -336);
        rightBg.SetDimensions(782, 388);
        rightBg.depth = 0;
        rightBg.name = "announceBg";

        if (LeftArrow == null)
        {
            LeftArrow = UICreate.createCustomInlayButton(gameObject, "LeftArrow", "leftArrow_nomal", "leftArrow_nomal", "", 240, -123, onLeftClick, "achievement");
            LeftArrow.setDepth(1);
            LeftArrow.gameObject.SetActive(false);
        }
        if (RightArrow == null)
        {
            RightArrow = UICreate.createCustomInlayButton(gameObject, "RightArrow", "rightArrow_nomal", "rightArrow_nomal", "", 750, -123, onRightClick, "achievement");
            RightArrow.setDepth(1);
            RightArrow.gameObject.SetActive(false);
        }
        // Passing true also fills the drag list with the first topic's entries, since page 1
        // starts at key 1.
        setPageData(currentPage, true);

        // Needs at least one config entry, since it indexes the first background created for page
        // one.
        SetImgSelected(itemImgBgList[0], true);
        if(initIndex != -1)
            onImgClick(itemImgList[initIndex].gameObject);
    }
    /// <summary>
    /// A selected background uses "hangBtnClick" at 90 x 90, and an unselected one uses
    /// "hangBtnNormal" at 80 x 80.
    /// </summary>
    public void SetImgSelected(UISprite item, bool selected)
    {
        if (!selected)
        {
            item.spriteName = "hangBtnNormal";
            item.SetDimensions(80,80);
        }
        else
        {
            item.spriteName = "hangBtnClick";
            item.SetDimensions(90, 90);
        }
    }

    public void onImgClick(GameObject go)
    {
        // The icon's name is its config key as text, so "7" loads the entries under "7.list".
        setListData(Convert.ToInt32(go.name));

        // The background is found through the child named "BG" that setPageData attaches to each
        // icon, then compared by reference against every background on the page.
        UISprite selectedImg = go.transform.FindChild("BG").GetComponent<UISprite>();
        int len = itemImgBgList.Count;

        for (int i = 0; i < len; i++)
        {
            UISprite img = itemImgBgList[i];
            if (img != selectedImg)
            {
                SetImgSelected(img, false);
            }
            else
            {
                SetImgSelected(img, true);
            }
        }
    }

    public void onLeftClick(GameObject go)
    {
        currentPage--;
        // Changes page without refilling the drag list, so it keeps showing the previously chosen
        // topic while no new-page icon is highlighted until one is clicked.
        setPageData(currentPage);
    }

    public void onRightClick(GameObject go)
    {
        currentPage++;
        setPageData(currentPage);
    }
    /// <summary>
    /// Destroys the icons and backgrounds of the old page before creating the new one, so both
    /// lists only ever hold the current page.
    /// </summary>
    public void setPageData(int page, bool setDragListData = false)
    {
        int len = itemImgList.Count;
        UIAtlasImage atlasImage;

        if (len > 0)
        {
            for (int i = 0; i < len; i++)
            {
                atlasImage = itemImgList[i];
                atlasImage.Clean();
                UnityEngine.Object.Destroy(atlasImage);
                atlasImage = null;
            }
            itemImgList.Clear();
        }
        len = itemImgBgList.Count;
        if (len > 0)
        {
            for (int i = 0; i < len; i++)
            {
                UISprite imgage = itemImgBgList[i];
                UnityEngine.Object.Destroy(imgage);
                imgage = null;
            }
            itemImgBgList.Clear();
        }
        // Covers config indices (page - 1) * 5 up to page * 5 - 1; for page 2 that is 5 to 9,
        // breaking at 10. Index 7 is placed at x 340 + 100 * 2 = 540, named "8" and drawn with the
        // icon from "8.icon".
        for (int i = (page - 1) * 5; i < objArr.Count; i++)
        {
            if (i < page * 5)
            {
                String icon = JsonUtil.getString(objArr, (i + 1) + ".icon");
                img = UICreate.createUIAtlasImage(gameObject, UrlManager.ModuleAtlasPath("setting",icon,"uiatlas"), 340 + 100 * (i % 5), -100, 70, 70);
                img.setDepth(2);
                img.name = (i + 1).ToString();
                img.onClick = onImgClick;
                itemImgList.Add(img);     
                // Parented to the icon so it moves with it and can be found as "BG" when the icon
                // is clicked.
                imgBg = UICreate.createUISprite(img.gameObject, "hangBtnNormal", 0f, 0f);
                imgBg.SetDimensions(80,80);
                imgBg.name = "BG";
                imgBg.transform.localScale = Vector3.one;
                imgBg.depth = 1;
                itemImgBgList.Add(imgBg); 
            }
            else
            {
                break;
            }
        }
        // One page shows neither arrow; the first page shows only the right arrow; the last page
        // shows only the left one; any middle page shows both. With Configcount 3, page 2 shows
        // both.
        if (Configcount == 1)
        {
            LeftArrow.gameObject.SetActive(false);
            RightArrow.gameObject.SetActive(false);
        }
        else if (page == 1)
        {
            LeftArrow.gameObject.SetActive(false);
            RightArrow.gameObject.SetActive(true);
        }
        else if (page == Configcount)
        {
            LeftArrow.gameObject.SetActive(true);
            RightArrow.gameObject.SetActive(false);
        }
        else
        {
            LeftArrow.gameObject.SetActive(true);
            RightArrow.gameObject.SetActive(true);
        }
        if (setDragListData)
        {

            // Loads the first topic of the page, e.g. key 6 for page 2.
            setListData((page - 1) * 5 + 1);

        }
    }

    /// <summary>
    /// cur is the 1-based config key. Entries above the player's current level are skipped, e.g. at
    /// level 20 an entry with level_limit 25 is dropped, while an entry with level_limit 20 is
    /// kept.
    /// </summary>
    public void setListData(int cur)
    {
        List<object> dataArr = new List<object>();

        List<object> objArr1 = JsonUtil.getMiniObject(objArr, cur + ".list") as List<object>;
        Dictionary<string, object> obj;
        int objLen1 = objArr1.Count;
        int currentLv = PlayerData.getInstance().data.lvl;
        for (int j = 0; j < objLen1; j++)
        {
            obj = objArr1[j] as Dictionary<string, object>;
            HelpVo vo = new HelpVo();
            vo.name = obj["name"].ToString();
            vo.Source = obj["source"].ToString();
            vo.starNum = Convert.ToInt32(obj["star"]);
            vo.level_limit = Convert.ToInt32(obj["level_limit"]);
            if (vo.level_limit > currentLv)
                continue;
            dataArr.Add(vo);
        }

        dragList.setListData(dataArr);
    }

    public override void setData(object data)
    {

    }
    public override void dispose()
    {
        // Reset so the next opening of the panel does not preselect the old icon.
        initIndex = -1;
        if (LeftArrow != null)
        {
            LeftArrow.dispose();
            LeftArrow = null;
        }

        if (RightArrow != null)
        {
            RightArrow.dispose();
            RightArrow = null;
        }
        // img and imgBg only point at the last icon and background created; the full sets are
        // released through the two lists below.
        if (img != null)
        {
            img.Clean();
            img = null;
        }
        if (imgBg != null)
            imgBg = null;
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        int len;
        if (itemImgList != null && itemImgList.Count > 0)
        {
            len = itemImgList.Count;
            UIAtlasImage atlasImage;
            for (int i = 0; i < len; i++)
            {
                atlasImage = itemImgList[i];
                atlasImage.Clean();
                UnityEngine.Object.Destroy(atlasImage);
                atlasImage = null;
            }
            itemImgList.Clear();
        }

        if (itemImgBgList != null && itemImgBgList.Count > 0)
        {
            len = itemImgBgList.Count;
            for (int i = 0; i < len; i++)
            {
                UISprite image = itemImgBgList[i];
                UnityEngine.Object.Destroy(image);
                image = null;
            }
            itemImgBgList.Clear();
        }
        rightBg = null;
    }
}
