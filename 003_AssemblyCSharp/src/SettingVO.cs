/// <summary>
/// The player's system settings, held by SettingData.
/// </summary>
public class SettingVO
{
	/// <summary>
	/// These defaults hold until an rSettingInfo reply overwrites them.
	/// </summary>
	public bool IsMusic = true;
	public bool IsSound_Effect = true;
	/// <summary>
	/// Both volumes run from 0 to 1. SettingProxy converts them to and from server percents.
	/// </summary>
	public float Volume = 1f;
	public float Effect_Volume = 1f;
	/// <summary>1 to 3, the expression style chosen with the sound-effect button.</summary>
	public int gameExpress = 1;
	public bool IsAutoAdjustExpress = false;
	public bool isFluency = false;
	public bool ShowAttack = true;
	/// <summary>
	/// SettingProxy neither sends nor reads this field or IsOpenAnnouncement.
	/// </summary>
	public bool isAnnounceFlash = false;
	public bool IsOpenAnnouncement = false;
	public bool isShieldAllPlayer = false;
	public bool isShowFivePlayer = false;
	public bool isShowTenPlayer = false;
	/// <summary>
	/// Of the player-count options, only twenty is on by default.
	/// </summary>
	public bool isShowTwentyPlayer = true;
	public bool isShieldEffect = false;
	public bool isShieldSelfEffect = false;
	public bool isShieldIntensifyRing = false;
	public bool isShieldMap = false;
	public bool isShieldMonsterName = false;
	public bool isShieldPet = false;
	public bool isShieldRoleTitle = false;
	public bool isShieldTalisman = false;
	public bool isShieldToolName = false;
	public bool isShieldWing = false;
}
