/*
 * Holds one faction skill's display and cost data. FactionSkillListItem.updateData fills its
 * level, cost and description fields from the skill config.
 */
using UnityEngine;




    public class FactionSkillItemVO
    {
        public FactionSkillItemVO()
        {

        }

        public string id = "";

     
        public string name;
     
        public int donateCost;
        public int moneyType = 0;
        public int price = 0;
    
        public int factionLv;
      
        public string desc;
        public int lv;
        public string currDesc;

    }
