/*
 * Shows a modal popup for a newly gained skill and, for active skills, flies its icon into a slot
 * of SkillIconPanel. Two static references exist: instance2 comes from show, which SkillProxy
 * calls for a new passive skill, and instance from checkSkill when a scheme list brings a skill
 * missing from skillIDList. Start builds the UI from the fields those methods set, blocks input
 * with a full-screen collider and sets GlobalVar.isDramaing until destroy. A click either closes
 * the popup or starts the move, which check polls until the icon lands.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class SkillTipsPopup : MonoBehaviour {

	private static SkillTipsPopup instance;
	private static SkillTipsPopup instance2;
	private SkillItem skillItem;
	private GameObject obj;
	private bool isChange = false;
	private object config;

	private int skillId;
	private int index;
	private int skillId2;
	private int index2;

	void Start ()
	{
		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(0, 0, -300);
		// show supplies config; popups made by checkSkill load it here.
		if (config == null) config = ConfigManager.getInstance().getMiniJson("player_skill");
		BoxCollider bc = NGUITools.AddWidgetCollider(this.gameObject);
		bc.center = new Vector3(0, 0, 0);
		bc.size = new Vector3((MainWinUtil.fullScreenWidth), (MainWinUtil.fullScreenHeight), 0);
		UISprite mask = null;
		// While either static reference is empty the popup adds a half-transparent mask at depth
		// 50; with both set it skips the mask and sits at 60.
		if (instance == null || instance2 == null) {
			mask = UICreate.createUISprite(gameObject, "black_bg", 0, 0);
			mask.SetDimensions((int)MainWinUtil.fullScreenWidth, (int)MainWinUtil.fullScreenHeight);
			mask.alpha = 0.5f;
			gameObject.AddComponent<UIPanel>().depth = 50;
		} else gameObject.AddComponent<UIPanel>().depth = 60;

		mask = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 15);
		mask.depth = 9;
		mask.SetDimensions(406, 291);
		UISprite mask2 = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 15);
		mask2.depth = mask.depth + 1;
		mask2.SetDimensions(364, 254);
		obj = UICreate.createGameObject(gameObject, 0, 50, 0);
		obj.name = "SkillIcon";
		mask = UICreate.createUISprite(gameObject, "defaultBaseboard3", 0, 36);
		mask.SetDimensions(214, 140);
		mask.depth = 11;
		skillItem = UICreate.create<SkillItem>(obj, 0, 0);
		skillItem.depth = 13;
		skillItem.skillID = skillId;
		skillItem.onClick = onClick;
		skillItem.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		// The icon's panel sits one depth above the popup and renders from a fixed queue: popup
		// depth 50 gives 4500, depth 60 gives 4600.
		skillItem.gameObject.AddComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
		skillItem.gameObject.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		skillItem.gameObject.GetComponent<UIPanel>().startingRenderQueue = 4000 + gameObject.GetComponent<UIPanel>().depth*10;
		UICreate.createEffect(obj, UrlManager.ModelPath("GUI_newSkillActivation", "effects"));
		UILabel lbl = UICreate.createNormalLabel(gameObject, LanUtil.getValue(110370), -51, 135, 200, 30, 20, 1);
		lbl.name = "lbl_Tips_NewSkill";
		lbl.depth = 12;
		lbl.fontSize = 23;
		UISprite bg = UICreate.createUISprite(lbl.gameObject, "titleBg2", 55, -10);
		bg.SetDimensions(210, 33);
		bg.depth = lbl.depth-1;
		lbl = UICreate.createNormalLabel(gameObject, JsonUtil.getString(config, skillId+".name"), 0, 0, 100, 30, 20, 1);
		lbl.name = "lbl_SkillName";
		lbl.fontSize = 25;
		lbl.depth = 12;
		lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = new Vector3(0f, -12f, 0f);
		lbl.effectStyle = UILabel.Effect.Outline8;
		lbl.applyGradient = true;
		lbl.gradientBottom = Color.yellow;
		lbl = UICreate.createNormalLabel(gameObject, JsonUtil.getString(config, skillId+".desc"), -168, -40, 350, 100, 20, 1);
		lbl.name = "lbl_SkillDesc";
		lbl.spacingY = 3;
		lbl.depth = 12;
		GlobalVar.isDramaing = true;
		Invoke("setBox", 0.5f);
	}

	private void setBox()
	{
		// Widens the icon's collider to 1500 by 1000 so a click almost anywhere on the popup
		// reaches onClick; Start delays this by half a second.
		skillItem.GetComponent<BoxCollider>().center = new Vector3(0f, -78f, 0f);
		skillItem.GetComponent<BoxCollider>().size = new Vector3(1500f, 1000f, 0f);
	}

	private void onClick (GameObject g)
	{
		// Passive skills just close; active ones move the icon holder under slot index of
		// SkillIconPanel's content, tween it to local zero over one second, push the popup to y
		// 2000 out of view and poll check every 0.1 s after one second.
		if (SkillUtil.isPassive(skillId)) {
			destroy();
			return;
		}
		obj.transform.parent = SkillIconPanel.getInstance().content.transform.GetChild(index);
		iTween.MoveTo(obj, iTween.Hash("position", Vector3.zero, "time", 1, "islocal", true));
		transform.localPosition = new Vector3(0, 2000, 0);
		InvokeRepeating("check", 1f, 0.1f);
	}

	private void check ()
	{
		// Hides obj's second child, which Start creates after the skill item. With isChange the
		// slot first gets skillId2 and is then swapped with index2, and the icon refresh and
		// destroy are delayed after it; otherwise destroy stops the polling by destroying the
		// component.
		if (obj.transform.localPosition == Vector3.zero) {
			obj.transform.GetChild(1).gameObject.SetActive(false);
			if (isChange) {
				SkillDataCenter.UpdateSchemeSkill(index, skillId2);
				SkillDataCenter.InterchangeSkill(index, index2);
				CancelInvoke("check");
				Invoke("setIcon", 0.5f);
				Invoke("destroy", 0.6f);
			} else {
				setIcon();
				destroy();
			}
		}
	}

	private void setIcon ()
	{
		SkillIconPanel.getInstance().setSkillData(SkillDataCenter.skillIDList);
	}

	/// <summary>
	/// Clears both static references, so the next show or checkSkill creates a fresh popup.
	/// </summary>
	private void destroy ()
	{
		GlobalVar.isDramaing = false;
		Destroy(obj);
		Destroy(gameObject);
		instance = null;
		instance2 = null;
	}

	/// <summary>
	/// Scans slots 1 to 4, so both lists need five entries. Current [x,a,0,..] and incoming
	/// [x,b,a,..] give skillId b, skillId2 a, index 2 (first empty slot), index2 1, isChange true.
	/// </summary>
	public static void checkSkill (List<int> skill_list) {
		int i = 1;
		for (; i < 5; i++) {
			if (skill_list[i] != 0 && SkillDataCenter.skillIDList.IndexOf(skill_list[i]) == -1) {
				if (instance == null) instance = UICreate.create<SkillTipsPopup>(DataUtils.getMainUIGo);
				instance.skillId = skill_list[i];
				instance.skillId2 = SkillDataCenter.skillIDList[i];
				break;
			}
		}
		for (i = 1; i < 5; i++) {
			if (SkillDataCenter.skillIDList[i] == 0 && instance != null) {
				instance.index = i;
				instance.index2 = skill_list.IndexOf(instance.skillId);
				instance.isChange = instance.index != instance.index2;
				break;
			}
		}
		// When no empty slot was paired with a popup, the incoming list is applied directly
		// without animation.
		if (i >= 5) {
			SkillDataCenter.UpdateSchemeSkill(skill_list);
			SkillIconPanel.getInstance().setSkillData(skill_list);
		}
	}

	public static void show (int id) {
		object config = ConfigManager.getInstance().getMiniJson("player_skill");
		// No popup for skills lacking a desc entry or in scene "60100"; a repeat call reuses
		// instance2 and only updates its fields.
		if (JsonUtil.getMiniObject(config, id+".desc") == null) return;
		if (MapConfig.currSceneId == "60100") return;
		if (instance2 == null) {
			instance2 = UICreate.create<SkillTipsPopup>(DataUtils.getMainUIGo);
		}
		instance2.config = config;
		instance2.skillId = id;
	}
}
