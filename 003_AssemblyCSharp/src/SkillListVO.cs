/// <summary>
/// Per-skill record of level, level cap, mana cost and range; IsMaxLevel compares skillLvl with
/// maxLvl.
/// </summary>
public class SkillListVO {

	public int skillID;
	public int mp;

	public bool IsMaxLevel {
		get {
			return skillLvl == maxLvl;
		}
	}

	public int skillLvl = 0;
	public int maxLvl = 41;
	public bool isCanUse = true;
	public int attackDistance = 180;

	public SkillListVO () {}
}
