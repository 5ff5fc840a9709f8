/*
 * Shows a full-window dimmed failure screen that closes itself when the player's scene changes.
 * OnStart records the current scene id, builds the UI and registers OnCheck with
 * FrameTimerManager. OnCheck closes the window once the stored id no longer matches the player's
 * scene. Clicking the backdrop closes the window. Pressing either of two invisible label hotspots
 * first sends a "menuOpen" notification and then closes the window. destroy removes the OnCheck
 * timer before the base teardown.
 */
using UnityEngine;

using AssemblyCSharp;

public class FuBenFailWindow : Window 
{
	private int sceneID;

	private UISprite bgSprite;
	private Image tipsBg;

	protected override void OnStart()
	{
		base.OnStart ();
		this.gameObject.name = "fuBenFailWindow";
		// OnCheck compares the player's scene id against this baseline, so it must be captured
		// before the timer is registered.
		sceneID = PlayerData.getInstance().data.sceneId;

		InitUI();
		// The same delegate is removed in destroy. Keep the two paired, or the timer will keep
		// calling OnCheck after the window is gone.
		FrameTimerManager.getInstance().add(30, 0, OnCheck, null, -1);
	}

	protected void InitUI()
	{
		z = -500;
		btnClose.gameObject.SetActive(false);
		setSize(1236, 740);
		
		
		setBGStyle("black_bg");
		eo.SetDimensions(1236, 740);
		eo.color = new Color32(3,3,3,128);
		BoxCollider bgBox = eo.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(eo.gameObject).onClick = OnBgDidClick;
		bgBox.size = new Vector2(1236, 740);
		// The collider's center is moved by half its size so that it spans from the widget's
		// top-left corner. For 1236x740 the center is (618, -370).
		bgBox.center = new Vector2(bgBox.size.x / 2, -bgBox.size.y / 2);
		// With the parent's own collider turned off, the collider added to eo above takes the
		// backdrop clicks.
		eo.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;

		tipsBg = UICreate.create<Image>(content, 580, -290, 0);
		tipsBg.enable = false;
		tipsBg.Url = UrlManager.GetImagesPath("fuben/failTip_bg.png");
		tipsBg.setDepth(NGUITools.CalculateNextDepth(content));
		
		// The empty labels serve only as click areas. OnPress tells them apart by the name
		// assigned to each one.
		UILabel lab = UICreate.createLabel (content, "", 722, -370);
		lab.name = "box1";
		lab.depth = NGUITools.CalculateNextDepth(content);
		BoxCollider box = lab.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (0, 10, 0);
		box.size = new Vector3 (302, 49, 0);
		UIEventListener.Get (lab.gameObject).onPress = OnPress;

		lab = UICreate.createLabel (content, "", 762, -433);
		lab.name = "box2";
		lab.depth = NGUITools.CalculateNextDepth(content);
		box = lab.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (0, 8, 0);
		box.size = new Vector3 (400, 50, 0);
		UIEventListener.Get (lab.gameObject).onPress = OnPress;
	}

	public override void destroy ()
	{		
		Destroy(tipsBg);
		tipsBg = null;
		FrameTimerManager.getInstance().remove(OnCheck);
		base.destroy ();
	}

	private void OnCheck()
	{
		if(sceneID != PlayerData.getInstance().data.sceneId)
		{
			destroy();
		}
	}
	
	private void OnBgDidClick(GameObject obj)
	{
		destroy ();
	}

	private void OnPress(GameObject obj, bool press)
	{
		// Only the press-down event is handled, so a single press does not fire twice on release.
		if (!press)
			return;
		if (obj.name == "box2") {
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("skill", 0, 0));
		} else if (obj.name == "box1") {
			SettingWindow.tabIndex = 1;
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("SettingWindow",0,0));
		}
		// The window is closed after either branch, and also for any other name.
		destroy ();
	}
}
