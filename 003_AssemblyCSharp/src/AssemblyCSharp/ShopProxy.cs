/*
 * Sends shop requests to the server over the "default" connection and turns the replies into view
 * objects that are broadcast as PureMVC notifications. Each public s-method builds a request proto
 * from its arguments, often a Hashtable with fixed keys, and sends it. The constructor registers
 * r-methods as listeners on reply message ids, so each response arrives as a ByteCode. Every
 * registered handler acts only when the error code is zero: it deserializes the body, copies
 * fields into MallItemVO or ShopItemVO and sends a notification that ShopMediator and others react
 * to. NPC purchases share the static PackUtil.useGold flag with sendRefrectMsg.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class ShopProxy : Proxy
    {
        /// <summary>
        /// Hides the base Proxy NAME; the constructor passes this value so the facade can retrieve
        /// the proxy under it.
        /// </summary>
        public static new string NAME = "ShopProxy";
        /// <summary>
        /// Fetched once in the constructor and used by every send method.
        /// </summary>
        private IConnection con;

        public ShopProxy() : base(NAME)
        {
            this.con = ConnectionManager.getConnection("default");
            // Each listener pairs a reply message id with its handler; handlers receive the raw
            // ByteCode typed as object.
            MsgUtil.addEventListener("50100012", new MsgUtil.funcDelegate(this.rGetShopInfo));
            MsgUtil.addEventListener("50100011", new MsgUtil.funcDelegate(this.rShopBuy));
            MsgUtil.addEventListener("51400132", new MsgUtil.funcDelegate(this.rBuyback));
            MsgUtil.addEventListener("51400133", new MsgUtil.funcDelegate(this.rBuybackList));
            MsgUtil.addEventListener("51401601", new MsgUtil.funcDelegate(this.rGetNpcShopInfo));
            MsgUtil.addEventListener("51401602", new MsgUtil.funcDelegate(this.rBuyNpcShopItem));
            MsgUtil.addEventListener("50100024", new MsgUtil.funcDelegate(this.rMallItemPrice));
        }

        /// <summary>
        /// Expects a Hashtable with an int "shop_type", a string "item_id" that is parsed, and an
        /// int "buy_amount"; a missing key or a value of another type throws before anything is
        /// sent.
        /// </summary>
        public void sFactionSiegeBuy(object data)
        {
            Hashtable hashtable = data as Hashtable;
            Proto10101607 msg = new Proto10101607();
            msg.type = (int)hashtable["shop_type"];
            msg.item_id = int.Parse(hashtable["item_id"] as string);
            msg.item_amount = (int)hashtable["buy_amount"];
            this.con.sendMsg<Proto10101607>(msg);
        }

        private void rFactionSiegeBuy(object obj)
        {
        }

        /// <summary>
        /// Builds one MallItemVO from the reply and delivers it twice: as the "rShopItemPrice"
        /// notification and directly to the VipAndFashionOutDateWindow singleton.
        /// </summary>
        private void rMallItemPrice(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto50100024 pto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50100024)) as Proto50100024;
                ProtoMallItem shop_item = pto.shop_item;
                MallItemVO mallItem = new MallItemVO();
                mallItem.shop_type = pto.shop_type;
                mallItem.index = shop_item.item_pos;
                mallItem.id = shop_item.item_id;
                // Copies the type ids one by one into the VO's typeList.
                for (int i = 0; i < shop_item.item_type_list.Count; i++)
                {
                    mallItem.typeList.Add(shop_item.item_type_list[i]);
                }
                mallItem.money_type = shop_item.money_type;
                mallItem.base_price = shop_item.prime_price;
                mallItem.curr_price = shop_item.cur_price;
                mallItem.vip_price = shop_item.vip_price;
                mallItem.limit_type = shop_item.limit_condt_type;
                // The person and server limit numbers are read only when the limit type is
                // positive; otherwise they keep the MallItemVO defaults.
                if (mallItem.limit_type > 0)
                {
                    mallItem.person_limit_num = shop_item.limit_condt.obj_id;
                    mallItem.server_limit_num = shop_item.limit_condt.obj_value;
                }
                base.SendNotification("rShopItemPrice", mallItem);
                VipAndFashionOutDateWindow.GetInstance().rPrice(mallItem);
            }
        }

        /// <summary>
        /// A non-numeric id throws FormatException in int.Parse, so no request goes out.
        /// </summary>
        public void sMallItemPrice(string id)
        {
            Proto10100024 msg = new Proto10100024();
            msg.item_id = int.Parse(id);
            this.con.sendMsg<Proto10100024>(msg);
        }

        public void sGetShopInfo(int type)
        {
            Proto10100012 msg = new Proto10100012();
            msg.shop_type = type;
            this.con.sendMsg<Proto10100012>(msg);
        }

        /// <summary>
        /// Converts each shop_set entry into a ShopItemVO and sends the whole List&lt;object&gt; as
        /// "rGetShopInfo", which ShopMediator passes to ShopWindow.setListData.
        /// </summary>
        private void rGetShopInfo(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto50100012 pto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50100012)) as Proto50100012;
                List<object> data = new List<object>();
                for (int i = 0; i < pto.shop_set.Count; i++)
                {
                    ProtoShopItem item = pto.shop_set[i];
                    ShopItemVO shopItem = new ShopItemVO();
                    shopItem.shopType = pto.shop_type;
                    shopItem.id = item.item_id.ToString();
                    shopItem.moneyType = item.money_type;
                    shopItem.price = item.cur_money;
                    shopItem.itemType = item.item_type;
                    ArrayList list = new ArrayList();
                    // An empty material list rather than null, so ShopListItem can iterate it and
                    // show no material lines.
                    shopItem.materialArr = list;
                    data.Add(shopItem);
                }
                base.SendNotification("rGetShopInfo", data);
            }
        }

        /// <summary>
        /// Uses different Hashtable keys from the other buy methods: int "shopType", string "id"
        /// and int "count".
        /// </summary>
        public void sShopBuy(object data)
        {
            Hashtable hashtable = data as Hashtable;
            Proto10100011 msg = new Proto10100011();
            msg.shop_type = (int)hashtable["shopType"];
            msg.item_id = int.Parse(hashtable["id"] as string);
            msg.buy_amount = (int)hashtable["count"];
            this.con.sendMsg<Proto10100011>(msg);
        }

        /// <summary>
        /// Success only raises a bare "rShopBuy" notification with no body.
        /// </summary>
        private void rShopBuy(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                base.SendNotification("rShopBuy");
            }
        }

        public void sBuyback(int index)
        {
            Proto11400132 msg = new Proto11400132();
            msg.index = index;
            this.con.sendMsg<Proto11400132>(msg);
        }

        /// <summary>
        /// After a successful buyback the list is requested again, so the shown buyback list is
        /// rebuilt from the server's reply.
        /// </summary>
        private void rBuyback(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                base.SendNotification("rBuyback");
                this.sBuybackList();
            }
        }

        public void sBuybackList()
        {
            // The command carries only its id and no payload.
            BaseCmd msg = new BaseCmd(11400133);
            this.con.sendMsg<BaseCmd>(msg);
        }

        public void sGetNpcShopInfo(int type)
        {
            Proto11401601 msg = new Proto11401601();
            msg.shop_type = type;
            this.con.sendMsg<Proto11401601>(msg);
        }

        /// <summary>
        /// Sends the NPC purchase with the current PackUtil.useGold as is_force_buy, then resets
        /// useGold for the next purchase. The reset comes after the send, so the value sent is
        /// whatever was set before the call, such as the 1 set by sendRefrectMsg. Afterwards
        /// useGold is 1 only when tipsDic2 holds "pack_copper_not_enough" as true; it is 0
        /// otherwise.
        /// </summary>
        public void sBuyNpcShopItem(object data)
        {
            Hashtable hashtable = data as Hashtable;
            Proto11401602 msg = new Proto11401602();
            msg.shop_type = (int)hashtable["shop_type"];
            msg.item_id = int.Parse(hashtable["item_id"] as string);
            msg.buy_amount = (int)hashtable["buy_amount"];
            msg.pay_type = (int)hashtable["pay_type"];
            msg.is_force_buy = PackUtil.useGold;
            this.con.sendMsg<Proto11401602>(msg);
            bool flag = false;
            if (NoMoreTipsWindow.tipsDic2.TryGetValue("pack_copper_not_enough", out flag))
            {
                if (flag)
                {
                    PackUtil.useGold = 1;
                }
                else
                {
                    PackUtil.useGold = 0;
                }
            }
            else
            {
                PackUtil.useGold = 0;
            }
        }

        /// <summary>
        /// Turns each item into a ShopItemVO with its materials and routes the list by shop type:
        /// buyback goes out as "rBuybackList" and any other shop as "rBuybackOtherList". An empty
        /// item_list leaves isBuyback false, so it goes out as "rBuybackOtherList".
        /// </summary>
        public void rGetNpcShopInfo(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51401601 pto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51401601)) as Proto51401601;
                List<object> data = new List<object>();
                bool isBuyback = false;
                ProtoShopItem item;
                int count = pto.item_list.Count;
                for (int i = 0; i < count; i++)
                {
                    item = pto.item_list[i];
                    ShopItemVO shopItem = new ShopItemVO();
                    shopItem.shopType = pto.shop_type;
                    // Every entry copies the same pto.shop_type, so each pass of the loop yields
                    // the same flag.
                    isBuyback = shopItem.shopType.ToString() == ShopConfig.BUYBACK;
                    shopItem.id = item.item_id.ToString();
                    shopItem.index = item.item_pos;
                    shopItem.itemType = item.item_type;
                    shopItem.moneyType = item.money_type;
                    shopItem.price = item.cur_money;
                    // Fixed at 1 here; ShopListItem.setData replaces it for score, exploit and
                    // reputation prices with the number the player can afford.
                    shopItem.counts = 1;
                    shopItem.bind = item.bind_status;
                    shopItem.aifuben_price = item.ai_script_score;
                    shopItem.exploit = item.exploit;
                    shopItem.reputation = item.reputation;
                    ArrayList arrayList = new ArrayList();
                    ProtoPairObj pair;
                    int count2 = item.need_item.Count;
                    // Each need_item pair becomes a two-element ArrayList [obj_id, obj_value];
                    // ShopListItem reads index 0 as the item id and index 1 as the quantity.
                    for (int j = 0; j < count2; j++)
                    {
                        pair = item.need_item[j];
                        ArrayList material = new ArrayList();
                        material.Add(pair.obj_id);
                        material.Add(pair.obj_value);
                        arrayList.Add(material);
                    }
                    shopItem.materialArr = arrayList;
                    data.Add(shopItem);
                }
                if (isBuyback)
                {
                    base.SendNotification("rBuybackList", data);
                }
                else
                {
                    base.SendNotification("rBuybackOtherList", data);
                }
            }
        }

        /// <summary>
        /// Notifies through the AppFacade singleton. ShopWindow.UpdateShopItem compares the "type"
        /// value with its current tab.
        /// </summary>
        public void rBuyNpcShopItem(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51401602 pto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51401602)) as Proto51401602;
                Hashtable data = new Hashtable();
                data["type"] = pto.shop_type;
                data["id"] = pto.item_id;
                AppFacade.getInstance().SendNotification("rBuyNpcShopItem", data);
            }
        }

        /// <summary>
        /// Repeats the last NPC purchase held in PackUtil.OperData, read as a Proto11401602, with
        /// useGold set to 1 so that is_force_buy is sent as 1. Does nothing when OperData is null.
        /// </summary>
        public void sendRefrectMsg()
        {
            if (PackUtil.OperData != null)
            {
                Hashtable hashtable = new Hashtable();
                Proto11401602 data = PackUtil.OperData as Proto11401602;
                // Converted back to string because sBuyNpcShopItem parses "item_id" with
                // int.Parse.
                hashtable["item_id"] = data.item_id.ToString();
                hashtable["shop_type"] = data.shop_type;
                hashtable["buy_amount"] = data.buy_amount;
                hashtable["pay_type"] = data.pay_type;
                PackUtil.useGold = 1;
                this.sBuyNpcShopItem(hashtable);
            }
        }

        /// <summary>
        /// Builds the buyback list from sellout_set with shop type 100 and item type 1. Price and
        /// money type come from the local item data through MoreUtil.PackVo, not from the reply.
        /// </summary>
        private void rBuybackList(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51400133 pto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400133)) as Proto51400133;
                List<object> data = new List<object>();
                for (int i = 0; i < pto.sellout_set.Count; i++)
                {
                    ProtoSellOut sellOut = pto.sellout_set[i];
                    ShopItemVO item = new ShopItemVO();
                    item.shopType = 100;
                    item.id = sellOut.item_id.ToString();
                    item.index = sellOut.index;
                    item.itemType = 1;
                    ToolVO vo = MoreUtil.PackVo(item.id);
                    item.price = vo.sysPrice;
                    item.moneyType = vo.sellMoneyType;
                    // The sold amount becomes counts, so ShopListItem shows price times amount,
                    // for example 20 times 5 gives 100.
                    item.counts = sellOut.item_amount;
                    item.bind = sellOut.item_bind;
                    System.Collections.ArrayList list = new System.Collections.ArrayList();
                    item.materialArr = list;
                    data.Add(item);
                }
                base.SendNotification("rBuybackList", data);
            }
        }
    }
}
