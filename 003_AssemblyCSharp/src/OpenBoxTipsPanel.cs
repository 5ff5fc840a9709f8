/*
 * Builds a fixed-size tips popup that shows one of two configured description texts in a clipped,
 * vertically draggable label, with a single button that closes the window. OnStart starts loading
 * the module atlas, then builds the widgets at once; the header sprite that needs the atlas is
 * added only later, in the load callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class OpenBoxTipsPanel : Window
{
	private const string descKey1 = "openboxDesc1";
	private const string descKey2 = "openboxDesc2";

	private Button knowBtn;
	private UISprite leftKuangBg1,centerBg;
	private UIAtlas openBoxAtlas;
	private UILabel contentLabel;
	private BoxCollider bc;
	
	protected override void OnStart()
	{
		StartCoroutine(loadAtlas());
		initUI();
		z = -300;
	}

	IEnumerator loadAtlas()
	{
		string atlasUrl = UrlManager.ModuleAtlasPath ("openbox", "", "uiatlas");
		atlasUrl = atlasUrl.Replace ("?", "");
		LoadManager.getInstance ().LoadModuleResource (atlasUrl, loadAtlasSuccess, null, null, null, LoadType.UIATLAS);
		yield return 0;
	}
	
	void loadAtlasSuccess (LoadParam param)
	{
		openBoxAtlas = param.uiatlas;
		initSprite ();
	}
	
	void initSprite ()
	{
		centerBg = UICreate.createUISprite(gameObject, "txt_desc",48+112, -360+320, null, openBoxAtlas);
		centerBg.SetDimensions (84, 24);
		centerBg.depth = 1;
		centerBg.name = "centerBg";
	}

	protected void initUI()
	{
		setSize (320, 400);
		btnClose.gameObject.SetActive (false);

		// The window's parent must carry a UIPanel; fixing its queue at 4000 draws the popup above
		// panels using lower queues.
		UIPanel parentPanel = base.gameObject.transform.parent.GetComponent<UIPanel> ();
		parentPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		parentPanel.startingRenderQueue = 4000;

		knowBtn = UICreate.createButton(gameObject, LanUtil.getValue("104701"), 10+150, -360, 125, 60);
		knowBtn.name = "knowBtn";
		knowBtn.setDepth(1);
		knowBtn.onClick = clickHandler;

		leftKuangBg1 = UICreate.createUISprite (gameObject, "defaultBaseboard2", 10+152, -176, null, null);
		leftKuangBg1.SetDimensions (284, 316);
		leftKuangBg1.name = "leftKuangBg1";

		contentLabel = UICreate.createLabel(gameObject, "", 30, -77, 100, 30, 20);
		contentLabel.pivot = UIWidget.Pivot.TopLeft;
		contentLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		contentLabel.SetDimensions (260, 100);
		contentLabel.color = new Color32 (4, 77, 131, 255);
		contentLabel.effectStyle = UILabel.Effect.None;
		contentLabel.spacingY = 5;
		contentLabel.depth = 2;
		contentLabel.name = "ContentLabel";

		if(OpenBoxWindow.activity_id==100000022) contentLabel.text = FactionUtil.config [descKey1].ToString ();
		else contentLabel.text = FactionUtil.config [descKey2].ToString ();

		// The label gets its own panel so clipping applies to the text alone; centre (130,-120)
		// and size 260x260 clip to x 0..260 and y -250..10.
		UIPanel scrollViewPanel = contentLabel.gameObject.AddComponent<UIPanel> ();
		scrollViewPanel.depth = parentPanel.depth + 5;
		scrollViewPanel.clipping = UIDrawCall.Clipping.SoftClip;
		scrollViewPanel.baseClipRegion = new Vector4 (130f, -120f, 260f, 260f);
		
		bc = scrollViewPanel.gameObject.AddComponent<BoxCollider>();
		// Sized from printedSize, so it must follow the text assignment; a printed height of 300
		// gives centre y -150, extending down from the top-left pivot.
		bc.size = new Vector2 (260f, contentLabel.printedSize.y);
		bc.center = new Vector2(bc.size.x/2,-contentLabel.printedSize.y/2);
		UIDraggablePanel uiDragPanel = scrollViewPanel.gameObject.AddComponent<UIDraggablePanel>();
		// The zero x scale limits dragging to vertical, and dragging is disabled when the text
		// fits inside the clip region.
		uiDragPanel.scale = new Vector3 (0, 1, 0);
		uiDragPanel.disableDragIfFits = true;
		scrollViewPanel.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = uiDragPanel;

	}

	void clickHandler(GameObject go)
	{
		onClose (go);

	}
}
