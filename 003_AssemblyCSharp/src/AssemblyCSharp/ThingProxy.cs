/*
 * Turns server push messages about the scene's players, pets, monsters, drops, effects and fights
 * into client state and visuals. The constructor registers one handler per message code with
 * MsgUtil. Each handler casts its argument to ByteCode, unserializes the body into a matching
 * Proto class, then updates ThingUtil's thing registry, PlayerData, UI singletons or sends
 * AppFacade notifications. The enter handlers create things by id, and later messages look them up
 * with ThingUtil.getThingById, so most of them do nothing when the id has not yet entered or has
 * already left. Shared state is small: two static fields, the collectPlayer field used with a
 * frame timer, and statics on other classes such as FightConfig, DeliveryData and
 * PlayerDeadWindow3.
 */
using System;
using System.Collections;

namespace  AssemblyCSharp
{
	using System.Collections.Generic;	
	using UnityEngine;
	
	using PureMVC.Interfaces;
	using PureMVC.Patterns;
	/// <summary>
	/// A PureMVC proxy registered under NAME, whose work happens entirely inside message callbacks
	/// wired up in its constructor.
	/// </summary>
	class ThingProxy:Proxy
	{
		public static string NAME="ThingProxy";		

        /// <summary>
        /// Set to true by onLightning when the lightning effect plays on the local role; nothing in
        /// this class sets it back to false.
        /// </summary>
        public static bool light = false; //闪电
		/// <summary>
		/// Localized labels resolved once, when the static fields are first initialized; itemName
		/// is a comma-separated list split into an array that onTipsMessage indexes by tip item id.
		/// </summary>
		private static string[] itemName = LanUtil.getValue(110006).Split(new char[]{','}); 
		private static string type_0 = LanUtil.getValue(110000);
		private static string type_2 = LanUtil.getValue(110001);
		private static string type_3 = LanUtil.getValue(110002);
		/// <summary>
		/// The trailing space is part of the label passed to LanUtil.StringProfile in the partner
		/// tip.
		/// </summary>
		private static string type_4 = LanUtil.getValue(110003) + " ";
		private static string type_5 = LanUtil.getValue(110004);
		private static string type_6 = LanUtil.getValue(110005);
        private static string type_9 = LanUtil.getValue(110017);

        /// <summary>
        /// Remembers the role id from the most recent kill-show alert so that onKillShow can
        /// suppress a repeat for the same role; it starts at 0.
        /// </summary>
        private static long role_id = 0;  
		/// <summary>
		/// Registers every handler; a code registered here reaches its handler with the raw
		/// ByteCode, so adding a new message means adding both a listener line and a handler with
		/// the matching Proto type.
		/// </summary>
		public ThingProxy():base(NAME)
		{

			MsgUtil.addEventListener("80400102",otherUserEnter);
			MsgUtil.addEventListener("80400104",thingDisappear);		
			MsgUtil.addEventListener("80400105",thingMoveHandler);	
			MsgUtil.addEventListener("80400111",monsterEnter);
			MsgUtil.addEventListener("80400201",activeFightPlay);
			MsgUtil.addEventListener("80400202",onUpdateFightInfo);
			MsgUtil.addEventListener("80400208",onUserInfoUpdate);
			MsgUtil.addEventListener("80400206",rUpdateForce);
			MsgUtil.addEventListener("80400112",onDropItem);	
			MsgUtil.addEventListener("80400103",petEnter);	
			MsgUtil.addEventListener("80400108",myPetEnter);
			MsgUtil.addEventListener("80400203",onFightBuf);
			MsgUtil.addEventListener("80400106",onEffectAppear);
			MsgUtil.addEventListener("80400107",onEffectDisappear);
			MsgUtil.addEventListener("80400210", onPlayerJump); // 瞬移
			MsgUtil.addEventListener("80400113",onCancelSkill);
			MsgUtil.addEventListener("80400114",onSkillToBuff);
			MsgUtil.addEventListener("80400205",onRemoveFightBuf);
			MsgUtil.addEventListener("80400207",onAddFightBuf);
			MsgUtil.addEventListener("80400213", onShowBossSkillBar);
			MsgUtil.addEventListener("80400214", onPlayerSlide); // 天神下凡

            MsgUtil.addEventListener("80400216", onTipsMessage);
			MsgUtil.addEventListener("80400217", bloodPoolInfo);
            MsgUtil.addEventListener("80400218", onHideBossSkillBar);
            
			MsgUtil.addEventListener("80400215", onUseMedicine);
			MsgUtil.addEventListener("80400602", onRecovery);
            MsgUtil.addEventListener("80400911", onMonsterMax);
            MsgUtil.addEventListener("80400914", onBossWuDi);
            MsgUtil.addEventListener("81400105", onUpdateName);
            MsgUtil.addEventListener("80400220", onOtherAttacked);
            MsgUtil.addEventListener("80100103", onUpdatePet);
            MsgUtil.addEventListener("80400915", onLastFight);
            MsgUtil.addEventListener("80400222", WatchingStatue);
            MsgUtil.addEventListener("80400907", onSafeAreaAppear);
            MsgUtil.addEventListener("80401301", UpdateWing);
            MsgUtil.addEventListener("80400223", OnWingSkill);
            MsgUtil.addEventListener("80401102", onUserKilled);
            MsgUtil.addEventListener("80400232", onUserDropThing);
            MsgUtil.addEventListener("80401103", onKillUser);
            MsgUtil.addEventListener("80400375", onBeAttacted);//遭到攻击
            MsgUtil.addEventListener("80400376", onLightning); //受击闪电

            MsgUtil.addEventListener("80400225", onUserRushing);//冲车

            MsgUtil.addEventListener("80400320", onUpdateCollectState); //采集状态更新

            MsgUtil.addEventListener("80400229", onKillShow);// 查看击杀
            MsgUtil.addEventListener("80400230", onUseAllMedician);     //使用大红
            MsgUtil.addEventListener("80400231", onDropInDead);     // 死亡掉落

            MsgUtil.addEventListener("80400233", onNearPlayerUpdate);//当前地图角色更新

            MsgUtil.addEventListener("80400234", onSpeakLabel);  //泡泡

            MsgUtil.addEventListener("80400235", onShowHideBoss);   //boss换肤

            MsgUtil.addEventListener("80400383", onBeAttactedTip); //被攻击提示

            //  采集请求返回
            MsgUtil.addEventListener("50401403", onCanCollect);
            
		}

        /// <summary>
        /// Shows a newbie tip carrying the used item's id, but only on success and outside the
        /// scene whose id is "60100".
        /// </summary>
        void onUseAllMedician(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                if (MapConfig.currSceneId != "60100")
                {
                    Proto.Proto80400230 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400230)) as Proto.Proto80400230;
                    NewBieTips.Instance.showWindow(proto.item_id.ToString(), LanUtil.getValue(110438));
                }
            }
        }
		
        

		/// <summary>
		/// The state field drives two opposite branches: nonzero sets ThingUtil.isWatchStatue and
		/// sends exit state 4 and hook icon state 0, zero clears it and sends 5 and 4; both end by
		/// calling ThingUtil.SetWatchingStatue so it sees the new flag.
		/// </summary>
		void WatchingStatue(object bc)  //监听所在天界
		{
			if(((ByteCode)bc).getErrorCode() == 0)
			{
				Proto.Proto80400222 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400222)) as Proto.Proto80400222;	
				ThingUtil.isWatchStatue = proto.state==0?false:true;

				if(ThingUtil.isWatchStatue)
				{
					FubenTypeVo vo=new FubenTypeVo();
					vo.fubenExitState=4;
					vo.showFuBenPanelIndex=1;
					AppFacade.getInstance().SendNotification("fubenButton",vo);
					AppFacade.getInstance().SendNotification("TowardsWelkinWatchingStatue",true);
					AppFacade.getInstance().SendNotification("hookIconState",0);
				}
				else
				{
					FubenTypeVo vo=new FubenTypeVo();
					vo.fubenExitState=5;
					vo.showFuBenPanelIndex=1;
					AppFacade.getInstance().SendNotification("fubenButton",vo);
					AppFacade.getInstance().SendNotification("TowardsWelkinWatchingStatue",false);
					AppFacade.getInstance().SendNotification("hookIconState",4);
				}
				ThingUtil.SetWatchingStatue();
			}
		}

		/// <summary>
		/// No error-code check is made here; the alert is formatted with the killed role's name,
		/// then a ZhanIcon is created, and the ShuShan panel animates that role's head only when
		/// the panel exists.
		/// </summary>
		private void onKillUser(object bc)
		{
			Proto.Proto80401103 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80401103)) as Proto.Proto80401103;
			OperateAlert.getInstance().show(string.Format(LanUtil.getValue (107605), proto.bekilled_name));
            UICreate.create<ZhanIcon>(DataUtils.getWindowUIGo, 0f, 0f, 0f);
			if(ShuShanInfoPanel.instance!=null)
			{
				ShuShanInfoPanel.instance.FlyPlayerHead(proto.bekilled_id);
			}
		}

		/// <summary>
		/// Shows the attacker's name, plays a warning effect stretched horizontally to the screen
		/// width at y 0, and records the attacker so other code reading FightConfig.lastAttackerId
		/// sees it.
		/// </summary>
		void onBeAttacted(object bc)
		{
            Proto.Proto80400375 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400375)) as Proto.Proto80400375;
			OperateAlert.getInstance().show(string.Format(LanUtil.getValue (107606), proto.attackor));

		   EffectAlert a = EffectAlert.show("GUI_weiXian");
            a.y = 0;
            a.scale = new Vector3(Screen.width, 1, 1);
			FightConfig.lastAttackerId = proto.attackor_id;
		}

		/// <summary>
		/// Reuses the single AttackedAlert instance when it exists and creates one under the main
		/// UI only when it does not, so repeated hits refresh one alert instead of stacking new
		/// ones.
		/// </summary>
		void onBeAttactedTip(object bc)
		{
			Proto.Proto80400383 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400383)) as Proto.Proto80400383;
			if (AttackedAlert.instance == null)
				UICreate.create<AttackedAlert> (DataUtils.getMainUIGo, 0, 0, 0).setData (proto);
			else
				AttackedAlert.instance.setData (proto);

		}

		/// <summary>
		/// The effect plays on whichever role was struck, but the static light flag is set only
		/// when that role is the local player; if the role is not in the scene, neither happens.
		/// </summary>
		void onLightning(object bc)
		{
			Proto.Proto80400376 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400376)) as Proto.Proto80400376;
			ThingPlayer thing = ThingUtil.getThingById(proto.role_id);
			if (thing != null) {
				EffectManager.getInstance().playActionEffect(thing, "skill_leiJie");

                if (proto.role_id == PlayerData.getInstance().data.roleId) light = true;
			}
		}

        /// <summary>
        /// If the death window is open it gets the data now; otherwise the proto is parked in a
        /// static field of PlayerDeadWindow3.
        /// </summary>
        void onUserKilled(object bc)
        {
            Proto.Proto80401102 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80401102)) as Proto.Proto80401102;
            if (PlayerDeadWindow3.instance != null)
                PlayerDeadWindow3.instance.setKilledData(proto);
            else
                PlayerDeadWindow3.killedData = proto;
        }

        /// <summary>
        /// Empty drop lists are ignored so they never overwrite data already passed to or stored
        /// for the death window.
        /// </summary>
        void onUserDropThing(object bc)
        {
            Proto.Proto80400232 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400232)) as Proto.Proto80400232;
            if (proto.item_list.Count > 0)
            {
                if (PlayerDeadWindow3.instance != null)
                    PlayerDeadWindow3.instance.setDropData(proto);
                else
                    PlayerDeadWindow3.dropData = proto;
            }
        }

        /// <summary>
        /// Only update_type 0 is handled: the pet id for that master is swapped from beast_id to
        /// new_beast_id on the collection of other things; any other type is ignored.
        /// </summary>
        void onUpdatePet(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto.Proto80100103 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80100103)) as Proto.Proto80100103;
                int type = proto.update_type;
                switch (type)
                {
                    case 0:         //出生
                        long beast_id = proto.beast_id;
                        long new_beast_id = proto.new_beast_id;
                        long master_id = proto.master_id;
                        ThingUtil.getAllOtherThingPlayer().changePetId(beast_id, new_beast_id, master_id);	
                        break;
                }
            
                
                
            }
        }
        
        void onUseMedicine(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
            }
        }

		/// <summary>
		/// Rebinds the master's pet to the given beast id through ThingUtil.updateUserPet.
		/// </summary>
		void onRecovery(object bc)
		{
			Proto.Proto80400602 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400602)) as Proto.Proto80400602;
			long masterid = proto.master_id;
			long beastid = proto.beast_id;
			ThingUtil.updateUserPet(masterid,beastid);
		}
		
		/// <summary>
		/// Copies current and maximum pool values into a BloodPoolData and broadcasts it under
		/// "Get_bloodPoolInfo"; no error-code check is made.
		/// </summary>
		void bloodPoolInfo (object bc)
		{
			Proto.Proto80400217 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400217)) as Proto.Proto80400217;
			BloodPoolData data = new BloodPoolData();
			data.currentHp = proto.cur_blood;//当前气血 
			data.MaxHp = proto.max_blood;//气血上限
		    AppFacade.getInstance().SendNotification("Get_bloodPoolInfo",data);
		}
		
		void myPetEnter(object bc)
		{
		}
		
		/// <summary>
		/// Builds PetData from the proto and hands it to ThingUtil.addPet; the model id comes from
		/// the pet config key "&lt;beast_sort&gt;.modelID".
		/// </summary>
		void petEnter(object bc)
		{
			Proto.Proto80400103 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400103)) as Proto.Proto80400103;
			PetData data = new PetData();
			data.roleId = proto.beast_id;
			data.cid = proto.beast_sort.ToString();
			data.srcCid =  JsonUtil.getString(MountEvolutionConfig.getPetConfig(),data.cid.ToString()+".modelID");
			data.nickname = proto.beast_name;
			data.kind = AnKind.PET;
			data.category = "mounts";
			data.px = proto.pixel_x ;
			data.ability = proto.ability ;
			data.growth_lvl = proto.growth_lvl;
			data.py = proto.pixel_y ;
			// lvl and growth_lvl both take growth_lvl, so the pet's level shown elsewhere equals
			// its growth level.
			data.lvl = proto.growth_lvl;
			
			// Speed arrives scaled by 100; for example beast_speed 350 gives spd 3.5.
			data.spd = proto.beast_speed/100d;
			data.space_id = proto.space_id;
			data.ownerId = proto.master_id;
            // Marks the pet as the local player's own when its master is the local role id.
            if (data.ownerId == PlayerData.getInstance().data.roleId)
            {
                data.self = true;
            }
			ThingUtil.addPet(data);
		}
		
		/// <summary>
		/// Builds a full UsData for another player entering view and registers it; every field is
		/// copied before any fashion, equipment, title or mount data is attached.
		/// </summary>
		void otherUserEnter(object bc)
		{
			
			Proto.Proto80400102 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400102)) as Proto.Proto80400102;

			UsData data = new UsData();
			data.roleId = proto.role_id;
			data.nickname = proto.name;
			data.lvl = proto.level;
			data.gender = proto.sex;
			data.career = proto.career;
			data.sceneId = (int)proto.scene_id;
			data.serverId = proto.server_id;
			data.serverPrev = proto.server_prev;
			data.px = proto.pixel_x ;
			data.py = proto.pixel_y ;
			data.dir = proto.toward;
			data.hp = proto.blood;
			data.maxHp = proto.max_blood;
			data.mp = proto.magic;
			data.vipType = proto.vip_type;
			data.maxMp = proto.max_magic;
			
			data.factionVo.name = proto.league_name;
			data.pk_state = proto.pk_state;
			// Server speed is scaled by 100, so 250 becomes 2.5.
			data.spd = proto.speed/100.00;
			data.fight_state = proto.fight_state;
			data.factionVo.index = proto.league_id;
			data.category = "roles";
			data.kind = AnKind.USER;
			data.onLine = proto.is_copy;			
			data.petId = proto.beast_id;
			data.wingId = proto.wing_id;
			data.wingLvl = proto.wing_level;
			data.space_id = proto.space_id;
			data.colorId = proto.name_color;
			// Only gather_state 1 counts as collecting; any other value leaves the player not
			// collecting.
			data.isCollecting = (proto.gather_state == 1);
			data.repelled = false;
			
			data.talismanId = (int)proto.mw_id;
			// Integer division groups ranks in tens: mw_rank_level 0 to 9 gives grade 1, 25 gives
			// 2 + 1 = 3.
			data.talismanGrade = (int)proto.mw_rank_level / 10 + 1;
			data.allIntensifyLvl = (int)proto.equip_refine_view_index;
            
			EquipVO faWeapon = new EquipVO ();
			// A zero fashion id means no fashion piece, so nothing is added to fashionList for
			// that slot.
			if (proto.fashion_clothes != 0) {
				
				faWeapon = faWeapon.getInstanceEquipVo (faWeapon, proto.fashion_clothes.ToString());
				data.fashionList.Add (ToolUtil.PART_CLOTH, faWeapon);
                // The compared id is built from the gender; for gender 1 it is "103021007". When
                // it matches, the cloth source and the player's material are overridden with
                // gender-prefixed names.
                if (proto.fashion_clothes.ToString() == "10302" + data.gender + "007")
                {
                    data.fashionList[ToolUtil.PART_CLOTH].srcCid = data.gender + "0105";
                    data.material = data.gender + "0104_256";
                }
			}

			// A fresh EquipVO is needed because the previous instance may already be stored in
			// fashionList.
			faWeapon = new EquipVO ();
			if (proto.fashion_weapon != 0) {
				
				faWeapon = faWeapon.getInstanceEquipVo (faWeapon, proto.fashion_weapon.ToString());
				data.fashionList.Add (ToolUtil.PART_WEAPON, faWeapon);
                // Same gender-built id pattern as the cloth check, with "10311"; on a match the
                // weapon entry's source and material are overridden.
                if (proto.fashion_weapon.ToString() == "10311" + data.gender + "007")
                {
                    data.fashionList[ToolUtil.PART_WEAPON].srcCid = "weapon_" + data.gender + "1105";
                    data.fashionList[ToolUtil.PART_WEAPON].material = data.gender + "1104_128";
                }
			}


			// Real equipment goes to equipList, separate from fashionList; the weapon also carries
			// its refine level from weapon_lvl.
			EquipVO eqWeapon = new EquipVO ();
			if (proto.clothes_id != 0) {
				eqWeapon = eqWeapon.getInstanceEquipVo (eqWeapon, proto.clothes_id.ToString ());
				data.equipList.Add (ToolUtil.PART_CLOTH, eqWeapon);
			}
			eqWeapon = new EquipVO ();
			if (proto.weapon_id != 0) {
				eqWeapon = eqWeapon.getInstanceEquipVo (eqWeapon, proto.weapon_id.ToString ());
				eqWeapon.intensifyLevel = (int)proto.weapon_lvl;
				data.equipList.Add (ToolUtil.PART_WEAPON, eqWeapon);
			}

			// A nonzero cur_label becomes the single title in the PART_TITLE slot, with index and
			// type fixed at 1.
			if (proto.cur_label != 0) {

				TitleVo title = new TitleVo ();
				title.id = proto.cur_label;
				title.index = 1;
				title.type = 1;
				data.titleList.Add (ToolUtil.PART_TITLE, title);
			}

						

			
			// The body model id is derived from career and gender, independent of any equipment.
			data.srcCid = AnUtil.getUserCId(data.career ,data.gender) ;
			
			
			// Mount data is attached only for a positive mount sort; zero or negative leaves
			// mountsData unset.
			if (proto.mount_sort > 0)
			{
				MountsData mountData = new MountsData();
				mountData.srcCid = proto.mount_sort.ToString();
				mountData.kind = AnKind.MOUNTS;
				mountData.lvl = proto.mount_lvl;
				data.mountsData = mountData;
			}

			data.camp_id = proto.camp_id;
            // The local player is never re-added through this path, even if the server sends its
            // own role.
            if (data.roleId != PlayerData.getInstance().data.roleId)
                ThingUtil.addUser(data);
		   
		}
		
		/// <summary>
		/// Ignores the local player's own id; drop items are disposed directly, while any other
		/// thing goes through ThingUtil.removeThing.
		/// </summary>
		void thingDisappear(object bc)
		{
            Proto.Proto80400104 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400104)) as Proto.Proto80400104;
			long roleId = proto.mover_id;
			if(roleId != PlayerData.getInstance().data.roleId)
			{
                // getThingById returns null for an unknown id, which fails the is test and falls
                // to removeThing.
                if (ThingUtil.getThingById(roleId) is DropItemThing)
                    ThingUtil.getThingById(roleId).dispose();
                else
				    ThingUtil.removeThing(roleId);
			}
		}
		
		/// <summary>
		/// Converts the server step list to Vector2 points and moves the thing along them.
		/// </summary>
		void thingMoveHandler(object bc)
		{
            Proto.Proto80400105 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400105)) as Proto.Proto80400105;
			long roleId = proto.mover_id;
			// The local player's own moves are skipped because the client drives them, except
			// while watching the statue, when the server path is applied to it too.
			if(roleId .Equals( PlayerData.getInstance().data.roleId) && !ThingUtil.isWatchStatue)
				return;

			List<Proto.ProtoCoord> stepList = proto.step_list ;				
			ArrayList points = new ArrayList();
			for (int i = 0; i < stepList.Count; i++) 
			{
				Vector2 ponit = new Vector2();
				ponit.x = stepList[i].pixel_x;
				ponit.y = stepList[i].pixel_y;					
				points.Add(ponit);				
			}
			int toward = proto.toward;
			// arrive_tick is read into a local but not passed on; only the points and facing go to
			// thingMove.
			long arriveTick = proto.arrive_tick;//到达玩家的时间
			ThingUtil.thingMove(roleId, points,toward);	

		    // Keeps the nearby-player list in step with movement by copying the path's final point
		    // into the matching FriendVO; this indexes the last element, so it relies on the step
		    // list having at least one point.
		    int i2 = PlayerData.getInstance ().data.friendList.nearList.Count;
			for (int i = 0; i < i2; i++) 
			{
				FriendVO temp = PlayerData.getInstance ().data.friendList.nearList [i] as FriendVO;
				if (temp.id == proto.mover_id) {
					temp.posX = 
					(int)((Vector2)points [points.Count-1]).x;
					temp.posY = 
					(int)((Vector2)points [points.Count-1]).y;
				} 
			}
		}
		
		/// <summary>
		/// Builds AnData for a monster from the proto, fills display data from the "robot" config
		/// entry keyed by ai_sort, then registers it as either a flower car or a normal animal.
		/// </summary>
		void monsterEnter(object bc)
		{
			Proto.Proto80400111 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400111)) as Proto.Proto80400111;
			AnData anData = new AnData();
			anData.roleId = proto.ai_id;
			anData.cid = proto.ai_sort.ToString();
			// Speed is scaled by 100, so 180 becomes 1.8.
			anData.spd = proto.speed/100.00;
			anData.dir = (int)proto.toward;
			anData.hp = (int)proto.ai_blood;
			anData.fight_state = (int)proto.fight_state;
			anData.px = proto.pixel_x;
			anData.py = proto.pixel_y;
			anData.maxHp = (int)proto.max_blood;
			anData.bornTime = proto.born_tick;
			anData.deadTime = proto.miss_tick;
			anData.league_name = proto.league_name;
			anData.space_id = proto.space_id;
            // The six sorts from 503040101 through 503040106 inclusive become BiaoChe things and
            // keep league_index in flag; everything else is a plain monster.
            if (proto.ai_sort >= 503040101 && proto.ai_sort <= 503040106)
            {
                anData.kind = AnKind.BiaoChe;
                anData.flag = proto.league_index;
            }
            else
                anData.kind = AnKind.MONSTER;
			anData.category = "roles";
			anData.scene_id = proto.scene_id;


            // temp is this monster's own config object; when it has no effect, the lookup falls
            // back to a key built from srcCid on the whole config.
            object tempObj = ConfigManager.getInstance().getMiniJson("robot");
            object temp = JsonUtil.getMiniObject(tempObj, anData.cid);
            
            anData.nickname = JsonUtil.getString (temp, "name");
			anData.lvl = JsonUtil.getInt(temp,"lvl");
			anData.effect = JsonUtil.getString(temp,"effect");
			if(anData.effect == null)
			{
				anData.effect = JsonUtil.getString(tempObj,anData.srcCid+".effect");
			}
			
			
			{
				// Each optional key is applied only when present, so missing keys keep AnData's
				// defaults.
				object attr = JsonUtil.getMiniObject(temp,"scale");
				if (attr != null)anData.scale = Vector3.one * float.Parse(attr.ToString());
				
				attr = JsonUtil.getMiniObject(temp,"material");
				if (attr != null)anData.material = attr.ToString();
				
				attr = JsonUtil.getMiniObject(temp,"model_src");
				if (attr != null)anData.modelSrc = attr.ToString();
				
				attr = JsonUtil.getMiniObject(temp,"head_src");
				if (attr != null) anData.headSrc = attr.ToString();
                else anData.headSrc = anData.srcCid;
				
				attr = JsonUtil.getMiniObject(temp,"boss");
				if (attr != null ) anData.boss = System.Convert.ToInt32(attr);
				
				// For noSelect, repelled and hurt it is the presence of the key, not its value,
				// that turns the corresponding flag off.
				attr = JsonUtil.getMiniObject(temp,"noSelect");
				if (attr != null) anData.canSelect = false;
				
				attr = JsonUtil.getMiniObject(temp,"repelled");
				if (attr != null) anData.repelled = false;

				attr = JsonUtil.getMiniObject(temp,"hurt");
				if (attr != null) anData.hurt = false;

				attr = JsonUtil.getMiniObject(temp,"dead");
				if (attr != null) anData.deadType = JsonUtil.getInt(temp,"dead");

                attr = JsonUtil.getMiniObject(temp, "dead_sound");
                if (attr != null) anData.deadSoundType = JsonUtil.getInt(temp, "dead_sound");
				// A monster whose league name equals the local nickname is remembered in
				// DeliveryData.myCar, which activeFightPlay later treats like the player when
				// choosing whom to target.
				if(anData.league_name == PlayerData.getInstance().data.nickname)
					DeliveryData.myCar = anData.roleId;
				// One specific srcCid is routed to addFlowerCar; all other ids go to addAnimal.
				if(anData.srcCid == "506000016")
					ThingUtil.addFlowerCar(anData);
				else
					ThingUtil.addAnimal(anData);
			}
		    
		}
		
		/// <summary>
		/// Plays a skill cast and, when the hit lands on the local side, may switch the local
		/// selection to the attacker before the animation is queued.
		/// </summary>
		void activeFightPlay(object bc)
		{
			Proto.Proto80400201 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400201)) as Proto.Proto80400201;
			AttackVO attackVO = new AttackVO ();
			attackVO.attackId = proto.fighter_id;
			attackVO.targetId = proto.target_id;
			attackVO.skillId = proto.skill_id;
			
			attackVO.attack_step=proto.skill_step;
			attackVO.skillLvl = proto.skill_level;
			attackVO.targetPoint=new Vector2();
			attackVO.targetPoint.x=proto.skill_pixel_x;
			attackVO.targetPoint.y=proto.skill_pixel_y;
				
			
			// Every target id is copied, so FightPlay sees the full target list, not just the
			// first.
			for (int i=0;i<proto.target_list.Count;i++)
			{
				attackVO.targets.Add(proto.target_list[i].target_id);	
			}
			// Auto-targeting reacts only to single-target hits on the local player, the FECar id
			// or the player's own car; multi-target hits leave the selection alone.
			if (proto.target_list.Count == 1 && (proto.target_list[0].target_id == PlayerData.getInstance().data.roleId || proto.target_list[0].target_id == FECarData.FECar || proto.target_list[0].target_id == DeliveryData.myCar))
			{
				FightConfig.lastAttackerId = proto.fighter_id;
				
				ThingPlayer attackplayer = ThingUtil.getThingById(proto.fighter_id);

                // A pet attacker is replaced by its owner, so both lastAttackerId and the
                // candidate to select are the owner.
                if (attackplayer is Pet)
                {
                    FightConfig.lastAttackerId = ((PetData)attackplayer.data).ownerId;
                    attackplayer = ThingUtil.getThingById(FightConfig.lastAttackerId);
                }

				ThingPlayer player = ThingUtil.getThingById(FightConfig.selectedId);
				// The attacker is selected only when there is no current selection or the current
				// one cannot be attacked; a valid existing target is kept.
				if ((player == null || !GlobalVar.fight.canAttack (player, 0))&& attackplayer != null)
				{
				
					attackplayer.selected = true;
					FightConfig.selectedId = attackplayer.data.roleId;
					AppFacade.getInstance ().SendNotification ("showNpcHead", attackplayer.data);
				}
			}
			attackVO.add_time = proto.add_tick;
			FightPlay.getInstance().playSkill(attackVO);
            if (attackVO.skillId == 419010015)
            Debug.Log("==================attackVO.skillId  "+attackVO.skillId);
		}


		/// <summary>
		/// Builds an AttackVO like activeFightPlay but without target id, step from the proto, or
		/// auto-selection, and hands it to playOtherAttacked.
		/// </summary>
		void onOtherAttacked(object bc)
		{
			Proto.Proto80400220 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400220)) as Proto.Proto80400220;
			AttackVO attackVO = new AttackVO ();
			attackVO.attackId = proto.fighter_id;
			attackVO.skillId = proto.skill_id;
			
			// Non-base skills get attack_step 0; base skills keep whatever AttackVO starts with.
			if(!SkillUtil.isBase(attackVO.skillId))
			{
				attackVO.attack_step=0;
			}
			
			attackVO.skillLvl = proto.skill_level;
			attackVO.targetPoint=new Vector2();
			attackVO.targetPoint.x=proto.skill_pixel_x;
			attackVO.targetPoint.y=proto.skill_pixel_y;
				
			
			for (int i=0;i<proto.target_list.Count;i++)
			{
				attackVO.targets.Add(proto.target_list[i].target_id);	
			}			
			FightPlay.getInstance().playOtherAttacked(attackVO);
		}
	
		
		/// <summary>
		/// Only AnimalPlayer things receive fight info; other kinds or unknown ids are skipped by
		/// the as cast and null check.
		/// </summary>
		void onUpdateFightInfo(object bc)
		{
			Proto.Proto80400202 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400202)) as Proto.Proto80400202;
			AnimalPlayer player = ThingUtil.getThingById(proto.fighter_id) as AnimalPlayer;
			if(player != null)
			{
				player.fightUpdate(proto.fight_info);			
			}
		}
		
		/// <summary>
		/// Applies one kind of change to a visible player, chosen by update_type.
		/// </summary>
		void onUserInfoUpdate(object bc)
		{
			
			Proto.Proto80400208 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400208)) as Proto.Proto80400208;
			// This local shadows the static role_id field, so the kill-show value is untouched
			// here.
			long role_id = proto.role_id;
            // Locals are declared before the switch because all case sections share one scope,
            // which lets tPlayer be reused by cases 2, 13 and 14.
            UserPlayer tPlayer;
            EquipVO equipVO;
            UserPlayer iPlayer;
		    TitleVo tmp_titleVo;	
            UserPlayer jPlayer;
		    long src_role_id;
            UserPlayer dPlayer;

            int total;
            int index;
            FriendVO mVo;

			// Types 1 to 9 and 11 to 14 are handled; any other value, including 10, does nothing.
			switch(proto.update_type)
			{

				case 1: //坐骑升级
						int mount_id = proto.mount_id;
						ThingUtil.rideJumpMounts(role_id, mount_id);
						
					break;			
		 	   case 2:   //vip
					tPlayer = ThingUtil.getThingById(role_id) as UserPlayer;
					if (tPlayer == null) {
						return;
					}
					tPlayer.usData.vipType = proto.vip_type;
					// The body is rebuilt only when self is set on the player.
					if(tPlayer.self != null) tPlayer.changeBody();

					break;
				// Each of the four slots follows the same rule: a nonzero id adds or replaces the
				// entry, a zero id removes it. The body is rebuilt once at the end.
				case 3: // 时装换装
					UserPlayer fPlayer = ThingUtil.getThingById(role_id) as UserPlayer;
					if (fPlayer == null) {
						return;
					}
					//操作模型
					equipVO = new EquipVO ();
					if (proto.fashion_weapon != 0) {
						
						equipVO = equipVO.getInstanceEquipVo (equipVO, proto.fashion_weapon.ToString());
 						if (fPlayer.usData.fashionList.ContainsKey (ToolUtil.PART_WEAPON)) {
							// An existing weapon fashion entry is replaced only when its id
							// differs from proto.weapon_id.
							if (fPlayer.usData.fashionList[ToolUtil.PART_WEAPON].id != proto.weapon_id.ToString())
							fPlayer.usData.fashionList[ToolUtil.PART_WEAPON] = equipVO;
 						} else {
							fPlayer.usData.fashionList.Add (ToolUtil.PART_WEAPON, equipVO);
 						}
 						
					} else {
 						if (fPlayer.usData.fashionList.ContainsKey (ToolUtil.PART_WEAPON)) {
 							fPlayer.usData.fashionList.Remove (ToolUtil.PART_WEAPON);
 						}
					}
					
					//操作cid
					equipVO = new EquipVO ();
					if (proto.weapon_id != 0) {
						equipVO = equipVO.getInstanceEquipVo (equipVO, proto.weapon_id.ToString());
						equipVO.intensifyLevel = (int)proto.weapon_lvl;
						if (fPlayer.usData.equipList.ContainsKey (ToolUtil.PART_WEAPON)) {
							// An existing weapon equip entry is kept when its id already matches
							// weapon_id, so its stored refine level is not refreshed in that case.
							if (fPlayer.usData.equipList[ToolUtil.PART_WEAPON].id != proto.weapon_id.ToString())
							fPlayer.usData.equipList[ToolUtil.PART_WEAPON] = equipVO;
						} else {
							fPlayer.usData.equipList.Add (ToolUtil.PART_WEAPON, equipVO);
						}
					} else {
						
						if (fPlayer.usData.equipList.ContainsKey (ToolUtil.PART_WEAPON)) {
							fPlayer.usData.equipList.Remove (ToolUtil.PART_WEAPON);
						}
					}
					
					equipVO = new EquipVO ();
					if (proto.fashion_clothes != 0) {
						equipVO = equipVO.getInstanceEquipVo (equipVO, proto.fashion_clothes.ToString());
						string  career = proto.fashion_clothes.ToString().Substring(5, 1);
						//操作模型
						if (fPlayer.usData.fashionList.ContainsKey (ToolUtil.PART_CLOTH)) {
							fPlayer.usData.fashionList[ToolUtil.PART_CLOTH] = equipVO;
						} else {
							fPlayer.usData.fashionList.Add (ToolUtil.PART_CLOTH, equipVO);
						}

					} else {
						if (fPlayer.usData.fashionList.ContainsKey (ToolUtil.PART_CLOTH)) {
							fPlayer.usData.fashionList.Remove (ToolUtil.PART_CLOTH);
						}
					}
					
					//操作cid
					equipVO = new EquipVO ();
					if (proto.clothes_id != 0) {
						equipVO =  equipVO.getInstanceEquipVo (equipVO, proto.clothes_id.ToString());
						if (fPlayer.usData.equipList.ContainsKey (ToolUtil.PART_CLOTH)) {
							fPlayer.usData.equipList[ToolUtil.PART_CLOTH] = equipVO;
						} else {
							fPlayer.usData.equipList.Add (ToolUtil.PART_CLOTH, equipVO);
						}
						
					} else {
						if (fPlayer.usData.equipList.ContainsKey (ToolUtil.PART_CLOTH)) {
							fPlayer.usData.equipList.Remove (ToolUtil.PART_CLOTH);
						}
					}
					
					if(fPlayer.self != null) fPlayer.changeBody();

					break;
				// A nonzero label sets the title through the indexer, which adds or overwrites the
				// slot, then refreshes color and label; zero removes the title and its label.
				case 4://称号
					iPlayer = ThingUtil.getThingById(role_id) as UserPlayer;
					if (iPlayer == null) {
						return;
					}
					if (proto.cur_label != 0) {
						
						tmp_titleVo = new TitleVo ();
						tmp_titleVo.id = proto.cur_label;
						tmp_titleVo.index = 1;
						tmp_titleVo.type = 1;
						iPlayer.usData.titleList[ToolUtil.PART_TITLE] = tmp_titleVo;
						
						iPlayer.changeTitleColor ();
						iPlayer.changeLabel ();
					} else {
						if(iPlayer.usData.titleList.ContainsKey(ToolUtil.PART_TITLE))
							{
								iPlayer.usData.titleList.Remove (ToolUtil.PART_TITLE);

							}
							iPlayer.deleteLabel ();//移除称号
					}
				break;
				case 5: //军团
					jPlayer = ThingUtil.getThingById(role_id) as UserPlayer;
					if (jPlayer == null) {
						return;
					}

					jPlayer.usData.factionVo.name = proto.league_name;
					// A changed league id triggers a full body rebuild; an unchanged id only
					// refreshes the name.
					if (jPlayer.usData.factionVo.index != proto.league_id) {

						jPlayer.usData.factionVo.index = proto.league_id;
						if(jPlayer.self != null) jPlayer.changeBody();

					} else {
						jPlayer.updateDisplayName (jPlayer.usData.nickname);
					}
				break;
				case 6://阵营
					int camp_id = (int)proto.camp_id;
                    ThingPlayer t = ThingUtil.getThingById(role_id);
					
					if (t != null) {
						((UsData)t.data).camp_id = camp_id;
					}
				break;
				// Moves the thing registered under src_role_id to role_id.
				case 7:	// 角色ID变化
					src_role_id = proto.src_role_id;
					ThingUtil.getAllOtherThingPlayer().changePlayerId(src_role_id, role_id);		
				    break;	
                case 8://角色等级变化
                    if (ThingUtil.getThingById(role_id) != null)
                    {
                        ((UsData)ThingUtil.getThingById(role_id).data).lvl = proto.role_level;
                    }
				    break;	
                // Only is_protect 1 counts as protected.
                case 9://无敌状态变化
                    if (ThingUtil.getThingById(role_id) != null)
                    {
                        ((UsData)ThingUtil.getThingById(role_id).data).isInProtect = (proto.is_protect == 1);
                    }
				    break;	
                // Updates the name color on the scene player and on every nearby-list entry with
                // that id, and refreshes the team panel row when the panel exists.
                case 11://名字颜色变化
                    dPlayer = ThingUtil.getThingById(role_id) as UserPlayer;
                    if (dPlayer == null) return;
                    dPlayer.usData.colorId = proto.value;
                    dPlayer.changeTitleColor();
                    total = PlayerData.getInstance().data.friendList.nearList.Count;
                    for (index = 0; index < total; index++)
                    {
                        mVo = PlayerData.getInstance().data.friendList.nearList[index] as FriendVO;
                        if (mVo.id == role_id)
                        {
                            mVo.name_color = proto.value; 
                            if (TaskAndTeamPanel.instance != null)
                            {
                                TaskAndTeamPanel.instance.UpdateData(role_id);
                            }
                        }
                    }
				    break;	
                case 12://坐骑等级变化
                    // Mount level updates go straight to ThingUtil without a lookup here.
                    ThingUtil.upDataMountLvl(role_id, proto.mount_lvl);
				    break;
                case 13://天书等级变化	
                    tPlayer = ThingUtil.getThingById(proto.role_id) as UserPlayer;
					if (tPlayer == null) return;
					tPlayer.usData.talismanId = proto.mw_id;
					// Same grade rule as on entry: rank 0 to 9 gives grade 1, 10 to 19 gives grade
					// 2.
					tPlayer.usData.talismanGrade = proto.mw_rank_lvl / 10 + 1;
					if(tPlayer.self != null) tPlayer.changeBody();
				    break;
                case 14://装备强化变化
                    tPlayer = ThingUtil.getThingById(proto.role_id) as UserPlayer;
                    if (tPlayer == null) return;
                    tPlayer.usData.allIntensifyLvl = proto.refine_lvl;
                    if (tPlayer.self != null) tPlayer.changeBody();
                    // The info panel list is refreshed whenever the panel exists, whether or not
                    // the updated player is the local one.
                    if (PlayerInfoPanel.instance != null)
                        PlayerInfoPanel.instance.refreshList();
                    break;
			}
		}

        /// <summary>
        /// Plays the drop sound for deaths of other players only.
        /// </summary>
        void onDropInDead(object bc)
        {

            Proto.Proto80400231 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400231)) as Proto.Proto80400231;
            if (proto.mover_id != PlayerData.getInstance().data.roleId)
                AudioManager.play("drop");
        }
		
		/// <summary>
		/// Builds DropItemData and adds it unless the local player is listed as a non-viewer.
		/// </summary>
		void onDropItem(object bc)
		{
            Proto.Proto80400112 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400112)) as Proto.Proto80400112;
			DropItemData data = new DropItemData();
			data.id = (int)proto.drop_id;
			data.roleId = data.id;
			data.px = proto.pixel_x ;
			data.py = proto.pixel_y;
			// Item drops use item_id as cid; anything else uses money_type.
			data.cid = proto.goods_type == 1?proto.item_id.ToString():proto.money_type.ToString();
			data.type = proto.drop_type;//1 物品掉落 ,2 刷怪物品掉落 ,  3 刷怪金钱掉落,  4 玩家副本掉落, 5 玩家掉落
			data.kind = AnKind.DROP_ITEM;
			
			data.amount = proto.amount;		
			// Auto pickup is on only when no_auto_pickup is 0.
			data.isAutoPickUp = proto.no_auto_pickup == 0;
			
			int i1 = proto.no_viewer_set.Count;
			for (int i = 0; i < i1; i ++ ) 
			{
				
				// Being in no_viewer_set hides the drop from the local player entirely.
				if(proto.no_viewer_set[i] == PlayerData.getInstance().data.roleId)return;								
			}
			// Types 3 and 4 are added without touching protectTime.
			if(data.type==3||data.type==4)
			{
				ThingUtil.addDropThing(data);				
			}else
			{							
				// -1 marks the local player as not yet found among viewers.
				data.protectTime = -1;
				int i2 = proto.viewer_set.Count;
				long myRoleId = PlayerData.getInstance().data.roleId;
				for (int i = 0; i < i2; i ++ ) 
				{					
					if(proto.viewer_set[i] == myRoleId)
					{
						data.protectTime = 0;
						break;
					}
				}
				// Without viewer rights the drop is protected until the current tick plus the
				// remaining seconds; for example tick 1000 and 30 seconds gives 1030. Listed
				// viewers get 0.
				if(data.protectTime == -1) data.protectTime = GlobalVar.cur_tick + proto.left_protect_sec;
				ThingUtil.addDropThing(data);
			}
		}

        /// <summary>
        /// Copies combat stats into PlayerData only for the local player's fighter id; on a nonzero
        /// error code the code is shown as an alert instead.
        /// </summary>
        void rUpdateForce(object bc)
        { 
            if (((ByteCode)bc).getErrorCode() == 0)
        	{
				Proto.Proto80400206 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400206)) as Proto.Proto80400206;			
				if (PlayerData.getInstance().data.roleId == proto.fighter_id)//自己的属性
				{
					PlayerData.getInstance().data.fighting = proto.force;
					PlayerData.getInstance().data.attack = proto.attack;
					PlayerData.getInstance().data.attack_lower = proto.attack_lower;
					PlayerData.getInstance().data.attack_upper = proto.attack_upper;
					PlayerData.getInstance().data.exp = proto.experience;

					PlayerData.getInstance().data.defence = proto.defence;
					PlayerData.getInstance().data.defence_lower = proto.defence_lower;
					PlayerData.getInstance().data.defence_upper = proto.defence_upper;

					PlayerData.getInstance().data.hit = proto.hit;
					PlayerData.getInstance().data.dodge = proto.avoid;
					PlayerData.getInstance().data.crit = proto.crit;

					PlayerData.getInstance().data.toughness = proto.toughness;

					PlayerData.getInstance().data.maxHp = proto.max_blood;
					PlayerData.getInstance().data.maxMp = proto.max_magic;
					PlayerData.getInstance().data.exp = proto.experience;
					PlayerData.getInstance().data.lucky = proto.lucky;
					PlayerData.getInstance().data.slaughter = proto.killing_value;
					PlayerData.getInstance().data.damage = proto.damage;
					PlayerData.getInstance().data.reduction = proto.reduction;
					

					// The level-up branch runs only when the level rises; an equal or lower value
					// leaves lvl unchanged.
					if(proto.level > PlayerData.getInstance().data.lvl)
					{
						PlayerData.getInstance().data.lvl = proto.level;
						// Sound, notices, SDK level report, button recolor, effect and "lvlUp" are
						// skipped in the scene with id "60100", while the level and warehouse
						// checks below still run.
						if (MapConfig.currSceneId != "60100")
						{
							AudioUtil.playLevelUp();//【加入升级音效】
							FunctionNotice.Instance.LevelUp (proto.level);
							SDKInterface.UpdateLevel(proto.level);
                            if (ButtonList.instance != null)
                                ButtonList.instance.ReSetBtnColor();
                            EffectAlert.show("GUI_levelup");
							AppFacade.getInstance ().SendNotification ("lvlUp");//怪物百科升级取值
						}
						//VIP LV免费使用仓库
						if (proto.level >= NewBieUtil.openWarehouse)
						{
									WarehouseUtil.isReachLvl = true;
									MainWinUtil.OpenFunction("Warehouse",
									                         PlayerData.getInstance().data.vipType != 0);
						}
					}
					// The fashion refresh is sent only when that panel object is in the scene.
					if (GameObject.Find("Panel/fashion") != null) {
						
						AppFacade.getInstance ().SendNotification ("refreshFashionItem", 101011);
					}
					// Sent last so listeners read the fully updated PlayerData.
					SendNotification("refreshRoleData");
				}
			}
			else
			{                                                                
				OperateAlert.getInstance().show(((ByteCode)bc).getErrorCode().ToString());
			}
		} // end update force handler
		
		/// <summary>
		/// Replaces the fighter's whole buff list with the server's; status_list is indexed with
		/// the same i as status_id_list, so both lists must have at least n entries.
		/// </summary>
		void onFightBuf(object bc)
		{
			Proto.Proto80400203 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400203)) as Proto.Proto80400203;
			long roleid = proto.fighter_id;
			ThingPlayer player = ThingUtil.getThingById(roleid);
			if(player == null) 
			{
				return;
			}
			List<int> idList = proto.status_id_list;
			List<Proto.SkillStatusItem> itemList = proto.status_list;
			int n = idList.Count;
			List<PlayerBuffData> dataList = new List<PlayerBuffData>();
			for(int i = 0; i < n; i++)
			{
				PlayerBuffData data = new PlayerBuffData();
				data.id = roleid;
				data.src_id = idList[i];
				data.value = itemList[i].value1;
				dataList.Add(data);
				// Effects play only with a loaded avatar, but the list is stored either way so the
				// buffs are known without it.
				if(player.avatar != null)
					EffectManager.getInstance().playPlayerBuff(player,data);
			}
			player.buffDataList = dataList;
		}
		
		/// <summary>
		/// Adds one buff to a fighter; status 5006 on the local player silences the skill bar
		/// before any presence check, so it applies even when the thing is missing.
		/// </summary>
		void onAddFightBuf(object bc)
		{
			Proto.Proto80400207 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400207)) as Proto.Proto80400207;
			PlayerBuffData data = new PlayerBuffData();
			data.id = proto.fighter_id;
			data.src_id = proto.status;
			data.value = proto.status_detial.value1;			
			ThingPlayer player = ThingUtil.getThingById(data.id);
			if(data.src_id == 5006 && proto.fighter_id == PlayerData.getInstance().data.roleId )
			{
				SkillDataCenter.isSilence = true;
				SkillIconPanel.getInstance().EnableSkill(!SkillDataCenter.isSilence);
			}
			if(player == null)
			{
				return;
			}
			// Without a loaded avatar the buff is only queued in buffDataList and no effect plays.
			if(player.avatar == null)
			{
				player.buffDataList.Add(data);
				return;
			}
			// Users at zero performance priority skip the visual effect.
			if(player.performancePriority == SettingControl.ZERO_PRIORITY && player is UserPlayer)return;
			EffectManager.getInstance().playPlayerBuff(player,data);
		}
		
		void onRemoveFightBuf(object bc)
		{
			Proto.Proto80400205 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400205)) as Proto.Proto80400205;
			ThingPlayer player = ThingUtil.getThingById(proto.fighter_id);
			// The silence lift for status 5006 is applied before the presence check, like the
			// add path.
			if(proto.status == 5006 && proto.fighter_id == PlayerData.getInstance().data.roleId )
			{				
				SkillDataCenter.isSilence = false;
				SkillIconPanel.getInstance().EnableSkill(!SkillDataCenter.isSilence);		
			}
			if(player == null) 
			{
				return;
			}
			if(player.avatar == null)
			{
				List<PlayerBuffData> dataList = player.buffDataList;
				// Decrementing i after RemoveAt rechecks the element that shifted into the freed
				// slot; with queued ids 7, 7, 9 and status 7 both 7s go and 9 remains.
				for(int i = 0; i < dataList.Count ; i++)
				{
					if(dataList[i].src_id == proto.status)
					{
						dataList.RemoveAt(i);
						i--;
					}
				}
				return;
			}
			// With a loaded avatar the effect is hidden instead, matched by fighter id and the
			// status as a string.
			EffectManager.getInstance().hidePlayerBuff(proto.fighter_id,proto.status.ToString());
		}
		
		/// <summary>
		/// Plays a ground effect at the given pixel position, keyed by effect id and sort.
		/// </summary>
		void onEffectAppear(object bc)
		{
			Proto.Proto80400106 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400106)) as Proto.Proto80400106;
			BaseBuffData data = new BaseBuffData();
			data.id = proto.effect_id;
			data.src_id = proto.effect_sort;
			data.x = proto.pixel_x;
			data.y = proto.pixel_y;
			EffectManager.getInstance().playBaseBuff(data);			
		}
		
		/// <summary>
		/// Builds the same BaseBuffData shape as onEffectAppear, but takes its position from
		/// safe_point.
		/// </summary>
		void onSafeAreaAppear(object bc)
		{
			Proto.Proto80400907 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400907)) as Proto.Proto80400907;
			BaseBuffData data = new BaseBuffData();
			data.id = proto.effect_id;
			data.src_id = proto.effect_sort;
			data.x = proto.safe_point.pixel_x;
			data.y = proto.safe_point.pixel_y;
			EffectManager.getInstance().playBaseBuff(data);
		}
		
		/// <summary>
		/// Hides by effect id and the sort as a string, matching what playBaseBuff was given.
		/// </summary>
		void onEffectDisappear(object bc)
		{
			Proto.Proto80400107 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400107)) as Proto.Proto80400107;
			EffectManager.getInstance().hideBaseBuff(proto.effect_id, proto.effect_sort.ToString());
		}
		
		void onSkillToBuff(object bc)
		{
			Proto.Proto80400114 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400114)) as Proto.Proto80400114;
			BaseBuffData data = new BaseBuffData();
			data.id = proto.effect_id;
			data.src_id = proto.effect_sort;
			data.x = proto.pixel_x;
			data.y = proto.pixel_y;
			EffectManager.getInstance().playSkillToBuff(data);
		}
		
		/// <summary>
		/// Teleports the mover to the location pixel coordinates through ThingUtil.jumpThing.
		/// </summary>
		void onPlayerJump(object bc)
		{
			Proto.Proto80400210 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400210)) as Proto.Proto80400210;
			long roleId = proto.mover_id;
                ThingUtil.jumpThing(proto.mover_id, proto.location.pixel_x, proto.location.pixel_y);
			
		}
		
		/// <summary>
		/// Slides the mover to the target pixel coordinates through ThingUtil.slideThing.
		/// </summary>
		void onPlayerSlide(object bc)
		{
		   Proto.Proto80400214 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400214)) as Proto.Proto80400214;
		   ThingUtil.slideThing(proto.mover_id, proto.pixel_x, proto.pixel_y);
		}
		
		
		/// <summary>
		/// A guide time of exactly 10 seconds starts a local mask and a 10-second bar directly; any
		/// other value is forwarded as a notification carrying the proto.
		/// </summary>
		void onShowBossSkillBar(object msg)
		{
			Proto.Proto80400213 proto = MsgUtil.unSerialize(((ByteCode)msg).getBody(), typeof(Proto.Proto80400213)) as Proto.Proto80400213;
			if (proto.guide_tick_sec == 10)
			{
				new BossSkillMask().start();
				BossSkillBar.getInstance().start(10, 0);	
			}
			else
			{
				SendNotification("showBossSkillBar", proto);
			}
		}

        /// <summary>
        /// Sends the same notification with a null body, which listeners use as the hide signal.
        /// </summary>
        void onHideBossSkillBar(object msg)
        {
            SendNotification("showBossSkillBar", null);
        }

        /// <summary>
        /// Shows the monster-limit image alert; the message body is not read.
        /// </summary>
        void onMonsterMax(object bc)
        {
            ImageAlert.show("guaiwushangxian", 150);
        }

        void onBossWuDi(object bc)
        {
        }
		
		/// <summary>
		/// Cancels the mover's skill, passing whether a buff caused the stop.
		/// </summary>
		void onCancelSkill(object bc)
		{
			Proto.Proto80400113 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400113)) as Proto.Proto80400113;
			long masterId = proto.mover_id;
			ThingUtil.cancelSkill(masterId,proto.skill_id,proto.stop_by_buff);
		}

        /// <summary>
        /// Updates both the shown name and the stored nickname; the cast to UsData assumes the
        /// thing is a user.
        /// </summary>
        void onUpdateName(object bc)
        {
            Proto.Proto81400105 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto81400105)) as Proto.Proto81400105;
            if (ThingUtil.getThingById(proto.role_id) != null)
            {
                ThingUtil.getThingById(proto.role_id).updateDisplayName(proto.role_name);
                ((UsData)ThingUtil.getThingById(proto.role_id).data).nickname = proto.role_name;
            }
        }

        /// <summary>
        /// Shows one alert per tip, formatted by type, then one per plain string.
        /// </summary>
        void onTipsMessage(object bc)
        {
            Proto.Proto80400216 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400216)) as Proto.Proto80400216;
            int length = proto.tips_set.Count;
            for (int i = 0; i < length; i++)
            {
                Proto.TipsItem item = proto.tips_set[i];
                // Positive amounts get a leading plus; for example 50 becomes "+50", -20 stays
                // "-20" and 0 stays "0".
                string itemId = (item.amount > 0) ? "+" : "";
                itemId += item.amount;

                switch (item.type)
                {
                    case 0://【进阶道具】   type_0

                        // Item tips are shown only when the id resolves to a ToolVO.
                        ToolVO toolVO = MoreUtil.PackVo(item.id.ToString());

                        if (toolVO != null)
                            OperateAlert.getInstance().show(LanUtil.formateStr(type_0, toolVO.name, item.amount.ToString()));


                        break;
                    case 1://【游戏币】             type_3
                        // The label is picked from itemName by item.id, so the id must be a valid
                        // index into that split list; id 3 also requests VIP info, and every
                        // currency tip triggers a gold refresh.
                        OperateAlert.getInstance().show(LanUtil.StringProfile(itemName[item.id], itemId));

                        if (item.id == 3) AppFacade.getInstance().SendNotification("sVipInfo");
                        
                        AppFacade.getInstance().SendNotification("updateGold");


                        break;
                    case 2://【绑定彩晶】           type_3
                        OperateAlert.getInstance().show(LanUtil.StringProfile(type_2, itemId));
                        break;
                    case 3://【绑定游戏币】          type_3
                        OperateAlert.getInstance().show(LanUtil.StringProfile(type_3, itemId));
                        break;
                    case 4://【伙伴】                type_4
                        // The partner name comes from the pet config key "<id>.name".
                        string name = JsonUtil.getString(MountEvolutionConfig.getPetConfig(), item.id.ToString() + ".name");
                        OperateAlert.getInstance().show(LanUtil.StringProfile(type_4, name));

                        break;
                    case 5://【经验】               type_5
                        OperateAlert.getInstance().show(LanUtil.StringProfile(type_5, itemId));
                        break;
                    case 6://【级战备】              type_6
                        OperateAlert.getInstance().show(LanUtil.formateStr(type_6, item.amount.ToString()));


                        break;
                    case 9://【攻城战跳转】          type_9 
                        OperateAlert.getInstance().show(LanUtil.StringProfile(type_9, item.amount.ToString()));
                        break;
                    // Unknown types are logged and skipped; the rest of the list still shows.
                    default:
                        DebugManager.LogError("Untreated item type : " + item.type);
                        break;
                }
            }

            // The string list is checked for null before use.
            if (proto.tips_str_set != null)
            {
                length = proto.tips_str_set.Count;
                for (int i = 0; i < length; i++)
                {
                    string str = proto.tips_str_set[i];
                    OperateAlert.getInstance().show(str);
                }
            }
        }
		
		/// <summary>
		/// Only the local player's own attacks are forwarded to lastFight with the defender id.
		/// </summary>
		void onLastFight(object bc)
		{
            Proto.Proto80400915 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400915)) as Proto.Proto80400915;

            long attackorID = proto.attackor_id;//攻击者ID
            long defenderID = proto.defender_id;//被攻击者ID

			if(attackorID != PlayerData.getInstance().data.roleId)return;
			AnimalPlayer player = ThingUtil.getThingById(attackorID) as AnimalPlayer;
			if(player != null)
			{
				player.lastFight(defenderID);

			}
			
			
		}
		
		
		/// <summary>
		/// Animates a rush for moves not attacked by the local player, and only when the mover has
		/// an animation control.
		/// </summary>
		void onUserRushing(object bc)
		{
			Proto.Proto80400225 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400225)) as Proto.Proto80400225;
			if(proto.attack_id != PlayerData.getInstance().data.roleId)
			{
				AnimalPlayer player = ThingUtil.getThingById(proto.mover_id) as AnimalPlayer;
				if(player != null && player.animationControl != null)
				{
					Vector2 point = new Vector2 (proto.pixel_x, proto.pixel_y);
                    // When the mover is the local player, its current point and scene position are
                    // synced to the server point before the rush starts.
                    if (player == GlobalVar.player)
                    {
                        GlobalVar.player._currentPoint = new Vector2(proto.pixel_x, proto.pixel_y);

                        GlobalVar.player.updateSceneXY();
                    }
					// dart_type 1 maps to 6, everything else to -1; RolePlayer gets no completion
					// callback name, others get "OnCompleteRushing".
					player.PlayRushing(point,proto.dart_type == 1?6:-1, player is RolePlayer ? null : "OnCompleteRushing",0.05f);
				}
			}
		}

        /// <summary>
        /// Mirrors other players' collecting: state 1 schedules the collecting action through a
        /// frame timer, any other state returns a collecting player to idle.
        /// </summary>
        void onUpdateCollectState(object bc)
        {
            Proto.Proto80400320 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400320)) as Proto.Proto80400320;
            if (proto.role_id == PlayerData.getInstance().data.roleId)return;
            ThingPlayer player = ThingUtil.getThingById(proto.role_id);
            if (player == null || player.animationControl == null)return;
            if (proto.state == 1)
            {
                // Only one pending player is kept; a second start before the timer callback
                // succeeds replaces the first.
                collectPlayer = player;
                FrameTimerManager.getInstance().add(2, 5, DelaySetCollection);
            }
            else if (player.actionState == (int)ActionId.Collecting)
            {
                player.animationControl.SetAction((int)ActionId.Idle_00, 1,false);
            }
        }

        /// <summary>
        /// Player waiting for the delayed collecting action, shared between onUpdateCollectState
        /// and DelaySetCollection.
        /// </summary>
        ThingPlayer collectPlayer;
        /// <summary>
        /// Switches to Collecting only when the player is idle and then removes itself from the
        /// timer; a call that finds it not idle leaves the timer registered.
        /// </summary>
        void DelaySetCollection()
        {
            if (collectPlayer != null && collectPlayer.animationControl != null && collectPlayer.actionState == (int)ActionId.Idle_00)
            {
                collectPlayer.animationControl.SetAction((int)ActionId.Collecting,1,false);
                FrameTimerManager.getInstance().remove(DelaySetCollection);
            }
        }

        /// <summary>
        /// Applies wing id and level to a visible user; for the local player it also syncs
        /// PlayerData, the current wing id and the info panel model.
        /// </summary>
        void UpdateWing(object evt)
        {
            if (((ByteCode)evt).getErrorCode() == 0)
            {
                Proto.Proto80401301 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto.Proto80401301)) as Proto.Proto80401301;
                
                    UserPlayer t = ThingUtil.getThingById(proto.fighter_id) as UserPlayer;
                    if (t == null) return;
                    t.usData.wingId = proto.wing_id;
                    t.usData.wingLvl = proto.wing_level;
                    if (t.data.roleId == PlayerData.getInstance().data.roleId)
                    {
                        PlayerData.getInstance().data.wingLvl = t.usData.wingLvl;
                        WingVO.currentWingId = t.usData.wingId;
                        
                        AppFacade.getInstance().SendNotification("R_ChangeWing");
                        if (PlayerInfoPanel.instance != null)
                            PlayerInfoPanel.instance.changeModel();
                         // The wing id is written to PlayerData after the change notification and
                         // panel refresh have run.
                         PlayerData.getInstance().data.wingId = t.usData.wingId;
                    }
                   
                    if (t.self != null) t.changeBody();
                
            }
        }

        /// <summary>
        /// Shows one alert per new role name: a repeat of the last shown role id returns early, and
        /// the local player is never announced. For example ids 5, 5, 8 give two alerts.
        /// </summary>
        void onKillShow(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto.Proto80400229 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400229)) as Proto.Proto80400229;
                if (role_id == proto.role_id) return;
                if (proto.role_id != PlayerData.getInstance().data.roleId)
                {
                    OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110473), proto.role_name));
                    role_id = proto.role_id;
                }
            }
        }

        /// <summary>
        /// Plays a wing skill for any fighter; for the local player with otherSkill not 1 it also
        /// notifies listeners and shows a skill-specific alert for six known skill ids.
        /// </summary>
        void OnWingSkill(object bc)
        {
            Proto.Proto80400223 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400223)) as Proto.Proto80400223;
            AttackVO attackVO = new AttackVO();
            attackVO.attackId = proto.fighter_id;
            attackVO.skillId = proto.skill_id;
            attackVO.skillLvl = proto.skill_level;
            attackVO.targetPoint = new Vector2();
            attackVO.targetPoint.x = proto.skill_pixel_x;
            attackVO.targetPoint.y = proto.skill_pixel_y;
            attackVO.otherSkill = proto.type;
            
            for (int i = 0; i < proto.target_list.Count; i++)
            {
                attackVO.targets.Add(proto.target_list[i].target_id);
            }
            attackVO.add_time = proto.add_tick;
            FightPlay.getInstance().playOtherSkill(attackVO);
            if (attackVO.otherSkill != 1 && attackVO.attackId == PlayerData.getInstance().data.roleId)
            {
                AppFacade.getInstance().SendNotification("OnWingSkill", proto.skill_id);
                if (proto.skill_id == 420000001) OperateAlert.getInstance().show(LanUtil.getValue(106524));
                else if (proto.skill_id == 420000002) OperateAlert.getInstance().show(LanUtil.getValue(106525));
                else if (proto.skill_id == 420000003) OperateAlert.getInstance().show(LanUtil.getValue(106526));
                else if (proto.skill_id == 420000004) OperateAlert.getInstance().show(LanUtil.getValue(106527));
                else if (proto.skill_id == 420000005) OperateAlert.getInstance().show(LanUtil.getValue(106528));
                else if (proto.skill_id == 420000006) OperateAlert.getInstance().show(LanUtil.getValue(106529));
            }
        }

        /// <summary>
        /// Rebuilds the nearby-player list from scratch, skipping the local player, and gives every
        /// entry the local player's scene id.
        /// </summary>
        void onNearPlayerUpdate(object bc)
        {
            Proto.Proto80400233 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400233)) as Proto.Proto80400233;
            PlayerData.getInstance().data.friendList.nearList.Clear();
            for (int i = 0; i < proto.role_list.Count; i++)
            {
                if (proto.role_list[i].role_id == PlayerData.getInstance().data.roleId) continue;
                FriendVO vo = new FriendVO();
                vo.id = proto.role_list[i].role_id;
                vo.priority = FriendUtil.TYPE_NEAR;
                vo.isOnline = true;
                vo.name = proto.role_list[i].role_name;
                vo.posX = proto.role_list[i].location.pixel_x;
                vo.posY = proto.role_list[i].location.pixel_y;
                vo.name_color= proto.role_list[i].name_color;
                vo.lvl = proto.role_list[i].level;
                vo.sceneId = PlayerData.getInstance().data.sceneId;
                PlayerData.getInstance().data.friendList.nearList.Add(vo);
            }
            // The team panel reloads its nearby data only when it exists.
            if (TaskAndTeamPanel.instance != null)
            {
                TaskAndTeamPanel.instance.SetNearData();
            }
        }
        
        /// <summary>
        /// Starts collecting a target: state 0 or a missing or unloaded target ends it; otherwise
        /// it shows a 3-unit prepare bar, sets the local collecting action, sends the collect
        /// request and dismounts if mounted.
        /// </summary>
        void onCanCollect(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto.Proto50401403 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto50401403)) as Proto.Proto50401403;
                if (proto.state == 0) return;
                ThingPlayer player = ThingUtil.getThingById(proto.ai_id);
                if (player == null) return;
                if (player.avatar == null) return;

                SkillPrepare.getInstance().show(player, 3, GlobalVar.fight.onAttackTimer, "", false);
                GlobalVar.player.animationControl.SetAction((int)ActionId.Collecting, 1,false);

                PlayerConnect.sCollectAction();
                if (GlobalVar.player.animationControl.IsRideOnMount()) GlobalVar.player.jumpDownMounts();
            }
        }

        /// <summary>
        /// Shows a speech bubble with the note above the mover for 4 time units.
        /// </summary>
        void onSpeakLabel(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto.Proto80400234 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400234)) as Proto.Proto80400234;

                new SpeakPanel() { text = proto.note, ID = proto.mover_id, time = 4 }.Init();
            }
        }

        /// <summary>
        /// flag 1 hides one boss and reveals another under a new name; any other flag re-shows
        /// show_ai_id and makes it selectable.
        /// </summary>
        void onShowHideBoss(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto.Proto80400235 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400235)) as Proto.Proto80400235;
                if (proto.flag == 1)
                {
                    ThingPlayer hide = ThingUtil.getThingById(proto.hide_ai_id);
                    if (hide != null)
                    {
                        // The model is hidden only when its avatar is loaded.
                        if (hide.avatar != null) hide.avatar.gameObject.SetActive(false);
                        hide.data.canSelect = false;
                    }
                    ThingPlayer show = ThingUtil.getThingById(proto.show_ai_id);
                    if (show != null)
                    {
                        string name = proto.show_ai_name;
                        // The stored nickname wraps the name in color markup, while
                        // updateDisplayName gets the plain name.
                        show.data.nickname = string.Format("[ff0000]{0}[-]", name);
                        show.updateDisplayName(name);
                        show.selected = true;
                        AppFacade.getInstance().SendNotification("showNpcHead", show.data);
                    }
                }
                else
                {
                    ThingPlayer show = ThingUtil.getThingById(proto.show_ai_id);
                    if (show != null)
                    {
                        // Re-showing also selects the boss and broadcasts its data for the head
                        // display.
                        if (show.avatar != null) show.avatar.gameObject.SetActive(true);
                        show.data.canSelect = true;
                        show.selected = true;
                        AppFacade.getInstance().SendNotification("showNpcHead", show.data);
                    }
                }
            }
        }
	}
	
}
