/*
 * Holds one pet's detailed stats: name and ID, level, growth, soul counts and values, combat and
 * growth values, and a list of skills from Proto messages.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;

/// <summary>
/// 宠物详细属性数据
/// </summary>
public class PetDetailInfoVO  {

        public string petName;
        public long petID;
        public int petDamage;
        public int petTypeID;
        public int actionState;
        //beast_level
        public int beastLevel;
        public int beastGrowth;
        public int beastAbility;
        //pet_soul
        public int skySoul;
        public int earthSoul;
        public int liftSoul;
        public int attack;
        public int hit;
        public int crite;
        public int skySoulValue;
        public int earthSoulValue;
        public int lifeSoulValue;
        public int growgrowth_attack;
        public int growth_hit;
        public int growth_crit;
        public int conbine_value;
        public int total_value;
        public int skill_block;
        public int ability_trans_rate;
        public int is_guard;
        public List<ProtoBeastSkill> skillList;

        /// <summary>
        /// skillList starts empty rather than null, so callers can add skills without a null check.
        /// </summary>
        public PetDetailInfoVO() {
            skillList = new List<ProtoBeastSkill>();
        }
    }
