/*
 * Drives one cell of the skill screen: a SkillItem icon with a background and a skill-type badge.
 * Awake creates the background and the SkillItem and hands Init to the item's onFinishInit, so the
 * other widgets exist only after the item finishes; until then skillType is null and SetDepth and
 * SetSkillID skip their widget work. Cells with index 0 also get an equip marker, a name tag, an
 * info label and an upgrade dot fed from SkillDataCenter, while other indexes act as scheme slots.
 * Pressing posts "sSelectSkill", dragging lifts the icon onto SkillWindow.root, and releasing runs
 * OnDropFinish to clear, fill or swap slots.
 */
using UnityEngine;
using AssemblyCSharp;

public class SkillListCell : MonoBehaviour {

	private SkillItem skillItem;
	private UIAtlasSimpleBg bg;
	public UIAtlasSimpleBg skillType;
	private UISprite sptEquip;
	private UISprite sptRedPot;
	private UILabel lblSkillInfo;
	private UILabel lblSkillTag;
	private UIPanel panel;
	private Transform myTran;

	/// <summary>
	/// Delegates to skillItem, so it only works after Awake has created it; index 0 selects the
	/// extra widgets and list behaviour throughout this class.
	/// </summary>
	public int index {
		get {
			return skillItem.index;
		}
		set {
			skillItem.index = value;
		}
	}

	void Awake()
	{
		bg = UICreate.createUIAtlasSimpleBg(gameObject, "", 0, 0, 1, 1);
		bg.name = "bg";
		bg.Url = UrlManager.ModuleAtlasPath("skill", "itemBg", "uiatlas");

		skillItem = UICreate.create<SkillItem>(gameObject);
		skillItem.skillBgName = null;
		skillItem.onFinishInit = Init;
	}

	void Init () {
		skillType = UICreate.createUIAtlasSimpleBg(skillItem.gameObject, "", -35, 30, 1, 1);
		skillType.name = "skillType";
		skillType.gameObject.SetActive(false);
		// Only index-0 cells get these widgets, so every use of them sits behind an index-0 check,
		// or for Equip behind UpdateSkillData's check.
		if (index == 0) {
			sptEquip = UICreate.createUISprite(gameObject, "equip", 30, 30);
			sptEquip.gameObject.SetActive(false);
			lblSkillTag = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
			lblSkillTag.pivot = UIWidget.Pivot.Center;
			lblSkillTag.transform.localPosition = new Vector3(0f, -60f, 0f);
			lblSkillInfo = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
			lblSkillInfo.pivot = UIWidget.Pivot.Bottom;
			lblSkillInfo.transform.localPosition = new Vector3(0f, -35f, 0f);
			lblSkillInfo.fontSize = 18;
			lblSkillInfo.overflowMethod = UILabel.Overflow.ClampContent;
			lblSkillInfo.SetDimensions (200, 50);
		}
		// Reapplies any depth and skill ID set before Init ran, because those earlier calls
		// stopped at the null skillType check.
		SetDepth(skillItem.depth);
		if (skillItem.skillID > 0) SetSkillID(skillItem.skillID);
		if (SkillDataCenter.HasData()) UpdateSkillData();
		skillItem.box.isTrigger = true;
		skillItem.box.size = new Vector3(87, 87, 2);
	}

	public void SetDepth (int depth)
	{
		skillItem.depth = depth;
		bg.depth = depth;
		if (skillType != null)
		{
			// Stacks widgets over bg: the badge two levels above, the equip marker and info label
			// three above, the tag level with bg; depth 10 gives 12 and 13.
			skillType.setDepth(depth + 2);
			if (index == 0)
			{
				sptEquip.depth = depth + 3;
				lblSkillTag.depth = depth;
				lblSkillInfo.depth = depth + 3;
			}
		}
	}

	public void SetSkillID (int skillID, bool isSendToServer = false)
	{
		skillItem.SetSkillID(skillID);
		if (skillType == null) return;
		// A positive ID shows the passive, group or single badge and wires press handling; zero or
		// less removes both handlers and unloads the badge.
		if (skillID > 0)
		{
			isPassive = SkillUtil.isPassive(skillID);
			skillType.gameObject.SetActive(true);
			if (isPassive) skillType.Url = UrlManager.ModuleAtlasPath("skill", "passive", "uiatlas");
			else skillType.Url = UrlManager.ModuleAtlasPath("skill", SkillUtil.isMulit(skillID) ? "group" : "single", "uiatlas");
			// Index-0 cells change the background for passive skills and show the configured name,
			// and get their drag handler from Equip instead; slots get dragging here.
			if (index == 0)
			{
				bg.Url = UrlManager.ModuleAtlasPath("skill", isPassive? "itemBg2" : "itemBg", "uiatlas");
				lblSkillTag.text = JsonUtil.getString(SkillConfig.getConfig(), skillID+".name");
			}
			else skillItem.listener.onDrag = OnSkillIconDrag;
			skillItem.listener.onPress = OnSkillIconPress;
		} else {
			skillItem.listener.onPress = null;
			skillItem.listener.onDrag = null;
			skillType.Unload();
			if (index == 0)
			{
				lblSkillTag.text = "";
			}
		}
	}

	public void UpdateSkillData ()
	{
		// Runs only for index-0 cells holding a skill after Init; learned skills show their level
		// and upgrade dot, unlearned ones the requirement from useLvl.0.
		if (index != 0 || skillItem.skillID == 0 || skillType == null) return;
		SkillListVO vo;
		if (SkillDataCenter.skillData.TryGetValue(skillItem.skillID, out vo))
		{
			Equip(SkillDataCenter.HasEquipped(skillItem.skillID));
			lblSkillInfo.text = string.Format(LanUtil.getValue(101703), vo.skillLvl);
			CheckUpgrade(vo);
		} else {
			int useLvl = JsonUtil.getInt(SkillConfig.getConfig(), skillItem.skillID+".useLvl.0");
			// Values of 1000 or more are split into two format arguments, e.g. 2035 gives 2 and
			// 35, and the label is narrowed to 70 wide first.
			if (useLvl < 1000) lblSkillInfo.text = string.Format(LanUtil.getValue(101701), useLvl);
			else {
				lblSkillInfo.SetDimensions (70, 50);
				lblSkillInfo.text = string.Format(LanUtil.getValue(101702), useLvl/1000, useLvl%1000);
			}
		}
	}

	/// <summary>
	/// Equipped skills show the marker and lose dragging; unequipped ones regain it only when not
	/// passive, using isPassive from the last SetSkillID, otherwise the handler is left as it was.
	/// </summary>
	public void Equip (bool hasEquipped)
	{
		sptEquip.gameObject.SetActive(hasEquipped);
		if (hasEquipped) skillItem.listener.onDrag = null;
		else if (!isPassive) skillItem.listener.onDrag = OnSkillIconDrag;
	}

	public void CheckUpgrade(SkillListVO skillvo)
	{
		// The dot shows only when bound coin, savvy and player level all reach the money, savvy
		// and useLvl entries indexed by the current skill level; at max level it is hidden, and
		// the sprite is made once and then toggled.
		if (index != 0) return;
		if (skillvo.IsMaxLevel) {
			if (sptRedPot != null) sptRedPot.gameObject.SetActive(false);
			return;
		}
		object obj = JsonUtil.getMiniObject(SkillConfig.getConfig(), skillItem.skillID.ToString());
		//检测金币是否足够
		int coin = JsonUtil.getInt(obj, "money."+skillvo.skillLvl);
		int currentCoin = PlayerData.getInstance().data.moneyData.bind_coppper;
		//检测悟性是否足够
		int soul = JsonUtil.getInt(obj, "savvy."+skillvo.skillLvl);
		//检测等级需求是否满足
		int level = JsonUtil.getInt(obj, "useLvl."+skillvo.skillLvl);
		bool hasPot = currentCoin >= coin && SkillDataCenter.savvy >= soul && PlayerData.getInstance().data.lvl >= level;

		if (hasPot) {
			if (sptRedPot == null) {
				sptRedPot = UICreate.createUISprite(gameObject, "tipsIcon", 30, -30);
				sptRedPot.depth = skillItem.depth + 2;
			} else sptRedPot.gameObject.SetActive(true);
		} else {
			if (sptRedPot != null) sptRedPot.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Written by SetSkillID and read by Equip to decide whether an unequipped cell may be dragged.
	/// </summary>
	private bool isPassive = false;
	
	/// <summary>
	/// Release only acts if a drag lifted the icon; OnDropFinish runs after reparenting, so its y
	/// test is relative to this cell, and before the position reset would erase the drop point.
	/// </summary>
	private void OnSkillIconPress (GameObject go, bool isPress)
	{
		if (isPress) {
			AppFacade.getInstance().SendNotification("sSelectSkill", skillItem.skillID);
		}else if (myTran != null) {
			myTran.parent = transform;

			Destroy(panel);
			panel = null;
			NGUITools.MarkParentAsChanged(myTran.gameObject);

			OnDropFinish();

			myTran.localPosition = Vector3.zero;
			myTran = null;
		}
	}

	/// <summary>
	/// 拖曳技能图标
	/// </summary>
	private void OnSkillIconDrag (GameObject go, Vector2 delta)
	{
		// The first drag event lifts the icon: reparents it to SkillWindow.root, adds a UIPanel at
		// dragItemDepth so it draws above the list, and tells NGUI the parent changed.
		if (myTran == null) {
			myTran = skillItem.transform;
			if (index == 0) myTran.localPosition = new Vector3(0f,0f,-5f);
			myTran.parent = SkillWindow.root;
			panel = myTran.gameObject.AddComponent<UIPanel>();
			panel.depth = SkillConfig.dragItemDepth;
			NGUITools.MarkParentAsChanged(myTran.gameObject);
		}
		// Converts pixels to UI units: wider than 1.5 scales by height to 640, otherwise by width
		// to 1136; on 1920x1080 a 108 px move becomes 64 units.
		if ((float)Screen.width/Screen.height > 1.5f) myTran.localPosition += (Vector3)delta / Screen.height * 640f;
		else myTran.localPosition += (Vector3)delta / Screen.width * 1136f;
	}

	/// <summary>
	/// 拖曳完成
	/// </summary>
	private void OnDropFinish ()
	{
		// A slot dropped more than 90 units above its cell is cleared; otherwise the cell under
		// the drop decides: index 0 onto a slot fills it, slot onto slot swaps both, and drops
		// onto an index-0 cell do nothing.
		if (index != 0 && skillItem.transform.localPosition.y > 90f) {
			SetSkillID(0);
			SkillDataCenter.UpdateSchemeSkill(index, 0);
		} else {
			if (skillItem.collision == null) return;
			SkillItem s = skillItem.collision.GetComponent<SkillItem>();
			if (s == null) return;
			SkillListCell cl = s.transform.parent.GetComponent<SkillListCell>();
			if (cl == null) return;
			if (index == 0) {
				if (s.index != 0) {
					cl.SetSkillID(skillItem.skillID);
					SkillDataCenter.UpdateSchemeSkill(s.index, s.skillID);
				}
			} else {
				if (s.index != 0)	{
					// Saves the target's ID before cl.SetSkillID replaces it, so both cells can be
					// swapped.
					int cellSkillID = s.skillID;
					cl.SetSkillID(skillItem.skillID);
					SetSkillID(cellSkillID);
					SkillDataCenter.InterchangeSkill(index, s.index);
				}
			}
		}
	}

	/// <summary>
	/// Releases the two atlas backgrounds this cell created.
	/// </summary>
	private void OnDestroy () {
		if (skillType != null) {
			skillType.Clean();
			skillType = null;
		}
		if (bg != null) {
			bg.Clean();
			bg = null;
		}
	}

}
