/*
 * A skill-list slot that shows a skill's name, level and experience progress, or a level-lock
 * notice instead. createChildren builds a PetSkillItem child, a group holding the two experience
 * labels, the lock text, a collider, and long-press and click handling. After 0.1 s, initData
 * compares the player's level against this slot's "lvlArr" entry. setData shows a skill's progress
 * or its max-level text, and resetData restores the empty layout and reruns the lock check.
 * Clicking a filled slot opens the skill info view and records the skill in EatUtil.selectSkillVo.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

		
	/**
	 * @brief 技能列表单元，用于技能列表，可以看到技能信息
	 * 
	 * */
	
	public class PetSkillListCell : MonoBehaviour
	{
		public bool _isLock = false;
		
		public ProtoBeastSkill thisVO;
		public int currentIndex = 0;
		
		private PetSkillItem items;
		
		//等级开启的状态
		private UILabel lockdesLab;
		
		private UILabel currentLab;
		private UILabel nextLab;
		/// <summary>
		/// Parent of currentLab and nextLab, so both progress texts sit together 28 units above the
		/// cell's centre.
		/// </summary>
		private GameObject noLockGO;
		
		private Vector3 drapPosition;
		
		private bool _isLongPress;
		
		private GameObject tempGO;
		private PetSkillFuseVO currentDropVO;
		
		private Dictionary<string,object> petSkillData;
		private UISprite forbiddenIcon;
		void Start(){
			petSkillData = MountEvolutionConfig.getSkillConfig();
			createChildren();
		}

		public void dispose()
		{ 
			items.dispose();
		}

		protected void createChildren(){
			GameObject itemShow = UICreate.createGameObject(gameObject,0f, 0f, 0f);
			
			itemShow.transform.localScale = Vector3.one;
			itemShow.transform.parent = transform;
			items = itemShow.AddComponent<PetSkillItem>();
			items.transform.localPosition = new Vector3(0,0,0);
			
			noLockGO = new GameObject();
			noLockGO.name = "noLockGO";
			noLockGO.transform.parent = gameObject.transform;
			noLockGO.transform.localScale = Vector3.one;
			noLockGO.transform.localPosition = new Vector3(0,28,0);
			
			lockdesLab = UICreate.createLabel(gameObject,"label", 0 , 0, 100, 30, 20);
			lockdesLab.depth = 1;
			lockdesLab.name = "lockdesLab";
			lockdesLab.transform.localPosition = new Vector3(44f, -4.6f, 0f);
			lockdesLab.text = LanUtil.getValue("105450");
			lockdesLab.gameObject.SetActive(false);
			
			currentLab = UICreate.createBlackLabel(noLockGO,"label", 0 , 0, 100, 30, 20);
			currentLab.depth = 1;
			currentLab.name = "coolLab";
			currentLab.maxLineCount = 1;
			currentLab.transform.localPosition = new Vector3(42f, -16.4f, -1f);
			currentLab.text = "";
			
			nextLab = UICreate.createLabel(noLockGO,"label", 0 , 0, 100, 30, 20);
			nextLab.depth = 1;
			nextLab.name = "expLab";
			nextLab.maxLineCount = 1;
			nextLab.transform.localPosition = new Vector3(42f, -50f, -1f);
			nextLab.text = "";
			
			BoxCollider lockBox = gameObject.AddComponent<BoxCollider>();
			lockBox.size = new Vector3(90,77,0);
			lockBox.center = new Vector3(0,0,-1.3f);
			
			
			gameObject.AddComponent<ScreenLongPress>();
			
			UIEventListener listener = UIEventListener.Get(gameObject);
			listener.onClick = onAllClick;
			
			forbiddenIcon = UICreate.createUISprite(gameObject,"petSkillLockBG",0,0);
			forbiddenIcon.SetDimensions(61, 61);
			forbiddenIcon.gameObject.SetActive(false);
			forbiddenIcon.depth = 3;
			
			// The lock check runs 0.1 s later, and currentIndex is read only at that point.
			Invoke("initData",0.1f);
		}
		
		private void initData(){ 
			// The slot locks only when the player's level is below the requirement. Example: with
			// "lvlArr.3" at 40, level 39 shows "≥40" plus text and the lock icon, while level 40
			// unlocks the slot.
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(petSkillData,"lvlArr."+currentIndex)){
				_isLock = true;
				lockdesLab.gameObject.SetActive(true);
				lockdesLab.text = "  ≥" + JsonUtil.getInt(petSkillData,"lvlArr."+currentIndex) + LanUtil.getValue("105451");
				forbiddenIcon.gameObject.SetActive(true);
			}else{
				_isLock = false;
				forbiddenIcon.gameObject.SetActive(false);
			}
		}
		
		private void onAllClick(GameObject go){
			AudioUtil.biaoqianClickBtnSound();
			if(thisVO != null){
				PetSkillInfoVO vo = new PetSkillInfoVO();
				vo.type = 2;
				vo.petskillInfo = thisVO;
				FlauntVO flaunt = new FlauntVO();
				flaunt.type = 70001;
				flaunt.petskillvo = vo;
				EatUtil.selectSkillVo = vo;
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flaunt",0,0,null));
				AppFacade.getInstance().SendNotification("rGetFlauntInfo",flaunt);
			}
		}
		
		/// <summary>
		/// Needs Start to have run first, because it uses items and the labels. A null or non-skill
		/// value is ignored.
		/// </summary>
		public void setData(object v){
			ProtoBeastSkill vo = v as ProtoBeastSkill;
			if(vo == null) return;
			thisVO = vo;
			items.setBG("skillfilled");
			
			items.setNameAndLvl(vo);
			
			lockdesLab.gameObject.SetActive(false);
				
			List<object> objList = JsonUtil.getMiniObject(petSkillData,vo.skill_id + ".update") as List<object>;
			
			// When skill_level equals the length of "<id>.update", the progress labels hide and
			// text 105446 is shown in their place.
			if(objList.Count == vo.skill_level){
				currentLab.gameObject.SetActive(false);
				nextLab.gameObject.SetActive(false);
				lockdesLab.text = LanUtil.getValue("105446");
				lockdesLab.gameObject.SetActive(true);
				
				
			}else{
				// Remaining experience is the "update" entry at the current level minus cur_exp.
				// Example: entries [100, 250, 400], level 1 and cur_exp 60 show 190.
				nextLab.text = LanUtil.getValue("105479") + (JsonUtil.getInt(petSkillData,vo.skill_id + ".update." + vo.skill_level) - vo.cur_exp);
				currentLab.text = LanUtil.getValue("105480") + petUtils.countCurrentExp(vo.skill_id,vo.skill_level,vo.cur_exp);
			}
			
		}
		
		/// <summary>
		/// Undoes setData's visibility changes, then reruns the lock check, which may show the lock
		/// text again.
		/// </summary>
		public void resetData(){
			_isLock = false;
			thisVO = null;
			nextLab.text = "";
			currentLab.text = "";
			
			lockdesLab.gameObject.SetActive(false);
			currentLab.gameObject.SetActive(true);
			nextLab.gameObject.SetActive(true);
			
			items.resetFun();
			initData();
		}
	}
