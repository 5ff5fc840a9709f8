/*
 * Acts as the inventory proxy between the server connection and the rest of the game: outgoing s*
 * methods fill a Proto request and send it on the "default" connection, and the handlers
 * registered in the constructor decode each ByteCode reply or push. Most handlers first check that
 * the error code is 0, unserialize the body into its Proto type, and then either write into shared
 * holders (TreasureUtil.treasureStock, WarehouseUtil.warehouse, PackListUtil packCounts,
 * PlayerData money) or build a Hashtable or UpdateVO and send a notification. Item entries from
 * full pack info, dial info and add-item pushes are turned into PackUpdateVO objects, with
 * equipment detail filled in by SetEquipWashInfo. Two values link a request to a later step: the
 * fromClick field links sGetPackCellOpenInfo to its reply, and PackUtil.OperData links
 * copperNotEnough to sendRefrectMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Proto;
using UnityEngine;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class PackProxy : Proxy
    {
        /// <summary>
        /// Key handed to the base Proxy constructor; it is a public static field that is not
        /// readonly, so any reassignment changes the key used by later constructions.
        /// </summary>
        public static string NAME = "PackProxy";
        /// <summary>
        /// Taken once in the constructor; every outgoing request in this class goes through this
        /// connection.
        /// </summary>
        private IConnection con;
        /// <summary>
        /// Written by sGetPackCellOpenInfo before the request is sent and echoed into the reply
        /// Hashtable by rGetPackCellOpenInfo; one field serves all requests, so the reply reports
        /// whichever value was stored most recently.
        /// </summary>
        private bool fromClick = false;// 判断是否是主动打开格子请求协议

        public PackProxy()
            : base(PackProxy.NAME)
        {
            // The connection is fetched by name before any listener is added, so a handler or
            // request that runs later always has con set.
            con = ConnectionManager.getConnection("default");

            // Each listener maps a server message code to a handler; every handler takes the raw
            // message as object and casts it to ByteCode itself.
            MsgUtil.addEventListener("51400101", rGetPackInfo);
            MsgUtil.addEventListener("51400102", rGetPackCellOpenInfo);
            MsgUtil.addEventListener("51400103", rOpenPackCell);
            MsgUtil.addEventListener("51400104", rPackSort);
            MsgUtil.addEventListener("51400106", rUsePackItem);
            MsgUtil.addEventListener("51400107", rDropPackItem);
            MsgUtil.addEventListener("51400110", rSellItem);
            // These three handlers react to pushed messages: no method in this class sends a
            // request that they answer, and addPackItem and delPackItem decode without checking
            // the error code.
            MsgUtil.addEventListener("81400101", addPackItem);
            MsgUtil.addEventListener("81400102", delPackItem);
            MsgUtil.addEventListener("81400103", updateMoney);
            MsgUtil.addEventListener("51400134", saleAllSuccess);
            MsgUtil.addEventListener("51400115", rGetDailInfo);
            MsgUtil.addEventListener("51400116", rUseDail);
            MsgUtil.addEventListener("51400120", onChangeRoleName);

            MsgUtil.addEventListener("81400109", copperNotEnough);
        }

        /// <summary>
        /// Handles the shortfall message: it stores the decoded Proto81400109 and either asks the
        /// player through a popup or, when the player earlier chose not to be asked again, sends
        /// the gold substitution request at once through sendRefrectMsg.
        /// </summary>
        public void copperNotEnough(object bc)
        {
            //直接打开替补窗口
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto81400109 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto81400109)) as Proto81400109;
                // Stored before the popup opens because the confirm callback, sendRefrectMsg,
                // takes no arguments and reads the message back from OperData.
                PackUtil.OperData = msg;
                int lack_copper = msg.lack_copper;
                int lack_bind_copper = msg.lack_bind_copper;
                int need_gold = msg.need_gold;
                int goldToCopper = lack_copper == 0 ? 1000 : 1000;
                // The suffix text depends only on whether lack_copper is 0: language entry 100581
                // in that case, 101213 otherwise.
                string type = lack_copper == 0 ? LanUtil.getValue(100581) : LanUtil.getValue(101213);
                // For example, need_gold 5 fills the template with 5 and 5 * 1000 = 5000, and the
                // chosen suffix is appended after the formatted text.
                string str = String.Format(LanUtil.getValue(101226), need_gold, need_gold * goldToCopper) + type;
                bool val = true;
                // TryGetValue sets val to false when the key is missing, so the popup opens when
                // the key is absent or holds false; only a stored true skips it.
                if (NoMoreTipsWindow.tipsDic2.TryGetValue("pack_copper_not_enough", out val) == false || val == false)
                {
                    NoMoreTipsWindow.boxShow = true;
                    // sendRefrectMsg is passed as the callback, so no request is sent until the
                    // player confirms in the popup.
                    NoMoreTipsWindow.showPopup("pack_copper_not_enough", str,
                        sendRefrectMsg, null, LanUtil.getValue(100205), LanUtil.getValue(101227));
                    petUtils.isPlayingSoulEffect = false;
                }
                else
                {
                    // Same request the popup's confirm would send, made right away because a true
                    // entry for this key is already stored.
                    sendRefrectMsg();
                }
            }
        }

        /// <summary>
        /// Builds Proto11400150 from the saved shortfall message: gold copies need_gold, money_type
        /// is 0 when lack_copper is 0 and 1 otherwise, and recogn echoes return_recogn so the
        /// server can match the request.
        /// </summary>
        public void sendRefrectMsg()
        {
            // With nothing stored nothing is sent; OperData is not cleared here, so a second call
            // repeats the same request.
            if (PackUtil.OperData != null)
            {
                Proto81400109 msg1 = PackUtil.OperData as Proto81400109;
                Proto11400150 msg = new Proto11400150();
                msg.gold = msg1.need_gold;
                msg.money_type = msg1.lack_copper == 0 ? 0 : 1;
                msg.recogn = msg1.return_recogn;
                bool val = false;
                // never_confirm is set only when the key exists: 1 for a stored true, 0 for a
                // stored false; when the key is missing it keeps the Proto's default.
                if (NoMoreTipsWindow.tipsDic2.TryGetValue("pack_copper_not_enough", out val))
                {
                    msg.never_confirm = val ? 1 : 0;
                }
                con.sendMsg(msg);
                // The entry is removed after the send, so the next shortfall message finds no key
                // in tipsDic2 and opens the popup again.
                NoMoreTipsWindow.tipsDic2.Remove("pack_copper_not_enough");
            }
        }

        public void rRefrectMsg(object bc)
        {
        }

        /// <summary>
        /// Sends the item slot index; the reply arrives in rUseDail.
        /// </summary>
        public void sUseDail(int index)
        {
            Proto11400116 msg = new Proto11400116();
            msg.item_index = index;
            con.sendMsg(msg);
        }

        private void rUseDail(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Result is passed through the facade under "rUseDail" as a Hashtable with keys
                // id, count and propindex.
                Proto51400116 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400116)) as Proto51400116;
                Hashtable reObj = new Hashtable();
                reObj["id"] = msg.item_id;
                reObj["count"] = msg.item_amount;
                // One is subtracted from the server value, so a prop_index of 3 reaches listeners
                // as 2.
                reObj["propindex"] = msg.prop_index-1;
                AppFacade.getInstance().SendNotification("rUseDail", reObj);
            }
        }

        /// <summary>
        /// Sends the item slot index; the reply arrives in rGetDailInfo.
        /// </summary>
        public void sGetDailInfo(int index)
        {
            Proto11400115 msg = new Proto11400115();
            msg.item_index = index;
            con.sendMsg(msg);
        }

        /// <summary>
        /// Turns each entry of item_set into a PackUpdateVO and sends them, together with itemIndex
        /// and propIndex (again one less than the server value), in a Hashtable under
        /// "rGetDailInfo".
        /// </summary>
        private void rGetDailInfo(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto51400115 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400115)) as Proto51400115;
                PackUpdateVO data;
                Hashtable reObj = new Hashtable();
                reObj["itemIndex"] = msg.item_index;
                reObj["propIndex"] = msg.prop_index-1;
                List<PackUpdateVO> list = new List<PackUpdateVO>();
                for (int i = 0; i < msg.item_set.Count; i++)
                {
                    ProtoItem mItem = msg.item_set[i];

                    data = new PackUpdateVO(0, 0, null, 0, 0);
                    // Every entry gets the requested item_index, not an index of its own, so all
                    // VOs in one reply share the same index.
                    data.index = (int)reObj["itemIndex"];
                    data.id = mItem.id.ToString();
                    data.count = mItem.amount;
                    data.bind = mItem.bind;
                    
                    // Unlike updatePack and addPackItem, no luck value and no suit data are filled
                    // in for this path.
                    if (mItem.equipment != null)
                    {
                        PackEquipUpdateVO equip = new PackEquipUpdateVO();
                        equip.intensity_level = mItem.equipment.refine_level;
                        equip.jewel_list = mItem.equipment.jewel_lists;
                        equip.specialJewel = mItem.equipment.special_jewel;
                        SetEquipWashInfo(equip, mItem.equipment);
                        data.equipData = equip;
                    }

                    list.Add(data);
                }
                reObj["itemList"] = list;
                AppFacade.getInstance().SendNotification("rGetDailInfo", reObj);
            }
        }

        /// 请求包裹信息
        public void sGetPackInfo(int packType)
        {
            // The reply arrives in rGetPackInfo, which chooses where the data goes from pack_type.
            Proto11400101 msg = new Proto11400101();
            msg.pack_type = packType;
            con.sendMsg(msg);
        }

        /// 请求包裹信息返回
        private void rGetPackInfo(object evt)
        {
            // Treasure stock, warehouse and mount equipment each go to their own store; every
            // other pack type goes to updatePack, which notifies only for types 1 and 2.
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51400101 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400101)) as Proto51400101;
                switch (msg.pack_type)
                {
                    case PackCategory.TREASURE_STOCK_PACK:
                        setTreasureStockData(msg);
                        break;
                    case PackCategory.WAREHOUSE_PACK:
                        setWarehouseData(msg);
                        break;
                    case PackCategory.MOUNT_EQUIP_PACK:
                        MountEquipUtil.setMountEquip(msg);
                        break;
                    default:
                        updatePack(msg);
                        break;
                }
            }
        }

        //设置藏宝阁数据
        private void setTreasureStockData(Proto51400101 msg)
        {
            // Rebuilds the treasure stock as a table with one key for every slot 0 to pack_size -
            // 1; empty slots and items of other types map to null, so the table always has
            // pack_size keys, and pack_size 0 gives an empty table.
            Hashtable stock = new Hashtable();

            for (int i = 0; i < msg.pack_size; i++)
            {
                // The item list is searched once per slot; when two items share an index, Find
                // returns the first one, and items whose index is pack_size or more are never
                // placed.
                ProtoItem item = msg.item_list.Find(j => j.index == i);
                if (item == null)
                {
                    stock.Add(i, null);
                }
                else
                {
                    // getType result 1 is handled as equipment and 2 as a prop, per the case
                    // comments; any other value leaves the slot null.
                    switch (ToolUtil.getType(item.id.ToString()))
                    {
                        case 1://装备
                            EquipVO equipVo = MoreUtil.PackVo(item.id.ToString()) as EquipVO;
                            // The VO returned by getInstanceEquipVo is the one that gets the slot
                            // fields and goes into the table.
                            equipVo = equipVo.getInstanceEquipVo(equipVo, item.id.ToString());
                            equipVo.packType = PackCategory.TREASURE_STOCK_PACK;
                            equipVo.index = item.index;
                            equipVo.counts = item.amount;
                            equipVo.bind = item.bind;
                            // Wash data here goes through PackUtil.SetEquipWashInfo, which is a
                            // different method from this class's private SetEquipWashInfo.
                            PackUtil.SetEquipWashInfo(equipVo, item.equipment);
                            stock.Add(i, equipVo);
                            break;
                        case 2://道具
                            PropsVO propVo = MoreUtil.PackVo(item.id.ToString()) as PropsVO;
                            propVo.packType = PackCategory.TREASURE_STOCK_PACK;
                            propVo.index = item.index;
                            propVo.counts = item.amount;
                            propVo.bind = item.bind;
                            stock.Add(i, propVo);
                            break;
                        default:
                            stock.Add(i, null);
                            break;
                    }
                }
            }
            // The whole table is replaced, not merged; listeners of "sortTreasureStock" then read
            // TreasureUtil.treasureStock.
            TreasureUtil.treasureStock = stock;
            SendNotification("sortTreasureStock");
        }

        //设置仓库数据
        private void setWarehouseData(Proto51400101 msg)
        {
            // Same slot-by-slot build as the treasure stock, but equipment keeps only its refine
            // level, and no notification follows the assignment to WarehouseUtil.warehouse.
            Hashtable ware = new Hashtable();
            for (int i = 0; i < msg.pack_size; i++)
            {
                ProtoItem item = msg.item_list.Find(j => j.index == i);
                if (item == null)
                {
                    ware.Add(i, null);
                }
                else
                {
                    switch (ToolUtil.getType(item.id.ToString()))
                    {
                        case 1://装备
                            EquipVO equipVo = MoreUtil.PackVo(item.id.ToString()) as EquipVO;
                            equipVo = equipVo.getInstanceEquipVo(equipVo, item.id.ToString());
                            equipVo.packType = PackCategory.WAREHOUSE_PACK;
                            equipVo.index = item.index;
                            equipVo.counts = item.amount;
                            equipVo.bind = item.bind;
                            // The null check means equipment without equipment data keeps whatever
                            // intensifyLevel the VO already had.
                            if (item.equipment != null) equipVo.intensifyLevel = item.equipment.refine_level;
                            ware.Add(i, equipVo);
                            break;
                        case 2://道具
                            PropsVO propVo = MoreUtil.PackVo(item.id.ToString()) as PropsVO;
                            propVo.packType = PackCategory.WAREHOUSE_PACK;
                            propVo.index = item.index;
                            propVo.counts = item.amount;
                            propVo.bind = item.bind;
                            ware.Add(i, propVo);
                            break;
                        default:
                            ware.Add(i, null);
                            break;
                    }
                }
            }
            WarehouseUtil.warehouse = ware;
        }

        //更新背包
        private void updatePack(Proto51400101 msg)
        {
            // Builds a Hashtable with packType, packCount and itemList; only the items the server
            // lists are included, not empty slots.
            Hashtable data = new Hashtable();
            data["packType"] = msg.pack_type;
            data["packCount"] = msg.pack_size;
            List<PackUpdateVO> list = new List<PackUpdateVO>();

            for (int i = 0; i < msg.item_list.Count; i++)
            {
                ProtoItem mItem = msg.item_list[i];
                PackUpdateVO item = new PackUpdateVO(0, 0, null, 0, 0);
                item.packType = (int)data["packType"];
                item.index = mItem.index;
                item.id = mItem.id.ToString();
                item.count = mItem.amount;
                item.bind = mItem.bind;
                item.new_tag = mItem.new_tag;
                if (mItem.equipment != null)
                {
                    PackEquipUpdateVO equip = new PackEquipUpdateVO();
                    equip.intensity_level = mItem.equipment.refine_level;
                    equip.jewel_list = mItem.equipment.jewel_lists;
                    equip.specialJewel = mItem.equipment.special_jewel;
                    equip.luckValue = mItem.equipment.luck_value;
                    SetEquipWashInfo(equip, mItem.equipment);
                    item.equipData = equip;
                    // Suit entries are built only for equipment in the bag pack: color and level
                    // come from the item's ToolVO, count is fixed at 1 and is_active at 0.
                    if (item.packType == PackCategory.BAG_PACK)//打开背包时生成更新表
                    {
                        ProtoSuit suit = new ProtoSuit();
                        ToolVO t = MoreUtil.PackVo(item.id);
                        suit.color = t.color;
                        suit.count = 1;
                        suit.is_active = 0;
                        suit.level = t.use_lvl;
                        suit.suit_type = IntensifyUtil.GetPropertyType(t.id.ToString());
                        item.suit = suit;
                    }
                }
                list.Add(item);
            }
            data["itemList"] = list;

            // Only pack types 1 and 2 produce a notification; for any other type the list is built
            // and then dropped.
            switch (msg.pack_type)
            {
                case 1:
                    data["suit"] = msg.suit_info;
                    SendNotification("UpdateBodyEquipList", data);
                    break;
                case 2:
                    SendNotification("UpdatePackList", data);
                    // "rGetPackInfo" is sent with no body after the list update, so its listeners
                    // get no item data from it.
                    SendNotification("rGetPackInfo");
                    break;
            }
        }

        /// <summary>
        /// Copies the server's polish data into a new EquipWashInfo, which replaces any earlier
        /// wash data on the VO: the progress value, the current and single wash groups, and each
        /// batch group as its own list.
        /// </summary>
        private void SetEquipWashInfo(PackEquipUpdateVO equip, Proto.ProtoEquip data)
        {
            equip.washInfo = new EquipWashInfo();
            equip.washInfo.processValue = data.base_polish.process_value;//进度值

            //当前洗练
            for (int i = 0; i < data.base_polish.cur_polish_info.equip_polish_info.Count; i++)
            {
                EquipWashGroupVO p = new EquipWashGroupVO();
                p.attribute_type = data.base_polish.cur_polish_info.equip_polish_info[i].attr_type;
                p.color = data.base_polish.cur_polish_info.equip_polish_info[i].color;
                p.currPro = data.base_polish.cur_polish_info.equip_polish_info[i].cur_value;
                p.index = data.base_polish.cur_polish_info.equip_polish_info[i].lock_index;
                p.maxPro = data.base_polish.cur_polish_info.equip_polish_info[i].max_value;
                equip.washInfo.currWashInfo.Add(p);
            }
            //单体洗练
            for (int i = 0; i < data.base_polish.single_polish_info.equip_polish_info.Count; i++)
            {
                EquipWashGroupVO p = new EquipWashGroupVO();
                p.attribute_type = data.base_polish.single_polish_info.equip_polish_info[i].attr_type;
                p.color = data.base_polish.single_polish_info.equip_polish_info[i].color;
                p.currPro = data.base_polish.single_polish_info.equip_polish_info[i].cur_value;
                p.index = data.base_polish.single_polish_info.equip_polish_info[i].lock_index;
                p.maxPro = data.base_polish.single_polish_info.equip_polish_info[i].max_value;
                equip.washInfo.singleWashInfo.Add(p);
            }
            //批量洗练
            for (int i = 0; i < data.base_polish.batch_polish_info.Count; i++)
            {
                List<EquipWashGroupVO> batchList = new List<EquipWashGroupVO>();
                for (int j = 0; j < data.base_polish.batch_polish_info[i].equip_polish_info.Count; j++)
                {
                    EquipWashGroupVO p = new EquipWashGroupVO();
                    p.attribute_type = data.base_polish.batch_polish_info[i].equip_polish_info[j].attr_type;
                    p.color = data.base_polish.batch_polish_info[i].equip_polish_info[j].color;
                    p.currPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].cur_value;
                    p.index = data.base_polish.batch_polish_info[i].equip_polish_info[j].lock_index;
                    p.maxPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].max_value;
                    batchList.Add(p);
                }
                // Batch order is kept, so server batch i becomes batchWashInfo[i].
                equip.washInfo.batchWashInfo.Add(batchList);
            }

            // Extra attributes start from a fresh list on every call; their min and max come from
            // the IntensifyConfig JSON, not from the server's max_value.
            equip.superInfo = new List<EquipWashGroupVO>();
            for (int i = 0; i < data.extras_attr.equip_polish_info.Count; i++)
            {
                EquipWashGroupVO p = new EquipWashGroupVO();
                p.attribute_type = data.extras_attr.equip_polish_info[i].attr_type;
                p.color = data.extras_attr.equip_polish_info[i].color;
                p.currPro = data.extras_attr.equip_polish_info[i].cur_value;
                p.index = data.extras_attr.equip_polish_info[i].lock_index;

                // The path is built from the attribute type: type 7 looks up "13.ex_proper_data.7"
                // and reads element 0 as the minimum and element 1 as the maximum.
                List<object> list = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "13.ex_proper_data." + p.attribute_type) as List<object>;
                // When the lookup gives no list, minPro and maxPro are left unset for that entry,
                // but the entry is still added.
                if (list != null)
                {
                    p.minPro = System.Convert.ToInt32(list[0]);
                    p.maxPro = System.Convert.ToInt32(list[1]);
                }

                equip.superInfo.Add(p);
            }
        }

        //请求开格子信息
        public void sGetPackCellOpenInfo(object data)
        {
            // Expects keys packType and index holding boxed ints and fromClick holding a boxed
            // bool; a missing key unboxes null and throws before anything is sent.
            Hashtable obj = data as Hashtable;
            Proto11400102 msg = new Proto11400102();
            msg.pack_type = (int)obj["packType"];
            msg.index = (int)obj["index"];
            // Saved before sending so the reply handler can tell listeners whether the player's
            // click started this request.
            fromClick = (Boolean)obj["fromClick"];
            con.sendMsg(msg);
        }
        //开格子信息返回
        private void rGetPackCellOpenInfo(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51400102 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400102)) as Proto51400102;

                Hashtable reObj = new Hashtable();
                reObj["index"] = msg.index;
                // Reports the fromClick value most recently stored by sGetPackCellOpenInfo.
                reObj["fromClick"] = fromClick;

                reObj["goldCost"] = msg.gold_cost;
                reObj["leftTime"] = msg.left_time;
                reObj["totalTime"] = msg.total_time;
                reObj["addexp"] = msg.add_exp;
                SendNotification("rGetPackCellOpenInfo", reObj);
            }
        }
        //请求开背包格子
        public void sOpenPackCell(object data)
        {
            // Takes the same packType and index keys as sGetPackCellOpenInfo, without fromClick.
            Hashtable obj = data as Hashtable;
            Proto11400103 msg = new Proto11400103();
            msg.pack_type = (int)obj["packType"];
            msg.index = (int)obj["index"];
            con.sendMsg(msg);
        }
        //开背包返回
        private void rOpenPackCell(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51400103 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400103)) as Proto51400103;
                // The new pack size is stored before "rOpenPackCell" is sent, so listeners reading
                // packCounts see the new value.
                PackListUtil.getInstance().packCounts = msg.pack_size;
                
                SendNotification("rOpenPackCell");
            }
        }

        //请求包裹排序
        public void sPackSort(int packType)
        {
            // The reply goes to rPackSort.
            Proto11400104 msg = new Proto11400104();
            msg.pack_type = packType;
            con.sendMsg(msg);
        }
        //包裹排序返回
        private void rPackSort(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
            }
        }

        //请求合并包裹道具
        public void sCombinePackItem(object obj)
        { }
        //合并包裹道具返回
        private void rCombinePackItem(object evt)
        { }

        //请求使用包裹道具
        public void sUsePackItem(object data)
        {
            // counts is optional: a Hashtable holding only packType 2 and index 5 sends amount 1.
            Hashtable obj = data as Hashtable;
            Proto11400106 msg = new Proto11400106();
            msg.pack_type = (int)obj["packType"];
            msg.index = (int)obj["index"];
            if (obj.ContainsKey("counts") == true)
            {
                msg.amount = (int)obj["counts"];
            }
            else
            {
                msg.amount = 1;
            }
            con.sendMsg(msg);
        }
        //使用包裹道具
        private void rUsePackItem(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto51400106 result = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400106)) as Proto51400106;
                
                // Sent with no body; the reply's item_id is used only for the bag lookup that
                // follows.
                SendNotification("rUsePackItem");
                PropsVO voInBag = PackListUtil.getInstance().getVoInBag(result.item_id.ToString()) as PropsVO;
                if (voInBag!=null && voInBag.type == 3002)//新手引导
                {
                }
            }
            else
            {
            }
        }

        //请求丢弃包裹道具
        public void sDropPackItem(object data)
        {
            // Sends pack type and slot index only; the whole slot is named, with no amount.
            Hashtable obj = data as Hashtable;
            Proto11400107 msg = new Proto11400107();
            msg.pack_type = (int)obj["packType"];
            msg.index = (int)obj["index"];
            con.sendMsg(msg);
        }
        //丢弃包裹道具返回
        private void rDropPackItem(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                
            }
            else
            {
                
            }
        }

        //请求拆分物品
        public void sSplitPackItem(object obj)
        { }
        //拆分物品返回
        private void rSplitPackItem(object evt)
        { }

        //请求物品锁定
        public void sLockItem(object data)
        { }

        //物品锁定返回
        private void rLockItem(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
               
            }
            else
            {
            }
        }

        //请求出售道具与商会
        public void sSellItem(object data)
        {
            // The amount key here is "count", not the "counts" used by sUsePackItem, and it is
            // required, so a missing key throws.
            Hashtable obj = data as Hashtable;
            Proto11400110 msg = new Proto11400110();
            msg.pack_type = (int)obj["packType"];
            msg.index = (int)obj["index"];
            msg.amount = (int)obj["count"];

            con.sendMsg(msg);
        }
        //请求出售道具与商会
        private void rSellItem(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                // On success this sends, in order: the sale notification, a "sBuybackList"
                // request, a clear of the selected sale list, and a bag selection reset to -1.
                SendNotification("rSellItem");
                SendNotification("sBuybackList");
                PackUtil.getInstance().allSaleList.Clear();
                AppFacade.getInstance().SendNotification("onBagSelected", -1);
            }
            else
            {
                
            }
        }

        //一键出售
        public void sSellAll()
        {
            // Sends one pair per entry in allSaleList with obj_id set to the slot index and
            // obj_value set to the amount; entries at index 3 with 5 items and index 8 with 1 item
            // give pairs (3,5) and (8,1).
            Proto11400134 msg = new Proto11400134();
            foreach (KeyValuePair<int, IToolVO> p in PackUtil.getInstance().allSaleList)
            {
                ProtoPairObj info = new ProtoPairObj();
                info.obj_id = System.Convert.ToInt32(p.Value.index);
                info.obj_value = p.Value.counts;
                msg.goods_list.Add(info);
            }
            // The list is not cleared here; saleAllSuccess clears it once the server confirms, and
            // an empty list still sends a request with no goods.
            con.sendMsg(msg);
        }

        //请求修改玩家名字
        public void changeRoleName(int index, string name)
        {
            // The reply arrives in onChangeRoleName.
            Proto11400120 msg = new Proto11400120();
            msg.index = index;
            msg.name = name;
            con.sendMsg(msg);
        }

        //增加背包物品通知
        private void addPackItem(object evt)
        {
            // Mount equipment is handed straight to MountEquipUtil; for other packs each item
            // becomes a PackUpdateVO and the batch goes to updateHandle as an ADD.
            Proto81400101 result = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto81400101)) as Proto81400101;
            if (result.pack_type == PackCategory.MOUNT_EQUIP_PACK)//坐骑装备穿上返回
            {
                MountEquipUtil.putOnMountEquip(result.pack_item_list);
            }
            else
            {
                Hashtable data = new Hashtable();
                PackUpdateVO update;
                List<PackUpdateVO> list = new List<PackUpdateVO>();
                data["packType"] = result.pack_type;
                for (int i = 0; i < result.pack_item_list.Count; i++)
                {
                    ProtoItem mItem = result.pack_item_list[i];
                    update = new PackUpdateVO(0, 0, null, 0, 0);
                    update.packType = result.pack_type;
                    update.index = mItem.index;
                    update.id = mItem.id.ToString();
                    update.count = mItem.amount;
                    update.bind = mItem.bind;
                    update.new_tag = mItem.new_tag;
                    if (mItem.equipment != null)
                    {
                        PackEquipUpdateVO equip = new PackEquipUpdateVO();
                        equip.intensity_level = mItem.equipment.refine_level;
                        equip.jewel_list = mItem.equipment.jewel_lists;
                        equip.specialJewel = mItem.equipment.special_jewel;
                        equip.luckValue = mItem.equipment.luck_value;
                        SetEquipWashInfo(equip, mItem.equipment);
                        update.equipData = equip;
                        if (update.packType == PackCategory.BAG_PACK)
                        {
                            ProtoSuit suit = new ProtoSuit();
                            ToolVO t = MoreUtil.PackVo(update.id);
                            suit.color = t.color;
                            suit.count = 1;
                            suit.is_active = 0;
                            suit.level = t.use_lvl;
                            suit.suit_type = IntensifyUtil.GetPropertyType(t.id.ToString());
                            update.suit = suit;
                        }
                    }
                    // Each item added to the bag is reported to NewBieUtil, whether or not it is
                    // equipment.
                    if (result.pack_type == PackCategory.BAG_PACK)
                    {
                        NewBieUtil.GetPackItem(update.id);
                    }
                    list.Add(update);
                }
                data["itemList"] = list;
                updateHandle(data, UpdateConfig.ADD);
                // Called once per message, after the update has been dispatched.
                NewBieUtil.getDirectThing();
            }
        }

        //删除包裹物品通知
        private void delPackItem(object evt)
        {
            // Deletions carry only slot index and amount, so id, bind and equipment data in each
            // PackUpdateVO stay at the constructor's defaults.
            Proto81400102 result = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto81400102)) as Proto81400102;
            if (result.pack_type == PackCategory.MOUNT_EQUIP_PACK)//坐骑装备脱下返回
            {
                MountEquipUtil.getOffMountEquip(result.del_item_list);
            }
            else
            {
                Hashtable data = new Hashtable();
                PackUpdateVO update;
                List<PackUpdateVO> list = new List<PackUpdateVO>();
                data["packType"] = result.pack_type;
                for (int i = 0; i < result.del_item_list.Count; i++)
                {
                    ProtoDelItem delItem = result.del_item_list[i];
                    update = new PackUpdateVO(0, 0, null, 0, 0);

                    update.packType = (int)data["packType"];
                    update.index = delItem.del_index;
                    update.count = delItem.del_amount;

                    list.Add(update);
                }
                data["itemList"] = list;
                updateHandle(data, UpdateConfig.DEL);
            }
        }

        //玩家姓名修改返回
        private void onChangeRoleName(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                // The alert is shown and the popup closed at once; the role data refresh runs
                // later through the timer.
                OperateAlert.getInstance().show(LanUtil.getValue(110463).ToString());
                ChangeNamePopUp.getInstance().destroy();
                // refresh is queued on the "default" frame timer with arguments 30 and 1 instead
                // of being called now.
                FrameTimerManager.getInstance("default").add(30, 1, refresh);
            }
        }

        /// <summary>
        /// Timer callback; sends "refreshRoleData" with no body.
        /// </summary>
        private void refresh()
        {
            SendNotification("refreshRoleData");
        }


        //修改物品处理
        private void updateHandle(Hashtable obj, string type)
        {
            // Wraps the list in an UpdateVO whose source is the pack type and whose count is the
            // list size, so a bag update of 3 items goes out as "UpdatePackItem" with count 3.
            UpdateVO update = new UpdateVO(type);
            update.uList = obj["itemList"] as List<PackUpdateVO>;
            update.source = (int)obj["packType"];
            update.count = (obj["itemList"] as List<PackUpdateVO>).Count;
            update.type = type;

            string notiName = null;
            switch ((int)obj["packType"])
            {
                case PackCategory.EQUIP_PACK:
                    notiName = "UpdateBodyEquip";
                    break;
                case PackCategory.BAG_PACK:
                    notiName = "UpdatePackItem";
                    break;
                case PackCategory.FASHION_PACK:
                    notiName = "UpdateFashionItem";
                    break;
                // Warehouse and treasure stock updates share one notification name; listeners tell
                // them apart by update.source.
                case PackCategory.WAREHOUSE_PACK:
                    notiName = "UpdateWarehoueItem";
                    break;
                case PackCategory.TREASURE_STOCK_PACK:
                    notiName = "UpdateWarehoueItem";
                    break;
            }
            // Pack types not listed in the switch send nothing, so their updates are dropped.
            if (notiName != null)
                SendNotification(notiName, update);
        }

        //钱更新
        private void updateMoney(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                // Overwrites all seven money fields from the message, then sends "UpdateMoney"
                // with no body, so listeners read the values from PlayerData.
                Proto81400103 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto81400103)) as Proto81400103;
                PlayerData.getInstance().data.moneyData.gold = msg.gold;
                PlayerData.getInstance().data.moneyData.bind_gold = msg.bind_gold;
                PlayerData.getInstance().data.moneyData.copper = msg.copper;
                PlayerData.getInstance().data.moneyData.bind_coppper = msg.bind_copper;
                PlayerData.getInstance().data.moneyData.score = msg.activity_score;
                PlayerData.getInstance().data.moneyData.exploit = msg.exploit;
                PlayerData.getInstance().data.moneyData.reputation = msg.reputation;

                SendNotification("UpdateMoney");
            }
        }

        //卖完东西返回
        private void saleAllSuccess(object evt)
        {
            // Runs after the sell-all request: it clears the sale selection that sSellAll sent,
            // resets the bag selection to -1, shows a confirmation, and asks for a buyback list
            // refresh.
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                PackUtil.getInstance().allSaleList.Clear();
                AppFacade.getInstance().SendNotification("onBagSelected", -1);
                OperateAlert.getInstance().show(LanUtil.getValue(110030).ToString());
                AppFacade.getInstance().SendNotification("sBuybackList");
            }
        }

        // 请求打开背包装备详情
        internal void sOpenPackItemTips(int index)
        {
            // Only the slot index is sent; this request carries no pack type, and no listener for
            // a reply is registered in the constructor.
            Proto.Proto11400153 msg = new Proto.Proto11400153();
            msg.index = index;
            con.sendMsg(msg);
        }
    }
}
