/*
 * Sends divine requests over the default connection and handles their replies. The constructor
 * subscribes one handler per reply code. Each handler drops its reply when the error code is
 * nonzero. Otherwise it unpacks the body, stores it in DivineUtil's static fields and raises a
 * notification that DivineMediator passes to the window. Sending a draw disables the window's
 * buttons, and a pk opening that succeeds chains straight into a pk info request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class DivineProxy : Proxy
    {
        private IConnection con;
        public static String NAME = "DivineProxy";

        public DivineProxy()
            : base(NAME)
        {
            // The connection is fetched once, and every s-method sends through it.
            con = ConnectionManager.getConnection("default");
            MsgUtil.addEventListener("51401701", rDivineInfo);
            MsgUtil.addEventListener("51401705", rDivine);
            MsgUtil.addEventListener("51401708", rGetAwardRecord);
            MsgUtil.addEventListener("51401709", rGetPkInfo);
            MsgUtil.addEventListener("51401704", rOpenPk);
        }

        // The board, the prizes won, times and costs; opening the panel, the mode and the rare list all refresh from it.
        public void sDivineInfo()
        {
            con.sendMsg(new BaseCmd(11401701));
        }

        // type 1 draws once, 2 draws all, 3 draws and refreshes the board.
        public void sDivine(int type)
        {
            Proto11401705 p = new Proto11401705();
            p.type = type;
            con.sendMsg(p);
            // The buttons stay disabled after sending; rDivine re-enables them itself only when
            // the reply carries an error.
            SendNotification("disableDivineButtons");
        }

        public void sDivineClosePanel()
        {
            con.sendMsg(new BaseCmd(11401707));
        }

        public void sGetAwardRecord()
        {
            con.sendMsg(new BaseCmd(11401708));
        }

        public void sGetPkInfo()
        {
            con.sendMsg(new BaseCmd(11401709));
        }

        public void sOpenPk()
        {
            con.sendMsg(new BaseCmd(11401704));
        }

        private void rDivineInfo(object bc)
        {
            if ((bc as ByteCode).getErrorCode() != 0)
                return;
            Proto51401701 p = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401701)) as Proto51401701;
            // Both lists are replaced outright, and the rare list is rebuilt from the new board.
            // For that reason getUnusualItem must run after itemListDic is set.
            DivineUtil.itemListDic = toVoList(p.item_list);
            DivineUtil.ownItemListDic = toVoList(p.own_list);
            DivineUtil.unusualItemListDic = DivineUtil.getUnusualItem();
            DivineUtil.divineLeftTimes = p.left_times;
            DivineUtil.divineMaxTimes = p.max_times;
            // Only the money costs come from this reply; the item and refresh cost fields in
            // DivineUtil are not touched here.
            DivineUtil.currentMoneyCost = p.once_cost;
            DivineUtil.allMoneyCost = p.all_cost;
            SendNotification("divineOpenMode");
        }

        // The prizes of this draw; index is the prize's place on the board.
        private void rDivine(object bc)
        {
            if ((bc as ByteCode).getErrorCode() != 0)
            {
                SendNotification("enableDivineButtons");
                return;
            }
            Proto51401705 p = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401705)) as Proto51401705;
            // lastTimeOwnItemList holds just this draw for the award tips, while the same items
            // are appended to the full owned list. Left times is updated here, but max times is
            // not.
            DivineUtil.lastTimeOwnItemList = toVoList(p.item_list);
            DivineUtil.ownItemListDic.AddRange(DivineUtil.lastTimeOwnItemList);
            DivineUtil.divineLeftTimes = p.left_times;
            SendNotification("refreshPanelCost");
            SendNotification("showOwnItemEffectFirstTime");
        }

        private void rGetAwardRecord(object bc)
        {
            if ((bc as ByteCode).getErrorCode() != 0)
                return;
            Proto51401708 p = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401708)) as Proto51401708;
            // The window asks on each opening: the latest records replace those kept.
            DivineUtil.messageListDic.Clear();
            for (int i = 0; i < p.record_list.Count; i++)
                DivineUtil.InsertMessage(p.record_list[i]);
            SendNotification("refreshMessageList");
        }

        private void rGetPkInfo(object bc)
        {
            if ((bc as ByteCode).getErrorCode() != 0)
                return;
            Proto51401709 p = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401709)) as Proto51401709;
            DivineUtil.itemListDic = toVoList(p.item_list);
            // These are the same board and owned fields the info reply fills, so pk info replaces
            // what the divine panel last stored.
            DivineUtil.ownItemListDic = toVoList(p.own_list);
            SendNotification("refreshChallengeList");
        }

        private void rOpenPk(object bc)
        {
            // On success the pk info is requested at once; on error nothing is sent and no
            // notification is raised.
            if ((bc as ByteCode).getErrorCode() == 0)
                sGetPkInfo();
        }

        /// <summary>
        /// Builds each item from its id through MoreUtil.PackVo, then sets index, count and bind
        /// from the server item. An empty list gives an empty result, and a null list throws.
        /// </summary>
        private List<ToolVO> toVoList(List<ProtoItem> items)
        {
            List<ToolVO> list = new List<ToolVO>();
            for (int i = 0; i < items.Count; i++)
            {
                ToolVO vo = MoreUtil.PackVo(items[i].id.ToString());
                vo.index = items[i].index;
                vo.counts = items[i].amount;
                vo.bind = items[i].bind;
                list.Add(vo);
            }
            return list;
        }
    }
}
