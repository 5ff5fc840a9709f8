/*
 * Shows the in-dungeon status panel: scene name, wave counter, a countdown, the protected NPC's
 * health, and three selectable icons. Start loads the fuben atlas asynchronously, and initUI
 * builds every widget only when that load completes. Before then, setData, updateBlood and
 * UpdatePuppet park their values in strHp, puppetList and puppetIsFirst, and initUI or initBg
 * applies them once the widgets exist. The countdown is driven by onFresh through TimeManager,
 * started by setData or startTimer and removed by stopTimer. Both onFresh and checkAtlas repair
 * the panel by borrowing FubenStarPanel's atlas when this panel's own atlas texture is gone.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class TaiXuInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently constructed panel; OnDestroy clears it.
    /// </summary>
    public static TaiXuInfoPanel instance;
    private const int ICON_NUM = 3;

    private UILabel lblName;
    private UILabel lblBo;
    private UILabel lblLeftTime;
    private UILabel lblFlag;
    private UISprite bg;
    private UISprite taskbg;
    private UISprite bg1;
    private UISprite tipText;
    private int maxHp = 0;
    private int wave = 0;
    /// <summary>
    /// The three icon sprites; index i is also stored as the GameObject name so onClick can parse
    /// it back.
    /// </summary>
    private UISprite[] iconList;
    private GameObject guideEffect;

    private UIAtlas atlas;

    private UISprite titleBg;

    private GameObject arrowEffect;
    private List<int> puppetList;
    /// <summary>
    /// Buffered UpdatePuppet arguments, held when data arrives before initBg has created iconList.
    /// </summary>
    private int puppetIsFirst;

    public TaiXuInfoPanel()
        : base()
    {
        instance = this;
    }

    private void Start()
    {
        this.Invoke("Delay", 0.5f);
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);

        if (FuBenUtil.isGuiding)
        {
            FuBenUtil.isGuiding = false;

            // The direction arrow is created at most once per guide, because isGuiding is reset
            // first; updateBlood, onFresh and OnDestroy remove it.
            arrowEffect = UICreate.createEffect(DataUtils.getMainUIGo, UrlManager.ModelPath("fangXiang", "effects"), 220, 50).gameObject;
            arrowEffect.transform.Rotate(45, 90, 270);
        }
    }

    private void Delay()
    {
    }

    /// <summary>
    /// Requires atlas to be set, so it only runs from initUI.
    /// </summary>
    private void initBg()
    {
        bg = UICreate.createUISprite(gameObject, "fuben_titile_bg", -6, 48, null, atlas);
		bg.SetDimensions(200, 276, 1f);
        titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1, 158);
        titleBg.SetDimensions(216, 31, 1);
        titleBg.type = UIBasicSprite.Type.Sliced;
        bg.depth = -1;

        iconList = new UISprite[ICON_NUM];
        for (int i = 0; i < ICON_NUM; i++)
        {
            iconList[i] = UICreate.createUISprite(gameObject, "fazhen_icon" + (i + 1), -65 + i * 65, -51, onClick, atlas);
            iconList[i].depth = 1;
            // Grey tint (144/255 per channel) marks an icon as inactive; the collider is disabled
            // with it, so grey icons ignore clicks until UpdatePuppet activates them.
            iconList[i].color = new Color(144f/255, 144f/255, 144f/255);
			iconList[i].name = i.ToString();
			iconList[i].gameObject.collider.enabled = false;
        }
        // Replays puppet data that arrived before the icons existed.
        if (puppetList != null)
        {
            UpdatePuppet(puppetList, puppetIsFirst);
        }
    }

    private void initUI(LoadParam param)
    {
        atlas = param.uiatlas;
        initBg();

        int sceneId = PlayerData.getInstance().data.sceneId;
        // These two scene ids show 6 waves; every other scene keeps the default of 20.
        if (sceneId == 20531 || sceneId == 20131)
            totalWave = 6;

        lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, 158, 0);
        lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");

        lblBo = UICreate.createLabel(gameObject, LanUtil.getValue("102367") + wave + "/" + totalWave, -81, 72, 100, 30, 20);
        lblBo.color = new Color(49f / 255, 221f / 255, 101f / 255);

        lblLeftTime = UICreate.createLabel(gameObject, LanUtil.getValue("102303"), -81, 47, 100, 30, 20);
        lblLeftTime.color = new Color(49f / 255, 221f / 255, 101f / 255);

        // strHp holds either the default text or a health string cached by setData or updateBlood
        // before this label existed.
        lblFlag = UICreate.createLabel(gameObject, strHp, -81, 22, 100, 30, 20);
        lblFlag.color = new Color(49f / 255, 221f / 255, 101f / 255);
    }

    int leftCount = 0;
    int total = 1;
    int totalWave = 20;
    string strHp = LanUtil.getValue("102368");

    /// <summary>
    /// Stores the countdown and total seconds, then refreshes the wave and health texts (or caches
    /// the health text), starts the countdown if time remains, and updates the icons.
    /// </summary>
    public void setData(Proto50400903 data)
    {
        leftCount = data.left_sec;
        total = data.total_sec;

        string str = "";
        int i = 0, len = data.monster_rec.Count;
        ProtoMonster item;
        for (i = 0; i < len; i++)
        {
            item = data.monster_rec[i];
            str = LanUtil.getValue("102369") + item.left_amount;
        }

        maxHp = data.protect_npc_maxblood;
        wave = data.current_wave;
        // lblBo and lblFlag are created together in initUI, so checking one covers both.
        if (lblBo != null)
        {
            lblBo.text = LanUtil.getValue("102370") + data.current_wave + "/" + totalWave;
            lblFlag.text = string.Format(LanUtil.getValue("102371"), data.protect_npc_blood, maxHp);
        }
        else
        {
            strHp = string.Format(LanUtil.getValue("102371"), data.protect_npc_blood, maxHp);
        }
        if (leftCount > 0)
            TimeManager.add(onFresh);

        UpdatePuppet(data.puppet_list, data.is_first_script);
    }
	
	
	/// <summary>
	/// Consumes one active icon: it removes the selected overlay child, greys the icon and disables
	/// it, then sends "sFubenZhenFa" with a 1-based index (icon 0 sends 1).
	/// </summary>
	void onClick(GameObject g)
	{
        AudioUtil.playClickBtnSound();
		int index = int.Parse(g.name);
		Destroy(iconList[index].transform.GetChild(0).gameObject);
		iconList[index].color = new Color(144f/255, 144f/255, 144f/255);
		iconList[index].gameObject.collider.enabled = false;
		AppFacade.getInstance().SendNotification("sFubenZhenFa", index + 1);
        this.DestroyGuideEffect();
	}

    public void DestroyGuideEffect()
    {
        if (guideEffect != null)
        {
            Destroy(guideEffect);
            guideEffect = null;
        }
    }

    /// <summary>
    /// puppet_list is read at indices 0 to 2, so it must hold at least three entries; a value of 1
    /// activates that icon.
    /// </summary>
    private void UpdatePuppet(List<int> puppet_list, int isFirst)
    {
        if (iconList == null)
        {
            puppetList = puppet_list;
            puppetIsFirst = isFirst;
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            // The childCount check stops a repeated update from stacking a second overlay on an
            // icon that is already active.
            if (puppet_list[i] == 1 && iconList[i].transform.childCount == 0)
            {
                UISprite sp = UICreate.createUISprite(iconList[i].gameObject, "fazhen_icon_selected", 1, 0, null, atlas);
                sp.SetDimensions(51, 51);
                iconList[i].gameObject.collider.enabled = true;
                iconList[i].color = Color.white;

                // Only one tip sprite exists at a time; it is created hidden and DelTipText
                // removes it through the default frame timer.
                if (tipText == null)
                {
                    tipText = UICreate.createUISprite(gameObject, "tipText", 390, -225, null, atlas);
                    tipText.enabled = false;
                    FrameTimerManager.getTimer("default").add(3, 1, DelTipText);
                }

                // The guide effect loads only for the first icon and only when the server flags
                // isFirst as 1.
                if (i == 0 && isFirst == 1)
                {
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_lingJian", "effects"), LoadSuccessEffectComplete);
                }
            }
        }
        // Clears the buffer so initBg does not apply the same data again.
        puppetList = null;
    }

    private void LoadSuccessEffectComplete(LoadParam param)
    {
        // Prevents a second guide effect when several loads complete.
        if (guideEffect != null)
            return;

        guideEffect = Instantiate(param.assetbundle.Load("GUI_zhuGong", typeof(GameObject))) as GameObject;
        guideEffect.transform.parent = transform;
        guideEffect.transform.localScale = Vector3.one;
        guideEffect.transform.localPosition = new Vector3(180, -70, 0);
        guideEffect.transform.localEulerAngles = Vector3.zero;
        // A render queue of 3150 draws the effect after Unity's default transparent queue of 3000,
        // so it appears above the panel.
        guideEffect.transform.GetChild(0).renderer.material.renderQueue = 3150;

    }

    private void DelTipText()
    {
        if (tipText != null)
        {
            Destroy(tipText.gameObject);
            tipText = null;
        }
    }

    /// <summary>
    /// Uses the wave total from the message, not totalWave.
    /// </summary>
    public void updateBo(Proto80400904 data)
    {
        wave = data.current_wave;
        if (lblBo != null)
            lblBo.text = LanUtil.getValue("102370") + data.current_wave + "/" + data.total_wave;
    }

    public void updateBlood(Proto80400909 data)
    {
        if (lblFlag != null)
            lblFlag.text = string.Format(LanUtil.getValue("102371"), data.blood, maxHp);
        else
            strHp = string.Format(LanUtil.getValue("102371"), data.blood, maxHp);

        // The arrow is removed once the NPC's health differs from maxHp.
        if (data.blood != maxHp && arrowEffect != null)
            Destroy(arrowEffect);
    }

    /// <summary>
    /// Stops the countdown and, after 1 second, polls checkAtlas every 0.5 seconds until it cancels
    /// itself.
    /// </summary>
    public void stopTimer()
    {
        TimeManager.remove(onFresh);
        this.InvokeRepeating("checkAtlas", 1, 0.5f);
    }

    public void updateMp(Proto80400910 data)
    {
        UpdatePuppet(data.puppet_list, data.is_novice_script);
    }

    public void startTimer()
    {
        if (leftCount > 0)
            TimeManager.add(onFresh);
    }

    private void checkAtlas()
    {
        // Borrows FubenStarPanel's atlas when this panel's atlas texture is missing, then
        // CancelInvoke stops every Invoke on this component, including this poll.
        if (FubenStarPanel.instance != null && FubenStarPanel.instance.atlas != null && bg != null && (bg.atlas == null || bg.atlas.texture == null))//先判断怪物波数进度面板的图集状态，若未加载，则等待该图集加载后用其图集
        {
            transform.localScale = Vector3.one;
            bg.atlas = FubenStarPanel.instance.atlas;
            for (int i = 0; i < 3 && bg.atlas != null; i++)
            {
                iconList[i].atlas = FubenStarPanel.instance.atlas;
                iconList[i].color = new Color(144f / 255, 144f / 255, 144f / 255);
            }

            CancelInvoke();
        }
        else if (bg == null || bg.atlas == null || bg.atlas.texture == null)//若该图集丢失
        {
            // Scaling to 0.01 hides the panel without destroying it while no atlas is available.
            transform.localScale = Vector3.one * 0.01f;
            DestroyGuideEffect();
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    public void ResetColor()
    {
        for (int i = 0; i < 3; i++)
        {
            iconList[i].color = new Color(144f / 255, 144f / 255, 144f / 255);
        }
    }

    /// <summary>
    /// Runs once per TimeManager tick. It is skipped entirely while FubenCountDownPanel2 exists or
    /// before initBg has run, so leftCount does not decrease during those periods.
    /// </summary>
    private void onFresh()
    {
        if (FubenCountDownPanel2.instance != null || bg == null)
            return;

        if (bg.atlas == null || bg.atlas.texture == null || iconList[0] == null)//若该图集为空
        {
            if (FubenStarPanel.instance != null && FubenStarPanel.instance.atlas != null)
            {
                bg.atlas = FubenStarPanel.instance.atlas;
                transform.localScale = Vector3.one;
                for (int i = 0; i < 3 && bg.atlas != null; i++)
                {
                    iconList[i].atlas = FubenStarPanel.instance.atlas;
                    iconList[i].depth = 1;
                    iconList[i].color = new Color(144f / 255, 144f / 255, 144f / 255);
                    iconList[i].name = i.ToString();
                    iconList[i].gameObject.collider.enabled = false;
                }
            }
        }


        leftCount--;

        if (lblLeftTime == null)
            return;
		// Pads seconds to two digits: for leftCount 124, this gives 124/60 = 2 and 124%60 = 4, so
		// the text ends in "2:04".
		if(leftCount % 60<10)
			lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0}:{1}", leftCount / 60, "0"+leftCount % 60);
		else
        	lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0}:{1}", leftCount / 60, leftCount % 60);
        if (leftCount <= 0)
            TimeManager.remove(onFresh);
        if (FubenStarPanel.instance != null)
            FubenStarPanel.instance.setValue(leftCount * 1f / total);
        // The arrow is removed once the player is within 300 units of that map point or starts
        // attacking.
        if (GlobalVar.fight.getDinstance(new Vector2(1811f, 1487f)) < 300 || GlobalVar.player.IsAttacking() )
        {
            if (arrowEffect != null)
            {
                Destroy(arrowEffect);
            }
        }
    }

    private void OnDestroy()
    {
        TaiXuInfoPanel.instance = null;
        if (atlas != null)
        {
            // Releases the atlas texture this panel loaded, then drops the loader's cached atlas
            // and effect entries.
            Resources.UnloadAsset(atlas.texture);
            Destroy(atlas.texture);
        }
        if (arrowEffect != null)
            Destroy(arrowEffect);

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_lingJian", "effects"));
    }
}
