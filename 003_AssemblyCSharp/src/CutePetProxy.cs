/*
 * A PureMVC proxy that carries pet requests and replies between the UI and the server. The
 * constructor takes the "default" connection and registers one handler per reply id. The s-methods
 * build a request, usually keyed by MountAndPetDataCenter.currentSelectPet, and send it. The
 * r-handlers check the error code, deserialize the body, and either publish a value object through
 * SendNotification or call open window singletons directly. Handlers share state in
 * MountAndPetDataCenter, EatUtil and the skillBookId field. The pet cache that rPetLists fills is
 * read later by rGrowUpinfo and rGetFuseWindowData, so the list should arrive before those replies
 * are useful.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Core;
using Proto;
using AssemblyCSharp;


/// <summary>
/// Registers its listeners in the constructor, so building one instance is enough to start
/// receiving every reply listed there.
/// </summary>
public class CutePetProxy:Proxy 
	{
		//Definition
		public static new string NAME = "CutePetProxy";
		
		/// <summary>
		/// Every request in this class goes through this connection, which is set once in the
		/// constructor.
		/// </summary>
		private IConnection con = null;
		
		/// <summary>
		/// Carries the book id from rMixSkill to DelayWindow, because the window is opened later by
		/// a timer callback that takes no arguments.
		/// </summary>
		private int skillBookId = 0;
		
		
		public CutePetProxy()
			:base(NAME)
		{
			// The connection must be in place before any s-method runs; the listeners below only
			// handle incoming replies.
			con = ConnectionManager.getConnection("default");
			
			// Each handler receives the reply as a boxed ByteCode. Request and reply ids pair by
			// their trailing digits, for example Proto11400501 sent by sPetDetailInfo is answered
			// under 51400501.
			MsgUtil.addEventListener("51400501", rPetDetailInfo);
			
			MsgUtil.addEventListener("51400502", rPetLists);
			
			MsgUtil.addEventListener("51400503", rChangePetName); //更改名字
			MsgUtil.addEventListener("51400505", rReleasePet);
			
			MsgUtil.addEventListener("51400506", rPetFightORrest);//出战
			
			MsgUtil.addEventListener("51400507", rGrowUpHandler);//升级成长
			MsgUtil.addEventListener("51400508", rGrowUpinfo);
			
			
			MsgUtil.addEventListener("51400509",rPetSkillComprehend);
			
			MsgUtil.addEventListener("51400514", rPetSkillEat); //进阶
			
			MsgUtil.addEventListener("51400515", rFuseAllPetSkill);//一键整理
			
			MsgUtil.addEventListener("51400516", rPetSkillList); //技能背包
		
			MsgUtil.addEventListener("51400517", rPetSkillPackList);
			
			MsgUtil.addEventListener("51400519", rRefinePetSoulInfo);
			
			MsgUtil.addEventListener("51400520", rForgeSoul);
			
			MsgUtil.addEventListener("51400521", rPetFuse);
			
			MsgUtil.addEventListener("51400523", rEatPetSkillPack);
			
			MsgUtil.addEventListener("51400524", rlistEatList);
			
			MsgUtil.addEventListener("51400526", rEatPetSkill);
			
			// These two ids have no matching request in this class; their handlers update the
			// local skill list from the incoming body.
			MsgUtil.addEventListener("81400111",addPetPackList);
			
			MsgUtil.addEventListener("81400112", delPetPackList);
			
			// Unlike the other handlers, panelMoney does not check the error code before
			// deserializing.
			MsgUtil.addEventListener("51400152", panelMoney);
			
			// 技能祝福图
			MsgUtil.addEventListener("51400522",  rGetFuseWindowData);

			MsgUtil.addEventListener("51400510",  rGetSkillWindowData);
			MsgUtil.addEventListener("51400513",  rGetSkillLuckData);
			
			MsgUtil.addEventListener("51400512",  rMixSkill);
			
			MsgUtil.addEventListener("51400504",  rGetSkill);
			
		}
		
		
		public void sPetDetailInfo()
		{
			Proto11400501 proto = new Proto11400501();
			
			// The caller must set currentSelectPet first; with 0 the request names no pet.
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			con.sendMsg<Proto11400501>(proto);
			
		}
		
		/// <summary>
		/// obj must hold "pointArr" as an ArrayList of boxed Vector2 and "toward" as a boxed int,
		/// or the casts throw. Each coordinate is truncated toward zero, so (10.7, 3.2) is sent as
		/// pixel (10, 3).
		/// </summary>
		public void sPetMove(Hashtable obj)
		{
			
			Proto10400501 proto = new Proto10400501 ();
			
			ArrayList arr = obj["pointArr"] as ArrayList;
			for(int i=0;i<arr.Count;++i){
				
				ProtoCoord c = new ProtoCoord();
				c.pixel_x = (int)((Vector2)arr[i]).x;
				c.pixel_y = (int)((Vector2)arr[i]).y;
				
				proto.step_list.Add(c);
			}
			proto.toward = (int)obj["toward"];
			
			con.sendMsg<Proto10400501>(proto);
			
		}
		
		
		private void rPetDetailInfo(object bc)
		{
			// An error reply is dropped without any notification, so listeners keep the previous
			// VO.
			if(((ByteCode)bc).getErrorCode() == 0){
				
				Proto51400501 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400501)) as Proto51400501;
				
				PetDetailInfoVO vo = new PetDetailInfoVO();
				vo.petID  = proto.beast_id;
				vo.petTypeID = proto.beast_sort;
				vo.petName = proto.beast_name;
				vo.actionState = proto.action_state;
				vo.beastLevel = proto.beast_level;
				vo.petDamage = proto.force;
				
				
				vo.beastGrowth= proto.beast_growth;
				vo.beastAbility = proto.beast_ability;
				vo.skySoul = proto.sky_soul;
				vo.earthSoul = proto.earth_soul;
				vo.liftSoul = proto.life_soul;
				
				
				vo.attack = proto.attack;
				vo.hit = proto.hit;
				vo.crite = proto.crite;
				
				vo.skillList = proto.skill_set;
				
				vo.skySoulValue = proto.sky_value;
				vo.earthSoulValue =  proto.earth_value;
				vo.lifeSoulValue = proto.life_value;
				vo.conbine_value = proto.conbine_value;
				vo.total_value = proto.total_value;
				
				vo.growgrowth_attack = proto.growth_attack;
				vo.growth_crit = proto.growth_crit;
				vo.growth_hit = proto.growth_hit;
				
				vo.is_guard = proto.is_guard;
				vo.skill_block = proto.skill_block;
				vo.ability_trans_rate = proto.ability_trans_rate;
				
				// The VO is stored before the notification so listeners can read it either from
				// the argument or from currentVO.
				MountAndPetDataCenter.currentVO = vo;
				SendNotification("rGetPetInfo",vo);
				
			}	
			
			
		}
		
		
		
		public void sPetLists()
		{
			
			BaseCmd cmd = new BaseCmd(11400502);
			
			con.sendMsg<BaseCmd>(cmd );
			
		}
		
		/// <summary>
		/// Rebuilds the pet cache and list, finds the strongest and weakest pets for the guide, and
		/// picks a default selection.
		/// </summary>
		private void rPetLists(object bc)
		{
			if(((ByteCode)bc).getErrorCode()== 0 ){
				
				Proto51400502 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400502)) as Proto51400502;
				List<ProtoBaseBeastInfo> protoList = proto.beast_set;
				int beastCount = protoList.Count;
				
				// With no pets, the selection and the protect, grow-up and skill panels are
				// cleared before the empty list is published.
				if(protoList.Count == 0)
				{
					MountAndPetDataCenter.currentVO = null;
					MountAndPetDataCenter.currentSelectPetModel = 0;
					if(PetProtect.instance != null)PetProtect.instance.CleanData();
					if(PetGrowUp.instance != null)PetGrowUp.instance.Clean();
					if(PetSkillPanel.instance != null)PetSkillPanel.instance.CleanData();
					
				}		
				
				List<object> list = new List<object>();
                // The cache is created on first use and cleared on each reply, so pets missing
                // from the new list drop out of it.
                if(MountAndPetDataCenter._petDetailInfoDic == null)
                {
                    MountAndPetDataCenter._petDetailInfoDic = new System.Collections.Generic.Dictionary<long, ProtoBaseBeastInfo>();
                }
				MountAndPetDataCenter._petDetailInfoDic.Clear();
				long currentPetId = 0;
				int petModerID = 0;
				
				int maxForce = 0;
				int maxIndex = 0;
                int minForce = 0;
                int minIndex = 0;
                // minForce starts at the first pet's force and maxForce at 0. For forces [50, 80,
                // 30], pet 0 sets max=50, pet 1 sets max=80, and pet 2 fails the max test and
                // passes 30<=50, giving maxIndex 1 and minIndex 2.
                if (protoList.Count > 0) minForce = protoList[0].beast_force;
                
                for (int i=0;i<beastCount;i++)
				{
					ProtoBaseBeastInfo cvo = protoList[i];
					
					if (cvo.beast_force > maxForce) 
					{
						maxForce = cvo.beast_force;
						maxIndex = i;
					}
                    else if (cvo.beast_force <= minForce)
                    {
                        minForce = cvo.beast_force;
                        minIndex = i;
                    }
					// Keyed by beast_id, so a repeated id keeps only the last entry.
					MountAndPetDataCenter._petDetailInfoDic[cvo.beast_id] = cvo;
					
					list.Add(cvo);
					
					// The first pet is the default; any later pet with action_state 1 replaces it,
					// and the last such pet wins. Its model id is read from the pet config under
					// "<beast_sort>.modelID".
					if(i == 0 || cvo.action_state==1)
					{
						currentPetId = cvo.beast_id;
						
						petModerID = JsonUtil.getInt(MountEvolutionConfig.getPetConfig(), cvo.beast_sort.ToString()+".modelID");
					}
						
					
				}
				
				//设置宠物列表数据
				MountAndPetDataCenter.ListPet = list;
				
				// While the "PetFuse" guide runs, the strongest and weakest indices are handed to
				// the guide as strings.
				if (NewBieUtil.IsGuiding("PetFuse"))
				{
					NewBieUtil.curGuideThingID = maxIndex.ToString();
                    NewBieUtil.flag = minIndex.ToString();
				}
				
				// The default selection is applied only when nothing is selected yet, and
				// firstOpen marks that case.
				if(MountAndPetDataCenter.currentSelectPet == 0)
				{
					MountAndPetDataCenter.firstOpen = true;
					MountAndPetDataCenter.currentSelectPet = currentPetId;
					MountAndPetDataCenter.currentSelectPetModel = petModerID;
				}
				
				// With an empty list, currentPetId and petModerID are still 0, so the selection is
				// reset to 0.
				if(list.Count == 0)
				{
					MountAndPetDataCenter.currentSelectPet = currentPetId;
					MountAndPetDataCenter.currentSelectPetModel = petModerID;
				}
				
		
				// Published even when the list is empty, so views can clear themselves.
				SendNotification("rGetPetLIst",list);
			}	
			
			
		}
		
		
		public void sChangePetName(string name)
		{
			Proto11400503 proto = new Proto11400503();
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			proto.beast_name = name;
			
			con.sendMsg<Proto11400503>(proto);
			
		}
		
		private void rChangePetName(object bc)
		{
			// Sent for any reply, error or not, so the rename button is always re-enabled.
			AppFacade.getInstance().SendNotification("enableChangeNameBtn");
		}
		
		
		public void sReleasePet()
		{
			
			Proto11400505 proto = new Proto11400505();
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			con.sendMsg<Proto11400505>(proto);
			
			// The selection is cleared as soon as the request is sent, without waiting for the
			// reply, and the model id is set to 70000001.
			MountAndPetDataCenter.currentSelectPet = 0;
			MountAndPetDataCenter.currentSelectPetModel = 70000001;
		}
		
		private void rReleasePet(object bc)
		{
			
			if(((ByteCode)bc).getErrorCode() == 0 ){
				
				// On success, the last selected pet image is hidden if one is recorded.
				if(MountAndPetDataCenter.lastSelectetPetImage != null)
				{
					
					MountAndPetDataCenter.lastSelectetPetImage.gameObject.SetActive(false);	
				}
				
			}
		}
		
		public void sPetFightORrest()
		{
			
			Proto11400506 proto11400506  = new Proto11400506 ();
			
			proto11400506.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			con.sendMsg<Proto11400506 >( proto11400506 );
			
		}
		
		private void rPetFightORrest(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 ){
				
				Proto51400506 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400506)) as Proto51400506;
				
				long bID  = proto.beast_id;
				int bState = proto.beast_state;
				// Only state 0 calls the player's pet back; other states need no action here.
				if(bState == 0)
				{
					GlobalVar.player.callBackPet();
				}
				
			}
			
			
		}
		
		
		public void growUpHandler(int tAutoBuy)
		{
			Proto11400507 proto = new Proto11400507();
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			// tAutoBuy is passed to the server unchanged.
			proto.auto_buy = tAutoBuy; 
			con.sendMsg<Proto11400507>(proto);	
			
		}	
		private void rGrowUpHandler(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
				Proto51400507 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400507)) as Proto51400507;
				
				PetGrowUpVO vo = new PetGrowUpVO();
				
				vo.change_value = proto.change_value;
				
				vo.success_flag = proto.success_flag;
				
				vo.upgrade_flag = proto.upgrade_flag;
				
				SendNotification("rPromotoPetGrowUp",vo);
				
			}	
			
		}
		
		public void getGrowUpinfo()
		{
			Proto11400508 proto = new Proto11400508();
			
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			con.sendMsg<Proto11400508>(proto);	
		}
		
		private void rGrowUpinfo(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
				Proto51400508 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400508)) as Proto51400508;
				
				PetGrowUpVO vo = new PetGrowUpVO();
				
				vo.growth_level = proto.growth_level; 
				
				vo.growth_value = proto.growth_value;
				vo.petID = proto.beast_id;
				
				
				// The name and type come from the cache built by rPetLists; a pet not in the cache
				// gets no notification.
				if(MountAndPetDataCenter._petDetailInfoDic.ContainsKey(vo.petID))
				{
					vo.petName = MountAndPetDataCenter._petDetailInfoDic[vo.petID].beast_name;
					vo.petTypeID =  MountAndPetDataCenter._petDetailInfoDic[vo.petID].beast_sort;
				
					SendNotification("rGetPetGrowUp",vo);
				}
				
			}
			
		}
		
		
		public void sPetSkillComprehend(int autoBuyFlag)
		{
		}
		
		private void rPetSkillComprehend(object bc)
		{
			// Only an error produces a notification here; a successful reply is not processed.
			if(((ByteCode)bc).getErrorCode() != 0)
			{
				SendNotification("rRealizePetSkillError");
				
			}
			

			
		}
		
		
		public void sLockPetSkill(int skillindex)
		{
			
		}
		
		private void rLockPetSkill(object  bc)
		{
			
		}
		
		
		public void sAddPetSkillList(PetSkillFuseVO vo)
		{
			
			
		}
		
		public void sAddPetSkillPack(PetSkillFuseVO vo)
		{
			
			
		}
		
		private void rAddPetSkillPack(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				ProtoBeastSkill info = EatUtil.selectSkillVo.petskillInfo;
				
			}
			
		}
		
		public void sPetSkillEat(PetSkillFuseVO vo )
		{
			
		}
		private void rPetSkillEat(object bc )
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
			}
		}
		
		
		
		
		
		
		public void sFuseAllPetSkill(int flag)
		{
			
		}
		private void	rFuseAllPetSkill(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
			}
			
		}
		
		private void yesFun()
		{
			// Sends the organise request with flag 1.
			sFuseAllPetSkill(1);
		}
		
		
		public void sPetSkillList()
		{
			
		}
		
		
		private void rPetSkillList(object bc)
		{
			if(((ByteCode)bc).getErrorCode()==0)
			{	
				Proto.Proto51400516 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400516)) as Proto51400516;
				
				List<ProtoBeastSkill> skillList = new List<ProtoBeastSkill>();
				
				int skillCount = proto.skill_set.Count;
				
				// If a skill is selected in EatUtil, its info is replaced by the server's copy
				// with the same skill_id before views are told to refresh.
				PetSkillInfoVO vo = EatUtil.selectSkillVo;
				
				for(int i=0;i<skillCount;++i)
				{
					
					ProtoBeastSkill skill = proto.skill_set[i];
					if(vo != null)
					{
						if(vo.petskillInfo.skill_id  == skill.skill_id){
							
							vo.petskillInfo = proto.skill_set[i];
						}			
					}
					skillList.Add(skill);
				}
				// Sent through the facade after the loop, so views read the updated selected
				// skill.
				AppFacade.getInstance().SendNotification("updateCurSkill");
				
							
			}
			
		}
		
		public void sPetSkillPackList()
		{
			
			BaseCmd cmd = new BaseCmd(11400517);
			
			con.sendMsg<BaseCmd>(cmd );
			
		}
		
		private void rPetSkillPackList(object bc)
		{
			if(((ByteCode)bc).getErrorCode()==0)
			{	
							
			}
					
		}
		
		public void sPetSkillListMove(PetSkillFuseVO vo)
		{

		}
		
		
		public void sRefinePetSoulInfo()
		{
			Proto11400519 proto = new Proto11400519();
			
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			con.sendMsg<Proto11400519>(proto );	
		}
		
		private void rRefinePetSoulInfo(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0){
				
				Proto51400519 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400519)) as Proto51400519;
				
				PetSoulVO vo = new PetSoulVO();
				
				vo.earth_soul = proto.earth_soul;
				vo.earth_value = proto.earth_value;
				
				vo.life_soul = proto.life_soul;
				vo.life_value = proto.life_value;
				
				vo.sky_soul = proto.sky_soul;
				vo.sky_value = proto.sky_value;
				
				SendNotification("rGetPetSoul",vo);
			}
			
			
		}
		public void sForgeSoul(int type)
		{
			Proto11400520 proto = new Proto11400520();
			
			proto.beast_id = MountAndPetDataCenter.currentSelectPet;
			
			proto.soul_type = type;
			
			// auto_buy comes from the shared petForgeSoulAutoBuy setting, not from a parameter.
			proto.auto_buy = MountAndPetDataCenter.petForgeSoulAutoBuy;;
			
			con.sendMsg<Proto11400520>(proto );	
			
		}
		
		private void rForgeSoul(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0){
				
				Proto51400520 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400520)) as Proto51400520;
				
				PetSoulVO vo = new PetSoulVO();
				
				vo.soul_type = proto.soul_type;
				
				vo.refine_flag = proto.refine_flag;
				
				vo.refine_value = proto.refine_value;
				
				vo.upgrade_flag = proto.upgrade_flag;
				
				// Carries only the result fields of the refine; the full soul values come from
				// rRefinePetSoulInfo.
				SendNotification("rUpdatePetSoul",vo);
			}
			
			
		}
		
		public void sPetFuse(object data)
		{
			// The table must hold a boxed int under "combine_flag" and boxed longs under
			// "main_beast" and "sub_beast". Unboxing an int stored under a long key throws
			// InvalidCastException.
			Hashtable table = data as Hashtable;
			
			Proto11400521 proto = new Proto11400521();
			proto.combine_flag = (int)table["combine_flag"];
			
			proto.main_beast = (long)table["main_beast"];
			
			proto.sub_beast = (long)table["sub_beast"];
			
			
			con.sendMsg<Proto11400521>(proto);
			
			
		}
		
		
		
		
		private void rPetFuse(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0)
			{
				
				Proto51400521 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400521)) as Proto51400521;
				
				PetDetailInfoVO vo = new PetDetailInfoVO();
				
				// The result is reported for the main pet, so its id becomes petID.
				vo.petID = proto.main_beast;
				vo.petName = proto.beast_name;
				vo.beastGrowth = proto.growth_lvl;
				vo.beastAbility = proto.ability;
				
				vo.skySoul = proto.sky_soul;
				vo.earthSoul = proto.earth_soul;
				vo.liftSoul = proto.life_soul;
				
				vo.attack = proto.attack;
				vo.hit = proto.hit;
				vo.crite = proto.crit;
				
				vo.petDamage = proto.force;
				
				vo.petTypeID = proto.beast_sort;
				
				vo.conbine_value = proto.conbine_value;
				vo.total_value =  proto.total_value;
				
				SendNotification("rFusePet",vo);


			}
		}
		
		public void sEatPetSkillList(PetSkillFuseVO vo )
		{
			
		}
		public void rEatPetSkillList(object bc )
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
			}
		}
		
		
		public void sEatPetSkillPack(PetSkillFuseVO vo )
		{
			
		}
		
		private void rEatPetSkillPack(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
			}
		}
		
		
		public void slistEatList(PetSkillFuseVO vo)
		{
			
		}
		private void rlistEatList(object bc)
		{
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				
			}
		}
		
		public void sEatPetSkill(Hashtable table)
		{
		}
		
		public void rEatPetSkill(object bc)
		{
			
			if(((ByteCode)bc).getErrorCode() == 0 )
			{
				AppFacade.getInstance().SendNotification("resetEatItem");
			}
		}
		
		
		
		
		public void sPetSkillPackMove(PetSkillFuseVO vo)
		{
			
		}
		
		
		
		
		

	
	
		/// <summary>
		/// Publishes the skill first, then merges it into EatUtil.listSkill by skill_index. A match
		/// has only its lock_state copied, and the method returns before the append. Otherwise the
		/// skill is added, so a skill_index appears at most once per call.
		/// </summary>
		private void addPetPackList(object bc )
		{
			if(((ByteCode)bc).getErrorCode() == 0)
			{
				Proto81400111 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto81400111)) as Proto81400111;
				
				PetSkillFuseVO vo = new PetSkillFuseVO();
				
				SendNotification("addPetSkill",proto.skill_info);
				if(EatUtil.listSkill.Count > 0)
				{
					int count = EatUtil.listSkill.Count;
					ProtoBeastSkill bSkill;
					for (int i=0 ; i<count ; i++ )
					{
						bSkill = EatUtil.listSkill[i];
						
						// For example, an incoming skill at index 3 whose lock_state changed
						// updates the existing index-3 entry in place instead of adding a second
						// one.
						if(bSkill.skill_index == proto.skill_info.skill_index)
						{
							bSkill.lock_state = proto.skill_info.lock_state;
							return;
						}
					}
				}
				EatUtil.listSkill.Add(proto.skill_info);
			}
		}
		
		
		private void delPetPackList(object bc )
		{
			if(((ByteCode)bc).getErrorCode() == 0)
			{
			}
		}
		
		public void sPanelMoney(Proto11400152 data)
		{
			con.sendMsg<Proto11400152>(data);
		}
		public void panelMoney(object bc)
		{
			// The body is deserialized without checking the error code and forwarded as
			// R_PANEL_MONEY.
			Proto51400152 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400152)) as Proto51400152;
			AppFacade.getInstance().SendNotification("R_PANEL_MONEY", proto);
		}

		/// <summary>
		/// 获取技能祝福图数据
		/// </summary>
		public void sGetFuseWindowData(long id)
		{
			Proto11400524 proto = new Proto11400524();
			// This request is built from Proto11400524, while rGetFuseWindowData is registered
			// under 51400522.
			proto.beast = id;
			
			con.sendMsg<Proto11400524>(proto);
		}
		
		/// <summary>
		/// 增加技能融合值
		/// </summary>
		public void sBuyFuse(Proto11400522 msg)
		{
			// Only beast, amount and type are copied into a new message, so any other field set on
			// msg is not sent.
			Proto11400522 proto = new Proto11400522();
			proto.beast = msg.beast;
			proto.amount = msg.amount;
			proto.type = msg.type;
			
			con.sendMsg<Proto11400522>(proto);
		}
		
		public void rGetFuseWindowData(object bc)
		{
			// The fuse window data updates the add window, the progress bar and whichever fuse
			// slot holds this pet, then copies the new force into both the cache and the pet list.
			// An error reply changes nothing.
			if(((ByteCode)bc).getErrorCode() != 0) return;
			Proto51400522 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400522)) as Proto51400522;
			if(PetFuseAddWindow.instance != null)PetFuseAddWindow.instance.SetData(proto);
			
			if(PetFuse.instance != null)
				PetFuse.instance.SetProgressData(proto.conbine_value, proto.total_value);
			
			if(PetFuse.instance != null)
			{
				if(PetFuse.instance.fuseItem1 != null && PetFuse.instance.fuseItem1.currentVO != null)
				{
					if(PetFuse.instance.fuseItem1.currentVO.petID == proto.beast_id)
					{
						PetFuse.instance.fuseItem1.setAbility(proto.ability);
					}
				}
				if(PetFuse.instance.fuseItem2 != null && PetFuse.instance.fuseItem2.currentVO != null)
				{
					if(PetFuse.instance.fuseItem2.currentVO.petID == proto.beast_id)
					{
						PetFuse.instance.fuseItem2.setAbility(proto.ability);
					}
				}
			}
			
			// The new force is written to the cache entry and to every list entry with the same
			// beast_id. The list is pushed to PetsPanel again only for cached pets.
			int force = proto.force;
			if(MountAndPetDataCenter._petDetailInfoDic.ContainsKey(proto.beast_id))
			{
				MountAndPetDataCenter._petDetailInfoDic[proto.beast_id].beast_force = force;
				for(int i=0;i<MountAndPetDataCenter.ListPet.Count;i++)
				{
					if((MountAndPetDataCenter.ListPet[i] as ProtoBaseBeastInfo).beast_id == proto.beast_id)
					{
						(MountAndPetDataCenter.ListPet[i] as ProtoBaseBeastInfo).beast_force = force;
					}
				}
				if(PetsPanel.instance != null)PetsPanel.instance.setListData(MountAndPetDataCenter.ListPet);
			}
			
		}
		
		/// <summary>
		/// 购买，保护
		/// </summary>
		public void sSendProtect(Proto11400523 msg)
		{
			// Only action and beast are copied from msg into the request.
			Proto11400523 proto = new Proto11400523();
			proto.action = msg.action;
			proto.beast = msg.beast;
			
			con.sendMsg<Proto11400523>(proto);
		}
		
		public void sDeleteSkill(Proto11400509 msg)
		{
			// Only action, beast_id and skill_id are copied from msg.
			Proto11400509 proto = new Proto11400509();
			proto.action = msg.action;
			proto.beast_id = msg.beast_id;
			proto.skill_id = msg.skill_id;
			
			con.sendMsg<Proto11400509>(proto);
		}
		
		public void sAddSkill(Proto11400504 msg)
		{
			// Only beast_id and item_id are copied from msg.
			Proto11400504 proto = new Proto11400504();
			proto.beast_id = msg.beast_id;
			
			proto.item_id = msg.item_id;
			
			con.sendMsg<Proto11400504>(proto);
		}
		
		
		/// <summary>
		/// 招财符数值
		/// </summary>
		public void sGetLuck()
		{
			// The request has no body beyond the command id; the reply goes to rGetSkillLuckData.
			BaseCmd proto = new BaseCmd(11400513);
			
			con.sendMsg<BaseCmd>(proto);
		}
		
		public void rGetSkillLuckData(object bc)
		{
			if(((ByteCode)bc).getErrorCode() != 0) return;
			Proto51400513 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400513)) as Proto51400513;
			
			// The luck data is shown only if the window is open; otherwise the reply is discarded.
			if(GetSkillWindow.instance!=null)GetSkillWindow.instance.SetLuckData(proto);
		}
		
		public void sCreatePetSkill(Proto11400510 msg)
		{
			Proto11400510 proto = new Proto11400510();
			// Only the acton field is copied into the request.
			proto.acton = msg.acton;
			
			con.sendMsg<Proto11400510>(proto);
		}
		
		public void rGetSkillWindowData(object bc)
		{
			// On an error the window, if still open, is allowed to send again.
			if(((ByteCode)bc).getErrorCode() != 0)
			{
				if(GetSkillWindow.instance!=null)GetSkillWindow.instance.canSend = true;
			}
			else
			{
				Proto51400510 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400510)) as Proto51400510;
			
				if(GetSkillWindow.instance!=null)
				{
					GetSkillWindow.instance.SetData(proto);
					// When the reply carries no book id, the data is shown but canSend, isChoose
					// and luckNum stay as they were.
					if (proto.skill_book_id == null) return;
					GetSkillWindow.instance.canSend = true;
					GetSkillWindow.instance.isChoose = false;
					GetSkillWindow.instance.luckNum = proto.lucky;
				}
			}
		}
		
		public void sChooseSkill(Proto11400511 msg)
		{
			Proto11400511 proto = new Proto11400511();
			// Only skill_index is copied into the request.
			proto.skill_index = msg.skill_index;
			
			con.sendMsg<Proto11400511>(proto);
		}
		
		public void sMixSkill(Proto11400512 msg)
		{
			Proto11400512 proto = new Proto11400512();
			// Only the book and material ids are copied into the request.
			proto.skill_book_id = msg.skill_book_id;
			proto.material_id = msg.material_id;
			
			con.sendMsg<Proto11400512>(proto);
		}
		
		public void rMixSkill(object bc)
		{
			// On an error no effect or success window is shown, and the window may send again.
			if(((ByteCode)bc).getErrorCode() != 0)
			{
				if(MixSkillWindow.instance!= null)MixSkillWindow.instance.canSend = true;
				return;
			}
			Proto51400512 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400512)) as Proto51400512;
			
			if(MixSkillWindow.instance!= null)
			{
				// The effect starts at once; the success window follows from DelayWindow.
				MixSkillWindow.instance.PlayEffect();
			}
			// The book id is stored in a field because the success window opens one second later
			// from the timer callback, after the mix effect has started.
			skillBookId = proto.skill_book_id;
			FrameTimerManager.getTimer("default").add(1,1,DelayWindow,null);
		}
		
		private void DelayWindow()
		{
			// The callback removes itself first so it runs once per mix.
			FrameTimerManager.getTimer("default").remove(DelayWindow);
			// The id is set before ShowWindow so the window can read the mixed book id when it
			// opens.
			MixSuccess.id = skillBookId;
			MixSuccess.instance.ShowWindow();
			MixSkillWindow.instance.canSend = true;
			// After the window opens and sending is re-enabled, the mix data center recalculates
			// what the next mix needs.
			MixDataCenter.Instance.GetNeed();
		}
		
		
		public void rGetSkill(object bc)
		{
			if(((ByteCode)bc).getErrorCode() != 0) return;
			Proto51400504 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51400504)) as Proto51400504;
			
			// The effect plays only if the skill panel is open; an error reply shows nothing.
			if(PetSkillPanel.instance != null)PetSkillPanel.instance.PlayEffect(proto.skill_id);
		}
	
		
		


	}
