/*
 * A skill slot that shows one ProtoBeastSkill through a PetSkillItem on the same GameObject and
 * opens the skill's info view on click. setData stores the skill and fills the item after a 0.1 s
 * Invoke. resetData cancels that pending call and clears the item. For a slot index set by the
 * caller, resetData then shows the lock icon while beastLvl has not passed that slot's "lvlArr"
 * level.
 */
using System.Collections.Generic;

using UnityEngine;

using Proto;
using ProtoBuf;

using AssemblyCSharp;

	public class PetSkillCell : MonoBehaviour
	{
		
		public bool _isLock = false;
		public ProtoBeastSkill thisVO;
		public int currentIndex = 100;
		public int beastLvl = 0;
		
		private PetSkillFuseVO currentDropVO;
		public PetSkillItem items;
		private UISprite forbiddenIcon;
		private bool created = false;
		
		private Dictionary<string,object> petSkillData;
		
		
		void Start(){
			petSkillData = MountEvolutionConfig.getSkillConfig();
			createChildren();
		}
		
		public void dispose()
		{ 
			if(items != null) {
				items.dispose();
			}
		}
		
		/// <summary>
		/// The created guard stops a second call from adding duplicate components or icons.
		/// </summary>
		protected void createChildren(){
			if (created) return;
			items = gameObject.AddComponent<PetSkillItem>();
			gameObject.AddComponent<ScreenLongPress>();
		
			BoxCollider lockBox = gameObject.AddComponent<BoxCollider>();
			lockBox.size = new Vector3(80,80,1);
			lockBox.center = new Vector3(0,0,-1.3f);
			
			UIEventListener listener = UIEventListener.Get(gameObject);
			listener.onClick = onAllClick;
			
			forbiddenIcon = UICreate.createUISprite(gameObject,"petSkillLockBG",0,0);
			forbiddenIcon.SetDimensions(61, 61);
			forbiddenIcon.gameObject.SetActive(false);
			forbiddenIcon.depth = 3;
			
			created = true;
		}
		
		private void onAllClick(GameObject go){
			AudioUtil.biaoqianClickBtnSound();
			if(thisVO != null){
				PetSkillInfoVO vo = new PetSkillInfoVO();
				vo.type = 3;
				vo.petskillInfo = thisVO;
				FlauntVO flaunt = new FlauntVO();
				flaunt.type = 70001;
				flaunt.petskillvo = vo;
				// The menu is opened first and the flaunt data is sent after it. Type 3 tells this
				// source apart from the list cell (2) and the pack cell (1).
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flaunt",0,0,null));
				AppFacade.getInstance().SendNotification("rGetFlauntInfo",flaunt);
			}
		}
		
		public void setData(object v){
			ProtoBeastSkill vo = v as ProtoBeastSkill;
			if(vo == null) return;
			thisVO = vo;
			_isLock = false;
			// The visual update waits 0.1 s, after the Start methods that build items and its
			// sprites have normally run.
			Invoke("delaySetData",0.1f);
		}
		
		public void delaySetData(){
			items.setBG("skillfilled");
			forbiddenIcon.gameObject.SetActive(false);
			
			items.setNameAndLvl(thisVO);
		}
		
		public void setProDepth(int depth = 2){
			items.setProDepth(depth);
		}
		
		public void resetData(string bgName = "hangBtnNormal")
		{
			_isLock = false;
			thisVO = null;
			// Cancels any pending delaySetData, which would otherwise render into the slot after
			// thisVO was cleared.
			CancelInvoke("delaySetData");
			
			if(items != null) {
				items.resetFun();
			}
			// 100 is the default index, meaning no slot was assigned, so no lock is shown.
			// Example: with "lvlArr.2" at 30, beastLvl 20 or 30 shows the lock and 31 does not.
			if(currentIndex == 100) return;
			if(beastLvl > JsonUtil.getInt(petSkillData,"lvlArr."+currentIndex)) return;
			
			if(forbiddenIcon != null){
				forbiddenIcon.gameObject.SetActive(true);
			}
			if(items != null) {
				items.setBG("hangBtnNormal");
			}
		}
	}
