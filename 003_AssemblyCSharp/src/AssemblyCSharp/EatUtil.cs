/*
 * Static state shared by the skill-eating window: the skill being fed, the candidate skills, the
 * chosen skills, and the pet window shown again on close.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class EatUtil
    {
        public static PetSkillInfoVO selectSkillVo;
        public static List<Proto.ProtoBeastSkill> listSkill  = new List<Proto.ProtoBeastSkill>();
        public static UnityEngine.GameObject petWindow;
        public static PetSkillInfoVO removeSkillVo;
        public static List<Proto.ProtoBeastSkill> selectSkillList=new List<Proto.ProtoBeastSkill>();
    }
}
