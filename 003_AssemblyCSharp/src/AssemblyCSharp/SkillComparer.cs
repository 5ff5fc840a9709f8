/*
 * Orders skills for the eat list: higher quality first, then higher skill_level within equal
 * quality. Quality 3 sorts before quality 2, and two quality-3 skills at levels 5 and 2 sort 5
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SkillComparer : IComparer<object>
    {
        public int Compare(object compare1, object compare2)
        {
            Proto.ProtoBeastSkill data1 = compare1 as ProtoBeastSkill;
            Proto.ProtoBeastSkill data2 = compare2 as ProtoBeastSkill;
            if (compare1 != null && data2 != null)
            {
                if (data1.quality == data2.quality)
                {
                    return data2.skill_level.CompareTo(data1.skill_level);
                }
                else
                {
                    return data2.quality.CompareTo(data1.quality);
                }

               
            }
            else
            {
                return -1;
            }

        }
    }
}
