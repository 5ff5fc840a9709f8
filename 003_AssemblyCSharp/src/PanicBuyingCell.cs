/*
 * Draws one panic-buy offer inside the window's DragList: a background, the item icon and name,
 * the remaining amount, the original and current price, the remaining purchases, and a clickable
 * buy label. setData fills these from a ProtoPanicItem. Clicking the label turns the icon's ToolVO
 * into a one-unit mall purchase at the offer price and opens the shared MallBuyWindow.
 */
using UnityEngine;
using AssemblyCSharp;

public class PanicBuyingCell : DragListCell
{

    UILabel lblName;
    UILabel lblLeft;
    UILabel lblPrice1;
    UILabel lblPrice2;
    UILabel lblNum;
    ToolImage img;

    protected override void createChildren()
    {
        base.createChildren();

        UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("panicBuying", "cell_bg", "uiatlas"), 0, 0, 1,1);

        // Drawn at depth 3 and tilted by -10 degrees on z, this sprite lies across the price area
        // at y -24, between the two price labels at y -15 and -41.
        UISprite delLine = UICreate.createUISprite(gameObject, "del_line", -6, -24);
        delLine.SetDimensions(110,4);
        delLine.transform.Rotate(new Vector3(0, 0, -10));
		delLine.depth=3;

        lblName = UICreate.createBlackLabel(gameObject, "", -45, 145, 100, 30, 20);
        lblName.color = new Color(0.56078434f, 0.18431373f, 0.67058825f);
        lblName.fontSize = 22;
        lblName.color = new Color32(210, 17, 17, 255);
        lblName.applyGradient = true;
        lblName.gradientTop = Color.red;
        lblName.gradientBottom = Color.black;

        lblLeft = UICreate.createBlackLabel(gameObject, "", -51, 98, 150, 30);
        lblLeft.color = new Color(1f, 0.96862745f, 0.6f);
        lblLeft.fontSize = 22;

        lblPrice1 = UICreate.createNormalLabel(gameObject, "", -55, -15,150,30 );
        lblPrice2 = UICreate.createNormalLabel(gameObject, "", -55, -41,150 );
        lblNum = UICreate.createNormalLabel(gameObject, "", -55, -67, 100);

        UILabel label=UICreate.createNormalLabel(gameObject,LanUtil.getValue(110358), -19, -118);
		label.depth=1;
        label.fontSize = 25;

        // The label itself is the buy button. A BoxCollider of 150 by 58, offset 24 right and 9.5
        // down, gives it the hit area that UIEventListener needs for the click.
        BoxCollider bc = label.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(150, 58, 0);
        bc.center = new Vector3(24, -9.5f);
        UIEventListener.Get(label.gameObject).onClick = onBuy;
    }

    protected override void setData(object v)
    {
        Proto.ProtoPanicItem t = v as Proto.ProtoPanicItem;

        lblLeft.text = string.Format(LanUtil.getValue(110359), t.left_amount);
        lblPrice1.text = LanUtil.getValue("101918") + t.org_price;
        lblPrice2.text = LanUtil.getValue("101919") + t.price;
        lblNum.text = LanUtil.getValue("101920") + t.left_buy_times;

        // The icon is created on the first value; every refresh sets its item and the name.
        if (img == null)
        {
            img = UICreate.create<ToolImage>(gameObject, 0f, 34f, 0f);
            img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            img.cellType = (int)E_cellType.COMMON;
        }
        ToolVO vo = new ToolVO();
        // The ToolVO is looked up from the item id as a string, and the offer's bind flag is
        // copied over; its name then fills lblName.
        vo = MoreUtil.PackVo(t.item_id.ToString());
        vo.bind = t.item_bind;
        img.showItemCount=false;
        img.Value = vo;
        img.setPackImageDepth(2);
        img.setLocation(0,40,0);

        lblName.text = vo.name;
    }

    void onBuy(GameObject g)
    {
        // Requires setData to have run first, because img is only created there.
        ToolVO vo = img.Value as ToolVO;
        vo.counts = 1;
        vo.mallData = new MallItemVO();
        vo.mallData.isPanicPanel = true;
        vo.mallData.money_type = 3;
        // curr_price is taken from price, not org_price, so the purchase happens at the offer
        // price.
        vo.mallData.curr_price = (data as Proto.ProtoPanicItem).price;
        MallBuyWindow.getInstance().showWindow(vo);
    }
}
