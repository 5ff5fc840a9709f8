/*
 * Panel for the skill being fed. It shows the skill's icon with name and level, a description
 * filled from the skill config, its current experience and the experience left to the next level,
 * plus a select-all box and an eat button. Start builds the widgets; setData stores the skill and
 * runs setUI 0.1 seconds later through Invoke, so the labels exist before they are filled. Neither
 * control changes anything itself: both send facade notifications, eatCheckAll carrying the box
 * state and eatSelectedSkill carrying nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SkillEatInfo : MonoBehaviour
    {
        /// <summary>
        /// Public because EatWindow tweens effects to this icon's local position.
        /// </summary>
        public PetSkillItem skillItem;
        private UILabel descLabel;
        private UILabel currentExpLabel;
        private UILabel nextExpLabel;
        private CheckBox checkAllBox;
        private Button eatBtn;

        private PetSkillInfoVO data;
        /// <summary>
        /// Count of entries in the skill's use_lvl config list, used as the level cap.
        /// </summary>
        public int maxLvl;
        
        void Start()
        {

            GameObject temp = UICreate.createGameObject(gameObject, 0, 0, 0);
            skillItem = temp.AddComponent<PetSkillItem>();
            temp.transform.localPosition = new Vector3(100, -120, 0);
            if (descLabel == null)
            {
                descLabel = UICreate.createBlackLabel(gameObject, "", 160, -105, 100, 30, 20);
                descLabel.name = "descLabel";
                descLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                descLabel.SetDimensions(400, 12 * 3);
                descLabel.depth = 1;
            }
            if (currentExpLabel == null)
            {
                currentExpLabel = UICreate.createBlackLabel(gameObject, "", 160, -140, 100, 30, 20);
                currentExpLabel.name = "currentExpLabel";
                currentExpLabel.depth = 1;
            }
            if (nextExpLabel == null)
            {
                nextExpLabel = UICreate.createBlackLabel(gameObject, "", 350, -140, 100, 30, 20);
                nextExpLabel.name = "nextExpLabel";
                nextExpLabel.depth = 1;
            }
            if (eatBtn == null)
            {
                eatBtn = UICreate.createButton(gameObject, "", 700, -160, 104, 52, 24);
                eatBtn.onClick = onEatClick;
                eatBtn.name ="eatBtn";
                eatBtn.setText(LanUtil.getValue("105483"));
                eatBtn.setDepth(1);
            }
            
            if (checkAllBox == null)
            {
                checkAllBox = UICreate.createCheckBox(gameObject, LanUtil.getValue("105484"), 670, -100);
                checkAllBox.onClick = checkAll;
            }
        }

        /// <summary>
        /// Sends one notification name whose bool body is the box's new state.
        /// </summary>
        public void checkAll(GameObject go)
        {
            if (checkAllBox.Selected)
            {
                AppFacade.getInstance().SendNotification("eatCheckAll", true);
            }
            else
            {
                AppFacade.getInstance().SendNotification("eatCheckAll", false);
            }
        }

        public void setData(PetSkillInfoVO vo)
        {
            data = vo;
            Invoke("setUI", 0.1f);
            
        }
        /// <summary>
        /// data must already be set; every field comes from its petskillInfo and the config entry
        /// keyed by skill_id.
        /// </summary>
        public void setUI()
        {
            skillItem.setNameAndLvl(data.petskillInfo);
            skillItem.setBG("hangBtnNormal1");
            Dictionary<string, object> configData = MountEvolutionConfig.getSkillConfig();
            // The value and value2 lists are indexed by skill_level - 1, so level 1 reads element
            // 0. When value2 is empty, the remark format gets only one argument.
            List<object> skillAttrList1 = JsonUtil.getMiniObject(configData, data.petskillInfo.skill_id + ".value") as List<object>;
            List<object> skillAttrList2 = JsonUtil.getMiniObject(configData, data.petskillInfo.skill_id + ".value2") as List<object>;
            if (skillAttrList2.Count > 0)
            {
                descLabel.text = string.Format(JsonUtil.getString(configData, data.petskillInfo.skill_id + ".remark"),
                        skillAttrList1[data.petskillInfo.skill_level - 1],
                        skillAttrList2[data.petskillInfo.skill_level - 1]);
            }
            else
            {
                descLabel.text = string.Format(JsonUtil.getString(configData, data.petskillInfo.skill_id + ".remark"),
                      skillAttrList1[data.petskillInfo.skill_level - 1]);
            }

            currentExpLabel.text = LanUtil.getValue("105480") + petUtils.countCurrentExp(data.petskillInfo.skill_id, data.petskillInfo.skill_level, data.petskillInfo.cur_exp);
            List<object> lvlCountList = JsonUtil.getMiniObject(configData, data.petskillInfo.skill_id + ".use_lvl") as List<object>;
            // If use_lvl has 10 entries, maxLvl is 10, and a level-10 skill shows an empty
            // next-level label.
            maxLvl = lvlCountList.Count;


            if (data.petskillInfo.skill_level < maxLvl)
            {
                // Remaining experience is the config's update.<level> minus cur_exp. For example,
                // update.3 of 500 with cur_exp 320 shows 180.
                nextExpLabel.text = LanUtil.getValue("105479") +
                                    (JsonUtil.getInt(configData,
                                                            data.petskillInfo.skill_id + ".update." + (data.petskillInfo.skill_level)) -
                                                            data.petskillInfo.cur_exp);
            }
            else
            {
                nextExpLabel.text = "";
            }
        }

        private void onEatClick(GameObject go)
        {
            AppFacade.getInstance().SendNotification("eatSelectedSkill");
        }
    }
}
