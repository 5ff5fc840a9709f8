/*
 * Carries auction traffic between client and server. Public s* methods turn a Hashtable or int
 * from AuctionCommand into a typed request and send it on the shared connection. The constructor
 * subscribes private r* handlers to reply codes, and each handler acts only when the reply's error
 * code is 0: it decodes the body where there is one and rebroadcasts it as a notification for
 * AuctionMediator and other listeners. Search and own-listing replies are flattened into a
 * Hashtable holding paging fields and an itemList of AuctionBrowseVO.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
    public class AuctionProxy : Proxy
    {
        /// <summary>
        /// Static, not const; it hides Proxy's NAME, and AuctionCommand looks the proxy up by this
        /// value.
        /// </summary>
        public new static string NAME = "AuctionProxy";

        private IConnection con;
        public AuctionProxy():base(NAME)
        {
            // The connection is fetched once here and reused by every send method.
            con = ConnectionManager.getConnection();
            // Each reply code is its request's code with the leading 1 turned into 5 (request
            // 10100501, reply 50100501), which pairs every s* method with its r* handler.
            MsgUtil.addEventListener("50100501", rAuctionSearchInfo);
            MsgUtil.addEventListener("50100502", rAuctionOnSale);
            MsgUtil.addEventListener("50100503", rAuctionOnBuy);
            MsgUtil.addEventListener("50100504", rMyAuctionInfo);
            MsgUtil.addEventListener("50100505", rGetBackAuctionItem);
            MsgUtil.addEventListener("50100506", rContinueAuctionItem);
            MsgUtil.addEventListener("50100507", rGetLastAuctionPrice);
			MsgUtil.addEventListener("50100508", rGetBackAllAuctionItem);

        }
        ////////////////////发送查找信息
        public void sAuctionSearchInfo(object data)
        {
            // Every key must be present and hold a boxed int, because a missing key gives null and
            // the cast throws. The UI's sort_lvl, sort_color, sort_price and sort_money keys map
            // to the request's level, color, sort_type and price fields.
            Hashtable searchData = data as Hashtable;
            Proto.Proto10100501 msg = new Proto.Proto10100501();
            msg.main_type = (int)searchData["main_type"];
            msg.sub_type = (int)searchData["sub_type"];
            msg.page_index = (int)searchData["page_index"];
            msg.level = (int)searchData["sort_lvl"];
            msg.color = (int)searchData["sort_color"];
            msg.sort_type = (int)searchData["sort_price"];
            msg.price = (int)searchData["sort_money"];
            con.sendMsg<Proto.Proto10100501>(msg);

        }
        ////////////////////服务器返回查找信息
        private void rAuctionSearchInfo(object evt)
        {
            // A nonzero code is dropped silently, so a failed search sends the view no
            // notification.
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                var response = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto50100501)) as Proto.Proto50100501;
                Hashtable data = new Hashtable();
                List<object> itemList = new List<object>();
                AuctionBrowseVO vo;
                // The server's own echo of filter and page is passed on, so the view can tell
                // which query and page this list answers.
                data["sort_type"] = response.sort_type;
                data["main_type"] = response.main_type;
                data["sub_type"] = response.sub_type;
                data["currPage"] = response.page_index;
                data["totalPage"] = response.total_page;
                for (var i = 0; i < response.market_set.Count; i++)
                {
                    var item = response.market_set[i];
                    vo = new AuctionBrowseVO();
                    // item_id is stored as its decimal string; sAuctionOnBuy parses it back with
                    // int.Parse, and AuctionListItem builds the item from it.
                    vo.id = item.item_id.ToString();
                    vo.counts = item.item_amount;
                    vo.market_index = item.market_index;
                    vo.moneyType = item.money_type;
                    vo.price = item.money_amount;
                    vo.left_time = item.left_time;
                    // Only entries that carry equip data get equipInfo set; other items keep its
                    // default.
                    if (item.equip != null)  vo.equipInfo = item.equip;
                    itemList.Add(vo);


                }
                data["itemList"] = itemList;
                SendNotification("rAuctionSearchInfo", data);
            }
        }
        ////////////////////发送拍卖物品
        public void sAuctionOnSale(object data)
        {
            Hashtable saleData = data as Hashtable;
            Proto.Proto10100502 msg = new Proto.Proto10100502();
            // The caller's key "count" fills item_amount and "broadcast" fills send_brocast; all
            // six keys are required boxed ints.
            msg.sale_type = (int)saleData["sale_type"];
            msg.money_type = (int)saleData["money_type"];
            msg.money_amount = (int)saleData["money_amount"];
            msg.item_index = (int)saleData["item_index"];
            msg.item_amount = (int)saleData["count"];
            msg.send_brocast = (int)saleData["broadcast"];
            con.sendMsg<Proto.Proto10100502>(msg);

        }
        /////////////////////服务器返回拍卖物品信息
        private void rAuctionOnSale(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                // Success carries no body; the mediator refreshes the player's own list on it.
                SendNotification("rAuctionOnSale");
            }
        }


        //////////////////////发送竞拍
        public void sAuctionOnBuy(object data)
        {
            Hashtable saleData = data as Hashtable;
            Proto.Proto10100503 msg = new Proto.Proto10100503();
            msg.market_index = (int)saleData["market_index"];
            // id must be a string, as produced by the search handler. With any other type, "as
            // string" gives null and int.Parse throws ArgumentNullException.
            msg.item_id = int.Parse(saleData["id"] as string);
            msg.buy_amount = (int)saleData["count"];
            con.sendMsg<Proto.Proto10100503>(msg);
        }
        //////////////////////收到竞拍返回值
        private void rAuctionOnBuy(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                SendNotification("rAuctionOnBuy");
            }
            else if (code == -1306)
            {
                // These dialog options are static fields on MyAlert and are set before showWindow
                // is called.
                MyAlert.cancelEnable = true;
                MyAlert.OK_STR = LanUtil.getValue(101927);
                MyAlert.CANCEL_STR = LanUtil.getValue(101910);
                MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(100333), LanUtil.getValue(107023)), GoBuyCopper);//"铜币不足"
            }
        }

        /// <summary>
        /// Selects the mall's USUAL tab, closes all windows, then asks the menu to open the Mall
        /// module.
        /// </summary>
        private void GoBuyCopper() 
        {
            MallWindow.selectIndex = MallConfig.USUAL;
            NewBieUtil.closeAllWin();
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall",0,1));
        }
       
        /////////////////////搜索自己的拍卖信息
        public void sMyAuctionInfo(int p)
        {
            Proto.Proto10100504 msg = new Proto.Proto10100504();
            // p is the page of the player's own listings to fetch.
            msg.page_index = p;
            con.sendMsg<Proto.Proto10100504>(msg);
        }
        /////////////////////收到返回自己的拍卖信息
        private void rMyAuctionInfo(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                var response = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto50100504)) as Proto.Proto50100504;
                Hashtable data = new Hashtable();
                data["currPage"] = response.page_index;
                data["totalPage"] = response.total_page;
                AuctionBrowseVO vo;
                List<object> itemList = new List<object>();
                // Same field mapping as the search handler, but it reads onsell_set and echoes no
                // sort or type fields.
                for (var i = 0; i < response.onsell_set.Count; i++)
                {
                    var item = response.onsell_set[i];
                    vo = new AuctionBrowseVO();
                    vo.id = item.item_id.ToString();
                    vo.counts = item.item_amount;
                    vo.market_index = item.market_index;
                    vo.moneyType = item.money_type;
                    vo.price = item.money_amount;
                    vo.left_time = item.left_time;
                    if (item.equip != null)  vo.equipInfo = item.equip;
                    itemList.Add(vo);
                }
                
                data["itemList"] = itemList;
                SendNotification("rMyAuctionInfo", data);
            }
        }
        ////////////////////发送取回自己的拍卖品
        public void sGetBackAuctionItem(int market_index)
        {
            Proto.Proto10100505 msg = new Proto.Proto10100505();
            msg.market_index = market_index;
            con.sendMsg<Proto.Proto10100505>(msg);
        }
        /////////////////////返回取回自己的拍卖品
        private void rGetBackAuctionItem(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                SendNotification("rGetBackAuctionItem");
            }

        }
        ////////////////////////续拍
        public void sContinueAuctionItem(object data)
        {
            Hashtable saleData = data as Hashtable;
            Proto.Proto10100506 msg = new Proto.Proto10100506();
            // Relists an existing entry, found by market_index, with a new currency and price. It
            // uses the same broadcast key as a fresh sale, and all four keys must be boxed ints.
            msg.market_index = (int)saleData["market_index"];
            msg.money_type = (int)saleData["money_type"];
            msg.money_amount = (int)saleData["money_amount"];
            msg.send_brocast = (int)saleData["broadcast"];
            con.sendMsg<Proto.Proto10100506>(msg);
        }
        /////////////////////返回续拍结果
        private void rContinueAuctionItem(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                // No listener for this name appears in AuctionMediator.
                SendNotification("rContinueAuctionItem");
            }
        }

        ////////////////////发送查询上次拍卖价格
        public void sGetLastAuctionPrice(object data)
        {
            Hashtable searchData = data as Hashtable;
            Proto.Proto10100507 msg = new Proto.Proto10100507();
            // item_id must be a string; any other type throws the same way as in sAuctionOnBuy.
            msg.item_id = int.Parse(searchData["item_id"] as string);
            con.sendMsg<Proto.Proto10100507>(msg);

        }
        ////////////////////服务器返回上次拍卖价格
        private void rGetLastAuctionPrice(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                var response = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto50100507)) as Proto.Proto50100507;
                Hashtable data = new Hashtable();
                data["last_copper"] = response.last_copper;
                data["last_gold"] = response.last_gold;
                // The server's fee_per is exposed under the key "tax".
                data["tax"] = response.fee_per;
                
                SendNotification("rGetLastAuctionPrice", data);
            }
        }
        ////////////////////发送取回自己所有的拍卖品
        public void sGetBackAllAuctionItem()
        {
            // Sent as a bare BaseCmd carrying only the command number, since this request has no
            // fields.
            BaseCmd msg = new BaseCmd(10100508);
            con.sendMsg(msg);
        }
        /////////////////////返回取回自己所有的拍卖品
        private void rGetBackAllAuctionItem(object evt)
        {
            var code = (evt as ByteCode).getErrorCode();
            if (code == 0)
            {
                SendNotification("rGetBackAllAuctionItem");
            }

        }

    }
}
