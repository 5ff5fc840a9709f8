/*
 * Builds and fills the pet skill tab. It has ten skill cells in two rows of five, a pack list of
 * skill-book items, three buttons that open other windows, and background sprites. init builds
 * everything on its first call; later calls only ask for fresh pet info when a pet is selected.
 * setData rebuilds the view from MountAndPetDataCenter.currentVO and the pack. PlayEffect attaches
 * a loaded effect to a learned skill's cell, and showGuide steps a two-stage newbie guide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

	//技能界面
	public class PetSkillPanel : MonoBehaviour,ITabbed
	{
		/// <summary>
		/// Set by the constructor and cleared by dispose, so it is null from a dispose until the
		/// next panel is constructed.
		/// </summary>
		public static PetSkillPanel instance;
        private GameObject skillGroup;
        private GameObject effectObj;
		private List<PetSkillCell2> petSkillCellList; //技能格子列表

		private DragList packDragList; //背包列表
		private Dictionary<string, object> petSkillDic; //技能总配表
		private List<PropsVO> packDataList; //背包数据

		private PetDetailInfoVO currentPetVO; //当前选中宠物

        private bool isCreate = false;//子窗口是否创建
        private int newBieStep = 0;
		private Button btnGetSkill,btnMixSkill,btnAllSkill;

		public PetSkillPanel() { instance = this; }

		public void init(){
			if (isCreate) { //已创建的情况
				if (MountAndPetDataCenter.currentSelectPet != 0) {
					AppFacade.getInstance().SendNotification("sGetPetInfo");
				}
			} else {
				gameObject.name = "PetSkillPanel";
				transform.localScale = Vector3.one;
				
				skillGroup = UICreate.createGameObject(this.gameObject, 99f, -102f);
				petSkillCellList = new List<PetSkillCell2>();
				// q counts cells across both rows, naming them skill_0 to skill_9. Columns step
				// 122 right and rows step 88 down.
				for (int i = 0, q = 0; i < 2; i++) {
					for (int j = 0; j < 5; j++) {
						GameObject obj = UICreate.createGameObject(skillGroup, j * 122, -i * 88);
						
						petSkillCellList.Add(obj.AddComponent<PetSkillCell2>());
						obj.name = "skill_" + q;
						q++;						
					}
				}

                packDragList = new DragList(gameObject, new Vector4(270f, 0, 630, 100), DragList.Vertical, "dragList");
                packDragList.setCell<PetSkillPageItem>(100, 90, 1, 1, 0, 0);
                packDragList.setLocation(70, -322, 0);
                packDragList.setBarVisible(false);
                packDragList.depth = PopupUtil.getNewDepth();

				btnGetSkill = UICreate.createButton(this.gameObject, "获得技能", 449, -394, 125, 52, 24);
				btnGetSkill.onClick = (GameObject go)=>{
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("GetSkillWindow"));
				};
				btnMixSkill =  UICreate.createButton(this.gameObject, "技能合成", 599, -394, 125, 52, 24);
				btnMixSkill.onClick = (GameObject go)=>{
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("MixSkillWindow"));
				};	
				btnAllSkill =  UICreate.createButton(this.gameObject, "技能图鉴", 91, -394, 125, 52, 24);
				btnAllSkill.onClick = (GameObject go)=>{
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("AllSkillPanel"));
				};

                UIAtlasSimpleBg bs = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "currentBook", "uiatlas"), 340, -258);
                bs.setDepth(4);

                UIAtlasSimpleBg bs2 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "currentSkill", "uiatlas"), 340, -38);
                bs2.setDepth(4);

                UISprite bgs1 = UICreate.createUISprite(gameObject, "defaultBaseboard6", 341, -333);
                bgs1.SetDimensions(683, 180);
                bgs1.name = "bgs1";
                UISprite bgs2 = UICreate.createUISprite(gameObject, "defaultBaseboard6", 340, -322);
                bgs2.SetDimensions(640, 87);
                bgs2.name = "bgs2";
                UISprite bgs3 = UICreate.createUISprite(gameObject, "defaultBaseboard1", 342, -125);
                bgs3.SetDimensions(685, 231);
                bgs3.name = "bgs3";
                UISprite bgs4 = UICreate.createUISprite(gameObject, "titleBg2", 340, -259);
                bgs4.SetDimensions(300, 36);
                bgs4.name = "bgs4";
                UISprite bgs5 = UICreate.createUISprite(gameObject, "titleBg2", 340, -38);
                bgs5.SetDimensions(300, 38);
                bgs5.name = "bgs5";

                // Unity's Invoke calls setData by name 0.1 seconds later, after this build has
                // finished, so renaming setData would stop it from running.
                Invoke("setData", 0.1f);

				isCreate = true;
			}
		}

		public void setData(){ //设置面板数据总方法
            // Cells are cleared before the null check, so with no current pet the skill cells are
            // left empty and the pack is not touched.
            CleanSkill();

			currentPetVO = MountAndPetDataCenter.currentVO;

			if (currentPetVO == null) return;

            GetPackData();
            SetPackData();
            SetSkillData();

			// Springs the pack list's scroll object to (1,1,0) with strength 15.
			SpringPanel.Begin (packDragList.myDragScrollList.gameObject, new Vector3(1,1,0),15f);
		}

        private void CleanSkill() {
            // Assumes exactly ten cells, which is the number init creates.
            for (int i = 0; i < 10; i++) {
                petSkillCellList[i].SetNull();
            }        
        }

        #region 背包
        public void GetPackData()
        {
            packDataList = new List<PropsVO>();      
            Hashtable pets = PackListUtil.getInstance().getDataProvides(0);
            foreach (var v in pets.Values)
            {
                if (v is PropsVO)
                {
                    // Only PropsVO entries whose ids fall in the inclusive range 200001101 to
                    // 200001205 are kept.
                    if (Convert.ToInt32((v as PropsVO).id) >= 200001101 && Convert.ToInt32((v as PropsVO).id) <= 200001205)
                        packDataList.Add(v as PropsVO);
                }
            }
            SortList();
        }

		public void SortList(){ 
			packDataList.Sort(SortRule);                     //进行排序
		}
		
		/// <summary>
		/// Higher colours come first and equal colours compare as 0. List.Sort is not stable, so
		/// items of equal colour may change order.
		/// </summary>
		private int SortRule(PropsVO v1,PropsVO v2){         //排序规则,按颜色从高到低
			if(v1.color < v2.color) return 1;
			else if(v1.color == v2.color) return 0;
			else return -1;
		}

        public void SetPackData()
        {
            List<object> list3 = new List<object>();
            for (int i = 0; i < packDataList.Count; i++)
            {
                 PageVO v = new PageVO();
                 v.ID = packDataList[i].id;
                 v.count = packDataList[i].counts;
                 list3.Add(v);
            }
            // Pads with "0" entries up to seven cells, so three items get four blanks; with seven
            // or more items, nothing is added.
            for (int i = packDataList.Count; i < 7; i++)
            {
                PageVO vo = new PageVO();
                vo.ID = "0";
                vo.count =0;
                list3.Add(vo);
            }
            // Dragging is enabled only when there are more items than the seven cells shown.
            if (packDataList.Count > 7)
                packDragList.dragable(true);
            else
                packDragList.dragable(false);

            packDragList.setListData(list3);
        }
        #endregion

        public void SetSkillData()
        {
            if (currentPetVO == null) return;
            List<object> list2 = new List<object>();
            for (int i = 0; i < currentPetVO.skillList.Count; i++)
            {
                Hashtable table = new Hashtable();
                table["listdata"] = currentPetVO.skillList[i];
                table["beastLvl"] = currentPetVO.beastLevel;
                table["currentIndex"] = i;
                list2.Add(table);
            }
            // Clearing here as well covers calls made outside setData, so no slot keeps a previous
            // pet's skill.
            CleanSkill();
            for (int i = 0; i < list2.Count; i++)
            {
                petSkillCellList[i].Set(list2[i]);
            }
            int skillBlock = currentPetVO.skill_block;
            // Slots from the skill count up to skill_block are cleared; with 3 skills and a block
            // of 6, these are cells 3 to 5.
            for (int i = currentPetVO.skillList.Count; i < skillBlock; i++)
            {
                petSkillCellList[i].SetNull();
            }

            petSkillDic = ConfigManager.getInstance().getMiniJson("petSkill") as Dictionary<string, object>;

            MixDataCenter.Instance.GetIndex();
            int j=0;
            // Cells from skill_block to 9 take MixDataCenter's texts in order while entries
            // remain. With a block of 6 and two texts, cells 6 and 7 get names and cells 8 and 9
            // stay cleared.
            for (int i = skillBlock; i < 10; i++)
            {
                if (MixDataCenter.Instance.textList.Count > j)
                {
                    petSkillCellList[i].SetName(MixDataCenter.Instance.textList[j]);
                    j++;
                }
            }
        }

        #region
        public void CleanData()
        {
            // Returns when init has not yet built the cells.
            if (petSkillCellList == null) return;
            CleanSkill();
            CleanPack();
        }
        private void CleanPack() {
            // Resets the pack list to seven empty cells with dragging off, the same state
            // SetPackData gives an empty pack.
            List<object> list3 = new List<object>();
            for (int i = 0; i < 7; i++)
            {
                PageVO vo = new PageVO();
                vo.ID = "0";
                vo.count = 0;
                list3.Add(vo);
            }
            packDragList.dragable(false);
            packDragList.setListData(list3);
        }
        #endregion

        //设置特效开启状态
		public void SetEffect(bool isShow){
			if (petSkillCellList == null) return;
			for(int i=0;i<petSkillCellList.Count;i++){
				petSkillCellList[i].SetEffectActive(isShow);
			}
		}

        private int index;
        /// <summary>
        /// Finds the slot of the skill with this id. loadCompelete reads index once the effect
        /// asset arrives.
        /// </summary>
        public void PlayEffect(int id)
        {
            for (int i = 0; i < MountAndPetDataCenter.currentVO.skillList.Count; i++)
            {
                if (id == MountAndPetDataCenter.currentVO.skillList[i].skill_id)
                {
                    index = i;
                    break;
                }
            }
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_getSb", "effects/pet"), loadCompelete, null, null, null, LoadCacheType.PERMANENCE);
        }

        private void loadCompelete(LoadParam param)
        {
            // Returns if the panel was destroyed before the asset loaded. Any earlier effect is
            // then removed, so only one exists at a time.
            if (transform == null) return;
            if (effectObj != null) GameObject.Destroy(effectObj);
            PetSkillCell2  cell=petSkillCellList[index];
            effectObj = Instantiate(param.assetbundle.Load("GUI_getSb", typeof(GameObject))) as GameObject;
            effectObj.transform.parent = cell.gameObject.transform;
            effectObj.transform.localScale = Vector3.one;
            effectObj.transform.eulerAngles = Vector3.zero;
            effectObj.transform.localPosition = new Vector3(0, 0, 0);
        }

        public void CleanEffectObj()
        {
            if (effectObj != null && gameObject != null && effectObj != null)
                GameObject.Destroy(effectObj);
        }

        public void showGuide()
        {
            // The first call points at the get-skill button and the second at the first pack cell,
            // which also sets curGuideFun. Later calls do nothing.
            if (newBieStep == 0)
            {
                NewBieUtil.ShowGuiding(btnGetSkill, null, 1);
                newBieStep++;
            }
            else if (newBieStep == 1)
            {
                NewBieUtil.ShowGuiding(packDragList.getTileList.cellList[0],null,1);
                newBieStep++;
                NewBieUtil.curGuideFun = "tips_ok";
            }
        }

        /// <summary>
        /// Also ends the newbie guide when it is guiding this panel.
        /// </summary>
        public void dispose(){
			instance = null;
            if (NewBieUtil.IsGuiding("PetSkillPanel"))
                NewBieUtil.GuideOver();
		}
        
        public bool isCreated() { return true; }
        public String getTitle() { return "技能"; }
        public String getEnglishTitle() { return "PetSkillPanel"; }
	}
