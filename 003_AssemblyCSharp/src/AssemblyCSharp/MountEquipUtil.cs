/*
 * Static store for mount equipment and for a selection of equipment to compound. mountEquipDic
 * maps a slot index to an EquipVO. setMountEquip and putOnMountEquip fill it from server item
 * lists and build each EquipVO in the same way; getOffMountEquip removes slots. The last two send
 * "updateMountEquipList" so listeners redraw. CompoundItems holds the chosen equipment, which
 * getIDList, getIndexList and getHashtable turn into parallel id and index lists and which Find
 * checks against. All state is static, so every caller shares it and it outlives any window.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
    public class MountEquipUtil
    {
        /// <summary>
        /// Keyed by the server's slot index; the window reads keys 0 to 7 as its eight slots.
        /// </summary>
        public static Dictionary<int, EquipVO> mountEquipDic = new Dictionary<int, EquipVO>();

        public static EquipVO result;
        public static int color;

        private static EquipVO _getoffEquip;
        /// <summary>
        /// Write-only. Assigning null while an equip is held removes that equip's index from
        /// mountEquipDic and clears the field; any other assignment, including null when nothing is
        /// held, just stores the value.
        /// </summary>
        public static EquipVO getoffEquip
        {
            set
            {
                if (value == null && _getoffEquip != null)
                {
                    mountEquipDic.Remove(_getoffEquip.index);
                    _getoffEquip = null;
                }
                else
                    _getoffEquip = value;
            }
        }
        /// <summary>
        /// 坐骑等级
        /// </summary>
        public static int mountLvl;

        /// <summary>
        /// 已合成的装备
        /// </summary>
        public static List<EquipVO> CompoundItems = new List<EquipVO>();       

        /// <summary>
        /// 获取装备部位
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int getPart(string id)
        {
            // The part is the last decimal digit of the id minus one, e.g. "2000013" gives 13 % 10
            // = 3, then 2; a last digit of 0 gives -1, and text that is not a number makes
            // Convert.ToInt32 throw.
            int v = System.Convert.ToInt32(id) % 10;
            return v - 1;
        }

        /// <summary>
        /// 检查是否已在准备的装备中
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Find(int index)
        {
            // Builds the whole index list on every call, so each check walks CompoundItems in
            // full.
            foreach (int v in getIndexList())
            {
                if (v == index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获取所有需要合成装备的id
        /// </summary>
        public static List<int> getIDList()
        {
            List<int> arr = new List<int>();
            foreach (EquipVO v in CompoundItems)
            {
                arr.Add(System.Convert.ToInt32(v.id));
            }
            return arr;
        }

        /// <summary>
        /// 获取所有需要合成装备的index
        /// </summary>
        public static List<int> getIndexList()
        {
            List<int> arr = new List<int>();
            foreach (EquipVO v in CompoundItems)
            {
                arr.Add(v.index);
            }
            return arr;
        }

        /// <summary>
        /// Both lists follow the order of CompoundItems, so position i in "id" and in "index"
        /// describes the same item.
        /// </summary>
        public static Hashtable getHashtable()
        {
            Hashtable obj = new Hashtable();
            obj.Add("id", getIDList());
            obj.Add("index", getIndexList());
            return obj;
        }

        /// <summary>
        /// 刷新已佩戴的装备 
        /// </summary>
        public static void setMountEquip(Proto51400101 msg)
        {
            for (int i = 0; i < msg.item_list.Count; i++)
            {
                ProtoItem item = msg.item_list[i];
                EquipVO equipVO = MoreUtil.PackVo(item.id.ToString()) as EquipVO;
                equipVO = equipVO.getInstanceEquipVo(equipVO, item.id.ToString());
                equipVO.packType = PackCategory.MOUNT_EQUIP_PACK; // 设置装备位置
                equipVO.index = item.index;
                equipVO.counts = item.amount;
                equipVO.bind = item.bind;

                PackUtil.SetEquipWashInfo(equipVO, item.equipment);

                // The indexer overwrites an occupied slot instead of throwing; slots missing from
                // the message keep their old entry, because nothing is removed here.
                mountEquipDic[item.index] = equipVO;
            }
        }

        /// <summary>
        /// 获取背包已佩戴的装备
        /// </summary>
        /// <returns></returns>
        public static Hashtable getPackMountEquip()
        {
            Hashtable mountequipPackHash = new Hashtable();
            // Keeps only entries whose id passes ToolUtil.isMountEquip, keyed by their pack index;
            // Hashtable.Add throws if two of them share an index.
            Hashtable packHash = PackListUtil.getInstance().getDataProvides(1);
            foreach (int key in packHash.Keys)
            {
                if (ToolUtil.isMountEquip((packHash[key] as EquipVO).id))
                    mountequipPackHash.Add((packHash[key] as EquipVO).index, packHash[key]);
            }
            return mountequipPackHash.Clone() as Hashtable;
        }

        /// <summary>
        /// 推送佩戴坐骑装备
        /// </summary>
        /// <param name="list"></param>
        internal static void putOnMountEquip(List<ProtoItem> list)
        {
            EquipVO equipVO;
            foreach (ProtoItem item in list)
            {
                equipVO = MoreUtil.PackVo(item.id.ToString()) as EquipVO;
                equipVO = equipVO.getInstanceEquipVo(equipVO, item.id.ToString());
                equipVO.packType = PackCategory.MOUNT_EQUIP_PACK; // 设置装备位置
                equipVO.index = item.index;
                equipVO.counts = item.amount;
                equipVO.bind = item.bind;
                PackUtil.SetEquipWashInfo(equipVO, item.equipment);

                mountEquipDic[item.index] = equipVO;
            }
            // Sent once, after the whole list is applied, so listeners redraw once per message.
            AppFacade.getInstance().SendNotification("updateMountEquipList");
        }

        /// <summary>
        /// 推送坐骑装备脱下
        /// </summary>
        /// <param name="list"></param>
        internal static void getOffMountEquip(List<ProtoDelItem> list)
        {
            foreach (ProtoDelItem item in list)
            {
                // Dictionary.Remove does nothing for an index that is not present.
                mountEquipDic.Remove(item.del_index);
            }
            AppFacade.getInstance().SendNotification("updateMountEquipList");
        }
    }
}
