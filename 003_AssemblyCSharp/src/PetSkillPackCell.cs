/*
 * A skill slot in the pet's skill pack whose click behaviour depends on
 * PetSkillDataCenter.isLockState. In lock mode it sends a lock request for the slot and flips
 * lock_state on the matching EatUtil.listSkill entries. Otherwise it opens the skill info view and
 * records the skill in EatUtil.removeSkillVo.
 */
using UnityEngine;
using Proto;
using ProtoBuf;
using AssemblyCSharp;
		
	public class PetSkillPackCell : MonoBehaviour
	{
		
		public bool _isLock = false;
		
		public ProtoBeastSkill thisVO;
		public int currentIndex = 0;
		
		private PetSkillFuseVO currentDropVO;
		
		private PetSkillItem items;

		void Start(){
			createChildren();
		}

		public void dispose()
		{ 
			items.dispose();
		}
		
		//创建
		protected void createChildren(){
			GameObject toolItem = UICreate.createGameObject(gameObject,0f, 0f, 0f);
			toolItem.name = "skillItem";
			items = toolItem.AddComponent<PetSkillItem>();
			BoxCollider lockBox = gameObject.AddComponent<BoxCollider>();
			lockBox.size = new Vector3(88,88,1);
			lockBox.center = new Vector3(0,0,-1.3f);
			
			UIEventListener listener = UIEventListener.Get(gameObject);
			listener.onClick = onAllClick;
		}
		
		private void onAllClick(GameObject go){
			AudioUtil.biaoqianClickBtnSound();
			if(PetSkillDataCenter.isLockState){
				if(thisVO != null){
					AppFacade.getInstance().SendNotification("sLockPetSkill",currentIndex);
					ProtoBeastSkill skillSub;
					int len = EatUtil.listSkill.Count;
					for(int i = 0; i < len; i++){
						skillSub = EatUtil.listSkill[i];
						if(skillSub.skill_index == currentIndex){
							// The local flip happens as soon as the request is sent, without
							// waiting for a reply. Every entry with this skill_index is toggled.
							if(skillSub.lock_state == 0){
								skillSub.lock_state = 1;
							}else{
								skillSub.lock_state = 0;
							}
						}
					}
				}
			}else{
				if(thisVO != null){
					PetSkillInfoVO vo = new PetSkillInfoVO();
					vo.type = 1;
					vo.petskillInfo = thisVO;
					FlauntVO flaunt = new FlauntVO();
					flaunt.type = 70001;
					flaunt.petskillvo = vo;
					EatUtil.removeSkillVo = vo;
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flaunt",0,0,null));
					AppFacade.getInstance().SendNotification("rGetFlauntInfo",flaunt);
				}
			}
		}

		public void setData(object v){
			ProtoBeastSkill vo = v as ProtoBeastSkill;
			if(vo == null) return;
			thisVO = vo;
			// Any non-zero lock_state counts as locked and shows the lock badge.
			if(vo.lock_state == 0){
				_isLock = false;
			}else{
				_isLock = true;
			}
			
			items.showLockBg(_isLock);
			
			items.setBG("skillfilled");
			items.setNameAndLvl(vo);
			
		}
		
		public void setProDepth(int depth = 2){
			items.setProDepth(depth);
		}
		
		public void resetData(){
			_isLock = false;
			thisVO = null;
			items.resetFun();
		}
	}
