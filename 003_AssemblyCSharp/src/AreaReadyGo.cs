/*
 * Plays a short two-step countdown overlay: a background with a "ready" image is swapped after one
 * second for a "go" image, and the overlay is torn down a second later. getInstance lazily creates
 * the GameObject and the component. Unity's Start then builds the images and starts an Invoke
 * chain of goNext and then clean. clean calls destroy and clears GlobalVar.isMovingCam; destroy
 * also resets the camera when FuBenUtil.isArea(0) holds.
 */
using AssemblyCSharp;
using UnityEngine;

public class AreaReadyGo : Popup
{
	/// <summary>
	/// Single shared popup; destroy sets it back to null so the next getInstance builds a new
	/// GameObject.
	/// </summary>
	private static AreaReadyGo instance;

	private SimpleBg myBg;

	private SimpleBg ready;

	private SimpleBg go;

	public AreaReadyGo()
	{
	}

	private void Start()
	{
		// Size must be set before OnLaterStart, which centers the popup from these values.
		this.w = 251;
		this.h = 219;
		this.initUI();
		this.OnLaterStart();
	}

	private void initUI()
	{
		base.gameObject.name = "AreaReadyGo";
		base.gameObject.transform.localScale = Vector3.one;
		this.myBg = UICreate.createSimpleBg(base.gameObject, UrlManager.GetImagesPath("area/readyGoBg.png"), 397, -255, 394, 343, 0f);
		this.myBg.setLocation(102f, -105f, 0f);
		this.myBg.depth = 1;
		this.ready = UICreate.createSimpleBg(base.gameObject, UrlManager.GetImagesPath("area/ready.png"), 397, -255, 359, 182, 0f);
		this.ready.setLocation(63f, -114f, 0f);
		this.ready.depth = 2;
		this.go = UICreate.createSimpleBg(base.gameObject, UrlManager.GetImagesPath("area/go.png"), 397, -255, 294, 207, 0f);
		this.go.setLocation(83f, -114f, 0f);
		this.go.depth = 2;
		// Starts hidden; goNext shows it and hides the ready image at the same moment.
		this.go.gameObject.SetActive(false);
		this.updateUI();
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		// Integer halves center the popup: with w 251 and h 219 the position becomes (-125, 109,
		// 0).
		base.gameObject.transform.localPosition = new Vector3(-this.w / 2, this.h / 2, 0f);
	}

	public void showWindow()
	{
		this.show();
	}

	private void updateUI()
	{
		base.Invoke("goNext", 1f);
	}

	private void goNext()
	{
		this.go.gameObject.SetActive(true);
		this.ready.gameObject.SetActive(false);
		base.Invoke("clean", 1f);
	}

	private void clean()
	{
		this.destroy();
		GlobalVar.isMovingCam = false;
	}

	public override void destroy()
	{
		// Stops any pending timer so goNext or clean cannot run against images already unloaded
		// when destroy is called before the two seconds pass.
		base.CancelInvoke("goNext");
		base.CancelInvoke("clean");
		if (this.myBg != null)
		{
			this.myBg.Unload();
			this.myBg = null;
		}
		if (this.ready != null)
		{
			this.ready.Unload();
			this.ready = null;
		}
		if (this.go != null)
		{
			this.go.Unload();
			this.go = null;
		}
		AreaReadyGo.instance = null;
		if (FuBenUtil.isArea(0))
		{
			AreaUtil.resetCam();
		}
		base.destroy();
	}

	public new static AreaReadyGo getInstance()
	{
		if (AreaReadyGo.instance == null)
		{
			GameObject gameObject = new GameObject();
			AreaReadyGo.instance = gameObject.AddComponent<AreaReadyGo>();
			gameObject.name = "AreaReadyGo";
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
		}
		return AreaReadyGo.instance;
	}
}
