/*
 * An inlay button that keeps one scale and applies it to its sprite and itself. The scale is saved
 * in uiSpriteVec, so a setScale call made before the image or children exist is applied when they
 * are created.
 */
using UnityEngine;
using AssemblyCSharp;

public class InlayButtonForAIFuBen : CustomInlayButton
{
	private Vector3 uiSpriteVec = Vector3.one;

	protected override void createImage (string spriteName, UIAtlas uiatlas)
	{
		base.createImage (spriteName, uiatlas);
		uiSprite.transform.localScale = uiSpriteVec;
		this.gameObject.transform.localScale = uiSpriteVec;
	}

	public override void setScale (Vector3 scale)
	{
		uiSpriteVec = scale;
		// The sprite may not exist yet; createImage applies the saved scale to it later.
		if (uiSprite != null) {
			uiSprite.gameObject.transform.localScale = uiSpriteVec;
		}
		this.gameObject.transform.localScale = uiSpriteVec;
	}

	protected override void createChildren ()
	{
		base.createChildren ();
		this.gameObject.transform.localScale = uiSpriteVec;
	}
}
