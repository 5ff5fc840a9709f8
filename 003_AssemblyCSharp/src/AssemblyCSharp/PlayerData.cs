/*
 * Keeps the local player's role data in a lazily created singleton. parsePlayerData deserializes
 * the login message, copies its fields into a new RoleData, adds fashion, equipment, title and
 * mount entries for non-zero ids, informs the default connection of the role id, then stores the
 * role as data. It also sets other utilities' static state, may unlock the warehouse, and finally
 * requests the role's creation time, whose JSON reply updates SDKInterface. baseSkill needs data
 * to be set first.
 */
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
    class PlayerData
    {
        private static PlayerData _instance;
        private RoleData _data;
        public Dictionary<int, int> skill_attack_dis = new Dictionary<int, int>();

        public static PlayerData getInstance()
        {
            if (_instance == null)
            {
                _instance = new PlayerData();
            }
            return _instance;
        }

        public RoleData data
        {
            get { return _data; }
            set { _data = value; }
        }

        //解析玩家登录数据
        public void parsePlayerData(byte[] ba)
        {
            // If the result is not a Proto80400101 the as cast yields null and the first field
            // read throws.
            Proto80400101 msg = MsgUtil.unSerialize(ba, typeof(Proto80400101)) as Proto80400101;
            RoleData role = new RoleData();
            role.category = AnCategory.USER;
            role.kind = AnKind.PLAYER;
            role.chatScene = msg.chat_scene;
            role.roleId = msg.role_id;
            role.nickname = msg.name;
            role.lvl = msg.level;
            role.gender = msg.sex;
            role.career = msg.career;
            role.srcCid = AnUtil.getUserCId(role.career, role.gender);
            role.sceneId = msg.scene_id;
            role.serverId = msg.server_id;
            role.serverPrev = msg.server_prev;
            role.px = msg.pixel_x;
            role.py = msg.pixel_y;
            role.dir = msg.toward;
            role.hp = msg.blood;
            role.maxHp = msg.max_blood;
            role.mp = msg.magic;
            role.maxMp = msg.max_magic;
            role.pk_state = msg.pk_state;
            role.exp = msg.experience;
            // Speed arrives as an integer hundredfold, e.g. 350 becomes 3.5.
            role.spd = msg.speed / 100.0;
            role.vipType = msg.vip_type;
            // Team and faction membership are inferred from a positive id.
            role.teamVo.hasTeam = msg.team_id > 0;
            role.factionVo.hasFaction = msg.league_id > 0;
            role.factionVo.name = msg.league_name;
            role.factionVo.index = msg.league_id;
            role.wingId = msg.wing_id;
            role.wingLvl = msg.wing_level;
            role.space_id = msg.space_id;
            role.talismanId = msg.mw_id;
            // Integer division groups rank levels by ten: 0 to 9 give grade 1, 25 gives grade 3.
            role.talismanGrade = msg.mw_rank_level / 10 + 1;
            role.allIntensifyLvl = msg.equip_refine_view_index;
            SwornUtil.isSworned = msg.brother_id != 0;
            // The floor is space_id less one, so space 1 maps to floor 0.
            ShuShanUtil.floorOfPlayer = msg.space_id - 1;
            role.fighting = msg.force;
            role.colorId = msg.name_color;
            role.repelled = false;

            //时装与装备外观
            EquipVO equip;
            // Clothes go under key 2 and weapons under 11 in both fashionList and equipList; the
            // dictionaries start empty on the new RoleData, so each Add meets its key once.
            if (msg.fashion_clothes != 0)
            {
                equip = new EquipVO();
                equip = equip.getInstanceEquipVo(equip, msg.fashion_clothes.ToString());
                role.fashionList.Add(2, equip);
            }
            if (msg.fashion_weapon != 0)
            {
                equip = new EquipVO();
                equip = equip.getInstanceEquipVo(equip, msg.fashion_weapon.ToString());
                role.fashionList.Add(11, equip);
            }
            if (msg.clothes_id != 0)
            {
                equip = new EquipVO();
                equip = equip.getInstanceEquipVo(equip, msg.clothes_id.ToString());
                role.equipList.Add(2, equip);
            }
            if (msg.weapon_id != 0)
            {
                equip = new EquipVO();
                equip = equip.getInstanceEquipVo(equip, msg.weapon_id.ToString());
                role.equipList.Add(11, equip);
            }

            if (msg.cur_label != 0)
            {
                TitleVo title = new TitleVo();
                title.id = msg.cur_label;
                title.type = 1;
                title.permant = 1;
                // The worn title is stored under key 22, with type 1 and permant 1.
                role.titleList.Add(22, title);
            }

            // A mount is attached only for a positive mount_sort, whose number doubles as the
            // mount's srcCid.
            if (msg.mount_sort > 0)
            {
                MountsData mounts = new MountsData();
                mounts.srcCid = msg.mount_sort.ToString();
                mounts.kind = AnKind.MOUNTS;
                mounts.lvl = msg.mount_lvl;
                role.mountsData = mounts;
            }

            if (msg.camp_id != 0)
            {
                role.camp_id = msg.camp_id;
            }

            (ConnectionManager.getConnection(ConnectionManager.DEFAULT) as IMainConnection).setRoleId(msg.role_id);
            // The role is published only after all its fields are mapped, so data keeps the
            // previous role until here.
            _data = role;

            // Reaching the NewBieUtil.openWarehouse level unlocks the warehouse, passing whether
            // the role has any VIP type.
            if (_data.lvl >= NewBieUtil.openWarehouse)
            {
                WarehouseUtil.isReachLvl = true;
                MainWinUtil.OpenFunction("Warehouse", _data.vipType != 0);
            }

            GetRoleCTime(msg.role_id);
        }

        //获取角色创建时间
        private void GetRoleCTime(long roleId)
        {
            string url = "http://" + ServerConfig.center_server + "/jalsalor/center/api.php?r=Rolecreatetime&server=" + ServerConfig.sign + "&role_id=" + roleId;
            SDKInterface.Print("GetCTime=" + url);
            LoadManager.getInstance().LoadJson(url, GetTimeComplete, roleId, GetTimeError, null, 2);
        }

        private void GetTimeComplete(LoadParam param)
        {
            // Expects a JSON object with create_time, forwarded to SDKInterface as a string before
            // the player info update.
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(param.text) as Dictionary<string, object>;
            SDKInterface.CreateRoleTime = JsonUtil.getInt64(json, "create_time").ToString();
            SDKInterface.UpdatePlayerInfo();
        }

        /// <summary>
        /// Failures are dropped, leaving SDKInterface.CreateRoleTime as it was.
        /// </summary>
        private void GetTimeError(LoadRequest request)
        {
        }

        public int baseSkill
        {
            // Indexed by career, so data must be set and its career must be a valid index into
            // BASIC_SKILL.
            get { return SkillConst.BASIC_SKILL[_data.career]; }
        }
    }
}
