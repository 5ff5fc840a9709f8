/*
 * Shows the details of one gift-pack item from a FlauntVO, including a grid of icons for the items
 * inside the pack. It follows the same order as the fashion panel: Start builds the widgets, and
 * setDatas either stores its input or lays out using the containMAXHeight cursor. The pack's
 * contents are read from the "itemGiftbag" config by the item id. Once laid out, the panel sizes
 * the FlauntWindow to the total height.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

//礼包
public class FlauntGift : BasePanel
{
    public bool isCreate = false;   //是否已经创建面板
    private bool isWaiting = false;

    /// <summary>
    /// Vertical layout cursor that starts at -110 and moves downward as setDatas subtracts each
    /// block's height; getHeight returns its absolute value.
    /// </summary>
    public int containMAXHeight = -110;
    private int thisID;
    private FlauntVO thisvo = null;
    private UILabel itemNameText;
    private UILabel itemLvlText;
    private UILabel itemDesText;
    private UILabel itemPriceText;
    private UILabel itemlistDes;
    private GameObject go;
    private ToolImage itemImage;
    private ToolImage tempitemImage;
    private UISprite moneySprite;
    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private List<object> giftList;
    FlauntWindow flawin;
    // Use this for initialization
    void Start()
    {
        initComponet();

    }

    /// <summary>
    /// 创建面板里的组件
    /// </summary>
    public void initComponet()
    {
        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.transform.localPosition = new Vector3(114, -15, 0);
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemLvlText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.name = "itemLvlText";
        itemLvlText.transform.localPosition = new Vector3(84, -50, 0);

        itemDesText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemDesText.name = "itemDesText";
        itemDesText.pivot = UIWidget.Pivot.TopLeft;
        itemDesText.lineWidth = 180;
        itemDesText.transform.localPosition = new Vector3(34 - 22, -111.8f, 0);

        itemlistDes = UICreate.createLabel(gameObject, LanUtil.getValue(107497), 0, 0, 100, 30, 20);
        itemlistDes.pivot = UIWidget.Pivot.TopLeft;
        itemlistDes.name = "itemlistDes";
        itemlistDes.lineWidth = 180;
        itemlistDes.transform.localPosition = new Vector3(22, -111.8f, 0);


        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(41, -53 - 9, -1);
        go.name = "items";
        itemImage.showItemCount = false;
        itemImage.enable = false;
        UICreate.createImageGrid(gameObject, itemImage.transform.localPosition.x, itemImage.transform.localPosition.y);

        itemPriceText = UICreate.createLabel(gameObject, LanUtil.getValue(105501)+"23450", 0, 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopLeft;
        itemPriceText.transform.localPosition = new Vector3(0, 0, 0);

        itemPriceText.name = "itemPriceText";
        itemImage.showItemCount = false;
        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0, 0, -0.01f);

        separatorSprite1 = UICreate.createUISprite(gameObject, "cutoffRule", 0, 0, null, null);

        separatorSprite1.transform.localPosition = new Vector3(109, -101.6f, 0);
        separatorSprite1.transform.localScale = new Vector3(1, 1, 1);



        separatorSprite2 = UICreate.createUISprite(gameObject, "cutoffRule", 0, 0, null, null);
        separatorSprite2.transform.localScale = new Vector3(1, 1, 1);

        separatorSprite3 = UICreate.createUISprite(gameObject, "cutoffRule", 0, 0, null, null);
        separatorSprite3.transform.localScale = new Vector3(1, 1, 1);

        separatorSprite1.SetDimensions(200 , 2);
        separatorSprite2.SetDimensions(200 , 2);
        separatorSprite3.SetDimensions(200 , 2);

        // Set after all widgets exist; if setDatas came earlier, the stored data is replayed
        // below.
        isCreate = true;
        //如果是正在等待加载
        if (isWaiting)
        {
            isWaiting = false;
            setDatas(thisvo, flawin);
        }


    }



    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void setDatas(object data, FlauntWindow fw)
    {

        FlauntVO tempvo = data as FlauntVO;
        if (tempvo == null)
        {
            return;
        }
        thisvo = tempvo;
        flawin = fw;
        if (!isCreate)
        {
            isWaiting = true;
        }
        else
        {

            // The message is read as Proto10002: item_id is kept in thisID and selects the pack
            // definition, and bind_status replaces its binding.
            Proto.Proto10002 proto = MsgUtil.unSerialize(tempvo.msg, typeof(Proto.Proto10002)) as Proto.Proto10002;
            thisID = proto.item_id;

            ToolVO vo = new ToolVO();
            vo = MoreUtil.PackVo(thisID.ToString());
            vo.bind = proto.bind_status; 


            itemNameText.text = ToolUtil.getItemNameWithColor(vo);

            itemLvlText.text = LanUtil.getValue("100546") + vo.use_lvl;
            itemDesText.text = vo.des;

            // A positive sysPrice shows the price with a matching money icon; otherwise a
            // different text is shown and the icon is hidden.
            if (vo.sysPrice > 0)
            {
                itemPriceText.text = LanUtil.getValue(105501) + vo.sysPrice;
                moneySprite.spriteName = "money_" + vo.sellMoneyType;
                moneySprite.gameObject.SetActive(true);
            }
            else
            {
                itemPriceText.text = LanUtil.getValue(105502);
                moneySprite.gameObject.SetActive(false);

            }

            itemImage.Value = (vo);


            // The description height comes from the label's widget bounds scaled by its local y
            // scale, so wrapped lines at the 180 width are counted.
            float myHeight = NGUIMath.CalculateRelativeWidgetBounds(itemDesText.transform).size.y * itemDesText.transform.localScale.y;

            containMAXHeight -= (int)myHeight + 10;

            separatorSprite3.transform.localPosition = new Vector3(109, containMAXHeight+0.5f, 0);

            containMAXHeight -= 10;

            itemlistDes.transform.localPosition = new Vector3(22, containMAXHeight, 0);

            containMAXHeight -= 50;

            // Reads the "<id>.itemList" entry; each element is a list holding item id, count and
            // bind status at indices 0, 1 and 2.
            giftList = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("itemGiftbag"), vo.id + ".itemList") as List<object>;

            int count = giftList.Count;

            for (int i = 0; i < count; i++)
            {

                // Each entry gets its own GameObject and ToolImage; the go and tempitemImage
                // fields end up pointing at the last one.
                go = UICreate.createGameObject(gameObject, 0, 0, 0);
                tempitemImage = go.AddComponent<ToolImage>();
                tempitemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                tempitemImage.setLocation(41, -53 - 9, -1);
                go.name = "items";


                ToolVO vo2 = MoreUtil.getVoById(JsonUtil.getInt(giftList, i + ".0").ToString());
                vo2.counts = JsonUtil.getInt(giftList, i + ".1");
                vo2.bind = JsonUtil.getInt(giftList, i + ".2");

                tempitemImage.Value = (vo2);
                // Three icons per row, 55 apart: entry 4 goes to column 1 (x 110) and row 1, which
                // is 55 below the cursor.
                tempitemImage.setLocation((i % 3 * 55 + 55), -((i / 3) * 55) + containMAXHeight, 0);
            }

            // Reserves 50 units per row, rounded up: 4 entries make 2 rows, so 100 units.
            containMAXHeight = containMAXHeight - (Mathf.CeilToInt(count / 3f) * 50);

            separatorSprite2.transform.localPosition = new Vector3(109, containMAXHeight + 0.5f, 0);


            containMAXHeight -= 10;

            itemPriceText.transform.localPosition = new Vector3(98 + 22, containMAXHeight+2, 0);
            moneySprite.transform.localPosition = new Vector3(175, containMAXHeight-5, 0);


            containMAXHeight -= 20;


            // Sizes the window to the final height and then drops the reference, so it is used for
            // one layout only.
            flawin.setBGsize(DataUtils.absInt(containMAXHeight));


            flawin = null;
        }
    }

    /// <summary>
    /// 获得所加高度
    /// </summary>
    /// <returns></returns>
    public override int getHeight()
    {
        // Returns the total height used, made positive from the cursor.
        return DataUtils.absInt(containMAXHeight);
    }

}
