/*
 * Reward icon that loads an image chosen by reward type and overlays a count in its bottom-right
 * corner, with the count hidden while it is 0. The count may be set before createChildren runs: it
 * is kept in _counts and applied when the label is created.
 */
using UnityEngine;
using AssemblyCSharp;

public class TaskAwardGrid : Image
{
		public TaskAwardGrid ()
		{
		}

	private UILabel conutText;
	public ToolVO value;
	private int _counts = 0;

	private UISprite toolImg;

	protected override void createChildren ()
	{
		base.createChildren ();
		conutText = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
		conutText.name = "conutText";
		conutText.pivot = UIWidget.Pivot.BottomRight;
		conutText.transform.localPosition = new Vector3 (25, -25, -3.1f);
		conutText.text = _counts + "";
		conutText.gameObject.SetActive (_counts != 0);
	}

	public int counts {
		get{ return _counts;}
		set {
			_counts = value;
			if (conutText != null) {
				conutText.text = _counts + "";
				conutText.gameObject.SetActive (_counts != 0);
			}
		}
	}

	/// <summary>
	/// Unrecognised types return without touching Url, so the current image stays as it is.
	/// </summary>
	public void setType (string type)
	{
		if (type == "gold") {
			Url = UrlManager.GetImagesPath ("money/gold.png");
		}
		if (type == "gift") {
			Url = UrlManager.GetImagesPath ("money/gift.png");
		} else if (type == "copper") {
			Url = UrlManager.GetImagesPath ("money/copper.png");
		} else if (type == "b_copper") {
			Url = UrlManager.GetImagesPath ("money/b_copper.png");
		} else if (type == "exp") {
			Url = UrlManager.GetImagesPath ("money/exp.png");
		} else if (type == "anima") {
			Url = UrlManager.GetImagesPath ("money/anima.png");
		} else
			return;
	}

	/// <summary>
	/// The grid becomes active only after its image has finished loading.
	/// </summary>
	protected override void CompleteCallBack (LoadParam param)
	{
		base.CompleteCallBack (param);
		gameObject.SetActive (true);
	}
}
