/*
 * Shows a boss's portrait and health on a head panel made of a root object, a child holding
 * BossInfoPrefabs, and a head image. refreshData sets the portrait and info from the boss data.
 * setHpData makes the panel visible on the first health update, passes boss-kill info to the
 * Shushan and boss-scene panels, and hides the panel when health reaches zero. showSkillBar starts
 * or interrupts the boss skill bar.
 */
using UnityEngine;

public class BossHeadPanel
{
	public GameObject content;
	private Image headImage;
	public GameObject NPCinfoPrefabs;
	private BossInfoPrefabs playerInfoScript;
	private AssemblyCSharp.ThingData _data;
	public BossHeadPanel(GameObject parent)
	{
		this.content = UICreate.createGameObject(parent, 0f, 0f, 0f);
		this.content.name = "bossHeadPanel";
		this.content.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		if (this.NPCinfoPrefabs == null)
		{
			this.NPCinfoPrefabs = new GameObject("bossInfo");
			this.NPCinfoPrefabs.AddComponent<BossInfoPrefabs>();
			this.NPCinfoPrefabs.transform.parent = this.content.transform;
			this.NPCinfoPrefabs.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.NPCinfoPrefabs.transform.localScale = Vector3.one;
		}
		if (this.headImage == null)
		{
			this.headImage = UICreate.createImage(this.content, "", -144, -3, 68, 68);
			this.headImage.enable = true;
			this.headImage.setDepth(10);
		}
	}
	public void refreshData(AssemblyCSharp.ThingData data)
	{
		// Null data and ScData or UsData instances are ignored, so the previous boss stays shown.
		if (data == null || data is ScData || data is AssemblyCSharp.UsData)
		{
			return;
		}
		this._data = data;
		this.headImage.Url = UrlManager.GetImagesPath("icon/headIcon/" + data.headSrc + ".png");
		if (data is AssemblyCSharp.AnData)
		{
			if (this.playerInfoScript == null)
			{
				// The component is looked up on first use and cached. setHpData does the same, so
				// either method may be called first.
				this.playerInfoScript = this.NPCinfoPrefabs.GetComponent<BossInfoPrefabs>();
			}
			this.playerInfoScript.setData(data as AssemblyCSharp.AnData);
		}
	}
	public void setHpData(int hp)
	{
		// Shushan killer info is refreshed only when the panel goes from hidden to visible. If
		// that panel does not exist yet, the killer id is stored in its static field instead.
		if (!this.content.gameObject.activeSelf)
		{
			this.setVisible(true);
			if (AssemblyCSharp.FuBenUtil.isShushan() && this._data != null)
			{
				if (AssemblyCSharp.ShuShanInfoPanel.instance != null)
				{
					AssemblyCSharp.ShuShanInfoPanel.instance.updateBossKillerInfoByBossID(this._data.roleId);
				}
				else
				{
					AssemblyCSharp.ShuShanInfoPanel.killerID = AssemblyCSharp.ShuShanUtil.GetKillerID(this._data.roleId);
				}
			}
		}
		if (this._data != null)
		{
			if (BossScenePanel.instance != null)
			{
				BossScenePanel.instance.updateBossKillerInfoByBossID(this._data.roleId);
			}
		}
		if (this.playerInfoScript == null)
		{
			this.playerInfoScript = this.NPCinfoPrefabs.GetComponent<BossInfoPrefabs>();
		}
		this.playerInfoScript.setCurrentBlood(hp);
		// Health at or below zero clears the killer info with id 0 and hides the panel, so the
		// next positive update goes through the show path again.
		if (hp <= 0)
		{
			if (BossScenePanel.instance != null)
			{
				BossScenePanel.instance.updateBossKillerInfoByBossID(0L);
			}
			this.setVisible(false);
		}
	}
	public void showSkillBar(Proto.Proto80400213 msg)
	{
		if (msg != null)
		{
			// Only in the ZhenMo dungeon does the bar receive the guide tick from the message;
			// everywhere else 0 is passed.
			if (AssemblyCSharp.FuBenUtil.isZhenMoFuben(0))
			{
				BossSkillBar.getInstance().start(3, msg.guide_tick_sec);
			}
			else
			{
				BossSkillBar.getInstance().start(3, 0);
			}
		}
		else
		{
			// A null message means the cast was interrupted: an alert image is shown, and any
			// running mask and skill bar are stopped.
			ImageAlert.show("duaduan", 150);
			if (BossSkillMask.instance != null)
			{
				BossSkillMask.instance.over();
			}
			if (BossSkillBar.instance != null)
			{
				BossSkillBar.instance.stop();
			}
		}
	}
	public void setLocation(int x, int y, int z = 0)
	{
		this.content.gameObject.transform.localPosition = new Vector3(x, y, z);
	}
	public void setVisible(bool isVisible)
	{
		if (this.content)
		{
			this.content.gameObject.SetActive(isVisible);
		}
	}
}
