/*
 * A PureMVC proxy that carries the player's traffic on the default main connection. The public
 * methods build protobuf requests from game state and send them. Private handlers, registered by
 * string message id in the constructor, decode ByteCode replies and write results into shared
 * singletons such as GlobalVar, PlayerData and FightControl. Some requests and replies are linked
 * through shared state: sPlayerAttack and rPlayerAttack share FightControl.STOP_INTERVAL and the
 * fight's attack step, and UseMedicine leaves useType for rUseMedicine to read.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using System.Collections;

namespace AssemblyCSharp
{
    class PlayerProxy : Proxy
    {
        public static string NAME = "PlayerProxy";
        public static int errorSkillId = 0;

        private IMainConnection con;
        /// <summary>
        /// Use type of the last UseMedicine call, read by rUseMedicine to choose its alert text;
        /// starts at 1.
        /// </summary>
        private int useType = 1;

        public PlayerProxy()
            : base(NAME)
        {
            // If the "default" connection is not an IMainConnection, con stays null and every send
            // in this class throws NullReferenceException.
            con = ConnectionManager.getConnection("default") as IMainConnection;
            PlayerConnect.init(this);
            // Each listener is keyed by a message id in string form; the handler gets the raw
            // event object and casts it to ByteCode itself.
            MsgUtil.addEventListener("50400706", updateShortCutsSkill);
            MsgUtil.addEventListener("50400201", rPlayerAttack);
            MsgUtil.addEventListener("50400203", rPlayerRevive);
            MsgUtil.addEventListener("50400002", rPickUp);
            MsgUtil.addEventListener("80400211", roleCanNotMove);
            MsgUtil.addEventListener("80400212", roleCanMove);
            MsgUtil.addEventListener("80400115", roleSpaceId);
            MsgUtil.addEventListener("80400116", chatIpChange);
            MsgUtil.addEventListener("50400703", rAllSkills);
            MsgUtil.addEventListener("50400005", rUseMedicine);
            MsgUtil.addEventListener("50400117", rRushing);
        }

        /// <summary>
        /// Each entry of pointArr is cast to Vector2 and truncated to whole pixels, so (12.7, -3.4)
        /// becomes (12, -3); toward is passed through and arrive_tick is always 100.
        /// </summary>
        public void sPlayerMove(BlockPlayerMove obj)
        {
            Proto.Proto10400109 proto = new Proto.Proto10400109();
            Vector2 v;
            for (int i = 0; i < obj.pointArr.Count; i++)
            {
                Proto.ProtoCoord coord = new Proto.ProtoCoord();
                v = (Vector2)obj.pointArr[i];
                coord.pixel_x = (int)v.x;
                coord.pixel_y = (int)v.y;
                proto.step_list.Add(coord);
            }
            proto.toward = obj.toward;
            proto.arrive_tick = 100;
            con.sendMsg(proto);
        }

        /// <summary>
        /// Clears messages first, then stores the account and session in ServerConfig before
        /// connecting chat to the address and port carried by the message.
        /// </summary>
        private void chatIpChange(object bc)
        {
            SendNotification("sClearMsg");
            Proto.Proto80400116 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto80400116)) as Proto.Proto80400116;
            ServerConfig.userID = proto.account;
            ServerConfig.flag = proto.session;
            ChatProxy.instances.connect(proto.chat_ip, proto.chat_port);
        }

        private void rPlayerMove(object bc)
        {
            if ((bc as ByteCode).getErrorCode() != 0)
            {
                Proto.Proto50400109 tmpDesProto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50400109)) as Proto.Proto50400109;
            }
        }

        /// <summary>
        /// Records the attack time and sets STOP_INTERVAL to 0.5 before sending; rPlayerAttack sets
        /// it back to 0 if the server returns an error.
        /// </summary>
        public void sPlayerAttack(AttackVO data)
        {
            FightControl.attackTime = Time.realtimeSinceStartup;
            FightControl.STOP_INTERVAL = 0.5f;
            Proto.Proto10400201 proto = new Proto.Proto10400201();
            proto.skill_id = data.skillId;
            // target_id comes from the global selection, separately from target_list, which takes
            // each entry of data.targets cast to long.
            proto.target_id = FightConfig.selectedId;
            proto.skill_pixel_x = (int)data.targetPoint.x;
            proto.skill_pixel_y = (int)data.targetPoint.y;
            int count = data.targets.Count;
            for (int i = 0; i < count; i++)
            {
                Proto.ProtoSkillTarget target = new Proto.ProtoSkillTarget();
                target.target_id = (long)data.targets[i];
                proto.target_list.Add(target);
            }
            proto.skill_step = data.attack_step;
            con.sendMsg(proto);
        }

        /// <summary>
        /// A non-zero error code means the attack was refused. The skill is kept in errorSkillId,
        /// the stop interval drops to 0, and the attack step moves back one with a floor of 1, so 3
        /// becomes 2 and 1 goes to 0 and is clamped back to 1.
        /// </summary>
        private void rPlayerAttack(object evt)
        {
            if ((evt as ByteCode).getErrorCode() != 0)
            {
                errorSkillId = GlobalVar.fight._lastSkill;
                FightControl.STOP_INTERVAL = 0.0f;
                GlobalVar.fight._attack_step--;
                if (GlobalVar.fight._attack_step < 1)
                    GlobalVar.fight._attack_step = 1;
                GlobalVar.fight.clearLastSkill();
            }
            else
            {
                // On success, a stored error skill is cleared only once the attack step is 3; at
                // any other step it is kept.
                if (errorSkillId != 0)
                    if (GlobalVar.fight._attack_step == 3)
                        errorSkillId = 0;
            }
        }

        public void sPlayerCollect(long id)
        {
            Proto.Proto10400003 proto = new Proto.Proto10400003();
            proto.goods_id = id;
            con.sendMsg(proto);
        }

        public void sPlayerPrepare(long id)
        {
            Proto.Proto10401403 proto = new Proto.Proto10401403();
            proto.ai_id = id;
            con.sendMsg(proto);
        }

        public void sCollectAction()
        {
            BaseCmd cmd = new BaseCmd(10400010);
            con.sendMsg(cmd);
        }

        public void sCollectInterrupt()
        {
            BaseCmd cmd = new BaseCmd(10400011);
            con.sendMsg(cmd);
        }

        public void sShortCutsSkill()
        {
            BaseCmd cmd = new BaseCmd(10400706);
            con.sendMsg(cmd);
        }

        public void sShortCutsAllSkill()
        {
            BaseCmd cmd = new BaseCmd(10400703);
            con.sendMsg(cmd);
        }

        public void sSkillIndex(int index)
        {
            Proto.Proto10400705 proto = new Proto.Proto10400705();
            proto.scheme = index;
            con.sendMsg(proto);
        }

        /// <summary>
        /// item_index is set only when type is 3 and an index other than -1 is given; otherwise the
        /// proto keeps its default index.
        /// </summary>
        public void UseMedicine(int type, int index = -1)
        {
            Proto.Proto10400005 proto = new Proto.Proto10400005();
            if (type == 3 && index != -1)
            {
                proto.use_type = type;
                proto.item_index = index;
            }
            else
            {
                proto.use_type = type;
            }
            // Stored so rUseMedicine can pick its text; if requests overlap, the reply is read
            // against the type sent last.
            useType = type;
            con.sendMsg(proto);
        }

        /// <summary>
        /// Failed replies show nothing. On success, text key 100224 is shown when the last use type
        /// was 2, and 100225 for any other type.
        /// </summary>
        private void rUseMedicine(object bc)
        {
            if ((bc as ByteCode).getErrorCode() == 0)
            {
                string du_str = LanUtil.getValue(100224);
                if (useType != 2)
                {
                    du_str = LanUtil.getValue(100225);
                }

                OperateAlert.getInstance().show(du_str);
            }
        }

        public void NoTipToday(int flag)
        {
            Proto.Proto10400006 proto = new Proto.Proto10400006();
            proto.tips_flag = flag;
            con.sendMsg(proto);
        }


        private void updateShortCutsSkill(object bc)
        {
            Proto.Proto50400706 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50400706)) as Proto.Proto50400706;
            SkillTipsPopup.checkSkill(proto.skill_list);
        }

        private void rAllSkills(object bc)
        {
            Proto.Proto50400703 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50400703)) as Proto.Proto50400703;
            SkillDataCenter.UpdateSchemeSkill(proto.scheme_1);
            SkillIconPanel.getInstance().setSkillData(proto.scheme_1);
        }

        /// <summary>
        /// data must be a Hashtable whose "reliveType" and "itemId" entries are boxed ints. A
        /// missing entry unboxes null and throws NullReferenceException, and a boxed value of
        /// another type throws InvalidCastException.
        /// </summary>
        public void sPlayerRevive(object data)
        {
            Hashtable obj = data as Hashtable;
            var proto = new Proto.Proto10400203();
            proto.relive = (int)obj["reliveType"];
            proto.item_id = (int)obj["itemId"];
            con.sendMsg(proto);
        }

        public void pickUp(int id)
        {
            Proto.Proto10400002 proto = new Proto.Proto10400002();
            proto.drop_id = id;
            con.sendMsg(proto);
        }

        /// <summary>
        /// The body is decoded before the error check because the drop id is needed on both paths.
        /// Success plays the drop item and failure finishes it; an id that does not resolve to a
        /// DropItemThing is ignored.
        /// </summary>
        private void rPickUp(object evt)
        {
            Proto.Proto50400002 proto = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto50400002)) as Proto.Proto50400002;
            var obj = ThingUtil.getThingById(proto.drop_id) as DropItemThing;
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                if (obj != null)
                    obj.play();
            }
            else
            {
                if (obj != null)
                    obj.finish();
            }
        }

        /// <summary>
        /// Only a successful revive acts. Audio is unmuted before the sound plays. The new pixel
        /// position goes into PlayerData before the role's title point and scene coordinates are
        /// refreshed, then the space id is stored and FuBenUtil.rPlayerRevive runs.
        /// </summary>
        private void rPlayerRevive(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                AudioUtil.isStop = false;
                AudioManager.play("relive", false);
                Proto.Proto50400203 proto = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto50400203)) as Proto.Proto50400203;
                PlayerData.getInstance().data.px = proto.pixel_x;
                PlayerData.getInstance().data.py = proto.pixel_y;
                RolePlayer.getInstance().setTitlePoint(proto.pixel_x, proto.pixel_y);
                RolePlayer.getInstance().updateSceneXY();
                PlayerData.getInstance().data.space_id = proto.space_id;
                FuBenUtil.rPlayerRevive();
            }
        }

        /// <summary>
        /// Sets vertigo and cancels the walking path, walking and movement before looking at the
        /// hit type, so the stop happens whatever the hit type is.
        /// </summary>
        private void roleCanNotMove(object bc)
        {
            Proto.Proto80400211 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto80400211)) as Proto.Proto80400211;
            GlobalVar.player.roleData.vertigo = true;
            GlobalVar.player.walkingPath.Clear();
            GlobalVar.player.stopWalking();
            GlobalVar.player.stopMove();
            if (proto.hit_type == 0)
            {
                if (GlobalVar.player.actionState < 2)
                {
                    // The effect is picked by career: 1 and 3 give gethit01 and 2 gives gethit02;
                    // a career outside 1 to 3 throws IndexOutOfRangeException.
                    string[] injury_effects = { "gethit01", "gethit02", "gethit01" };
                    AttackVO _attackVO = new AttackVO();
                    _attackVO.attackPlayer = GlobalVar.player;
                    _attackVO.injury_effect = injury_effects[PlayerData.getInstance().data.career - 1];
                    _attackVO.effect_id = 1;
                    // With actionState at 3, a later message with hit type 0 skips the effect for
                    // as long as the state stays at 2 or above.
                    GlobalVar.player.actionState = 3;
                    EffectManager.getInstance().playAll(_attackVO, SkillConst.HIT);
                }
            }
        }

        /// <summary>
        /// Only the vertigo flag is cleared; the path and movement stopped by roleCanNotMove are
        /// not restarted here.
        /// </summary>
        private void roleCanMove(object bc)
        {
            GlobalVar.player.roleData.vertigo = false;
        }

        private void roleSpaceId(object bc)
        {
            Proto.Proto80400115 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto80400115)) as Proto.Proto80400115;
            PlayerData.getInstance().data.space_id = proto.space_id;
        }

        public void sAskRushing(long targetID, Vector2 targetPos)
        {
            Proto.Proto10400117 protoSrc = new Proto.Proto10400117();
            protoSrc.target_id = targetID;
            protoSrc.pixel_x = (int)targetPos.x;
            protoSrc.pixel_y = (int)targetPos.y;
            protoSrc.attack_id = PlayerData.getInstance().data.roleId;
            protoSrc.skill_id = GlobalVar.fight.currSkill.kid;
            // dart_type is 1 when the target id equals the player's own role id and 0 otherwise;
            // skill_id reads the fight's current skill, which must be set.
            protoSrc.dart_type = protoSrc.target_id == protoSrc.attack_id ? 1 : 0;
            con.sendMsg(protoSrc);
        }

        /// <summary>
        /// The position is corrected only when need_correct is 1 and a player exists. The view
        /// position and the data coordinates get the same pixels, and targetTilePoint is reset to
        /// currentPoint.
        /// </summary>
        private void rRushing(object bc)
        {
            Proto.Proto50400117 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50400117)) as Proto.Proto50400117;
            if (proto.need_correct == 1)
            {
                if (GlobalVar.player != null)
                {
                    GlobalVar.player.setPosition(proto.pixel_x, proto.pixel_y);
                    GlobalVar.player.data.px = proto.pixel_x;
                    GlobalVar.player.data.py = proto.pixel_y;
                    GlobalVar.player.targetTilePoint = GlobalVar.player.currentPoint;
                }
            }
        }
    }
}
