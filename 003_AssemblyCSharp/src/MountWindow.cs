/*
 * The main mount window. On start it builds a 974×535 frame with a tab ButtonList on the left and
 * a MountPanel in the content area. In the late-start step it registers a MountMediator with the
 * facade, and destroy disposes the panel, releases the mount UI atlas, and removes that mediator.
 * The static instance points to the live window and is cleared on destroy.
 */
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class MountWindow : Window {
	private MountMediator mountMediator;
	public MountPanel mountPanel;
	public static MountWindow instance;
	private MountWindow()
	{
		instance=this;
	}
	protected override void OnStart ()
	{
		InitUI();
	}
	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		// The mediator is created here, so destroy relies on OnLaterStart having run before it
		// removes the mediator by name.
		mountMediator = new MountMediator(this);
		AppFacade.getInstance().RegisterMediator(mountMediator);
	}
	public override void show ()
	{
		// The flag is set before base.show, so the base sees it when the window is shown.
		isHaveModel=true;
		base.show ();
	}
	public override void destroy ()
	{
		instance=null;
		if (this.mountPanel != null) {
			this.mountPanel.dispose ();
		}
		// The mount atlas is released and unused assets are unloaded, so a reopened window loads
		// them again.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("mount", "uiatlas"));
		LoadManager.UnloadUnusedAssets();
		AppFacade.getInstance().RemoveMediator(this.mountMediator.MediatorName);
	  	base.destroy ();
	}
	protected void InitUI()
	{
		setSize(974, 535);
		gameObject.name = "mount";

		// 左标签按钮
		GameObject bList = new GameObject();
		ButtonList btnList = bList.AddComponent<ButtonList>();
		bList.name = "ButtonListForPetMount";
		bList.layer = content.layer;
		bList.transform.parent = content.transform;
		btnList.gameObject.transform.localPosition = new Vector3(-140, 30, 0);
		// The button list is set up with type 13 and key "mount".
		btnList.setType(13, "mount");

		// mountPanel
		GameObject go = new GameObject();
		go.name = "petsPanel";
		mountPanel = go.AddComponent<MountPanel>();
		go.layer = content.layer;
		go.transform.parent = content.transform;
		go.transform.localPosition = new Vector3(0, 28, 0);
		mountPanel.transform.localScale=Vector3.one;

	}
	public void setPanelMoney(Proto51400152 data)
	{
		// Money data is dropped if the panel has not been created yet.
		if (this.mountPanel != null) {
			this.mountPanel.setPanelMoney(data);
		}
	}

}
