/*
 * Builds a vertical NGUI scroll bar from two atlas sprites, each with its own collider, and
 * exposes the UIScrollBar for a scroll view to bind to. CreateSubviews must run before SetSize,
 * which resizes the sprites and colliders together.
 */
using UnityEngine;
using AssemblyCSharp;

public class XScrollBar : MonoBehaviour
{
	public UIScrollBar scrollBar;
	public UISprite background;
	public UISprite foreground;

	private BoxCollider backBox;
	private BoxCollider foreBox;

	public void CreateSubviews()
	{
        background = UICreate.createUISprite(this.gameObject, "ScrollBar_verticalBGImage", 0f, 0f, null, MyUISettings.atlas, 0);
		background.name = "BackGround";
        background.depth = NGUITools.CalculateNextDepth(gameObject); 
        backBox = background.gameObject.AddComponent<BoxCollider>();
        background.SetDimensions(750, 20);
		foreground = UICreate.createUISprite(this.gameObject, "ScrollBar_thumbVertical_defaultImage", 0f, 0f, null, MyUISettings.atlas, 0);
        foreground.name = "ForeGround";
		foreground.depth = NGUITools.CalculateNextDepth(gameObject); 
		foreBox = foreground.gameObject.AddComponent<BoxCollider>();
	
		scrollBar = gameObject.AddComponent<UIScrollBar>();
		scrollBar.foregroundWidget = foreground.GetComponent<UIWidget>();
		scrollBar.backgroundWidget = background.GetComponent<UIWidget>();
        // The bar starts at the top, with a thumb one tenth the length of the track.
        scrollBar.fillDirection = UIProgressBar.FillDirection.TopToBottom;
		scrollBar.value = 0f;
		scrollBar.barSize = 0.1f;
	}

	public void SetSize(int width, int height)
	{
		background.SetDimensions(width, height);
		// The thumb and its collider are kept 2 wider than the track, so width 5 gives a thumb 7
		// wide.
		foreground.SetDimensions(width + 2, height);
		backBox.size = new Vector2(width, height);
        foreBox.size = new Vector2(width + 2, height);
	}

	public void DestroySubviews()
	{
		background = null;
		foreground = null;
	}

}
