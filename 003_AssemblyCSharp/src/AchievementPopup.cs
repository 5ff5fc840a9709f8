/*
 * Shows a floating notice for an achievement and stacks these notices on screen. showWindow finds
 * the achievement name in the config, builds the notice under the main UI, and registers its panel
 * in AchievementUtil's shared list and life-counter dictionary. One frame timer, started only
 * while AchievementUtil.isRunning is false, runs OnMove to slide each notice to its slot, fade it
 * and destroy it. Clicking a notice opens the achievement window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class AchievementPopup : MonoBehaviour
{
	private static AchievementPopup instance;
	protected BoxCollider collider;
	private UIEventListener.VoidDelegate onClick;
	private Dictionary<string, object> detailData;
	private Hashtable currData;
	private UISprite itemBg;

	private int space = 130;
	public UIPanel bgUIPanel;
	private GameObject effect;
	private UILabel label;

	private string name;

	private GameObject parent;
	private int index = 0;

	public AchievementPopup()
	{
	}

	/// <summary>
	/// Each call creates a new object and overwrites the static instance, which showWindow then
	/// inserts into the shared list.
	/// </summary>
	public static AchievementPopup getInstance()
	{
		instance = new AchievementPopup();
		return instance;
	}

	public void showWindow(System.Object data)
	{
		currData = data as System.Collections.Hashtable;
		detailData = AchievementConfig.getConfig();

		List<object> objList = new List<object>();
		objList = JsonUtil.getMiniObject(detailData, currData["type"] + ".detail") as List<object>;
		// Index into the detail list. For type 0 it is ach_id modulo its hundreds block, minus one
		// (305 % 300 - 1 = 4); otherwise it is ach_id modulo type, minus one (203 % 200 - 1 = 2).
		// Type 0 with ach_id 0 shows nothing.
		if ((int)currData["type"] == 0 && (int)currData["ach_id"] != 0) {
			index = Convert.ToInt32(currData["ach_id"])%(((int)currData["ach_id"]/100)*100)-1;
		}else if (Convert.ToInt32(currData["type"]) != 0) {
			index = Convert.ToInt32(currData["ach_id"])%Convert.ToInt32(currData["type"])-1;
		}else {
			return;
		}
		name = JsonUtil.getString(objList, index + ".name");

		// No notice is built when the entry has no name.
		if (String.IsNullOrEmpty(name)) return;

		parent = UICreate.createGameObject(DataUtils.getMainUIGo, -20, -250, -3000);
		parent.transform.localScale = new Vector3(GlobalVar.winScale,GlobalVar.winScale,GlobalVar.winScale);
		parent.name = "AchievementPopup";
		// The effect loads asynchronously; loadEffect attaches it to the notice when the load
		// completes.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("ChengjiuTishi","effects/achievementEffect") , loadEffect,null,null,null,2);     
		initUI();
		if (itemBg == null || currData == null)
			return;
		// 70 is the notice's life in timer ticks; OnMove counts it down.
		AchievementUtil.uiPanelDic[bgUIPanel] = 70;
		// The newest notice takes slot 0, which pushes older notices to higher slots.
		AchievementUtil.objList.Insert(0,instance);
		// The shared flag keeps a single OnMove timer running for all notices.
		if (!AchievementUtil.isRunning){
			FrameTimerManager.getInstance().add(2,0,OnMove);
			AchievementUtil.isRunning = true;
		}
	}

	private void initUI()
	{
		// The collider makes the whole notice clickable for openAchWindow.
		collider = NGUITools.AddWidgetCollider(parent);
		collider.center = Vector3.zero;
		collider.size = new Vector3(340,64,0);
		
		UIEventListener listener = UIEventListener.Get(parent);
		listener.onClick = openAchWindow;

		itemBg = UICreate.createUISprite(parent,"achievementtipsBg",0,0);
		itemBg.SetDimensions(300,110);
		itemBg.gameObject.name = "tipsBg";
		itemBg.depth = 1;
		itemBg.transform.localPosition = new Vector3(0,-4,0);

		label = UICreate.createLabel(parent,"label",0,0,100,30,20);
		label.pivot = UIWidget.Pivot.Center;
		label.fontSize = 24;
		label.text = name;
		label.transform.localPosition =  new Vector3(35, -5, 0);
		label.depth = 3;
		label.color = Color.white;
		label.effectStyle = UILabel.Effect.None;

		Transform parT = parent.transform.parent;
		if (parT != null) {
			BoxCollider parentCollider= parT.transform.GetComponent<BoxCollider>();
			if (parentCollider != null) parentCollider.enabled = false;
		}

		// The UIPanel lets the notice fade as a whole through alpha, and it is the key OnMove uses
		// in uiPanelDic.
		bgUIPanel = parent.AddComponent<UIPanel>();
		bgUIPanel.depth = 50;
		bgUIPanel.alpha = 1;
	}

	/// <summary>
	/// Replaces any previous effect, attaches the new one in front of the notice and frees the
	/// loaded resource.
	/// </summary>
	private void loadEffect(LoadParam param) {
		if (effect != null) {
			GameObject.Destroy(effect);
		}
		effect = GameObject.Instantiate(param.assetbundle.Load("ChengjiuTishi",typeof(GameObject))) as GameObject;
		EffectUitl.resetShader(effect.transform);
		effect.name = "pengEffect";
		effect.transform.parent = parent.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0,0,-10);
		LoadManager.getInstance().removeResource(param.url);
	}
	private void openAchWindow(GameObject gameObject)
	{
		// Does nothing unless MainWinUtil.isOpenRank is set.
		if (!MainWinUtil.isOpenRank)
			return;
		AchievementUtil.currType = (int)currData["type"];
		// For type 0 the window opens on the hundreds block of ach_id, so 305 gives 300.
		if ((int)currData["type"] == 0 && (int)currData["ach_id"] != 0) {
			AchievementUtil.currType = ((int)currData["ach_id"]/100)*100;
		}
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("achievement",0,1));
		destroy();
	}

	//刷新显示位置
	private void OnMove()
	{
		// Each notice rises by 0.1 per tick until it reaches y = -170 + slot*130 and is then
		// snapped there, so slot 2 stops at 90.
		for (int i = 0; i < AchievementUtil.objList.Count; i++)
		{
			UIPanel panel = AchievementUtil.objList[i].bgUIPanel;
			if (panel == null) {
				AchievementUtil.objList.RemoveAt(i);
				continue;
			}

			if (panel.transform.localPosition.y < (-170 + i * space))
			{
				panel.transform.Translate(Vector3.up * 0.1f);
				if (panel.transform.localPosition.y >= (-170 + i * space)) panel.transform.localPosition = new Vector3(-20, -170 + i * space, -300);
			}
			
			// The life counter drops by one each tick, and from 10 down the alpha follows it in
			// steps of 0.1. A fresh notice therefore stays opaque for about 60 ticks and fades
			// over the last ten.
			float curr = AchievementUtil.uiPanelDic[panel];
			curr--;
			if (curr <= 10) panel.alpha = curr * 0.1f;
			AchievementUtil.uiPanelDic[panel] = curr;
			
			// An expired notice is removed from both shared collections and its panel object is
			// destroyed. The i-- keeps the notice that shifts into this index from being skipped.
			if (curr <= 0 || panel.alpha <= 0)
			{
				AchievementUtil.uiPanelDic.Remove(panel);
				AchievementUtil.objList[i].destroy();
				AchievementUtil.objList.RemoveAt(i);


				Destroy(panel.gameObject);
				i--;

				// With no notices left, the timer stops and the shared state is reset, so the next
				// showWindow starts the timer again.
				if (AchievementUtil.objList.Count == 0) {
					FrameTimerManager.getInstance().remove(OnMove);
					AchievementUtil.isRunning = false;
					AchievementUtil.dataList.Clear ();
					AchievementUtil.objList.Clear ();
					AchievementUtil.uiPanelDic.Clear();
				}
			}
		}
	}

	/// <summary>
	/// Destroys the effect and resets the panel alpha to 1; OnMove destroys the panel object when
	/// the notice expires.
	/// </summary>
	public void destroy()
	{
		if (itemBg != null) {
			itemBg = null;
		}
		if (bgUIPanel != null) {
			bgUIPanel.alpha = 1;
		}
		if (effect != null) {
			GameObject.Destroy(effect);
		}
	}
}
