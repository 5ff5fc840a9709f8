/*
 * Shared data of user roles on top of AnData: career, VIP type, scene and server, equipment,
 * fashion and title dictionaries keyed by slot, social and team records, mount, pet, wing and
 * talisman values. Each instance gets its own empty collections.
 */
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
    public class UsData : AnData
    {
        public int career = 1;
        public int vipType = 0;
        public int sceneId;
        public int serverId;
        public string serverPrev;
        public int fightState;
        /// <summary>
        /// PlayerData keys clothes as 2 and weapons as 11 here and in fashionList, and the worn
        /// title as 22 in titleList.
        /// </summary>
        public Dictionary<int, EquipVO> equipList = new Dictionary<int, EquipVO>();
        public Dictionary<int, EquipVO> fashionList = new Dictionary<int, EquipVO>();
        public Dictionary<int, TitleVo> titleList = new Dictionary<int, TitleVo>();
        public FriendList friendList = new FriendList();
        public FactionVo factionVo = new FactionVo();
        public TeamVo teamVo = new TeamVo();
        public int pk_state = 0;
        public MountsData mountsData;
        public long petId;
        public int onLine;
        public int camp_id = 0;
        public int MaxBloodCap;
        public int currentHp; 

        public bool enable_Alpha = true;
        
        public int wingId;
        public int wingLvl;
        public int talismanId;
        public int talismanGrade;
        public int allIntensifyLvl;

        public bool isCollecting = false;
    }
}
