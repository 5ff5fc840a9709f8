/*
 * A pet soul refining tab panel that shows three soul slots, the material and copper cost of one
 * refine, and an auto-buy checkbox whose gold cost comes from a separate server reply. init builds
 * the UI once and then raises the "sGetPetSoul" notification when a pet is selected. setSoulData
 * stores the incoming soul data and, 0.4 seconds later, delaySetData requests the cost, refreshes
 * the labels and pushes each soul's level and value into its slot. forgeSoulReturn reports each
 * refine result, and dispose tears down the slots, backgrounds and loaded effect resources.
 */
using Proto;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class PetForgeSoul : MonoBehaviour, ITabbed
{
	/// <summary>
	/// Created in createUI and hidden until moneyChange runs; its state mirrors
	/// MountAndPetDataCenter.petSoulAutoBuy.
	/// </summary>
	public CheckBox buySomething;

	/// <summary>
	/// Stays "0" until createUI reads the config; onBoxChange shows the gold cost only when it
	/// differs from "0".
	/// </summary>
	public string needID = "0"; // 所需道具ID

	public int needCount = 0; // 道具所需个数

	private PetSoulItem tianSoul; // 天灵
	private PetSoulItem diSoul; // 地灵
	private PetSoulItem mingSoul; // 命灵
	private GameObject content;
	/// <summary>
	/// Latest data from setSoulData; delaySetData reads it, so it must be set before that delayed
	/// call fires.
	/// </summary>
	private PetSoulVO thisPetSoulVO; // 宠物的灵性数据VO
	private UILabel desLab;
	private MoneyLabel copperLab; // 铜钱标签
	private Dictionary<string, object> soulData;
	private MoneyLabel moneylab;
	private UILabel moneyCost;
	/// <summary>
	/// Assigned only at the end of createUI, so getInstance returns null until the panel has been
	/// built once.
	/// </summary>
	private static PetForgeSoul instance;
	private PetMaterialPanel clickDescPanel;
	private UIAtlasSimpleBg bg01;
	private UIAtlasSimpleBg bg02;
	private UIAtlasSimpleBg bg03;
	private bool isWaiting = false;
	private bool isCreate = false;
	/// <summary>
	/// Server reply holding need_gold; it stays null until setPanelMoney receives it.
	/// </summary>
	public Proto51400152 needMoney;
	void Start()
	{
		gameObject.name = "PetForgeSoul";
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Builds the panel content under a child UIPanel one depth above CutePetWindow, so it draws
	/// over the window. The three soul slots differ only in effect colour, button text and x
	/// position (113, 345, 575), and each sits above one of the three pool backgrounds (x 115, 347,
	/// 577).
	/// </summary>
	private void createUI()
	{
		soulData = MountEvolutionConfig.getSoulConfig();
		content = UICreate.createGameObject(gameObject, 0, 0, 0); //他的父物体是容器内容 
		content.AddComponent<UIPanel>();
		content.GetComponent<UIPanel>().depth = CutePetWindow.depth + 1;
		content.transform.localPosition = new Vector3(0, 10.6f, 0);
		content.name = "soulDataUI";
		GameObject tian = new GameObject();
		tianSoul = tian.AddComponent<PetSoulItem>();
		tianSoul.loadSoulPoolEffect("GUI_chongWu_rongHe_blue", "blue");
		tian.transform.parent = content.transform;
		tianSoul.setBtnLabel(LanUtil.getValue("105402"));
		tian.transform.localPosition = new Vector3(113, -195, -1);
		tian.name = "tianSoul";
		tian.transform.localScale = new Vector3(1, 1, 1);

		GameObject di = new GameObject();
		diSoul = di.AddComponent<PetSoulItem>();
		diSoul.loadSoulPoolEffect("GUI_chongWu_rongHe_purple", "purple");
		di.transform.parent = content.transform;
		diSoul.setBtnLabel(LanUtil.getValue("105403"));
		di.transform.localPosition = new Vector3(345, -195, -1);
		di.name = "diSoul";
		di.transform.localScale = new Vector3(1, 1, 1);

		GameObject ming = new GameObject();
		mingSoul = ming.AddComponent<PetSoulItem>();
		mingSoul.loadSoulPoolEffect("GUI_chongWu_rongHe_red", "red");
		ming.transform.parent = content.transform;
		mingSoul.setBtnLabel(LanUtil.getValue("105404"));
		ming.transform.localPosition = new Vector3(575, -195, -1);
		ming.name = "mingSoul";
		ming.transform.localScale = new Vector3(1, 1, 1);
		desLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		desLab.alignment = NGUIText.Alignment.Left;
		desLab.transform.localPosition = new Vector3(50, -390, 0);
		desLab.effectStyle = UILabel.Effect.None;
		copperLab = UICreate.createMoneyLabel(content, 0, 275, -390, -0.01f);
		copperLab.setLabelEffct(UILabel.Effect.None);
		moneylab = UICreate.createMoneyLabel(content, 3, 380, -420, -0.01f);
		moneylab.setLabelEffct(UILabel.Effect.None);

		moneyCost = UICreate.createBlackLabel(content, LanUtil.getValue("105405"), 0, 0, 100, 30, 20);
		moneyCost.transform.localPosition = new Vector3(320, -420, 0);
		moneyCost.gameObject.SetActive(false);
		moneylab.gameObject.SetActive(false);
		buySomething = UICreate.createCheckBox(content, "checkbox", 0, 0);
		buySomething.setLabelEffect(UILabel.Effect.None);
		buySomething.name = "autoUseBox";
		buySomething.setLocation(25, -420, 0);
		buySomething.setText("[1A251B]" + LanUtil.getValue("105407") + "[-]");
		buySomething.gameObject.SetActive(false);
		buySomething.onStateChange = onBoxChange;

		// Reads the material id and count, then the copper cost, from the soul config by path.
		needID = JsonUtil.getString(soulData, "1.needDanMedicineID.0");
		needCount = JsonUtil.getInt(soulData, "1.needDanMedicine.0");
		desLab.text = "[1A251B]" + LanUtil.getValue("105406") + "[-]" + ToolUtil.makeMaterialString5(needID, needCount, desLab, 2, true);
		copperLab.setText(MoneyConfig.makeMoneyString2(JsonUtil.getInt(soulData, "1.needMoney.0"), 4, true));
		// Places the copper label 30 units after the end of the description. For example, with the
		// label at x 50 and a width of 200, it goes at x 280.
		float lastX = desLab.transform.localPosition.x + desLab.width + 30;
		copperLab.transform.localPosition = new Vector3(lastX, -390, 0);
		setNeedMoneyLabel();
		clickDescPanel = content.AddComponent<PetMaterialPanel>();
		clickDescPanel.setType(2);
		clickDescPanel.setVPositon(new Vector3(556, -405, 0));

		bg01 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "pool_bg", "uiatlas"), 115, -184, 220, 352, -1);
		bg02 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "pool_bg", "uiatlas"), 347, -184, 220, 352, -1);
		bg03 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "pool_bg", "uiatlas"), 577, -184, 220, 352, -1);
		isCreate = true;
		instance = this;
	}

	/// <summary>
	/// Stores the data at once but defers the UI refresh by 0.4 seconds through Unity's Invoke.
	/// </summary>
	public void setSoulData(PetSoulVO vo)
	{
		thisPetSoulVO = vo;
		if (gameObject == null)
			return;
		// Skips the delayed refresh when the game object is gone.
		Invoke("delaySetData", 0.4f);
	}

	public void delaySetData()
	{
		// Does nothing if the panel has been disposed or never built, because dispose nulls the
		// three slots.
		if (tianSoul == null || diSoul == null || mingSoul == null || gameObject == null)
			return;
		// needID must parse as an integer here; the value read from the config in createUI is
		// parsed each time.
		petUtils.requestMoney(int.Parse(needID), needCount, JsonUtil.getInt(soulData, "1.needMoney.0"));
		moneyChange();
		// The last argument selects the slot type: 1 for the first slot, 2 for the second, 3 for
		// the third. forgeSoulReturn switches on the same numbers.
		tianSoul.setSoul(thisPetSoulVO.sky_soul, thisPetSoulVO.sky_value, 1);
		diSoul.setSoul(thisPetSoulVO.earth_soul, thisPetSoulVO.earth_value, 2);
		mingSoul.setSoul(thisPetSoulVO.life_soul, thisPetSoulVO.life_value, 3);
	}

	/// <summary>
	/// Shows the checkbox, restores its saved state and rebuilds the cost labels. The gold cost
	/// labels are visible only while auto-buy is selected.
	/// </summary>
	public void moneyChange()
	{
		buySomething.gameObject.SetActive(true);
		buySomething.Selected = MountAndPetDataCenter.petSoulAutoBuy;
		desLab.text = "[1A251B]" + LanUtil.getValue("105406") + "[-]" + ToolUtil.makeMaterialString5(needID, needCount, desLab, 2, true);
		copperLab.setText(MoneyConfig.makeMoneyString2(JsonUtil.getInt(soulData, "1.needMoney.0"), 4, true));
		float lastX = desLab.transform.localPosition.x + desLab.width + 30;
		copperLab.transform.localPosition = new Vector3(lastX, -390, 0);
		setNeedMoneyLabel();
		moneyCost.gameObject.SetActive(buySomething.Selected);
		moneylab.gameObject.SetActive(buySomething.Selected);
	}

	/// <summary>
	/// Receives the gold cost reply and updates the gold label immediately.
	/// </summary>
	public void setPanelMoney(Proto51400152 data)
	{
		needMoney = data;
		setNeedMoneyLabel();
		
	}

	/// <summary>
	/// Does nothing until a gold cost reply has arrived, so the label keeps its previous text.
	/// </summary>
	private void setNeedMoneyLabel()
	{
		if (needMoney != null)
		{
			moneylab.setText(MoneyConfig.makeMoneyString2(needMoney.need_gold, 3, true));
		}
	}

	/// <summary>
	/// Saves the checkbox state to the shared data centre so it survives rebuilding the panel,
	/// where moneyChange restores it.
	/// </summary>
	private void onBoxChange(bool state)
	{
		setNeedMoneyLabel();
		MountAndPetDataCenter.petSoulAutoBuy = state;
		if (needID != "0")
		{
			moneyCost.gameObject.SetActive(buySomething.Selected);
			moneylab.gameObject.SetActive(buySomething.Selected);
		}
	}

	/// <summary>
	/// A refine_flag of 0 ends the effect flag, shows a message and recomputes the cost labels,
	/// because the description width may change. Any other flag shows a message for soul type 1, 2
	/// or 3 with refine_value appended; other types show nothing.
	/// </summary>
	public void forgeSoulReturn(PetSoulVO vo)
	{		
		if (vo.refine_flag == 0)
		{
			petUtils.isPlayingSoulEffect = false;
			OperateAlert.getInstance().show(LanUtil.getValue("105408"));
			setNeedMoneyLabel();
			desLab.text = "[1A251B]" + LanUtil.getValue("105406") + "[-]" + ToolUtil.makeMaterialString5(needID, needCount, desLab, 2, true);
			copperLab.setText(MoneyConfig.makeMoneyString2(JsonUtil.getInt(soulData, "1.needMoney.0"), 4, true));
			float lastX = desLab.transform.localPosition.x + desLab.width + 30;
			copperLab.transform.localPosition = new Vector3(lastX, -390, 0);
			return;
		}
		
		switch(vo.soul_type)
		{
		case 1:
			OperateAlert.getInstance().show(LanUtil.getValue("105409")+vo.refine_value);
			break;
		case 2:
			OperateAlert.getInstance().show(LanUtil.getValue("105410")+vo.refine_value);
			break;
		case 3:
			OperateAlert.getInstance().show(LanUtil.getValue("105411")+vo.refine_value);
			break;
		default:
				break;
		}
		
	}

	/// <summary>
	/// Clears each slot's level and previous value to -1 and destroys its effects. This runs before
	/// createUI, so on the first call the slots are still null and are skipped. The soul data
	/// request is sent only when a pet is selected.
	/// </summary>
	public void init()
	{
		petUtils.isPlayingSoulEffect = false;
		if (tianSoul != null)
		{
			tianSoul.currentLvl = -1;
			tianSoul.oldValue = -1;
			tianSoul.destroyEffectGo();
			tianSoul.destroyClickEffectGo();
			tianSoul.destroyFlyEffectGo();
		}
		
		if (diSoul != null)
		{
			diSoul.currentLvl = -1;
			diSoul.oldValue = -1;
			diSoul.destroyEffectGo();
			diSoul.destroyClickEffectGo();
			diSoul.destroyFlyEffectGo();
		}
		
		if (mingSoul != null)
		{
			mingSoul.currentLvl = -1;
			mingSoul.oldValue = -1;
			mingSoul.destroyEffectGo();
			mingSoul.destroyClickEffectGo();
			mingSoul.destroyFlyEffectGo();
		}
		if (!isCreate)
		{
			createUI();
		}
		
		if (MountAndPetDataCenter.currentSelectPet != 0)
		{
			AppFacade.getInstance().SendNotification("sGetPetSoul");
		}
	}

	public static PetForgeSoul getInstance()
	{
		return instance;
	}

	/// <summary>
	/// Resets the cost labels to zero, then resets and disposes the slots, the description panel
	/// and the backgrounds, nulling each one so that delaySetData and init skip them. Finally it
	/// unloads the refine and fuse effect resources.
	/// </summary>
	public void dispose()
	{
		petUtils.isPlayingSoulEffect = false;
		StopCoroutine("delaySetData");
		if (mingSoul != null)
		{
			// The null check on one slot stands in for the whole UI having been built, since the
			// labels are created together with the slots.
			desLab.text = "[1A251B]" + LanUtil.getValue("105412") + "[-]" + MoneyConfig.makeMoneyString(0, 1, true);
			moneylab.setText(MoneyConfig.makeMoneyString2(0, 3, true));
		}
		if (tianSoul != null)
		{
			tianSoul.resetData();
			diSoul.resetData();
			mingSoul.resetData();
		}
		
		if (tianSoul != null)
		{
			tianSoul.dispose();
			tianSoul = null;
		}
		if (diSoul != null)
		{
			diSoul.dispose();
			diSoul = null;
		}
		if (mingSoul != null)
		{
			mingSoul.dispose();
			mingSoul = null;
		}
		if (clickDescPanel != null)
		{
			clickDescPanel.dispose();
			clickDescPanel = null;
		}
		
		if (bg01 != null)
		{
			bg01.Clean();
			bg01 = null;
		}
		if (bg02 != null)
		{
			bg02.Clean();
			bg02 = null;
		}
		if (bg03 != null)
		{
			bg03.Clean();
			bg03 = null;
		}
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongWu_jingLian_blue", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongwu_jinglian_prp", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongWu_jingLian_red", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongWu_rongHe_red", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongWu_rongHe_purple", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongWu_rongHe_blue", "effects/petMount"));
	}

	/// <summary>
	/// Returns true whether or not createUI has run; the isCreate field tracks the real build
	/// state.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}

	public string getTitle()
	{
		return LanUtil.getValue("105413");
	}

	/// <summary>
	/// A fixed identifier that matches the name Start gives the game object.
	/// </summary>
	public string getEnglishTitle()
	{
		return "PetForgeSoul";
	}
}
