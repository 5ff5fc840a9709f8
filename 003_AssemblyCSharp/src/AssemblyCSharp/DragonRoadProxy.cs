/*
 * Holds the client side of the dragon-road game: send methods build requests on one shared
 * connection, and reply handlers bound in the constructor unpack server data into DragonRoadUtil's
 * static fields before raising the notifications that DragonRoadMediator forwards to the window.
 * Entering leads to a begin request unless the game state is 1, and the begin reply then replaces
 * the board state and opens or refreshes the window. Handlers ignore replies with a non-zero error
 * code, except the dice reply, which then clears the moving flag.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

namespace AssemblyCSharp
{
    class DragonRoadProxy : Proxy
    {
        /// <summary>
        /// Hides the base NAME; DragonRoadCommand retrieves the proxy by this name.
        /// </summary>
        public static new string NAME = "DragonRoadProxy";
        private IConnection con;
        public DragonRoadProxy()
            : base(NAME)
        {
            con = ConnectionManager.getConnection();
            // Each reply id is bound to its handler; handlers receive the reply as a ByteCode
            // boxed in object.
            MsgUtil.addEventListener("51401511", rEnterDragonRoad);
            MsgUtil.addEventListener("51401514",rBeingDragon);
            MsgUtil.addEventListener("51401512",rDice);
            MsgUtil.addEventListener("51401513",rGetReward);
            MsgUtil.addEventListener("81401501",rCdTime);
        }
        /// <summary>
        /// 请求冷却时间
        /// </summary>
        /// <param name="bc"></param>
        private void rCdTime(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto81401501 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto81401501)) as Proto81401501;
                // cd, pet HP and isUpdateCd are stored before the notification, so the window
                // reads fresh values when rUpdateCd arrives.
                DragonRoadUtil.cdTime = data.cd;
                DragonRoadUtil.cdHp = data.pet_hp;
                DragonRoadUtil.isUpdateCd = true;
                AppFacade.getInstance().SendNotification("rUpdateCd");
            }
        }
        /// <summary>
        /// 请求进入龙舟大赛
        /// </summary>
        public void sEnterDragonRoad()
        {
            BaseCmd send = new BaseCmd(11401511);
            con.sendMsg(send);
        }
        /// <summary>
        /// 接收 进入龙舟大赛 返回
        /// </summary>
        /// <param name="bc"></param>
        private void rEnterDragonRoad(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto51401511 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401511)) as Proto51401511;
                DragonRoadUtil.gameState = data.game_status;
                // The fuBenList menu opens on every successful entry, before the state check
                // below.
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList", -1, 2));
                DragonRoadUtil.isMoving = false;
                // In state 1 the board window opens at once; otherwise a begin request of type 1
                // goes out, and rBeingDragon opens the window once the board data has arrived.
                if (DragonRoadUtil.gameState != 1)
                                sBeingDragon(1);
                else
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenDragonRoad", 0, 0));
            }
        }
        /// <summary>
        /// ProtoItem
        /// </summary>
        /// <param name="serverList"></param>
        /// <returns></returns>
        private List<ToolVO> getAwardByServerList(List<ProtoItem> serverList)
        {
            // Each item becomes a PackUpdateVO with packType 12, carrying the refine level only
            // when equipment is present, and is converted through PackListUtil; the cast assumes
            // that converter returns a ToolVO.
            PackUpdateVO tempVo;
            List<ToolVO> list = new List<ToolVO>();
            for (int i = 0; i < serverList.Count; i++)
            {
                ProtoItem pvo = serverList[i];
                tempVo = new PackUpdateVO();
                tempVo.packType = 12;
                tempVo.index = pvo.index;
                tempVo.id = pvo.id.ToString();
                tempVo.count = pvo.amount;
                tempVo.bind = pvo.bind;
                if (pvo.equipment != null)
                {
                    PackEquipUpdateVO tempEquip = new PackEquipUpdateVO();
                    tempEquip.intensity_level = pvo.equipment.refine_level;
                    tempVo.equipData = tempEquip;
                }
                list.Add((ToolVO)PackListUtil.getInstance().getVoByPackUpdateVO(tempVo));
            }
            return list;
        }



        /// <summary>
        /// proto下发  要与背包完全隔离
        /// </summary>
        /// <param name="serverList"></param>
        /// <returns></returns>
        private List<DragonVo> getListByServerList(List<ProtoDRoadEvent> serverList)
        {
            // Unlike getAwardByServerList, items stay as raw PackUpdateVO on each DragonVo and are
            // not converted through PackListUtil.
            List<DragonVo> list = new List<DragonVo>();
            DragonVo vo;
            ProtoDRoadEvent pvo;
            int len = serverList.Count;
            for (int i = 0; i < len; i++)
            {
                pvo = serverList[i];
                vo = new DragonVo();
                vo.type = pvo.type;
                vo.randomType = pvo.random_type;
                vo.value = pvo.value;
                // Events without an item leave vo.vo null, so readers must check it.
                if (pvo.item_vo != null)
                {
                    PackUpdateVO tempVo = new PackUpdateVO();
                    ProtoItem item = pvo.item_vo;

                    tempVo.packType = 12;
                    tempVo.index = item.index;
                    tempVo.id = item.id.ToString();
                    tempVo.count = item.amount;
                    tempVo.bind = item.bind;
                    if (item.equipment != null)
                    {
                        PackEquipUpdateVO tempEquip = new PackEquipUpdateVO();
                        tempEquip.intensity_level = item.equipment.refine_level;
                        tempVo.equipData = tempEquip;
                    }

                    vo.vo = tempVo;
                }
                list.Add(vo);
            }
            return list;
        }
        /// <summary>
        /// 开始龙舟大赛
        /// </summary>
        /// <param name="bc"></param>
        private void rBeingDragon(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Every field below is overwritten from this reply, including both event lists and
                // the reward list.
                Proto51401514 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401514)) as Proto51401514;
                int petIndex = data.pet_index;
                DragonRoadUtil.petIndex = petIndex;
                DragonRoadUtil.petHp = data.pet_hp;
                DragonRoadUtil.maxPetHp = data.base_pet_hp;
                DragonRoadUtil.currentPosIndex = data.pet_pos_idx;
                DragonRoadUtil.toutianCost = data.special_dice_cost;
                DragonRoadUtil.glodCost = data.gold_dice_cost;
                DragonRoadUtil.rewardList = getAwardByServerList(data.awards);
                DragonRoadUtil.currentList = getListByServerList(data.event_list);
                DragonRoadUtil.nextList = getListByServerList(data.next_event_list);
                DragonRoadUtil.currentRound = data.curr_round;
                DragonRoadUtil.totalRound = data.max_rounds;
                DragonRoadUtil.cdBase = data.cd_base;
                DragonRoadUtil.cdRate = data.cd_rate;
                // isGameOver is only cleared here; with both event lists empty it keeps its
                // previous value.
                if (DragonRoadUtil.currentList.Count > 0 || DragonRoadUtil.nextList.Count > 0)
                    DragonRoadUtil.isGameOver = false;
                // reqNextRoundData marks this as a next-round reply: the window is told to refresh
                // and gameState is left as it is.
                if (DragonRoadUtil.reqNextRoundData)
                    AppFacade.getInstance().SendNotification("rNewRoundDragonRoad");
                else
                {
                    // State 1 is when the window shows the pet chooser, so it is told the chosen
                    // pet; any other state opens the board window. Either way gameState becomes 2.
                    if (DragonRoadUtil.gameState != 1)
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenDragonRoad", 1, 0));
                    else
                        AppFacade.getInstance().SendNotification("rBeginDragonRoad", petIndex);
                    DragonRoadUtil.gameState = 2;
                }
            }
        }

        public void sBeingDragon(int type)
        {
            Proto11401514 vo = new Proto11401514();
            vo.request_type = type;
            con.sendMsg(vo);
        }
        /// <summary>
        /// The position sent is the one stored by the last begin reply; rDice does not update
        /// currentPosIndex, and the new position travels to the window as endPos.
        /// </summary>
        public void sDice(int point)
        {
            Proto11401512 vo = new Proto11401512();
            vo.requst_point = point;
            vo.pet_pos_idx = DragonRoadUtil.currentPosIndex;
            con.sendMsg(vo);

        }
        private void rDice(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto51401512 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401512)) as Proto51401512;
                DragonStepVo vo = new DragonStepVo();
                vo.isRandom = data.is_random;
                vo.point = data.point;
                vo.endPos = data.pet_pos_idx;
                vo.endHp = data.pet_hp;
                // Local petHp drops by one on each successful roll and is clamped at 0 (0 becomes
                // -1, then 0); the server's HP reaches the window as endHp.
                DragonRoadUtil.petHp--;
                if (DragonRoadUtil.petHp < 0)
                    DragonRoadUtil.petHp = 0;

                DragonRoadUtil.toutianCost = data.special_dice_cost;
                DragonRoadUtil.glodCost = data.gold_dice_cost;
                AppFacade.getInstance().SendNotification("rDragonBoatDice", vo);
            }
            else
            {
                // A failed roll clears isMoving, so the board is no longer marked as moving.
                DragonRoadUtil.isMoving = false;
            }
        }

        public void sClearTime()
        {
            BaseCmd send = new BaseCmd(11401515);
            con.sendMsg(send);
        }

        public void sGetReward()
        {
            BaseCmd send = new BaseCmd(11401513);
            con.sendMsg(send);
        }
        private void rGetReward(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // An empty rewardList makes the window's close button close directly instead of
                // showing the result window.
                DragonRoadUtil.rewardList.Clear();
                AppFacade.getInstance().SendNotification("rGetWardDragonroad");
            }
        }
    }
}

/// <summary>
/// One board event: type, value and randomType copied from the server, plus an optional item kept
/// as PackUpdateVO, null when the event has none.
/// </summary>
public class DragonVo
{
    public int type;
    public int value;
    public int randomType;
    public PackUpdateVO vo;
}
