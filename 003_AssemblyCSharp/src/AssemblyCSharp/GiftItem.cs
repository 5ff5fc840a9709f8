/*
 * Renders one gift-pack cell in a drag list and reports the chosen pack through the
 * "setPackDetailList" notification. createChildren builds a frame, a name plate with a centered
 * outlined label, and an icon, with rising depths so the icon and name draw over the frames.
 * setData fills these widgets from a GiftVo. Clicking the cell, or being the first cell to receive
 * data, highlights it via WelfareUtil.showGiftBg and sends the notification.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GiftItem : DragListCell
    {
        public UISprite cellBg;
        public UISprite nameBg;
        public UILabel name;
        public GiftVo data;
        public UISprite giftImg;
        
        public override void clean()
        {
            base.clean();
        }

        protected override void createChildren()
        {
            onClick = onCellClick;
            base.createChildren();

            cellBg = UICreate.createUISprite(gameObject, "gift_kuang", 100, 0);
            cellBg.SetDimensions(249, 207);
            cellBg.depth = 1;
            nameBg = UICreate.createUISprite(gameObject, "titleBg6", 100, 78);
            nameBg.SetDimensions(192, 32);
            nameBg.depth = 2;
            name = UICreate.createColorLabel(gameObject, "", 100, 78, 100, 30, 20);
            name.alignment = NGUIText.Alignment.Center;
            name.pivot = UIWidget.Pivot.Center;
            name.depth = 3;
            name.effectStyle = UILabel.Effect.Outline;
            giftImg = UICreate.createUISprite(gameObject, "206000001", 100, -10);
            giftImg.SetDimensions(113, 120);
            giftImg.depth = 3;
        }

        /// <summary>
        /// data is cast with as, so a body that is not a GiftVo leaves this.data null and the name
        /// line throws. WelfareUtil.initShowGiftBg is static and shared by all cells. The first
        /// cell to get data while it is false becomes the selected one, and setting it stops later
        /// cells from doing the same.
        /// </summary>
        protected override void setData(object data)
        {
            this.data = data as GiftVo;
            base.setData(data);
            name.text = this.data.name;
            // icon_id doubles as the sprite name, so an icon_id of 206000001 selects the sprite
            // "206000001".
            giftImg.spriteName = this.data.icon_id.ToString();
            if (!WelfareUtil.initShowGiftBg)
            {
                //第一次进来默认为第一选中项
                WelfareUtil.showGiftBg(gameObject, true, 0);
                AppFacade.getInstance().SendNotification("setPackDetailList", this.data);
                WelfareUtil.initShowGiftBg = true;
            }
        }

        public void onCellClick(GameObject go)
        {
            WelfareUtil.showGiftBg(go,true,0);
            AppFacade.getInstance().SendNotification("setPackDetailList", data);
        }
    }
}
