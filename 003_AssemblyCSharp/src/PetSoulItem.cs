/*
 * Drives one pet soul slot: eight star sprites, a value/threshold label, a stat label, a pool fill
 * effect and a forge button. OnStart builds the widgets. After that, setSoul is called with each
 * new level, value and type: it fills the labels from the soul config and, once a previous value
 * exists, plays either a short click effect (same level) or a chained level-up sequence (new
 * level). That sequence runs through load callbacks and Invoke timers (level-up effect, fly
 * motion, star burst) and then redraws the stars. petUtils.isPlayingSoulEffect is raised while
 * effects play and lowered by delaySetEnable, either at the end of the chain or by a timeout. The
 * forge button sends sUpdatePetSoul with the last type, and dispose releases the widgets, effects
 * and loaded bundles.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using AssemblyCSharp;


public class PetSoulItem : BasePanel
{
	/// <summary>
	/// -1 means setSoul has not run yet: setSoul then draws the stars at once instead of animating,
	/// and stopAudioEffectHandler skips redrawing them.
	/// </summary>
	public int currentLvl = -1;
	/// <summary>
	/// OnStart fills this with ten names: indices 0-4 are fly motions and 5-9 the matching star
	/// effects, one pair per tier of eight levels. dispose releases every one.
	/// </summary>
	List<string> starFlyEffectName = new List<string>();
	UILabel titleText = null;
	string strTitle = "";
	/// <summary>
	/// Star atlas name; setBtnLabel can switch it, and OnStart builds backstarts from whatever
	/// value it holds at that moment.
	/// </summary>
	string startUrl = "bluepoint";		//默认蓝色
	/// <summary>
	/// Level-up effect loaded by setSoul when the level changes; the same string is the asset name
	/// inside its bundle.
	/// </summary>
	string effectName = "GUI_lianHun_super";

	private UIAtlasSimpleBg soulSprite = null;
	private UIAtlasSimpleBg backstarts = null;
	private UISprite coverBg = null;
	private UILabel propertyLab = null;
	private UILabel scheduleLab = null;
	private Button forgeBtn;
	/// <summary>
	/// Last value passed to setSoul; it stays -1 until the first call, so that call never counts as
	/// a change and plays no effect.
	/// </summary>
	public int oldValue = -1;
	/// <summary>
	/// Soul config read in OnStart; setSoul reads the next threshold under keys such as
	/// "5.nextSoulValue.0".
	/// </summary>
	private Dictionary<string, object> dataObj;
	private List<UISprite> listStar;
	/// <summary>
	/// Type from the latest setSoul call; both forge paths send it with sUpdatePetSoul.
	/// </summary>
	private int thisType;
	/// <summary>
	/// Parent of the eight stars, placed at (-75, 135). The fly and star effects are parented here
	/// so their positions share the stars' coordinates.
	/// </summary>
	private GameObject content;
	public GameObject updateEffectGo = null;
	public GameObject poolEffectGo = null;
	/// <summary>
	/// Carries its own UIPanel, so the atlases, title and cover draw with their own depth and
	/// render queue.
	/// </summary>
	private GameObject bggameObject = null;
	private GameObject flyEffectGo = null;
	private GameObject starEffectGo = null;
	private GameObject buttonEffectGo = null;

	/// <summary>
	/// Chosen per type by setSoul; it stays empty until setSoul has run.
	/// </summary>
	private string clickEffectName = "";
	private GameObject clickEffectGo = null;

	string btnLabelStr = "";
	/// <summary>
	/// Each destroy helper destroys its object and nulls the field, so the null checks elsewhere
	/// know to reload or skip it.
	/// </summary>
	public void destroyEffectGo()
	{
		if (updateEffectGo != null)
		{
			GameObject.Destroy(updateEffectGo);
			updateEffectGo = null;
		}
	}
	public void destroyClickEffectGo()
	{
		if (clickEffectGo != null)
		{
			GameObject.Destroy(clickEffectGo);
			clickEffectGo = null;
		}
	}
	public void destroyFlyEffectGo()
	{
		// Pending timer steps dereference flyEffectGo and starEffectGo, so they are cancelled
		// before those objects are destroyed.
		CancelInvoke("delayFlyToStar");
		CancelInvoke("delayShowStar");
		CancelInvoke("delayHideStar");
		if (flyEffectGo != null)
		{
			iTween.Stop(flyEffectGo);
			GameObject.Destroy(flyEffectGo);
			flyEffectGo = null;
		}
		if (starEffectGo != null)
		{
			GameObject.Destroy(starEffectGo);
			starEffectGo = null;
		}
	}
	public void destroyPoolEffectGo()
	{
		if (poolEffectGo != null)
		{
			GameObject.Destroy(poolEffectGo);
			poolEffectGo = null;
		}
	}
	public void destroyBggameObject()
	{
		if (bggameObject != null)
		{
			GameObject.Destroy(bggameObject);
			bggameObject = null;
		}
	}

	/// <summary>
	/// Tears down in a set order: timers first so no delayed step runs on destroyed objects, then
	/// atlases and effects, then every effect bundle this item may have loaded.
	/// </summary>
	public void dispose()
	{
		CancelInvoke("delayFlyToStar");
		CancelInvoke("delayShowStar");
		CancelInvoke("delayHideStar");
		CancelInvoke("delaySetEnable");
		if (soulSprite != null)
		{
			soulSprite.Clean();
			soulSprite = null;
		}
		if (backstarts != null)
		{
			backstarts.Clean();
			backstarts = null;
		}
		coverBg = null;
		destroyEffectGo();
		destroyPoolEffectGo();
		destroyBggameObject();

		destroyClickEffectGo();
		destroyFlyEffectGo();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(clickEffectName, "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectName, "effects/petMount"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_buttonHLight_Small", "effects/petMount"));
		for (int i = 0; i < starFlyEffectName.Count; i++)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(starFlyEffectName[i], "effects/petMount"));
		}
		starFlyEffectName.Clear();
	}

	/// <summary>
	/// Stores the title even before OnStart, so the label is created with it later.
	/// </summary>
	private void setTitle(string v)
	{
		strTitle = v;

		if (titleText != null)
		{
			titleText.text = strTitle;
		}
	}

	/// <summary>
	/// Clears the playing flag and fills the effect list. Widgets kept across runs (background
	/// panel, atlases, title, cover) are created only if missing. The content row, labels, eight
	/// stars and button are created on every run.
	/// </summary>
	protected override void OnStart()
	{
		petUtils.isPlayingSoulEffect = false;
		starFlyEffectName.Clear();
		starFlyEffectName.Add("GUI_greenPointMotion");
		starFlyEffectName.Add("GUI_bluePointMotion");
		starFlyEffectName.Add("GUI_purplePointMotion");
		starFlyEffectName.Add("GUI_orangePointMotion");
		starFlyEffectName.Add("GUI_redPointMotion");
		starFlyEffectName.Add("GUI_chongWu_jingLian_green");
		starFlyEffectName.Add("GUI_chongWu_jingLian_blue");
		starFlyEffectName.Add("GUI_chongWu_jingLian_purple");
		starFlyEffectName.Add("GUI_chongWu_jingLian_yellow");
		starFlyEffectName.Add("GUI_chongWu_jingLian_red");

		if (bggameObject == null)
		{
			bggameObject = UICreate.createGameObject(gameObject, 0, 0, 0);
			bggameObject.name = "bggameObject";
			UIPanel currentUIPanel = bggameObject.AddComponent<UIPanel>();
			// Draws one above the pet window depth, with its render queue starting at 3101.
			currentUIPanel.depth = CutePetWindow.depth + 1;
			currentUIPanel.renderQueue = UIPanel.RenderQueue.StartAt;
			currentUIPanel.startingRenderQueue = 3101;
		}

		if (backstarts == null)
		{
			backstarts = UICreate.createUIAtlasSimpleBg(bggameObject, UrlManager.ModuleAtlasPath("pet", startUrl, "uiatlas"), 0, 0, 138, 146);
			backstarts.setDepth(1);
		}

		if (soulSprite == null)
		{
			soulSprite = UICreate.createUIAtlasSimpleBg(bggameObject, UrlManager.ModuleAtlasPath("pet", "poolBg", "uiatlas"), 0, 0, 215, 350);
			soulSprite.setDepth(1);
		}

		if (titleText == null)
		{
			titleText = UICreate.createColorLabel(bggameObject, strTitle, 0, 150, 100, 30, 20);
			titleText.pivot = UIWidget.Pivot.Center;
			titleText.overflowMethod = UILabel.Overflow.ShrinkContent;
			titleText.alignment = NGUIText.Alignment.Center;
			titleText.depth = 2;
			titleText.gameObject.transform.localPosition = new Vector3(0, 150, 0.0f);
			titleText.SetDimensions(95, 20);
			titleText.name = "titleText";
		}

		if (coverBg == null)
		{
			coverBg = UICreate.createUISprite(bggameObject, "defaultBaseboard2", 0, -190, null, null);
			coverBg.SetDimensions(176, 100);
			coverBg.type = UISprite.Type.Tiled;
		}

		content = UICreate.createGameObject(gameObject, 0, 0, 0);
		content.transform.localPosition = new Vector3(-75, 135, 0);

		listStar = new List<UISprite>();
		dataObj = MountEvolutionConfig.getSoulConfig();
		scheduleLab = UICreate.createLabel(gameObject, "0/100", 0, 0, 100, 30, 20);
		scheduleLab.pivot = UIWidget.Pivot.Center;
		scheduleLab.depth = 2;
		scheduleLab.transform.localPosition = new Vector3(0, -50, 0);

		propertyLab = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		propertyLab.pivot = UIWidget.Pivot.Top;
		propertyLab.transform.localPosition = new Vector3(0, 110, 0);

		// Eight stars 19 units apart from x 0, all showing petSoulStar0 until setStarIcon runs.
		for (int i = 0; i < 8; i++)
		{
			UISlicedSprite star = NGUITools.AddWidget<UISlicedSprite>(content);
			star.depth = 1;
			star.pivot = UIWidget.Pivot.TopLeft;
			star.name = "Tempfeather" + i;
			star.atlas = MyUISettings.atlas;
			star.spriteName = "petSoulStar0";
			star.transform.localScale = new Vector3(18, 17, -0.01f);
			star.transform.localPosition = new Vector3(19 * i, 0, -0.01f);
			listStar.Add(star);
		}

		forgeBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 24);
		// Uses a label stored earlier by setBtnLabel, otherwise the default text.
		forgeBtn.setText(btnLabelStr == "" ? LanUtil.getValue("105413") : btnLabelStr);
		forgeBtn.setLocation(0, -135, -10);
		forgeBtn.setSize(104, 52);
		forgeBtn.name = "forgeBtn";
		forgeBtn.onClick = sendForgeHandler;
		forgeBtn.setDepth(2);

		transform.localScale = Vector3.one;
		checkNewBie();
	}

	private void checkNewBie()
	{
		// Only the object named tianSoul takes part in the newbie guide, which points at its forge
		// button.
		if (gameObject.name == "tianSoul")
		{
			if (NewBieUtil.IsGuiding())
				NewBieUtil.ShowGuiding(forgeBtn, NewBieUtil.GuideOver);
		}
	}

	/// <summary>
	/// Interrupts any running effect: cancels all timers, including the fallback, and stops the
	/// three sounds. It then snaps the stars to currentLvl, so a cut-short level-up still shows the
	/// right count, and destroys the effects.
	/// </summary>
	private void stopAudioEffectHandler()
	{
		CancelInvoke("delayFlyToStar");
		CancelInvoke("delayShowStar");
		CancelInvoke("delayHideStar");
		CancelInvoke("delaySetEnable");

		AudioManager.stop("pet_forge");
		AudioManager.stop("pet_soulup");
		AudioManager.stop("pet_forge_star");

		if (currentLvl != -1)
		{
			setStarIcon(currentLvl);
		}

		destroyEffectGo();
		destroyClickEffectGo();
		destroyFlyEffectGo();
	}

	/// <summary>
	/// With no pet selected (id 0) it warns and stops. Otherwise it cuts current effects, then
	/// sends at once with auto-buy 1 if auto-buy is ticked. If gold is needed, it asks first and
	/// yesHandler sends on confirm. In every other case it sends with auto-buy 0.
	/// </summary>
	private void sendForgeHandler(GameObject go)
	{
		if (MountAndPetDataCenter.currentSelectPet == 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("105414"));
			return;
		}

		stopAudioEffectHandler();
		if (PetForgeSoul.getInstance().buySomething.Selected == true)
		{
			yesHandler();
		}
		else
		{
			if (PetForgeSoul.getInstance().needMoney != null && PetForgeSoul.getInstance().needMoney.need_gold > 0)
			{
				MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("105495"), PetForgeSoul.getInstance().needMoney.need_gold), yesHandler, LanUtil.getValue("105494"));
			}
			else
			{
				MountAndPetDataCenter.petForgeSoulAutoBuy = 0;  //不自动购买
				AppFacade.getInstance().SendNotification("sUpdatePetSoul", thisType);
			}
		}
	}

	/// <summary>
	/// Raises the playing flag, sets auto-buy to 1 and sends the forge request with the current
	/// type.
	/// </summary>
	private void yesHandler()
	{
		petUtils.isPlayingSoulEffect = true;
		MountAndPetDataCenter.petForgeSoulAutoBuy = 1;  //自动购买
		AppFacade.getInstance().SendNotification("sUpdatePetSoul", thisType);
	}

	/// <summary>
	/// showAnimal is true only when a previous value exists and the new value differs from it, so
	/// repeating the same value plays nothing.
	/// </summary>
	public void setSoul(int lvl, int value, int type)
	{
		bool showAnimal = false;
		// 试用值为 -1 时初始化数据值
		if (oldValue != -1)
		{
			showAnimal = oldValue != value;
		}
		oldValue = value;
		thisType = type;

		string labelName = "";
		// The type picks the stat label, the threshold index and the click effect colour:
		// INTELLIGENCE uses index 0 and blue, WAIGONG uses index 1 and purple, any other type uses
		// index 2 and red.
		switch (type)
		{
			case (int)enums.PET_EXERCISE_SELECT_TYPE.PESLT_INTELLIGENCE:
				propertyLab.text = LanUtil.getValue("105419") + value;
				labelName = JsonUtil.getString(dataObj, lvl + ".nextSoulValue.0");
				clickEffectName = "GUI_lianHun_blue";
				break;
			case (int)enums.PET_EXERCISE_SELECT_TYPE.PESLT_WAIGONG:
				propertyLab.text = LanUtil.getValue("105420") + value;
				labelName = JsonUtil.getString(dataObj, lvl + ".nextSoulValue.1");
				clickEffectName = "GUI_lianHun_purple";
				break;
			default:
				propertyLab.text = LanUtil.getValue("105421") + value;
				labelName = JsonUtil.getString(dataObj, lvl + ".nextSoulValue.2");
				clickEffectName = "GUI_lianHun_red";
				break;
		}
		scheduleLab.text = value + "/" + labelName;
		if (currentLvl != -1 && showAnimal == true)
		{
			// On a new level it hides the click effect, plays the level-up sound and starts the
			// load chain carrying lvl. On the same level it replays the click effect, loading it
			// on first use.
			if (currentLvl != lvl)
			{
				if (clickEffectGo != null)
				{
					clickEffectGo.SetActive(false);
				}

				AudioUtil.playPetSoulUp();
				petUtils.isPlayingSoulEffect = true;

				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName, "effects/petMount"), loadEffectComplete, lvl);

				// Fallback that clears the flag after 10 s if the chain never reaches
				// delayHideStar, which cancels it.
				Invoke("delaySetEnable", 10);
			}
			else
			{
				if (clickEffectGo == null)
				{
					LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(clickEffectName, "effects/petMount"), loadClickEffectComplete, null);
				}
				else
				{
					clickEffectGo.SetActive(false);
					// Turning it off then on restarts the effect from its start.
					clickEffectGo.SetActive(true);
					AudioManager.play("pet_forge");
				}

				Invoke("delaySetEnable", 1);
			}
		}
		// Maps value/threshold onto a pool height from -110 (empty) to -10 (full). For example,
		// value 30 against "60" gives 0.5 * 100 - 110 = -60.
		float poolYInit = (float)value / (float)System.Convert.ToInt32(labelName) * 100 - 110;
		if (poolEffectGo != null)
			poolEffectGo.transform.localPosition = new Vector3(poolEffectGo.transform.localPosition.x, poolYInit, 0);
		// Only the first call draws the stars here. Later level changes are drawn by delayShowStar
		// after the flight, or by stopAudioEffectHandler when interrupted.
		if (currentLvl == -1)
		{
			setStarIcon(lvl);
		}
		currentLvl = lvl;
	}

	private void loadButtonEffectComplete(LoadParam param)
	{
		// Returns when OnStart has not yet created the button.
		if (forgeBtn == null)
			return;
		buttonEffectGo = Object.Instantiate(param.assetbundle.Load("GUI_buttonHLight_Small")) as GameObject;
		buttonEffectGo.transform.parent = forgeBtn.transform;
		buttonEffectGo.transform.localScale = new Vector3(1.0f, 1.2f, 1.0f);
		buttonEffectGo.transform.eulerAngles = new Vector3(45, 180, 180);
		buttonEffectGo.transform.localPosition = new Vector3(0, 2, 0);
		// If the child "plane 1" exists, it gets a MeshRenderer (added if missing) and a named
		// shader.
		Transform childEffectTran = buttonEffectGo.transform.Find("plane 1");
		if (childEffectTran != null)
		{
			GameObject childEffectGo = childEffectTran.gameObject;
			MeshRenderer meshRr = childEffectGo.GetComponent<MeshRenderer>();
			if (meshRr == null)
			{
				meshRr = childEffectGo.AddComponent<MeshRenderer>();
			}
			meshRr.renderer.material.shader = Shader.Find("Custom/Particles/Alpha Blended_4k");
		}
	}

	// 设置星星图标
	private void setStarIcon(int lvl)
	{
		// lvl % 8 stars take tier lvl / 8 + 1 and the rest take tier lvl / 8. For example, lvl 10
		// gives two petSoulStar2 and six petSoulStar1, lvl 16 gives all eight petSoulStar2, and
		// lvl 0 leaves all at petSoulStar0.
		string starSpriteName = "petSoulStar";
		for (int i = 0; i < 8; i++)
		{
			if (i < lvl % 8)
			{
				listStar[i].spriteName = starSpriteName + (lvl / 8 + 1);
			}
			else
			{
				listStar[i].spriteName = starSpriteName + (lvl / 8);
			}
		}
	}

	/// <summary>
	/// Lowers the shared flag; it is reached by the timers set in setSoul or called directly by
	/// delayHideStar.
	/// </summary>
	private void delaySetEnable()
	{
		petUtils.isPlayingSoulEffect = false;
	}



	/// <summary>
	/// Loads the pool fill effect, passing its name on as the asset to pick, plus the highlight
	/// shown on the forge button.
	/// </summary>
	public void loadSoulPoolEffect(string effectName, string bgName)
	{
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName, "effects/petMount"), poolEffectComplete, effectName);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_buttonHLight_Small", "effects/petMount"), loadButtonEffectComplete, null);
	}

	private void poolEffectComplete(LoadParam param)
	{
		// Replaces any earlier pool effect and starts it at y -110, the empty height of the
		// setSoul formula, until the next setSoul moves it.
		destroyPoolEffectGo();
		string effectName = (string)param.customParam;
		poolEffectGo = Object.Instantiate(param.assetbundle.Load(effectName)) as GameObject;
		poolEffectGo.transform.parent = transform;
		poolEffectGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		poolEffectGo.transform.eulerAngles = new Vector3(0, 0, 0);
		poolEffectGo.transform.localPosition = new Vector3(0, -110, 0);
		EffectUitl.resetShader(poolEffectGo.transform);
		LoadManager.getInstance().removeResource(param.url);
	}

	private void loadClickEffectComplete(LoadParam param)
	{
		// Replaces any earlier click effect and places it at (0, -20). The forge sound plays here
		// only on a fresh load; setSoul plays it when reusing the effect.
		destroyClickEffectGo();
		clickEffectGo = Object.Instantiate(param.assetbundle.Load(clickEffectName)) as GameObject;
		clickEffectGo.name = "clickEffectGo";
		clickEffectGo.transform.parent = transform;
		clickEffectGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		clickEffectGo.transform.eulerAngles = new Vector3(0, 0, 0);
		clickEffectGo.transform.localPosition = new Vector3(0, -20, 0);
		LoadManager.getInstance().removeResource(param.url);
		AudioManager.play("pet_forge");
	}

	private void loadEffectComplete(LoadParam param)
	{
		// Places the level-up effect at (0, -20), then passes lvl on to load the matching fly
		// motion.
		destroyEffectGo();
		updateEffectGo = Object.Instantiate(param.assetbundle.Load(effectName)) as GameObject;
		updateEffectGo.name = "updateEffectGo";
		updateEffectGo.transform.parent = transform;
		updateEffectGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		updateEffectGo.transform.eulerAngles = new Vector3(0, 0, 0);
		updateEffectGo.transform.localPosition = new Vector3(0, -20, 0);
		LoadManager.getInstance().removeResource(param.url);
		EffectUitl.resetShader(updateEffectGo.transform);

		int lvl = (int)param.customParam;
		// The first five names are fly motions, one per tier of eight levels. (lvl - 1) / 8 picks
		// the tier of the star just lit, so a full row stays in its own tier.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(starFlyEffectName[(lvl - 1) / 8], "effects/petMount"), loadFlyEffectComplete, lvl);
	}

	private void loadFlyEffectComplete(LoadParam param)
	{
		int lvl = (int)param.customParam;
		// The fly motion starts hidden at (80, -140) inside content until delayFlyToStar shows it.
		// For example, lvl 9 loads index 1 here and index 6 in the next step.
		destroyFlyEffectGo();
		flyEffectGo = Object.Instantiate(param.assetbundle.Load(starFlyEffectName[(lvl - 1) / 8])) as GameObject;
		flyEffectGo.name = "flyEffectGo";
		flyEffectGo.SetActive(false);
		flyEffectGo.transform.parent = content.transform;
		flyEffectGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		flyEffectGo.transform.eulerAngles = new Vector3(0, 0, 0);
		flyEffectGo.transform.localPosition = new Vector3(80, -140, 0);
		LoadManager.getInstance().removeResource(param.url);
		EffectUitl.resetShader(flyEffectGo.transform);

		// Entries 5-9 are the star effects matching the fly motions at 0-4, so (lvl - 1) / 8 + 5
		// pairs each motion with its star effect of the same colour.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(starFlyEffectName[(lvl - 1) / 8 + 5], "effects/petMount"), loadStarEffectComplete, lvl);
	}

	private void loadStarEffectComplete(LoadParam param)
	{
		int lvl = (int)param.customParam;
		if (starEffectGo != null)
		{
			Object.Destroy(starEffectGo);
			starEffectGo = null;
		}
		starEffectGo = Object.Instantiate(param.assetbundle.Load(starFlyEffectName[(lvl - 1) / 8 + 5], typeof(GameObject))) as GameObject;
		starEffectGo.name = "starEffectGo";
		starEffectGo.SetActive(false);
		starEffectGo.transform.parent = content.transform;
		starEffectGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		starEffectGo.transform.eulerAngles = new Vector3(0, 0, 0);
		// Finds the index of the star just lit: currentLvl 9 gives 1 - 1 = 0, and 16 gives 0,
		// mapped to 8, then 7, the last star.
		int thatCurrentLvl = currentLvl % 8;
		if (thatCurrentLvl == 0)
			thatCurrentLvl = 8;
		thatCurrentLvl = thatCurrentLvl - 1;
		starEffectGo.transform.localPosition = listStar[thatCurrentLvl].transform.localPosition + new Vector3(7, -10, 0);
		EffectUitl.resetShader(starEffectGo.transform);

		LoadManager.getInstance().removeResource(param.url);
		// Leaves the level-up effect showing for 1.8 s before the flight starts.
		Invoke("delayFlyToStar", 1.8f);
	}

	/// <summary>
	/// Swaps the level-up effect for the fly motion and tweens it in content's local space over 2 s
	/// to the lit star; delayShowStar fires after the same 2 s.
	/// </summary>
	private void delayFlyToStar()
	{
		updateEffectGo.SetActive(false);
		flyEffectGo.SetActive(true);

		Hashtable ht = new Hashtable(); ;
		ht.Add("time", 2f);
		ht.Add("islocal", true);
		int thatCurrentLvl = currentLvl % 8;
		if (thatCurrentLvl == 0)
			thatCurrentLvl = 8;
		thatCurrentLvl = thatCurrentLvl - 1;
		ht.Add("position", listStar[thatCurrentLvl].transform.localPosition + new Vector3(8, -12, 0));

		iTween.MoveTo(flyEffectGo, ht);
		Invoke("delayShowStar", 2);
	}

	private void delayShowStar()
	{
		// Stops the tween, shows the star burst with its sound, and redraws the icons for
		// currentLvl; the burst hides after 1.5 s.
		iTween.Stop(flyEffectGo);
		flyEffectGo.SetActive(false);
		starEffectGo.SetActive(true);
		AudioManager.play("pet_forge_star");
		Invoke("delayHideStar", 1.5f);
		setStarIcon(currentLvl);
	}

	private void delayHideStar()
	{
		// End of the chain: cancels the 10 s fallback and lowers the flag at once.
		CancelInvoke("delaySetEnable");
		starEffectGo.SetActive(false);
		delaySetEnable();
	}

	/// <summary>
	/// Hides the effects without destroying them, so the next setSoul can reactivate the click
	/// effect.
	/// </summary>
	public void resetData()
	{
		if (updateEffectGo != null)
		{
			updateEffectGo.SetActive(false);
		}

		if (clickEffectGo != null)
		{
			clickEffectGo.SetActive(false);
		}
	}

	public void setBtnLabel(string labelStr)
	{
		// The button text always comes from key 110248, whatever labelStr is. labelStr becomes the
		// title, and if it matches one of three localized names it picks the blue, purple or red
		// star atlas; otherwise startUrl keeps its value. All three are stored so that OnStart
		// uses them if it runs later.
		btnLabelStr = LanUtil.getValue(110248);
		if (forgeBtn != null)
		{
			forgeBtn.setText(btnLabelStr);
		}

		setTitle(labelStr);

		if (labelStr == LanUtil.getValue(110249)) startUrl = "bluepoint";
		if (labelStr == LanUtil.getValue(110250)) startUrl = "purplepoint";
		if (labelStr == LanUtil.getValue(110251)) startUrl = "redpoint";
		if (backstarts != null) backstarts.Url = UrlManager.ModuleAtlasPath("pet", startUrl, "uiatlas");
	}

}
