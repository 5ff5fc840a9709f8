/*
 * Loads the player and monster skill tables from ConfigManager's "player_skill" and
 * "monster_skill" entries on first request and keeps them in static fields. Later calls return the
 * kept table. If a load yields null or a non-dictionary, the next call tries again.
 */
using System.Collections.Generic;
using AssemblyCSharp;

public class SkillConfig
{
    public static int dragItemDepth;
    private static Dictionary<string, object> playerSkill = null;
    private static Dictionary<string, object> monsterSkill = null;

    public static Dictionary<string, object> getConfig()
    {
        if (SkillConfig.playerSkill == null)
        {
            SkillConfig.playerSkill = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string, object>;
        }
        return SkillConfig.playerSkill;
    }

    public static Dictionary<string, object> getMonsterConfig()
    {
        if (SkillConfig.monsterSkill == null)
        {
            SkillConfig.monsterSkill = ConfigManager.getInstance().getMiniJson("monster_skill") as Dictionary<string, object>;
        }
        return SkillConfig.monsterSkill;
    }
}
