/*
 * List cell for one candidate skill in the eat window. createChildren builds a background, a
 * clickable skill icon, two experience labels, a check box and a lock image, with the box and the
 * lock hidden. setData then fills them from a ProtoBeastSkill. A skill_id of 0 marks an empty
 * slot: both labels are blanked, box and lock stay hidden, and the icon is reset. Otherwise
 * lock_state 1 shows the lock and hides the box, so the skill cannot be ticked; any other state
 * shows the box.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SkillEatItem : DragListCell
    {
        private UISprite cellBg;
        /// <summary>
        /// item, checkBox and data are public because EatWindow reads the data, sets the box, and
        /// uses item as the effect's starting point.
        /// </summary>
        public PetSkillCell item;
        private UILabel currentExpLabel;
        private UILabel nextExpLabel;
        public CheckBox checkBox;
        public Proto.ProtoBeastSkill data;
        private UIAtlasSimpleBg lockImg;
        public int maxLvl;

        /// <summary>
        /// Cleans the lock image before the base cleanup runs.
        /// </summary>
        public override void clean()
        {
            if (lockImg != null)
            {
                lockImg.Clean();
            }
            base.clean();
        }
        protected override void createChildren()
        {
            base.createChildren();

            if (cellBg == null)
            {
                cellBg = UICreate.createUISprite(gameObject, "cellbg1", 180, -50, null, null);
                cellBg.SetDimensions(360, 100);
            }
            GameObject temp = UICreate.createGameObject(gameObject, 0, 0, 0);
            item = temp.AddComponent<PetSkillCell>();
            item.transform.localPosition = new Vector3(50, -50);
            // The collider gives the icon an 85 by 85 hit area so that UIEventListener receives
            // its clicks.
            BoxCollider collider = item.gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector3(85, 85, 0);
            UIEventListener listener = UIEventListener.Get(item.gameObject);
            listener.onClick = onAllClick;
            if (currentExpLabel == null)
            {
                currentExpLabel = UICreate.createBlackLabel(gameObject, "", 110, -35, 100, 30, 20);
            }
            if (nextExpLabel == null)
            {
                nextExpLabel = UICreate.createLabel(gameObject, "", 110, -65, 100, 30, 20);
            }
            if (checkBox == null)
            {
                checkBox = UICreate.createCheckBox(gameObject, "", 335, -50);
                checkBox.gameObject.SetActive(false);
            }
            if (lockImg == null)
            {
                lockImg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "eatLock", "uiatlas"), 335, -50, 35, 52);
                lockImg.setDepth(1);
                lockImg.gameObject.SetActive(false);
            }
        }
        public void onAllClick(GameObject go)
        {
        }

        protected override void setData(object data)
        {
            // The body must be a ProtoBeastSkill; EatWindow passes the padded blank entries
            // through here too.
            this.data = data as Proto.ProtoBeastSkill;
            if (this.data.skill_id != 0)
            {
                item.setData(this.data);
                Proto.ProtoBeastSkill vo = data as Proto.ProtoBeastSkill;
               
                Dictionary<string, object> configData = MountEvolutionConfig.getSkillConfig();
                currentExpLabel.text = LanUtil.getValue("105480") + petUtils.countCurrentExp(vo.skill_id, vo.skill_level, vo.cur_exp);


                // Same rule as SkillEatInfo.setUI: the level cap is the count of use_lvl entries,
                // and no next-level text is shown once skill_level reaches it.
                List<object> lvlCountList = JsonUtil.getMiniObject(configData, vo.skill_id + ".use_lvl") as List<object>;
                maxLvl = lvlCountList.Count;

                if (vo.skill_level < maxLvl)
                {
                    nextExpLabel.text = LanUtil.getValue("105479") +
                                        (JsonUtil.getInt(configData,
                                                                vo.skill_id + ".update." + (vo.skill_level)) -
                                                                vo.cur_exp);
                }
                else
                {
                    nextExpLabel.text = "";
                }

                if (vo.lock_state == 1)
                {
                    lockImg.gameObject.SetActive(true);
                    checkBox.gameObject.SetActive(false);

                }
                else
                {
                    lockImg.gameObject.SetActive(false);
                    checkBox.gameObject.SetActive(true);
                }
            }
            else
            {
                currentExpLabel.text = "";
                nextExpLabel.text = "";
                checkBox.gameObject.SetActive(false);
                lockImg.gameObject.SetActive(false);
                // Empty slots get the plain background back on the icon.
                item.resetData("hangBtnNormal");
            }
        }



    }
}
