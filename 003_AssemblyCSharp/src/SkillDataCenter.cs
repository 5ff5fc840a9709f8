/*
 * Keeps the player's skill state in static fields that the whole game shares. This covers learned
 * skill data keyed by skill id, the equipped slot list (slot 0 is always overwritten with the base
 * skill), the largest known MP cost, savvy and a silence flag. Mutators change this state and then
 * push the change out through AppFacade notifications or SkillIconPanel calls. IsCanUseSkill
 * combines the state with PlayerData to decide whether a skill can be cast. Reset clears only
 * skillData and maxMp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class SkillDataCenter
{
    public static int savvy = 0;
    /// <summary>
    /// Highest MP cost passed to UpdateMp. It only grows until Reset sets it back to 0.
    /// </summary>
    public static int maxMp = 0;
    public static List<int> skillIDList = new List<int>();
    /// <summary>
    /// 技能数据
    /// </summary>
	public static Dictionary<int, SkillListVO> skillData = new Dictionary<int, SkillListVO>();
    /// <summary>
    /// Last MP state sent to SkillIconPanel, so recovery is reported once instead of on every
    /// update.
    /// </summary>
    private static bool isHasMp = true;
    /// <summary>
    /// 是否被沉默
    /// </summary>
    public static bool isSilence = false;
    public static void Reset()
    {
        skillData.Clear();
        maxMp = 0;
    }
    public static bool HasData()
    {
        return skillData.Count > 0;
    }

    /// <summary>
    /// Keeps the caller's list itself rather than a copy, and replaces slot 0 with the player's
    /// base skill.
    /// </summary>
    public static void UpdateSchemeSkill(List<int> skill_list)
    {
        skillIDList = skill_list;
        skillIDList[0] = PlayerData.getInstance().baseSkill;
    }
    /// <summary>
    /// Valid indices run from 1 to Count - 1. Slot 0 is the base skill and cannot be changed or
    /// swapped here.
    /// </summary>
    private static bool CheckIndex(int index)
    {
        if (index >= skillIDList.Count || index < 1)
        {
            DebugManager.LogError("Invalid Index Value: " + index);
            return false;
        }
        return true;
    }
    /// <summary>
    /// After the slot is replaced, the slot change is sent first. Then an equip-state update goes
    /// out for the removed id and for the new id, each only when positive.
    /// </summary>
    public static void UpdateSchemeSkill(int index, int skillID)
    {
        if (!CheckIndex(index))
            return;
        int lastId = skillIDList[index];
        skillIDList[index] = skillID;
        Hashtable param = new Hashtable();
        param["index"] = index;
        param["skillID"] = skillID;
        AppFacade.getInstance().SendNotification("sChangeSkillScheme", param);
        if(lastId>0)
            AppFacade.getInstance().SendNotification("updateSkillEquipState", lastId);
        if (skillID > 0)
            AppFacade.getInstance().SendNotification("updateSkillEquipState", skillID);
    }

    public static void InterchangeSkill(int index1, int index2)
    {
        if (!CheckIndex(index1) || !CheckIndex(index2))
            return;
        int temp = skillIDList[index1];
        skillIDList[index1] = skillIDList[index2];
        skillIDList[index2] = temp;
        Hashtable param = new Hashtable();
        param["index1"] = index1;
        param["index2"] = index2;
        AppFacade.getInstance().SendNotification("changeSkillPos", param);
    }

    public static void UpdateSkillData(Dictionary<int, SkillListVO> data)
    {
        skillData = data;
    }
    
    public static void UpdateSkillData(int skillID, SkillListVO data)
    {
        skillData[skillID] = data;
    }
    
    /// <summary>
    /// Keeps the maximum. For example, costs 20, then 35, then 10 leave maxMp at 35.
    /// </summary>
    public static void UpdateMp(int mp)
    {
        if (mp > maxMp)
        {
            maxMp = mp;
        }
    }
    /// <summary>
    /// While the player's MP is below maxMp, the panel is told on every call. Once MP reaches
    /// maxMp, it is told only on the first such call.
    /// </summary>
    public static void UpdatePlayerMp(int playerMp)
    {
        if (playerMp < maxMp)
        {
            isHasMp = false;
            SkillIconPanel.getInstance().UpdateMp(isHasMp, playerMp);
        }
        else if (!isHasMp)
        {
            isHasMp = true;
            SkillIconPanel.getInstance().UpdateMp(isHasMp,playerMp);
        }
    }
    public static void UpgradeSkill(int skillId, int lvl)
    {
        SkillListVO skillData;
        if (SkillDataCenter.skillData.TryGetValue(skillId, out skillData))
        {
            skillData.skillLvl = lvl;
            // Reloads the cost from config under "<id>.magic.<level>", so skill 1001 at level 3
            // reads "1001.magic.3". UpdateMp can then raise maxMp.
            skillData.mp = JsonUtil.getInt(SkillConfig.getConfig(),skillData.skillID + ".magic." + skillData.skillLvl);
            UpdateMp(skillData.mp);
        }
    }

    /// <summary>
    /// When start is true, the skill is marked unusable and SkillIconPanel begins its cooldown.
    /// When false, the skill becomes usable again and the guide is shown if this skill is being
    /// guided. Unknown ids are ignored.
    /// </summary>
    public static void SkillCool(int skillId, bool start=true)
    {
        SkillListVO skillData;
        if (SkillDataCenter.skillData.TryGetValue(skillId, out skillData))
        {
            if (start)
            {
                skillData.isCanUse = false;
                SkillIconPanel.getInstance().SkillCool(skillId);
            }
            else
            {
                skillData.isCanUse = true;
                if (NewBieUtil.IsGuiding(skillId.ToString()))
                {
                    SkillIconPanel.getInstance().ShowNewbie();
                }
            }
        }
    }

    public static bool HasEquipped(int skillID)
    {
        return skillIDList.IndexOf(skillID)>=0;
    }

    /// <summary>
    /// Returns null for ids of 0 or less. An unknown positive id gets a fresh SkillListVO that is
    /// not stored in skillData.
    /// </summary>
    public static SkillListVO GetSkillDataByID(int skillID)
    {
        SkillListVO vo = null;
        if (skillID > 0 && !skillData.TryGetValue(skillID, out vo))
        {
            vo = new SkillListVO();
            vo.skillID = skillID;
        }
        return vo;
    }
    public static int GetSkillIdByIndex(int index)
    {
        if (skillIDList.Count > index)
            return skillIDList[index];
        return 0;
    }

    /// <summary>
    /// 是否可以用
    /// </summary>
    public static bool IsCanUseSkill(int skillID)
    {
        // Silence blocks every skill before any other check runs.
        if (isSilence)
            return false;
        if (skillID != PlayerProxy.errorSkillId)
        {
            SkillListVO data;
            if (SkillDataCenter.skillData.TryGetValue(skillID, out data))
            {
                // The cost must be strictly below the player's MP. A cost of 20 is refused with 20
                // MP and allowed with 21 MP.
                if (data.isCanUse && data.mp < PlayerData.getInstance().data.mp)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
