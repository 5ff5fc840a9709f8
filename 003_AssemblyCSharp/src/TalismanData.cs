/*
 * Holds the data of one talisman and static helpers that read the "talisman" and "player_skill"
 * configs, loading each on first use and caching it. GetLvlName builds a title from language
 * entries by splitting a level into tens and units, and GetForceWithTalisman turns a talisman's
 * config stats at its current level into one combat-power number. TalismanVo.isUpgrade chooses
 * whether the rank or the quality track is used.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

/// <summary>
/// 法器数据
/// </summary>
public class TalismanVo {
	public int id;
	public string srcId;
	/// <summary>
	/// isUpgrade picks which of the rank and quality fields the helpers read.
	/// </summary>
	public int activityState; // 激活状态： 0 未激活 1 激活
	public int rankLvl;
	public int rankGrade;
	public int rankStar;
	public int rankValue;
	public int qualityLvl;
	public int qualityGrade;
	public int qualityStar;
	public int qualityValue;
	public int skillId;
	public int skillLvl;
	public bool isUpgrade;
	public TalismanVo() {}
}

public class TalismanData {
	private static Dictionary<string, object> config;
	private static Dictionary<string, object> skillConfig;
	public static int lastRankStar = -1;
	public static int lastQualityStar = -1;
	/// <summary>
	/// Caps used in GetLvlName for the upgrade and the soul track.
	/// </summary>
	private static int maxUpgradeLvl = 70;
	private static int maxSoulLvl = 20;
	public static TalismanItem selectItem;

	public TalismanData () {}

	public static Dictionary<string, object> getConfig () {
		if (config == null) {
			config = ConfigManager.getInstance ().getMiniJson("talisman") as Dictionary<string, object>;
		}
		return config;
	}
	public static Dictionary<string, object> SkillConfig () {
		if (skillConfig == null) {
			skillConfig = ConfigManager.getInstance ().getMiniJson("player_skill") as Dictionary<string, object>;
		}
		return skillConfig;
	}

	/// <summary>
	/// 获取称号文本
	/// </summary>
	public static string GetLvlName (int lvl, bool isUpgrade = true) {
		// first is the tens band plus one and end the units, e.g. 23 gives first 3 and end 3 and
		// formats "108429" with keys 108433 and 108433; 20 has end 0 and formats "108428" with
		// 108433 alone.
		int first = lvl / 10 + 1;
		int end = lvl % 10;
		if (isUpgrade) {
			if (lvl < maxUpgradeLvl) {
				if (end != 0) {
					return string.Format (LanUtil.getValue("108429"), LanUtil.getValue (108430 + first), LanUtil.getValue (108430 + end));
				} else {
					return string.Format (LanUtil.getValue("108428"), LanUtil.getValue (108430 + first));
				}
			} else {
				// At or above the cap, the band key is 108430 + 70/10 without the +1, paired with
				// 108440.
				return string.Format(LanUtil.getValue("108429"), LanUtil.getValue (108430 + maxUpgradeLvl / 10), LanUtil.getValue (108440));
			}
		} else {
			if (lvl < maxSoulLvl) {
				if (end != 0) {
					return string.Format (LanUtil.getValue("108430"), LanUtil.getValue (108420 + first), LanUtil.getValue (108430 + end));
				} else {
					return LanUtil.getValue (108420 + first);
				}
			} else {
				return string.Format(LanUtil.getValue("108430"), LanUtil.getValue (108420 + maxSoulLvl / 10), LanUtil.getValue (108440));
			}
		}
	}

	/// <summary>
	/// 获取战力
	/// </summary>
	public static int GetForceWithTalisman (TalismanVo data) {
		if (data == null) return 0;

		double force = 0;
		Dictionary<string, int> pros = new Dictionary<string, int> {
			{ "attack", 0 },
			{ "health", 0 },
			{ "defence", 0 },
			{ "crit", 0 },
			{ "hit", 0 },
			{ "dodge", 0 },
			{ "toughness", 0 },
			{ "magic", 0 }
		};
		Dictionary<string, object> list;
		int lvl = 0;
		if (data.isUpgrade) {
			// The rank track reads rankInfo at rankLvl, and the quality track reads qualityInfo at
			// qualityLvl.
			list = JsonUtil.getMiniObject (getConfig (), data.id + ".rankInfo") as Dictionary<string, object>;
			lvl = data.rankLvl;
		} else {
			list = JsonUtil.getMiniObject (getConfig (), data.id + ".qualityInfo") as Dictionary<string, object>;
			lvl = data.qualityLvl;
		}
		Dictionary<string, object> ps = JsonUtil.getMiniObject (list, "pro") as Dictionary<string, object>;
		for (int i = 0; i < ps.Count; i++) {
			string key = ps.Keys.ToArray ()[i];
			// Each stat is read at the key "stat.level" and passed to IntensifyUtil.ReCalculatePro
			// together with the totals table.
			int v = JsonUtil.getInt (ps, key + "." + lvl);
			IntensifyUtil.ReCalculatePro (pros, key, v);
		}

		// (defence+defence)/2 in integer math equals defence, and health and magic are scaled by
		// 1/50 and 1/100. For example, attack 100, defence 40 and health 500 give 150 before
		// doubling and 300 after; the result is truncated to an int.
		force += pros ["attack"]
			+ (pros ["defence"] + pros ["defence"]) / 2
			+ pros ["health"] / 50f
			+ pros ["magic"] / 100f;
		force += pros ["hit"] * 2
			+ pros ["dodge"] * 2
			+ pros ["crit"]
			+ pros ["toughness"];
		force *= 2;
		return (int)force;
	}
}
