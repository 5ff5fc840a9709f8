/*
 * Builds the window where one pet skill absorbs others. A panel at the top shows the target skill
 * from EatUtil.selectSkillVo, and a horizontal drag list below holds six slots of candidates from
 * EatUtil.listSkill, each with a check box. The window registers an EatMediator with the facade,
 * and SkillEatInfo's controls send notifications through that same facade. Its public methods
 * select or clear every box, send the eat request while flying effects from the chosen cells to
 * the target icon, redraw the list without the eaten skills, and refresh the panel. Closing shows
 * the pet window again, unregisters the mediator and unloads the effect resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/*************************
 * @description:坐骑吃技能窗口
 * ***********************/
namespace AssemblyCSharp
{
    public class EatWindow : Window
    {

        private EatMediator mediator;
        /// <summary>
        /// Ids of the distinct skills that were listed. The list is static, so OnStart creates it
        /// again before initUI fills it, and destroy uses each id to unload a resource path and
        /// then clears it.
        /// </summary>
        public static List<int> skillList;
        private SkillEatInfo skillEatInfo;
        private DragList dragList;

        private PetSkillFuseVO currentSkillVo;
        private GameObject EffectObject;
        private UISprite winBg;
        private UISprite closeBtn;
        /// <summary>
        /// skillList must exist before initUI runs, because initUI adds ids to it.
        /// </summary>
        protected override void OnStart()
        {
            skillList = new List<int>();
            setSize(974, 535);
            gameObject.name = "EatWindow";
           
            initUI();
            mediator = new EatMediator(this);
            AppFacade.getInstance().RegisterMediator(mediator);
        }

        protected void initUI()
        {
            // Hides the base window's close button, and a sprite built below takes its place.
            btnClose.gameObject.SetActive(false);
            //设置关闭按钮
            closeBtn = UICreate.createUISprite(gameObject, "skip_bg2", 803, -53, onCloseBtnClick, null);
            // Reparenting to the frame changes its local space, so scale and local position are
            // set again after the move.
            closeBtn.transform.parent = frameGo.transform;
            closeBtn.gameObject.transform.localScale = new Vector3(1, 1, 1);
            closeBtn.transform.localPosition = new Vector3(803, -53, 0);
            closeBtn.SetDimensions(90, 90);
            closeBtn.depth = 2;

            //当前技能模块
            GameObject skillEatInfoGo = new GameObject();
            // setData only stores the skill and schedules setUI 0.1 s later, so SkillEatInfo.Start
            // has created the labels before they are filled.
            skillEatInfo = skillEatInfoGo.AddComponent<SkillEatInfo>();
            skillEatInfoGo.name = "skillEatInfo";
            skillEatInfoGo.transform.parent = gameObject.transform;
            skillEatInfoGo.transform.localScale = Vector3.one;
            skillEatInfo.setData(EatUtil.selectSkillVo);

           
            //设置背景
            if (winBg == null)
            {
                winBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 410, -290, null, null);
                winBg.SetDimensions(747, 433);

                UISprite cutOffLine = UICreate.createUISprite(gameObject, "cutoffRule2", 405, -188, null, null);
                cutOffLine.SetDimensions(720, 2);
                cutOffLine.depth = 1;
            }

            //拖拉列表
            if (dragList == null)
            {
                dragList = new DragList(gameObject, new Vector4(360f, -152f, 740f, 306f), DragList.Horizontal, "dragList");
                dragList.setCell<SkillEatItem>(100, 360, 2, 1, 180, -50);
                dragList.setLocation(45, -195, 0);
                dragList.setBarLocation(765, -345, 0);
                dragList.depth = getParentDepth() + 1;
            }
            
            //设置列表里6个技能
            Hashtable ht = new Hashtable();
            List<object> listData = new List<object>();
            int len = EatUtil.listSkill.Count;
            // Always fills exactly six slots: real skills first, then blank ProtoBeastSkill
            // entries. With 4 candidates the list gets 4 skills and 2 blanks, and any skills past
            // the sixth are not shown.
            for (int i = 0; i < 6; i++)
            {
                if (i < len)
                {
                    listData.Add(EatUtil.listSkill[i]);

                    // Each distinct skill id is recorded once, even if several candidates share
                    // it.
                    if(skillList.IndexOf(EatUtil.listSkill[i].skill_id)==-1)
                    {
                        skillList.Add(EatUtil.listSkill[i].skill_id);
                    }
                }
                else
                {
                    // SkillEatItem shows an entry with skill_id 0 as an empty cell.
                    listData.Add(new Proto.ProtoBeastSkill());
                }
            }
            // Sorted after padding, so the blank entries also go through SkillComparer.
            listData.Sort(new SkillComparer());
            dragList.setListData(listData);
        }

        /// <summary>
        /// Sets the box on every cell, including hidden boxes on blank or locked cells. eatSkill
        /// ignores those because it requires the box to be active.
        /// </summary>
        public void setCheckStatus(bool status)
        {
            int m = dragList.list.cellList.Count;
            for (int i = 0; i < m; i++)
            {
                (dragList.list.cellList[i] as SkillEatItem).checkBox.Selected = status;
            }
            
        }
        public void onCloseBtnClick(GameObject go)
        {
            destroy();
        }
        /// <summary>
        /// Takes cells whose box is visible and ticked and whose skill has lock_state 0, and
        /// records their skill_index and data. It starts an effect from each of those cells, then
        /// sends sEatPetSkill, or shows a notice when nothing was chosen.
        /// </summary>
        public void eatSkill()
        {
            int len = dragList.list.cellList.Count;
            List<int> _skillIndexList = new List<int>();
            // Cleared first so that playEffect and resetEatItem later see only this round's
            // choice.
            EatUtil.selectSkillList.Clear();
            for (int i = 0; i < len; i++)
            {
                SkillEatItem skillItem = dragList.list.cellList[i] as SkillEatItem;
                if (skillItem.checkBox.gameObject.activeSelf && skillItem.checkBox.Selected && skillItem.data.lock_state == 0)
                {
                    _skillIndexList.Add(skillItem.data.skill_index);
                    EatUtil.selectSkillList.Add(skillItem.data);
                    
                    // quality picks the effect name: quality 1 gives the first of the five names
                    // and quality 5 the last, so quality must lie between 1 and 5.
                    int index = skillItem.data.quality - 1;
                    // skillEffectName is a single shared field, so each completion sets it back
                    // to its own name before loading.
                    string effectName = effectNameList[index];
                    skillEffectName = effectName;
                    // The cell's GameObject is passed as the custom parameter, and
                    // loadSkillEffectComplete uses it as the starting point of the flight.
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(skillEffectName, "effects/petMount"), p => { skillEffectName = effectName; loadSkillEffectComplete(p); }, skillItem.item.gameObject, null, null, 2);

                }

            }
            if (_skillIndexList.Count > 0)
            {
                Hashtable ht = new Hashtable();
                // Request body: the selected pet, the skill_index of the absorbing skill, and the
                // list of indexes to be eaten.
                ht["beast_id"] = MountAndPetDataCenter.currentSelectPet;
                ht["combine_index"] = EatUtil.selectSkillVo.petskillInfo.skill_index;
                ht["combined_index"] = _skillIndexList;
                AppFacade.getInstance().SendNotification("sEatPetSkill", ht);
            }
            else
            {
                OperateAlert.getInstance().show(LanUtil.getValue("105492"));
            }
        }

        //生成吃技能的资源
        public void playEffect()
        {
            // Loads an effect for every skill in EatUtil.selectSkillList without a source object,
            // so loadSkillEffectComplete skips the cell offset and each effect flies from where it
            // was spawned.
            int skillEatCount = EatUtil.selectSkillList.Count;
            for(int i=0;i<skillEatCount;i++)
            {
                Proto.ProtoBeastSkill vo = EatUtil.selectSkillList[i];
                int index = vo.quality - 1;
                string effectName = effectNameList[index];
                skillEffectName = effectName;

                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(skillEffectName, "effects/petMount"), p => { skillEffectName = effectName; loadSkillEffectComplete(p); }, null, null, null, 2);
            }
           
            
        }

        //更新当前技能槽
        public void updateCurSkill()
        {
            skillEatInfo.setData(EatUtil.selectSkillVo);
        }

        
        private string skillEffectName;
        /// <summary>
        /// Spawns the loaded effect under the window, scales it by 10 and adds VipItemFly. If a
        /// source cell was given it moves the effect there, then tweens it for 3 seconds to the
        /// info panel's skill icon.
        /// </summary>
        private void loadSkillEffectComplete(LoadParam param)
        {
            GameObject _srcGo = param.customParam as GameObject;
            


            // The effect is loaded by the shared skillEffectName field, which the caller's callback
            // sets to this load's name just before this runs.
            GameObject EffectObject = UnityEngine.Object.Instantiate(param.assetbundle.Load(skillEffectName), this.transform.localPosition, Quaternion.identity) as GameObject;
            EffectObject.transform.parent = this.gameObject.transform;

            EffectObject.transform.localScale = new Vector3(10, 10, 10);
            EffectObject.AddComponent<VipItemFly>();
            EffectObject.name = "effectParam";

            // Start point is the cell's local position plus its parent's local position plus the
            // offset (45, -200, -100), so the cell must have a parent.
            if (_srcGo != null)
            EffectObject.transform.localPosition = _srcGo.gameObject.transform.localPosition +
                    _srcGo.gameObject.transform.parent.localPosition + new Vector3(45, -200, -100);

            // iTween.Hash takes key and value pairs; "oncomplete" names the message SwithOutEnd,
            // which is sent when the move ends.
            iTween.MoveTo(EffectObject, iTween.Hash("position", skillEatInfo.skillItem.gameObject.transform.localPosition, "time", 3, "islocal", true, "oncomplete", "SwithOutEnd"));
        }
        //重置技能列表
        public void resetEatItem()
        {

            // Removes each chosen entry from EatUtil.listSkill, then rebuilds the six slots as
            // initUI does and unticks every box. With 5 candidates and 2 eaten, the list becomes 3
            // skills and 3 blanks.
            Proto.ProtoBeastSkill vo;
            int skillEatCount = EatUtil.selectSkillList.Count;
            for (int i = 0; i < skillEatCount; i++)
            {
                vo = EatUtil.selectSkillList[i];
                EatUtil.listSkill.Remove(vo);
            }

            Hashtable ht = new Hashtable();
            List<object> listData = new List<object>();
            int len = EatUtil.listSkill.Count;
            for (int i = 0; i < 6; i++)
            {
                if (i < len)
                {
                    listData.Add(EatUtil.listSkill[i]);
                }
                else
                {
                    listData.Add(new Proto.ProtoBeastSkill());
                }
            }
            listData.Sort(new SkillComparer());
            dragList.setListData(listData);

            //重置技能列表勾选状态
            int m = dragList.list.cellList.Count;
            for (int i = 0; i < m; i++)
            {
                (dragList.list.cellList[i] as SkillEatItem).checkBox.Selected = false;
            }

        }


        private List<string> effectNameList;
        /// <summary>
        /// Effect names in quality order, indexed by quality - 1 in eatSkill and playEffect.
        /// </summary>
        public EatWindow()
        {
            List<string> list = new List<string>();
            list.Add("huoDeJingYan");
            list.Add("huoDe_bluePoint");
            list.Add("huoDeZiYuan");
            list.Add("huoDe_OrangePoint");
            list.Add("huoDe_redPoint");
            effectNameList = list;
           
        }
        /// <summary>
        /// Tears down in order: removes the close sprite, shows the pet window again, unregisters
        /// the mediator by name, disposes the list and calls base destroy, then unloads resources.
        /// </summary>
        public override void destroy()
        {
            if (closeBtn != null)
            {
                GameObject.Destroy(closeBtn);
                closeBtn = null;
            }
           
            if (EatUtil.petWindow != null)
            {
                EatUtil.petWindow.SetActive(true);
            }

            AppFacade.getInstance().RemoveMediator("EatMediator");
            
            if (dragList != null)
            {
                dragList.dispose();
                dragList = null;
            }
            base.destroy();
            int i = 0;
            int len = 4;
            for(i=0;i<len;i++)
            {
                // Unloads by the same path form, ModelPath(name, "effects/petMount"), that the
                // load calls build.
                LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectNameList[i], "effects/petMount"));
            }
            len = EatWindow.skillList.Count;
            for(i=0;i<len;i++)
            {
                // Also unloads paths built from each recorded skill id, then empties the static
                // list.
                LoadManager.getInstance().removeResource(UrlManager.ModelPath(EatWindow.skillList[i].ToString(), "effects/petMount"));
            }
            EatWindow.skillList.Clear();
        }


    }
}
