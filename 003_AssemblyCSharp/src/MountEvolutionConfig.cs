/*
 * Static lazy cache of mount and pet JSON config tables loaded from ConfigManager, plus lookups
 * for skill names and illusion mounts. Each getter loads its table on first use and then reuses
 * it. A table that comes back null, or is not a string-keyed dictionary, stays null and is
 * requested again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

public class MountEvolutionConfig
{
    private static Dictionary<string, object> config = null;
    private static Dictionary<string, object> petGrowUpConfig = null;
    private static Dictionary<string, object> petSoulConfig = null;
    private static Dictionary<string, object> petSkillConflg = null;
    private static Dictionary<string, object> petSelfConfig = null;

    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("mountEvolution") as Dictionary<string, object>;
        }

        return config;
    }

    public static Dictionary<string, object> getGrowUpConfig()
    {
        if (petGrowUpConfig == null)
        {
            petGrowUpConfig = ConfigManager.getInstance().getMiniJson("petGrowUp") as Dictionary<string, object>;
        }
        return petGrowUpConfig;
    }

    public static Dictionary<string, object> getSoulConfig()
    {
        if (petSoulConfig == null)
        {
            petSoulConfig = ConfigManager.getInstance().getMiniJson("petForgeSoul") as Dictionary<string, object>;
        }
        return petSoulConfig;
    }

    public static Dictionary<string, object> getSkillConfig()
    {
        if (petSkillConflg == null)
        {
            petSkillConflg = ConfigManager.getInstance().getMiniJson("petSkill") as Dictionary<string, object>;
        }
        return petSkillConflg;
    }

    public static string getSkillNameByID(int id)
    {
        // Skill quality counts from 1 while skillColor is indexed from 0, so quality 3 reads
        // "skillColor.2". The returned string puts that color prefix before the name and ends with
        // the closing [-] tag.
        string color = JsonUtil.getString(getSkillConfig(), "skillColor." + (JsonUtil.getInt(getSkillConfig(), id + ".skillQuality")-1));
        return color + JsonUtil.getString(getSkillConfig(), id + ".name") + "[-]";
    }

    public static Dictionary<string, object> getPetConfig()
    {
        if (petSelfConfig == null)
        {
            petSelfConfig = ConfigManager.getInstance().getMiniJson("pet") as Dictionary<string, object>;
        }
        return petSelfConfig;
    }

	public static bool isIllusionMount(string id)
	{
		var iList = JsonUtil.getMiniObject( getConfig() , "illusionMount") as List<object>;
		// List.Contains compares with Equals, so the string id is first converted to long to match
		// boxed long entries; for example, "3" becomes 3L. A boxed int would never match.
		return iList.Contains(Convert.ToInt64(id));
	}
}
