/*
 * Shows the end-of-dungeon result popup in two stages. Start loads the module atlas and initUI
 * builds the frame. setData may arrive before or after that load; once both are ready it starts
 * ShowStar, which animates the earned stars and then calls initUI2. initUI2 adds the time,
 * counted-up exp, money or score, fading reward icons, star conditions and a self-clicking
 * countdown button. Pressing that button either exits or, via initUI3, replaces the content with
 * four bouncing cards the player picks from, filled by setCardData. Update drives both the card
 * bounce and the reward fade, and destroy stops timers, effects and the mediator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Proto;

public class FuBenOverPopup : Popup
{
    private GameObject content;
    private UISprite starBg;
    private GameObject effect;

    /// <summary>
    /// Set by initUI2 only after alphaControl is filled, so Update never reads alphaControl while
    /// it is null; cleared once every reward icon is opaque.
    /// </summary>
    private bool isAlphaChange = false;
    /// <summary>
    /// Index of the reward icon currently fading in; icons fade one after another, not together.
    /// </summary>
    private int alphaIndex = 0;
    /// <summary>
    /// Becomes true at the end of initUI; setData holds back the star animation until then, and
    /// initUI replays any data that arrived earlier.
    /// </summary>
    private bool isCreate = false;

    private UILabel lblExp;
    private UILabel mmoney;
    private UILabel lblAiScore;

    private UISprite star1;
    private UISprite star2;
    private UISprite star3;

    private UISprite[] stars;
    private UIPanel[] alphaControl;

    // 奖励道具列表
    private ScrollContainer toolContainer;

    private Image role_bg;
    /// <summary>
    /// True once a card has been picked; onExit uses it to choose between forcing a random pick and
    /// really exiting.
    /// </summary>
    private bool selected = false;
    /// <summary>
    /// Set by setCardData from is_script_compact; playAll then shows an extra image alert.
    /// </summary>
    private bool isMultAward = false;

    private FuBenOverMediator mediator;
    private UISprite btnContinue;

    private UISprite btnOkOrLeave;
    private UILabel lblOkOrLeave;

    /// <summary>
    /// Card bounce state: jumpCardIndex cycles 0..3 over the four cards and state is +1 while a
    /// card rises and -1 while it falls.
    /// </summary>
    private bool isJumpCard = false;
    private int jumpCardIndex = 0;
    private int state = 1;
    /// <summary>
    /// Per-frame movement multiplier for the bounce; Translate here is not scaled by frame time, so
    /// the speed follows the frame rate.
    /// </summary>
    public float time = 0.05f;
    /// <summary>
    /// Local height at which a rising card turns back down; cards rest at -70, so the default
    /// bounce is 20 units.
    /// </summary>
    public int y = -50;

    /// <summary>
    /// Per-tick increments for the counting-up labels, each a sixtieth of its total, set in
    /// initUI2.
    /// </summary>
    private float step = 1;
    private float curExp = 0;

    private float moneystep = 1;
    private float curmoney = 0;

    private float aiStep = 1;
    private float aiScore = 0;

    /// <summary>
    /// Countdown shown on the ok or leave button; onTimer decrements it and clicks the button when
    /// it reaches zero.
    /// </summary>
    private int count = 10;

    Proto80400906 data;
    List<PlayCard> list;

    /// <summary>
    /// Localized button caption without the count, reused by onTimer on each tick.
    /// </summary>
    private string prefix;
    UIAtlas atlas;
	/// <summary>
	/// Read in OnClick: in ZhenMo dungeons a false value skips the card stage and exits directly.
	/// </summary>
	public static	bool isShowCard = true;

    /// <summary>
    /// Fuben config cached by initUI2; initUI3 and onContinue read it, and onContinue writes a
    /// decremented left count back into it.
    /// </summary>
    Dictionary<string, object> config;

    protected void Start()
    {
        // Sets the shared backdrop opacity; 0xb9/255 is about 0.73.
        PopupUtil.SetTransparentBgAlpha(0xb9/255.0f);
        // initUI runs only after the atlas has loaded, so every sprite created later can use
        // atlas.
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI, null, null, null, 2);

        gameObject.transform.localScale = Vector3.one;
        w = 1136;
        h = 640;
        this.OnLaterStart();
        // Stretches the parent's collider to the full screen size.
        BoxCollider bc = transform.parent.GetComponent<BoxCollider>();
        if (bc != null)
        {
            bc.size = new Vector3(MainWinUtil.fullScreenWidth, MainWinUtil.fullScreenHeight);
        }
    }

    // 初始化界面
    private void initUI(LoadParam  param)
    {
        atlas = param.uiatlas;

        content = UICreate.createGameObject(gameObject, 0, 0, -50);
        content.name = "content";
        // The content panel renders from queue 3300 above the parent's depth; initUI3 destroys
        // this object along with everything initUI2 adds to it.
        UIPanel panel = content.AddComponent<UIPanel>();
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        panel.startingRenderQueue = 3300;
        panel.depth = getParentDepth() + 1;

        toolContainer = UICreate.createScrollContainer(content);
        toolContainer.setSize(825, 150);
        toolContainer.setLocation(-340, -71, 0);
        toolContainer.dragable = true;
        toolContainer.setDepth(getParentDepth());

        // Gong boss results show a victory banner; all other modes show the star background that
        // ShowStar places stars on.
        if (FuBenUtil.isGongBoss()) UICreate.createUISprite(content, "victory", 0, 225, null, atlas);

        if (!FuBenUtil.isGongBoss())
        {
            starBg = UICreate.createUISprite(content, "star_bg", 17, 85 + 90, null, atlas);
        }

        // The halo arrives through LoadSuccessEffectComplete; only the starjump effect starts the
        // card bounce there.
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("script_halo", "effects"), LoadSuccessEffectComplete, "script_halo");

        isCreate = true;
        // Replays data that setData stored while the atlas was still loading.
        if (data != null) setData(data);
    }

    // 显示星星看是否可以通关
    private void initUI2()
    {
        // Forces each star to full scale, because the last star's 0.6 s ScaleFrom has had only 0.5
        // s when ShowStar calls this.
        if (!FuBenUtil.isGongBoss())
        {
            for (int i = 0; i < data.star_level; i++)
            {
                stars[i].transform.localScale = Vector3.one;
            }
        }

        // Elapsed time from used_tick, formatted by transSeconds5.
        UILabel lblTime = UICreate.createLabel(content, TimeTransform.getInstance().transSeconds5((int)data.used_tick), -32 - 146, 26, 100, 30, 20);
        lblTime.fontSize = 30;
        lblTime.color = Color.white;
        lblTime.effectStyle = UILabel.Effect.None;
        lblTime.effectColor = new Color(0x43/255f, 9/255f, 0x8b/255f);
        lblTime.effectDistance = new Vector2(2, 1);

        //剩余时间日历
        UISprite calendar = UICreate.createUISprite(content, "time_la", -32 - 146 - 68, 28, null, atlas);

        UISprite toolBg = UICreate.createUISprite(content, "award_bg", 0, -63, null, atlas);
        toolBg.SetDimensions(600, 130);
        
        // 道具奖励区域
        toolContainer.content.clipRange = new UnityEngine.Vector4(335, 0f, toolContainer.w, toolContainer.h);
        // A zero y in the drag scale lets the reward row move only horizontally.
        toolContainer.dragPanel.scale = new Vector3(1, 0, 0);
        // 设置拖到panel碰撞盒
        if (data.item.Count > 5)
        {
            // With more than five rewards the collider spans the whole row at 150 per item: 8
            // items give a width of 1200 and a centre x of 8*15/2 = 60 in integer arithmetic.
            BoxCollider bc = toolContainer.dragPanel.gameObject.GetComponent<BoxCollider>();
            bc.center = new Vector3(data.item.Count * 15 / 2, 0, 0);
            bc.size = new Vector3(data.item.Count * 150, 150,  0);
        }
		// Five or fewer rewards are centred by shifting the container: 3 items give x = 70 - 225 =
		// -155.
		if (data.item.Count < 6) {
            toolContainer.setLocation(70 - data.item.Count * 150 / 2, -71, 0);
		}

        // One panel per reward so Update can fade each icon separately.
        alphaControl = new UIPanel[data.item.Count];
        isAlphaChange = true;
        // 循环显示已获得道具列表
        for (int i = 0; i < data.item.Count; i++)
        {
            // Reward id 102 is rewritten to 207000003 in the data itself before being packed into
            // a tool value.
            if(data.item[i].id == 102) data.item[i].id = 207000003;
            ToolVO tVO = new ToolVO();
            tVO = MoreUtil.PackVo(data.item[i].id.ToString());
            // Any nonzero bind value is shown as bind state 2.
            tVO.bind = data.item[i].bind == 0 ? 0 : 2;
            tVO.counts = data.item[i].amount;
            ToolImage img = UICreate.create<ToolImage>(toolContainer.content.gameObject, 0, 0, 0);
            img.Value = tVO;
            img.cellType = 12;
            img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            // Icons sit 150 apart, the same spacing the collider and centring sums above assume.
            img.setLocation(i * 150, 20, 0);
            img.setDepth(1);

            alphaControl[i] = img.gameObject.AddComponent<UIPanel>();
            alphaControl[i].alpha = 0;
            alphaControl[i].depth = getParentDepth() + 2;

            // Name label tinted with the quality colour code for tVO.color and placed below the
            // icon.
            UILabel lbl = UICreate.createLabel(img.gameObject, "[" + ToolUtil.QuasInt[tVO.color] + "]" + tVO.name + "[-]", 0, 0, 100, 30, 20);
            lbl.pivot = UIWidget.Pivot.Center;
            lbl.transform.localPosition = new Vector3(0, -55, 0);
        }

        // 角色等级
        int lvl = PlayerData.getInstance().data.lvl;
        UILabel lblLvl = UICreate.createLabel(content, "[" + "6ce170" + "]" + "Lvl " + lvl + "[-]", -250, -157, 100, 30, 20);
        lblLvl.fontSize = 25;

        // Levels above 1000 are shown in two parts by format 110300, and the remainder is used for
        // the exp lookup: 1005 shows 1 and 5 and reads key 5.0.
        if (lvl > 1000)
        {
            lblLvl.text = string.Format(LanUtil.getValue(110300), lvl / 1000, lvl % 1000);
            lblLvl.transform.localPosition = new Vector3(-250 - 69, -157, 0);
            lvl %= 1000;
        }

        var config = ConfigManager.getInstance().getMiniJson("level") as Dictionary<string, object>;

        // 获取经验进度条
        ProgressBar pb = UICreate.createProgressBar(content);
        pb.setLocation(-170, -157);
        // Exp needed for this level comes from the level config key lvl.0.
        Int64 max = JsonUtil.getInt64(config, lvl + ".0");
        Int64 curExp = PlayerData.getInstance().data.exp;
        pb.setMax(max);
        pb.setValue(PlayerData.getInstance().data.exp);
        // Percentage shown as 100 when max is 0 and clamped to 0..100; exp 450 of 1000 gives 45%.
        // This local curExp hides the field, which is reset below.
        int val = (max == 0 ? 100 : (int)(curExp * 100 / max));

        if (val < 0) val = 0;
        else if (val > 100) val = 100;

        pb.setText(val + "%");
        pb.setSize(350, 25);

        UISprite expU = UICreate.createUISprite(content, "expepe", -43, 28, null, atlas);
        expU.SetDimensions(64, 28);
        lblExp = UICreate.createLabel(content, "0", -4, 26, 100, 30, 20);
        lblExp.fontSize = 30;
        lblExp.color = Color.white;
        lblExp.effectStyle = UILabel.Effect.None;
        lblExp.effectColor = new Color(0x43 / 255f, 9 / 255f, 0x8b / 255f);
        lblExp.effectDistance = new Vector2(2, 1);


        UISprite m = UICreate.createUISprite(content, "mmoney", 187, 28, null, atlas);
        m.SetDimensions(64, 28);

        mmoney = UICreate.createLabel(content, "mmoney", 223, 26, 100, 30, 20);
        mmoney.fontSize = 30;
        mmoney.color = Color.white;
        mmoney.effectStyle = UILabel.Effect.None;
        mmoney.effectColor = new Color(0x43 / 255f, 9 / 255f, 0x8b / 255f);
        mmoney.effectDistance = new Vector2(2, 1);
        mmoney.text = data.copper.ToString();
        // The money and score icons share one position; the mode check below keeps only one pair
        // visible.
        UISprite jf = UICreate.createUISprite(content, "jifen", 187, 28, null, atlas);
        jf.SetDimensions(64, 28);

        lblAiScore = UICreate.createLabel(content, "lblAiScore", 223, 26, 100, 30, 20);
        lblAiScore.fontSize = 30;
        lblAiScore.color = Color.white;
        lblAiScore.effectStyle = UILabel.Effect.None;
        lblAiScore.effectColor = new Color(0x43 / 255f, 9 / 255f, 0x8b / 255f);
        lblAiScore.effectDistance = new Vector2(2, 1);
        lblAiScore.text = data.ai_score.ToString();
        // ZhenMo dungeons show only the score; the others show exp and money.
        if (FuBenUtil.isZhenMoFuben())
        {
            m.gameObject.SetActive(false);
            mmoney.gameObject.SetActive(false);
            lblExp.gameObject.SetActive(false);
            expU.gameObject.SetActive(false);
        }
        else
        {
            lblAiScore.gameObject.SetActive(false);
            jf.gameObject.SetActive(false);
        }
        //计算平均值
        step = data.exp / 60;
        moneystep = data.copper / 60;
        aiStep = data.ai_score / 60;


        this.curExp = 0;
        curmoney = 0;
        aiScore = 0;
        // The count-up runs only for positive exp; otherwise exp stays 0 while money and score
        // keep the totals written above. overCal writes the exact totals at the end, so exp 600
        // climbs by 10 per tick and finishes at 600.
        if(data.exp > 0)
            FrameTimerManager.getInstance().add(1, 60, cal, overCal);
        int sceneId = PlayerData.getInstance().data.sceneId;
        this.config = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string, object>;
        // Star time limits are keyed by the scene id rounded down to the hundred: scene 20537
        // reads 20500.star_lvl.0 and 20500.star_lvl.1.
        int threeStarTime = JsonUtil.getInt(this.config, (sceneId / 100 * 100) + ".star_lvl.0");
        int twoStarExtra = JsonUtil.getInt(this.config, (sceneId / 100 * 100) + ".star_lvl.1");

        if (!FuBenUtil.isGongBoss())
        {      
            // The two-star row shows the three-star limit plus the extra allowance; the three-star
            // row shows the limit alone.
            ShowPassCondition(2, -200, -203, 35, TimeTransform.getInstance().transSeconds5(threeStarTime + twoStarExtra));
            ShowPassCondition(3, 70, -203, 35, TimeTransform.getInstance().transSeconds5(threeStarTime));        
        }
        if (FuBenUtil.isBeastIsland())
        {
            if (data.rescue_amount != 0)
                UICreate.createNormalLabel(gameObject, string.Format(LanUtil.getValue(110301), data.rescue_amount), -177, -241, 300, 30, 20, 1);
            else
                UICreate.createNormalLabel(gameObject, LanUtil.getValue(110302), -177, -241, 300, 30, 20, 1);
        }
        // The ok button carries a countdown from 10; onTimer clicks it automatically at zero.
        btnOkOrLeave = UICreate.createUISprite(content, "btn_yellow_default", 447, -245, new UIEventListener.VoidDelegate(OnClick), MyUISettings.atlas);
        btnOkOrLeave.SetDimensions(152, 58);
        btnOkOrLeave.name = "ok";
        lblOkOrLeave = UICreate.createLabel(btnOkOrLeave.gameObject, LanUtil.getValue("100203") + "(" + count + ")", 0, 0, 100, 30, 20);
        btnOkOrLeave.depth = 1;
        prefix = LanUtil.getValue("100203");
        lblOkOrLeave.pivot = UIWidget.Pivot.Center;
        lblOkOrLeave.depth = 2;
        lblOkOrLeave.fontSize = 25;
        lblOkOrLeave.transform.localPosition = Vector3.zero;
        // The countdown timer is removed again in onTimer, OnClick and destroy.
        FrameTimerManager.getTimer().add(1, 0, onTimer);
    }

    /// <summary>
    /// Draws num stars gap apart from start_x, then the text after the last one: num 3, start_x 70
    /// and gap 35 put stars at 70, 105 and 140 and the text at 175.
    /// </summary>
    private void ShowPassCondition(int num, int start_x, int y, int gap, string str)
    {
        for (int i = 0; i < num; i++)
        {
            UISprite start = UICreate.createUISprite(content, "star", start_x + i * gap, y, null, atlas);
            start.SetDimensions(40, 40);
        }
        UILabel lblTime = UICreate.createLabel(content, str, start_x + num * gap, y, 100, 30, 20);
        lblTime.color = Color.white;
        lblTime.effectStyle = UILabel.Effect.None;
        lblTime.effectColor = new Color(0x43 / 255f, 9 / 255f, 0x8b / 255f);
        lblTime.effectDistance = new Vector2(2, 1);
        lblTime.fontSize = 25;
    }
	
	// 初始化界面
	private void initUI3() {
        // Drops the halo before the starjump effect is loaded into the same field.
        Destroy(effect);
		
		// 卡牌内容以及动画
		Destroy(content);

        // New content for the card stage; the rewards, labels and button from initUI2 went with
        // the destroyed object.
        content = UICreate.createGameObject(gameObject, 0, 0, -50);
        content.name = "content";
		
		// When this effect loads, LoadSuccessEffectComplete starts the card bounce.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("script_starjump", "effects"), LoadSuccessEffectComplete, "script_starjump");
		
		UISprite trunBg = UICreate.createUISprite(content, "turn_card", 0, 150, null, atlas);
		UISprite boxBg = UICreate.createUISprite(content, "award_bg", 0, -65, null, atlas);
		boxBg.SetDimensions(1000, 300);
		
		UISprite trunBgOff = UICreate.createUISprite(content, "turnoff", 0, 253, null, atlas);
		
		list = new List<PlayCard>();
		// Four cards at x = -285, -95, 95 and 285; Update and StopStarJump use the same formula to
		// put a card back at rest.
		for (int i = 0; i < 4; i++) {
			PlayCard pc = UICreate.create<PlayCard>(content, 0, 0, 0);
			pc.transform.localPosition = new Vector3(-285 + i * 190, -70, -1);
			pc.onClick = onClickCard;
			list.Add(pc);
		}

        int sceneId = PlayerData.getInstance().data.sceneId;
        // A dungeon counts as ZhanYao through the FuBenUtil flag or through its config type
        // matching text 102318; two scene ids get no continue button.
        bool zhanYaoFuben = JsonUtil.getString(config, (sceneId / 100 * 100) + ".type") == LanUtil.getValue("102318");
        if ((FuBenUtil.isZhanYaoFuBen() || zhanYaoFuben) && (sceneId != 20531) && (sceneId != 20131))
        {
            btnContinue = UICreate.createUISprite(content, "btn_bg", 0 + 470, -75, new UIEventListener.VoidDelegate(OnClick), atlas);
            btnContinue.name = "continue";
            btnContinue.depth = 1;
            UILabel lbl = UICreate.createLabel(btnContinue.gameObject, LanUtil.getValue("102319"), 0, 0, 100, 30, 20);
            // When only the config type matched, the caption changes and sFubenList is sent.
            if (!FuBenUtil.isZhanYaoFuBen())
            {
                lbl.text = LanUtil.getValue("102320");
                AppFacade.getInstance().SendNotification("sFubenList");
            }
            lbl.depth = 2;
            lbl.pivot = UIWidget.Pivot.Center;
            lbl.fontSize = 25;
            lbl.transform.localPosition = Vector3.zero;
            // Hidden until onClickCard, which may reveal it.
            btnContinue.gameObject.SetActive(false);
        }

        // The leave countdown restarts at 10; OnClick removed the old timer before calling
        // initUI3, so only this onTimer is running.
        count = 10;
        btnOkOrLeave = UICreate.createUISprite(content, "btn_bg", 447, -245, new UIEventListener.VoidDelegate(OnClick), atlas);
        btnOkOrLeave.name = "leave";
        btnOkOrLeave.depth = 1;
        btnOkOrLeave.transform.localPosition = new Vector3(470, -256);

        lblOkOrLeave = UICreate.createLabel(btnOkOrLeave.gameObject, LanUtil.getValue("102321") + "(" + count + ")", 0, 0, 100, 30, 20);
        lblOkOrLeave.pivot = UIWidget.Pivot.Center;
        lblOkOrLeave.depth = 2;
        lblOkOrLeave.fontSize = 25;
        lblOkOrLeave.transform.localPosition = Vector3.zero;

        prefix = LanUtil.getValue("102321");

        FrameTimerManager.getTimer().add(1, 0, onTimer);
    }

    /// <summary>
    /// Looks for the entry of this scene's hundred group (scene 20537 gives 20500) and tints the
    /// continue button cyan when no attempts remain; onContinue ignores any button that is not
    /// white.
    /// </summary>
    public void onLeftTime(Proto50400918 list)
    {
        int id = PlayerData.getInstance().data.sceneId;
        foreach (var e in list.script_list)
        {
            if (e.script_sort == id / 100 * 100)
            {
                if (e.left_times == 0) btnContinue.color = new Color(0, 1, 1);
                break;
            }
        }
    }

    private void LoadSuccessEffectComplete(LoadParam param)
    {
        // Instantiates the asset named by customParam and parents it to the popup itself rather
        // than to content.
        effect = Instantiate(param.assetbundle.Load(param.customParam.ToString())) as GameObject;
        effect.transform.parent = transform;
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = new Vector3(19, 157, 0);
        effect.transform.localEulerAngles = Vector3.zero;

        if (param.customParam.ToString() == "script_starjump")
        {
            PlayCardJump();
        }
    }
	
	private void Update() {
        // Moves the current card along local y by state*time each frame: up until above y, then
        // down until below -70, where it snaps back to rest, the index wraps from 3 to 0 and
        // PlayStarJump schedules the next card.
        if (isJumpCard) {
            Transform tf = list[jumpCardIndex].transform;
            tf.Translate(new Vector3(0, state, 0) * time);
            
            if (state == 1) {
                if (tf.localPosition.y > y) state = -1;
            } else {
                if (tf.localPosition.y < -70) {
                    state = 1;
                    isJumpCard = false;
                    tf.localPosition = new Vector3(-285 + jumpCardIndex * 190, -70, -1);
                    if (++jumpCardIndex == 4) jumpCardIndex = 0;
                    PlayStarJump();
                }
            }
        }

        if (isAlphaChange) {
            if (alphaIndex < alphaControl.Length) {
                // Each icon gains 0.06 alpha per frame, so it needs about 17 frames before the
                // next one starts.
                alphaControl[alphaIndex].alpha += 0.06f;
                if (alphaControl[alphaIndex].alpha >= 1) {
                    alphaIndex++;
                }
            } else {
                isAlphaChange = false;
                // 重设置碰撞盒，收集用
                if (toolContainer != null && toolContainer.dragPanel != null)
                {
                    // Runs once after the fade: the drag collider is switched off and back on.
                    toolContainer.dragPanel.gameObject.GetComponent<BoxCollider>().enabled = false;
                    toolContainer.dragPanel.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
    }

    private void PlayStarJump() {
        // Moves the effect over the card that bounces next and toggles it off and on to restart
        // it.
        effect.transform.localPosition = new Vector3(-450 + jumpCardIndex * 190, 80, -1);
        effect.SetActive(false);
        effect.SetActive(true);

        // Calls PlayCardJump once after 30 ticks; StopStarJump removes the call if it is still
        // pending.
        FrameTimerManager.getInstance().add(30, 1, PlayCardJump);
    }

    private void StopStarJump() {
        // The null and Unity object checks let destroy call this before the card stage exists or
        // after a card is gone.
        if (list != null && list[jumpCardIndex])
            list[jumpCardIndex].transform.localPosition = new Vector3(-285 + jumpCardIndex * 190, -70, -1);
        FrameTimerManager.getInstance().remove(PlayCardJump);
        isJumpCard = false;
        if (effect != null) effect.SetActive(false);
    }

    public void PlayCardJump()
    {
        isJumpCard = true;
    }

    private void cal()
    {
        // Adds one step to each running total and shows it; overCal later replaces the text with
        // the exact totals.
        curExp += step;
        lblExp.text = curExp.ToString();
        curmoney += moneystep;
        mmoney.text = curmoney.ToString();
        aiScore += aiStep;
        lblAiScore.text = aiScore.ToString();
    }
	
	private void overCal() {

        // Ends on the totals from data, so rounding in the per-step sixtieths never shows in the
        // final value.
        lblExp.text = data.exp.ToString();
        mmoney.text = data.copper.ToString();
        lblAiScore.text = data.ai_score.ToString();
	}
	
    private void OnClick(GameObject go)
    {
        // Every click, manual or from onTimer, stops the countdown first.
        FrameTimerManager.getTimer().remove(onTimer);
        switch (go.name)
        {
            case "ok":
                // AI dungeons, gong boss fights and ZhenMo dungeons with isShowCard off exit at
                // once; all others move on to the card stage.
                if (AIFuBenUtil.isAiFuBen(int.Parse(MapConfig.currSceneId)))
                {
                    AppFacade.getInstance().SendNotification("sFubenExit");
                    destroy();
                    return;
                }
                else if (FuBenUtil.isGongBoss() || (FuBenUtil.isZhenMoFuben() && !isShowCard)) {
                    AppFacade.getInstance().SendNotification("sFubenExit");
                    this.destroy();
                    return;
                }

			    initUI3();
			    break;
            case "leave":
                onExit();
                break;
            case "continue":
                onContinue();
                break;
        }
    }
	
	private void onClickCard(GameObject g) {

        // Stops the bounce and hides the effect before the cards are revealed.
        StopStarJump();
        this.selected = true;
        int index = list.IndexOf(g.transform.GetComponent<PlayCard>());
        // Sends the 1-based position of the picked card.
        AppFacade.getInstance().SendNotification("sTurnCard", index + 1);
        playAll();
		PlayCard pc;
		int num = list.Count;
		// All cards are disabled after a single pick.
		for (int i = 0; i < num; i++) {
			pc = list[i];
			pc.setEnable();
		}

        // The continue button exists only for the ZhanYao-type dungeons set up in initUI3.
        if (btnContinue == null) return;
        btnContinue.gameObject.SetActive(true);

		// 进入下一章的战邀副本

        if (FuBenUtil.isZhanYaoFuBen())
        {
            int level;
            // Level needed for the next stage: before chapter 8 the lvl of entry getNext()-1 in
            // the current piece, else entry 0 of the next piece. The button is hidden at piece 7
            // chapter 8 or when the player is below that level.
            if (FuBenUtil.chapter < 8)
                level = JsonUtil.getInt(ConfigManager.getInstance().getMiniJson("zhanyao_fuben"), FuBenUtil.piece + "." + (getNext() - 1) + ".lvl");
            else
                level = JsonUtil.getInt(ConfigManager.getInstance().getMiniJson("zhanyao_fuben"), (FuBenUtil.piece + 1) + ".0.lvl");
            if ((FuBenUtil.piece == 7 && FuBenUtil.chapter == 8) || PlayerData.getInstance().data.lvl < level)
            {
                btnContinue.gameObject.SetActive(false);
            }
        }
	}
	
	private void playAll() {

		PlayCard pc;
		int num = list.Count;
		for (int i = 0; i < num; i++) {
			pc = list[i];
			pc.play();
		}
		
        if (isMultAward) {
        	ImageAlert.show("qiyuetishi", 150);
        }
	}
	
	IEnumerator ShowStar()
	{
        // After one second each earned star is placed on starBg, tweened in from ten times its
        // size, and followed by a 0.5 s wait; initUI2 runs after the last star.
        yield return new WaitForSeconds(1f);
        
        if (!FuBenUtil.isGongBoss())
        {
        // 设置差显示，顺时，Z轴逆位，星星碎转动效果
        Vector2[] vs = new Vector2[] { 
            new Vector2(-114, -56),
            new Vector2(2, -56), 
            new Vector2(124, -56) 
        };
        // Z rotations in degrees for stars one to three; this local named data hides the field,
        // hence this.data below.
        int[] data = new int[3]
        {
	        250,
			263,
			277
        };

        this.stars = new UISprite[this.data.star_level];

		for (int i = 0; i < this.data.star_level; i++) {
			stars[i] = UICreate.createUISprite(this.starBg.gameObject, "star", vs[i].x, vs[i].y, null, atlas);
			stars[i].depth = 3;
			stars[i].transform.localEulerAngles = new Vector3(0, 0, data[i]);
			stars[i].SetDimensions(80, 78);
			iTween.ScaleFrom(stars[i].gameObject, Vector3.one * 10, 0.6f);

            AudioManager.play("script_star", false);
			yield return new WaitForSeconds(0.5f);
		}
        }

		initUI2();
	}
	
	public void setData(Proto80400906 data) {
        this.data = data;
        // Before initUI finishes, only the data is kept.
        if (!isCreate) return;

        // A star_level of 0 starts no coroutine, so initUI2 is not reached from here.
        if (data.star_level > 0)
        {
            base.StartCoroutine(ShowStar());
        }
	}
	
	public void setCardData(Proto50400910 data) {
		
		// Needs list from initUI3; card i gets item i together with the VIP multiple.
		for (int i = 0; i < data.item_list.Count; i++) {
			list[i].setTool(data.item_list[i], data.vip_multiple);
		}
		
		// A VIP multiple of 1 adds the vip_tip sprite with its renderer disabled.
		if (data.vip_multiple == 1) {
            UISprite s = UICreate.createUISprite(content, "vip_tip", 0, -250, null, atlas);
            s.enabled = false;
        }

		isMultAward = data.is_script_compact == 1;
	}
	
	private void onExit() {

        // A leave without a pick marks a random card from 0 to 3 selected, since Random.Range
        // excludes its int maximum. It then restarts the countdown at 7, because OnClick already
        // removed the timer.
        if (!selected) {
            
            StopStarJump();

			int index = UnityEngine.Random.Range(0, 4);
			list[index].setSelected();

            FrameTimerManager.getTimer().add(1, 0, onTimer);
            count = 7;
        } else {
            // After a pick, leave exits and closes the popup.
            AppFacade.getInstance().SendNotification("sFubenExit");
            
            destroy();
		}
    }
	
	private void onContinue() {

        if (this.btnContinue.color != Color.white) return;

        if (FubenStarPanel.instance != null) Destroy(FubenStarPanel.instance.gameObject);
        if(FuBenUtil.isZhanYaoFuBen())
        {
            if (FuBenUtil.chapter < 8)
                AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int> { 20300, FuBenUtil.piece, getNext() });
            else
                AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int> { 20300, FuBenUtil.piece + 1, 1 });
        }
        else
        {
            // 继续主线副本
            int sceneId=PlayerData.getInstance().data.sceneId;
            // Decrements the cached left count for the scene's hundred group: scene 20537 reads
            // and writes key 20500.
            int left = JsonUtil.getInt(config, ((int)System.Math.Truncate((double)sceneId / 100) * 100) + ".left")-1;
            (config[((int)Math.Truncate((double)sceneId) / 100) * 100 + ""] as Dictionary<string, object>)["left"] = left;
            UICreate.create<FubenCountDownPanel2>(DataUtils.getMainUIGo, 0, 0, 0);
            // Requests the scene id rounded down to the ten, so 20537 becomes 20530.
            AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int> { (int)Math.Truncate((double)sceneId / 10) * 10, 0, 0 });
        }

        if (LianZhanPanel.instance != null) LianZhanPanel.instance.gameObject.SetActive(false);
        if (TaiXuInfoPanel.instance != null) TaiXuInfoPanel.instance.ResetColor();
        // Polls check every 0.01 s until the next stage starts loading.
        InvokeRepeating("check", 0.01f, 0.01f);
    }

    /// <summary>
    /// Scans chapters from FuBenUtil.chapter up to 7 for the first entry with is_passed 0 and
    /// returns its 1-based number, else 8: chapter 3 with entry 3 passed and entry 4 not gives 5.
    /// </summary>
    private int getNext()
    {
        Dictionary<string, object> db = ConfigManager.getInstance().getMiniJson("zhanyao_fuben") as Dictionary<string, object>;
        List<object> list = db[FuBenUtil.piece+""] as List<object>;
        List<object> ndata = new List<object>();
        for (int i = FuBenUtil.chapter; i < 8; i++)
        {
            if (JsonUtil.getInt(list[i], "is_passed") == 0) return i+1;
        }
        return 8;
    }
	
	private void check() {
		// The popup closes only after a loading screen or countdown panel has appeared, and
		// polling stops with it.
		if (LoadingScreen.isShow || FubenCountDownPanel2.instance != null)
        {
            CancelInvoke();
			destroy();
		}
	}

    public override void show()
    {
        base.show();
        // The mediator is created once and registered on every show; destroy removes it by the
        // same name.
        if (this.mediator == null) this.mediator = new FuBenOverMediator("FuBenOverMediator", this);
        AppFacade.getInstance().RegisterMediator(this.mediator);
    }

    private void onTimer()
    {
        count--;
        lblOkOrLeave.text = prefix + "(" + count + ")";
        // At zero the caption drops its count and the button's own click path runs.
        if (count <= 0)
        {
            lblOkOrLeave.text = prefix;
            FrameTimerManager.getTimer().remove(this.onTimer);
            OnClick(this.btnOkOrLeave.gameObject);
        }   
    }
    
    public override void destroy()
    {
        base.destroy();
        if (role_bg != null)
        {
            role_bg.dispose();
            role_bg = null;
        }
        if (effect != null)
        {
            Destroy(effect);
            effect = null;
        }

        // effect is already null here, so StopStarJump skips hiding it but still removes any
        // pending PlayCardJump.
        StopStarJump();
        FrameTimerManager.getTimer().remove(this.onTimer);
        // Releases both effect bundles this popup loads.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("script_halo", "effects"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("script_starjump", "effects"));
        AppFacade.getInstance().RemoveMediator("FuBenOverMediator"); 
    }
}
