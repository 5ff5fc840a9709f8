/*
 * Opens the detail view for a tool or equipment item. Depending on the item, it shows a compare
 * window beside the worn piece, the plain detail window, or a cooling-down alert. Calls are
 * throttled through the shared static flag istimeOver: each call that passes the check clears it,
 * and a one-shot frame timer calls justASwitch to set it again. Calls made in between are dropped.
 * ItemDetailData carries the item and its type to the compare window.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp
{
    public class ItemDetailUtil
    {
        private static bool istimeOver = true;
        public static void openDetail(int type, ToolVO vo)
        {
            if (!istimeOver)
                return;

            // Mount equipment is compared with the piece worn on the same part in
            // MountEquipUtil.mountEquipDic. This is skipped when the item is already in the mount
            // equip pack or type is 5 or 1.
            if (vo is EquipVO && ToolUtil.isMountEquip(vo.id))
            {
                int part = MountEquipUtil.getPart(vo.id);
                EquipVO mEquip;
                if (MountEquipUtil.mountEquipDic.TryGetValue(part, out mEquip)
                   && vo.packType != PackCategory.MOUNT_EQUIP_PACK
                   && type != 5
                   && type != 1)
                {
                    ItemDetailData data = new ItemDetailData();
                    data.vo = vo;
                    data.type = type;
                    ShowWin.getInstance().showCoexistWins("CompareWindow", "itemDetail",mEquip, data);
                }
                else
                {
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("itemDetail", 0, 1, null));
                    var itemDetailWindow = ModuleConfig.getInstance().getModule("itemDetail", true) as ItemDetailWindow;
                    if (itemDetailWindow != null)
                        itemDetailWindow.setData(type, vo);
                }
            }

            else if (vo is EquipVO
             && Convert.ToInt32(vo.id) / 1000000 != 103
                  && vo.packType != PackCategory.EQUIP_PACK)
            {
                int part = ToolUtil.getEquipsPart(vo.id);
                EquipVO mEquip;
                // Comparison also needs the item's career to match the player's; otherwise the
                // plain window opens.
                if (PlayerInfoUtil.equipList.TryGetValue(part, out mEquip) && (vo as EquipVO).career == PlayerData.getInstance().data.career)
                {
                    ItemDetailData data = new ItemDetailData();
                    data.vo = vo;
                    data.type = type;
                    ShowWin.getInstance().showCoexistWins("CompareWindow", "itemDetail",mEquip, data);
                }
                else
                {
                    // The module is requested through "menuOpen" before being fetched; setData is
                    // skipped if the fetched module is not an ItemDetailWindow.
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("itemDetail", 0, 1, null));
                    var itemDetailWindow = ModuleConfig.getInstance().getModule("itemDetail", true) as ItemDetailWindow;
                    if (itemDetailWindow != null)
                        itemDetailWindow.setData(type, vo);
                }
            }
            else if (isCooling(vo))
            {
                OperateAlert.getInstance().show(LanUtil.getValue(110456));
            }
            else
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("itemDetail", 0, 1, null));
                var itemDetailWindow = ModuleConfig.getInstance().getModule("itemDetail", true) as ItemDetailWindow;
                if (itemDetailWindow != null)
                    itemDetailWindow.setData(type, vo);
            }
            // This runs on every path past the guard, including the cooling alert. No new open is
            // accepted until the timer fires, half of DEFAULT_FRAME_RATE frames later.
            FrameTimerManager.getInstance("default").add(FrameTimer.DEFAULT_FRAME_RATE / 2, 1, new FrameTimeItem.OnTick0(justASwitch), null, -1);
            istimeOver = false;
        }

        private static void justASwitch()
        {
            istimeOver = true;
        }

        /// <summary>
        /// Compares the item id with each id from getCoolId; with no pack list container the item
        /// counts as not cooling.
        /// </summary>
        private static bool isCooling(ToolVO vo)
        {
            if (PackUtil.getInstance().packListContainer == null)
                return false;

            foreach (string cardId in (IEnumerable)PackUtil.getInstance().packListContainer.getCoolId())
            {
                if (vo.id == cardId)
                    return true;
            }

            return false;

        }
    }
    public class ItemDetailData
    {
        public ToolVO vo;
        public int type;
    }
}
