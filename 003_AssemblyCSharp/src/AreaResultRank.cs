/*
 * Shows how a fight changed the player's rank. It draws a rank sprite, an up arrow, two number
 * images for the rank and the rank difference, and a hidden clickable button that passes clicks on
 * to OnButtonClick. CreateSubviews builds all of these once, using baseDepth. SetData then chooses
 * which parts are visible from rankChange and success.
 */
using UnityEngine;

public class AreaResultRank : MonoBehaviour
{
	/// <summary>
	/// Callback that AreaResult sets; when it is left null, a click does nothing.
	/// </summary>
	public OnAreaResultRankBeStrongButtonClickEventHandle OnButtonClick;

	public int baseDepth = 0;

	private UIAtlasSimpleBg rankSprite;

	private UIAtlasSimpleBg arrowSprite;

	private UIAtlasSimpleBg beStrong;

	private NumberImage rankImage;

	private NumberImage upImage;

	public AreaResultRank()
	{
	}

	public void CreateSubviews()
	{
		this.beStrong = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "beStrong", "uiatlas"), -58, -4, 1, 1, 0f);
		this.beStrong.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.beStrong.gameObject.SetActive(false);
		// NGUI click events need a collider; its 63 by 73 size sets the button's clickable area.
		BoxCollider refer = this.beStrong.gameObject.AddComponent<BoxCollider>();
		refer.size = new Vector2(63f, 73f);
		UIEventListener.Get(this.beStrong.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBeStrongButtonDidClick);
		this.rankSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "paiming_win", "uiatlas"), -100, 0, 1, 1, 0f);
		this.rankSprite.name = "rankSprite";
		this.rankSprite.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.arrowSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "arrow_up", "uiatlas"), 40, 0, 1, 1, 0f);
		this.arrowSprite.name = "ArrowSprite";
		this.arrowSprite.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.rankImage = UICreate.create<NumberImage>(base.gameObject, -68f, 0f, 0f);
		this.rankImage.numWidth = 20;
		this.rankImage.prefix = "y";
		this.rankImage.setDimensions(22, 30);
		this.rankImage.name = "RankImage";
		this.upImage = UICreate.create<NumberImage>(base.gameObject, 64f, 0f, 0f);
		this.upImage.numWidth = 20;
		this.upImage.prefix = "g";
		this.upImage.setDimensions(22, 30);
		this.upImage.name = "UpImage";
	}

	public void SetData(int rankChange = 0, bool success = false, int rank = 0, int rankdif = 0)
	{
		// Three layouts: rankChange 0 with a win shows only the unchanged sprite at the origin; 0
		// with a loss shows the button and the rank number; any nonzero change shows the win
		// sprite, the arrow, the rank and the difference.
		if (rankChange == 0)
		{
			this.arrowSprite.gameObject.SetActive(false);
			this.rankImage.gameObject.SetActive(false);
			this.upImage.gameObject.SetActive(false);
			if (success)
			{
				this.beStrong.gameObject.SetActive(false);
				this.rankSprite.gameObject.SetActive(true);
				this.rankSprite.Url = UrlManager.ModuleAtlasPath("area", "paiming_bubian", "uiatlas");
				this.rankSprite.transform.localPosition = Vector3.zero;
			}
			else
			{
				this.beStrong.gameObject.SetActive(true);
				this.rankSprite.gameObject.SetActive(false);
				// For example, SetData(0, false, 12) shows the button and the number 12 at x 51,
				// while rankSprite stays hidden.
				this.rankImage.gameObject.SetActive(true);
				this.rankSprite.Url = UrlManager.ModuleAtlasPath("area", "paiming_lose", "uiatlas");
				this.rankSprite.transform.localPosition = new Vector3(7f, 0f, 0f);
				this.rankImage.setNum(rank, string.Empty);
				this.rankImage.setLocation(51, 0, 0);
				this.rankImage.gameObject.transform.localPosition = new Vector3(51f, 0f, 0f);
			}
		}
		else
		{
			this.arrowSprite.gameObject.SetActive(true);
			this.beStrong.gameObject.SetActive(false);
			this.rankImage.gameObject.SetActive(true);
			this.upImage.gameObject.SetActive(true);
			this.rankSprite.gameObject.SetActive(true);
			this.rankSprite.Url = UrlManager.ModuleAtlasPath("area", "paiming_win", "uiatlas");
			// Moved to x -109 for this layout; the other branches put it at 0 or at 7.
			this.rankSprite.transform.localPosition = new Vector3(-109f, 0f, 0f);
			this.rankImage.setNum(rank, string.Empty);
			this.upImage.setNum(rankdif, string.Empty);
		}
	}

	public void OnBeStrongButtonDidClick(GameObject obj)
	{
		// The null check lets a panel with no handler ignore clicks.
		if (this.OnButtonClick != null)
		{
			this.OnButtonClick();
		}
	}

	public void DestroySubviews()
	{
		if (this.beStrong != null)
		{
			this.beStrong.Clean();
			this.beStrong = null;
		}
		if (this.rankSprite != null)
		{
			this.rankSprite.Clean();
			this.rankSprite = null;
		}
		if (this.arrowSprite != null)
		{
			this.arrowSprite.Clean();
			this.arrowSprite = null;
		}
	}
}
