/*
 * Draws the reward row of the result popup: exp and anima icons with a caption and two numeric
 * labels. The owner sets baseDepth, calls CreateSubviews once, then calls SetData as often as
 * needed. SetData writes to labels that exist only after CreateSubviews has run.
 */
using UnityEngine;

public class AreaResultAward : MonoBehaviour
{
	/// <summary>
	/// Added to each child's depth, so it must be set before CreateSubviews, as AreaResult does
	/// with 3.
	/// </summary>
	public int baseDepth = 0;

	private UIAtlasSimpleBg expSprite;

	private UIAtlasSimpleBg animaSprite;

	private UILabel getLabel;

	private UILabel expLabel;

	private UILabel animaLabel;

	public AreaResultAward()
	{
	}

	public void CreateSubviews()
	{
		this.expSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "exp", "uiatlas"), -68, -5, 1, 1, 0f);
		this.expSprite.name = "ExpSprite";
		// CalculateNextDepth looks at the widgets already under this object, so each new child is
		// placed above the ones before it, shifted by baseDepth.
		this.expSprite.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.animaSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "anima", "uiatlas"), 43, -5, 1, 1, 0f);
		this.animaSprite.name = "AnimaSprite";
		this.animaSprite.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.getLabel = UICreate.createLabel(base.gameObject, LanUtil.getValue(101634), -137, -7, 100, 30, 20);
		this.getLabel.name = "GetLabel";
		this.getLabel.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.getLabel.fontSize = 20;
		this.getLabel.effectStyle = UILabel.Effect.None;
		this.expLabel = UICreate.createLabel(base.gameObject, string.Empty, -44, -7, 100, 30, 20);
		this.expLabel.name = "ExpLabel";
		this.expLabel.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.expLabel.fontSize = 22;
		this.expLabel.effectStyle = UILabel.Effect.None;
		this.animaLabel = UICreate.createLabel(base.gameObject, string.Empty, 60, -7, 100, 30, 20);
		this.animaLabel.name = "AnimaLabel";
		this.animaLabel.depth = NGUITools.CalculateNextDepth(base.gameObject) + this.baseDepth;
		this.animaLabel.fontSize = 22;
		this.animaLabel.effectStyle = UILabel.Effect.None;
	}

	public void SetData(int exp, int anima)
	{
		// NGUI colour markup: [000000] makes the number black and [-] restores the earlier colour,
		// so an exp of 1200 shows as a black 1200.
		this.expLabel.text = "[000000]" + exp.ToString() + "[-]";
		this.animaLabel.text = "[000000]" + anima.ToString() + "[-]";
	}

	public void DestroySubviews()
	{
		if (this.expSprite != null)
		{
			this.expSprite.Clean();
			this.expSprite = null;
		}
		if (this.animaSprite != null)
		{
			this.animaSprite.Clean();
			this.animaSprite = null;
		}
		// The labels are only dropped here, while both sprites are cleaned first.
		this.expLabel = null;
		this.animaLabel = null;
		this.getLabel = null;
	}
}
