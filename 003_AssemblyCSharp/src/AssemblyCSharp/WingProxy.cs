/*
 * Sends wing requests on the "default" connection and turns replies into shared static WingVO
 * state plus notifications. The constructor registers listeners for four message ids, so replies
 * are handled from the moment the proxy exists. Request and reply share the level field:
 * sLvlUpWing stores the wing level it sent, and rLvlUpWing copies it to WingVO.lastLvl to tell a
 * newly gained wing from an upgrade. A first-equip message sets a full-screen effect on GlobalVar.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class WingProxy : Proxy
    {
        public static string NAME = "WingProxy";
        IConnection con;
        int level;

        public WingProxy() : base(NAME)
        {
            con = ConnectionManager.getConnection("default");
            MsgUtil.addEventListener("51401901", rGetWingInfo);
            MsgUtil.addEventListener("51401902", rLvlUpWing);
            MsgUtil.addEventListener("51401903", rChangeWing);
            MsgUtil.addEventListener("80401304", firstEquipWing);
        }

        public void sGetWingInfo()
        {
            BaseCmd cmd = new BaseCmd(11401901);
            con.sendMsg(cmd);
        }

        /// <summary>
        /// On success the static WingVO fields and the list are replaced wholesale from the reply.
        /// On an error code they keep their old values. "R_GetWingInfo" is sent in both cases, so
        /// the view refreshes either way.
        /// </summary>
        private void rGetWingInfo(object evt)
        {
            ByteCode pak = (ByteCode)evt;
            if (pak.getErrorCode() == 0)
            {
                Proto51401901 data = MsgUtil.unSerialize(pak.getBody(), typeof(Proto51401901)) as Proto51401901;
                WingVO.currentWingId = data.curr_wing_id;
                WingVO.wingSkillId = data.wing_skill;
                WingVO.wingSkillLvl = data.wing_skill_level;
                int wingInfoCount = data.wing_list.Count;
                WingVO.wingInfoList = new List<WingInfo>();
                for (int i = 0; i < wingInfoCount; i++)
                {
                    WingInfo wingInfo = new WingInfo();
                    wingInfo.wingId = data.wing_list[i].wing_id;
                    wingInfo.wingLvl = data.wing_list[i].wing_level;
                    wingInfo.wingProcess = data.wing_list[i].wing_process;
                    WingVO.wingInfoList.Add(wingInfo);
                }
                AppFacade.getInstance().SendNotification("R_GetWingInfo");
            }
            else
                AppFacade.getInstance().SendNotification("R_GetWingInfo");
        }

        public void sLvlUpWing(object obj)
        {
            Proto11401902 data = new Proto11401902();

            // The Hashtable must hold boxed ints under "id", "autoBuy" and "wingLevel"; a missing
            // key gives null and the int cast throws.
            Hashtable dataList = obj as Hashtable;
            data.wing_id = (int) dataList["id"];
            data.auto_buy = (int) dataList["autoBuy"];
            level = (int) dataList["wingLevel"];
            con.sendMsg(data);
        }

        private void rLvlUpWing(object evt)
        {
            ByteCode pak = (ByteCode)evt;
            // On an error code no notification is sent, unlike in rGetWingInfo.
            if (pak.getErrorCode() == 0)
            {
                Proto51401902 data = MsgUtil.unSerialize(pak.getBody(), typeof(Proto51401902)) as Proto51401902;
                WingInfo wingInfo = new WingInfo();
                WingVO.lastLvl = level;
                wingInfo.wingId = data.wing_id;
                wingInfo.wingLvl = data.wing_level;
                wingInfo.wingProcess = data.wing_process;
                // Only a wing going from level 0 to 1 is added to the list, as when the stored
                // level is 0 and the reply level is 1. Upgrades of wings already listed leave the
                // list unchanged, and the view gets the WingInfo in both cases.
                if(WingVO.lastLvl == 0 && data.wing_level == 1)
                    WingVO.wingInfoList.Add(wingInfo);
                
                AppFacade.getInstance().SendNotification("R_LvlUpWing", wingInfo);
            }
        }

        public void sChangeWing(int id)
        {
            Proto11401903 changeWing = new Proto11401903();
            changeWing.wing_id = id;
            con.sendMsg(changeWing);
        }

        private void rChangeWing(object evt)
        {
            ByteCode pak = (ByteCode) evt;
            if (pak.getErrorCode() == 0)
            {
            }
        }
        
        /**
         * 初装翅膀 特效
         */
        private void firstEquipWing(object evt)
        {
            ByteCode pak = (ByteCode)evt;
            if (pak.getErrorCode() == 0)
            {
                Proto80401304 data = MsgUtil.unSerialize(pak.getBody(), typeof(Proto80401304)) as Proto80401304;
                GlobalVar.fullscreenEffect = new FirstEquipWingEffect(UrlManager.ModelPath("wingAnimationGRP", "effects/newbie"), 140, data.wing_id);
            }
        }
    }
}
