/*
 * A head-up bar for a character, with a health fill and an optional energy fill. With isLoadChild
 * set it builds the background and health bar itself. Otherwise it finds existing playerBlood and
 * playerEnergy children. setValue and SetEnergy set the fill fractions and hide a bar whose value
 * is zero.
 */
using UnityEngine;

/// <summary>
/// 角色its预制oi
/// </summary>
public class PlayerInfoPrefab : MonoBehaviour
{
	public UIFilledSprite playerBlood;			//角色血量
	public UIFilledSprite playerEnergy;
	public long thingId;
	/// <summary>
	/// When false, children named playerBlood and playerEnergy must already exist under this
	/// object.
	/// </summary>
	public bool isLoadChild = true;

	private int bloodWidth = 68;
	private int energyWidth = 77;

	private float currentExp;//当前计算出来的经验
	
	void Start()
	{
		if (isLoadChild)
		{
			this.name = "PlayerInfoPrefab";
			UISprite playerBg = UICreate.createUISprite(this.gameObject, "user_bg_s", 0, 0);
			playerBg.name = "bg";

			playerBlood = UICreate.createUIFilledSprite(this.gameObject, "monsterBlood", 0, 0, null, MyUISettings.atlas2);
			playerBlood.fillAmount = 1;
			playerBlood.name = "playerBlood";
			playerBlood.pivot = UIWidget.Pivot.TopLeft;
			playerBlood.transform.localPosition = new Vector3(-4, 7.5f, 1);
			playerBlood.depth = 1;
			playerBlood.fillDirection = UISprite.FillDirection.Horizontal;
			playerBlood.SetDimensions(76, 14);
		}
		else
		{
			playerBlood = this.transform.Find("playerBlood").GetComponent<UIFilledSprite>();
			playerEnergy = this.transform.Find("playerEnergy").GetComponent<UIFilledSprite>();
		}
	}
	
	public void SetMaxWidth(int blood,int energy)
	{
		this.bloodWidth = blood;
		this.energyWidth = energy;
	}
	
	public void setValue(int value, int maxValue)
	{
		if (playerBlood != null)
		{
			// The clamp to 1 affects only the zero test, and fillAmount gets the raw ratio.
			// Example: 30 out of 120 gives 0.25, so currentExp is 68 × 0.25 = 17, the bar stays
			// visible and the fill is 0.25. A value of 0 hides the bar.
			float percent = (float)value / (float)maxValue;
			 currentExp = this.bloodWidth * (percent>1?1:percent);
			if (currentExp == 0)
				playerBlood.gameObject.SetActive(false);
			else
			{
				this.playerBlood.gameObject.SetActive(true);
				playerBlood.fillAmount = percent;
			}
		}
	}
	
	public void SetEnergy(long mp, long maxMp)
	{
		if (playerEnergy != null)
		{
			float percent = (float)mp / (float)maxMp;
			// Mirrors setValue, using energyWidth for the zero test.
			currentExp = this.energyWidth * (percent>1?1:percent);
			if (currentExp == 0)
				playerEnergy.gameObject.SetActive(false);
			else
			{
				this.playerEnergy.gameObject.SetActive(true);
				playerEnergy.fillAmount = percent;
			}
		}
	}
	
	/// <summary>
	/// 刷新角色的经验条的长度
	/// </summary>
	public void forceUpdate()
	{
		if (playerBlood != null)
		{
			// Resets the widths to the fixed sizes 76 and 75 and keeps the heights. The energy bar
			// takes its height from the health bar.
			playerBlood.SetDimensions(76, (int)playerBlood.localSize.y);
		}
		
		if (playerEnergy != null)
		{
			playerEnergy.SetDimensions(75, (int)playerBlood.localSize.y);
		}
	}
}
