/*
 * Combat and life state shared by animated things, built on ThingData: attack and defence with
 * lower and upper bounds, secondary stats, hp and mp with their maxima, level, experience, speed,
 * and flags for protection, knock-back and hurt. PlayerData.parsePlayerData fills it for the local
 * role through RoleData, and PetData derives from it.
 */
namespace AssemblyCSharp
{
    public class AnData : ThingData
    {
        public int attack = 0;
        public int attack_lower = 0;
        public int attack_upper = 0;
        public int defence = 0;
        public int defence_lower = 0;
        public int defence_upper = 0;
        public int hit = 0;
        public int dodge = 0;
        public int crit = 0;
        public int toughness = 0;
        public int lucky = 0;
        public int slaughter = 0;
        public AttackVO attacking;
        public int lvl;
        public int hp;
        public int mp;
        public int maxHp;
        public int maxMp;
        public long exp;
        public int fight_state;
        public int boss;
        public int flying;
        public int fighting;
        /// <summary>
        /// Speed as a double; PlayerData divides the server's integer speed by 100.0, so 350
        /// becomes 3.5.
        /// </summary>
        public double spd;
        public bool isInProtect = false;
        public int colorId = 0;
        public long bornTime;
        public long deadTime;
        /// <summary>
        /// Defaults to true; PlayerData sets it false for the local role.
        /// </summary>
        public bool repelled = true;
        public bool hurt = true;
        public bool IsUI;
        public int deadType = 1;
        public int killValue;
        public int deadSoundType = 0;
        public double damage = 0;
        public double reduction = 0;
    }
}
