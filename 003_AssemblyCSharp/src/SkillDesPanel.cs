/*
 * Shows one skill's details in NGUI widgets: name, level, MP cost, a state line, two effect rows,
 * and what the next upgrade needs in money, savvy and role level. Start builds every widget and
 * then applies any skill id that SetSkillID stored before the widgets existed. UpdateData reads
 * the skill's JSON from SkillConfig and its runtime SkillListVO from SkillDataCenter, then colors
 * each shortfall red. The upgrade button sends "sSkillUpgrade" for the shown id.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;
public class SkillDesPanel : MonoBehaviour
{
    private bool isCreate;
    /// <summary>
    /// Set by UpdateData to true when the role level reaches the skill's "useLvl.0" entry. It gates
    /// the upgrade request.
    /// </summary>
    private bool isActive = false;
    private int skillID;
    private SkillItem selectedSkill;
    private UILabel nameLab;
    private UILabel lvlLab;
    public UILabel lblState;
    public UILabel lblCost;
    private Button btnSkillUpgrade;
    private UILabel lblSkillType;
    private UILabel levelInfo;
    private UILabel moneyInfo;
    private UILabel savvyInfo;
    private UIEffect lvlUpEffect;
    private UISprite[] separator = new UISprite[2];
    private UILabel[] lblEffect = new UILabel[2];
    /// <summary>
    /// isCreate must be set after createChildren, because SetSkillID only writes into the widgets
    /// once isCreate is true.
    /// </summary>
    private void Start()
    {
        createChildren();
        isCreate = true;
        if (skillID > 0)
            SetSkillID(skillID);
        CheckNewbie();
    }

    /// <summary>
    /// While a newbie guide is running, it is pointed at the upgrade button.
    /// </summary>
    private void CheckNewbie()
    {
        if (NewBieUtil.IsGuiding())
        {
            NewBieUtil.ShowGuiding(btnSkillUpgrade, NewBieUtil.GuideOver, 1, 0.01f);
        }
    }
    /// <summary>
    /// The upgrade section (button, requirement icons and labels) is parented to levelInfo. Hiding
    /// levelInfo at max level therefore hides the whole section.
    /// </summary>
    protected void createChildren()
    {
        this.selectedSkill = UICreate.create<SkillItem>(base.gameObject, -100, 17, 0);
        int fontSize = 18;
        int x = -45;
        this.nameLab = UICreate.createLabel(base.gameObject, "", x, 40, 100, 30, 0x14);
        this.nameLab.depth = 1;
        this.nameLab.name = "nameLab";
        this.nameLab.fontSize = 0x18;
        this.lvlLab = UICreate.createLabel(base.gameObject, "", x, 12, 100, 30, 0x14);
        this.lvlLab.depth = 1;
        this.lvlLab.name = "lvlLab";
        this.lblState = UICreate.createLabel(base.gameObject, "", x, -14, 100, 30, 0x14);
        this.lblState.depth = 1;
        this.lblState.name = "skillState";
        this.lblSkillType = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 0x14);
        this.lblSkillType.pivot = UIWidget.Pivot.Center;
        this.lblSkillType.fontSize = 24;
        this.lblSkillType.transform.localPosition = new Vector3(0, -55, 0);
        this.lblSkillType.name = "skillType";
        UISprite spr= UICreate.createUISprite(this.lblSkillType.gameObject, "titleBg1", 0, 0, null, null, 0);
        spr.SetDimensions(300, 20);
        x = -147;
        
        // There are two effect rows at y -92 and -179. ResizeHeight with a top-left pivot lets
        // long text grow downward.
        int[] posYs = new int[] { -92,-179};
        for (int i = 0; i < this.lblEffect.Length; i++)
        {
            this.lblEffect[i] = UICreate.createLabel(base.gameObject, LanUtil.getValue(0x14), 0, 0, 100, 30, 0x14);
            this.lblEffect[i].overflowMethod = UILabel.Overflow.ResizeHeight;
            this.lblEffect[i].pivot = UIWidget.Pivot.TopLeft;
            this.lblEffect[i].transform.localPosition = new Vector3(x, posYs[i]);
            this.lblEffect[i].SetDimensions(300, 4);
            this.lblEffect[i].name = "efffect" + i;
            this.lblEffect[i].fontSize = fontSize;
        }

        posYs = new int[] { -170, -256 };
        for (int i = 0; i < this.separator.Length; i++)
        {
            separator[i] = UICreate.createUISprite(base.gameObject, "cutoffRule2", 0f, posYs[i], null, null, 0);
            separator[i].SetDimensions(297, 4);
            separator[i].name = "separator" + i;
        }
        this.lblCost = UICreate.createLabel(base.gameObject, "", 0, 0, 100, 30, 0x14);
        this.lblCost.transform.localPosition = new Vector3(x, -79);
        this.lblCost.name = "cost";
        this.lblCost.fontSize = fontSize;
        this.levelInfo = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 0x14);
        this.levelInfo.pivot = UIWidget.Pivot.TopLeft;
        this.levelInfo.transform.localPosition = new Vector3(x, -263f);
        UILabel label = UICreate.createNormalLabel(this.levelInfo.gameObject, LanUtil.getValue(101715), -2, -90);
        label.fontSize = 18;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.gameObject.AddComponent<HreflLabel>();
        if (this.btnSkillUpgrade == null)
        {
            this.btnSkillUpgrade = UICreate.createButton(this.levelInfo.gameObject, "button", 0, 0, 125, 60, 0x18);
            this.btnSkillUpgrade.name = "skillUpgrade";
            this.btnSkillUpgrade.setText(LanUtil.getValue(101713));
            this.btnSkillUpgrade.setSize(120, 50);
            this.btnSkillUpgrade.setLocation(239, -97, 0);
            this.btnSkillUpgrade.onClick = new UIEventListener.VoidDelegate(this.OnSkillUpgrade);
            this.btnSkillUpgrade.setDepth(NGUITools.CalculateNextDepth(base.gameObject));
            this.btnSkillUpgrade.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.14117648f, 0f, 1f));
        }
        UISprite sp= UICreate.createUISprite(this.levelInfo.gameObject, "money_0", 102f, -32f,null,null, 0);
        sp = UICreate.createUISprite(this.levelInfo.gameObject, "lingli", 100f, -57f, null, null, 0);
        x = 120;
        this.moneyInfo = UICreate.createLabel(this.levelInfo.gameObject, "", x, -32, 100, 30, 0x14);
        this.moneyInfo.fontSize = fontSize;
        this.savvyInfo = UICreate.createLabel(this.levelInfo.gameObject, "", x, -57, 100, 30, 0x14);
        this.savvyInfo.fontSize = fontSize;
    }

    /// <summary>
    /// Inactive means the role level is below the skill's first required level, so alert text
    /// 101725 is shown instead of sending the request.
    /// </summary>
    private void OnSkillUpgrade(GameObject sender)
    {
        AudioUtil.playClickBtnSound();
        if(isActive)
            AppFacade.getInstance().SendNotification("sSkillUpgrade", this.skillID);
        else
            OperateAlert.getInstance().show(LanUtil.getValue(101725));
    }

    /// <summary>
    /// Before Start has built the widgets, only the id is stored. Start applies it afterwards.
    /// </summary>
    public void SetSkillID(int skillID)
    {
        this.skillID = skillID;
        if(!isCreate) return;
        selectedSkill.SetSkillID(skillID);
        UpdateData();
    }

    /// <summary>
    /// The level-up effect is created on first use. Later calls deactivate and reactivate the same
    /// object to play it again.
    /// </summary>
    public void UpdateData(bool isLevelUp = false)
    {
        if (isLevelUp)
        {
            if(this.lvlUpEffect != null)
            {
                lvlUpEffect.gameObject.SetActive(false);
                lvlUpEffect.gameObject.SetActive(true);
            }
            else
            {
                lvlUpEffect = UICreate.createEffect(base.gameObject, UrlManager.ModelPath("GUI_skillLevelUp", "effects/fight"), 75, 15, 0);
            }
        }
        Dictionary<string, object> config = JsonUtil.getMiniObject(SkillConfig.getConfig(), skillID + "") as Dictionary<string, object>;
        int stateStr = 101704;
        SkillListVO skilldata;
        // A skill missing from skillData gets a placeholder VO and state text 101704. A known
        // skill gets 101706 when equipped and 101705 otherwise.
        if (!SkillDataCenter.skillData.TryGetValue(skillID, out skilldata))
        {
            skilldata = new SkillListVO();
            skilldata.skillID = skillID;
        }
        else
        {
            stateStr = SkillDataCenter.HasEquipped(skillID) ? 101706 : 101705;
        }
        lvlLab.text = string.Format(LanUtil.getValue(101731), skilldata.skillLvl);
        bool isPassive = SkillUtil.isPassive(skillID);
        lblCost.gameObject.SetActive(!isPassive);
        if (!isPassive)
        {
            lblCost.text = string.Format(LanUtil.getValue(101711), skilldata.mp);
        }

        lblState.text = LanUtil.getValue(stateStr);
        nameLab.text = "[044d83]" + JsonUtil.getString(config, "name") + "[-]";
        string[] colors = new string[] { "[ffff00]", "[00ff00]" };
        // Rows read "detail.(index + i - 1)". At level 3, row 0 uses detail.2 in yellow and row 1
        // uses detail.3 in green. A skill not in skillData uses detail.0 and detail.1.
        int index = stateStr == 101704?1:skilldata.skillLvl;
        for (int i = 0; i < 2; i++)
        {
            // At max level, the second row is replaced by text 101732 and the loop stops.
            if (skilldata.IsMaxLevel && i == 1)
            {
                lblEffect[i].text = LanUtil.getValue(101732);
                break;
            }
            var vo = JsonUtil.getMiniObject(config, "detail." + (index + i - 1) + ".effect.0");
            // The skill's "reMark" string is a format: {0} takes the colored percent and {1} the
            // colored value.
            string contet = string.Format(JsonUtil.getString(config, "reMark"), colors[i] + JsonUtil.getFloat(vo, "percent") + "%[-]", colors[i]+JsonUtil.getInt(vo, "value")+"[-]");
            lblEffect[i].text = string.Format(LanUtil.getValue(101707 + i), contet);
        }
        RoleData roleData = PlayerData.getInstance().data;
        this.lblSkillType.text = LanUtil.getValue(isPassive?101710:101709);
        this.isActive = roleData.lvl >= JsonUtil.getInt(config, "useLvl.0");

        // Requirements are keyed by the current level, so level 2 reads "money.2", "savvy.2" and
        // "useLvl.2".
        levelInfo.gameObject.SetActive(!skilldata.IsMaxLevel);
        if(!skilldata.IsMaxLevel)
        {
            int nextMoney = JsonUtil.getInt(config, "money." + skilldata.skillLvl);
            int myMoney = roleData.moneyData.bind_coppper + roleData.moneyData.copper;
            // Shown as required/owned, with owned in red when short. Needing 500 with 300 copper
            // (bound plus unbound) gives "500/[ff0000]300[-]".
            this.moneyInfo.text = string.Format("{0}/{1}", nextMoney,nextMoney>myMoney?"[ff0000]"+myMoney+"[-]":myMoney+"");

            int nextSavvy = JsonUtil.getInt(config, "savvy." + skilldata.skillLvl);
            this.savvyInfo.text = string.Format("{0}/{1}", nextSavvy, nextSavvy>SkillDataCenter.savvy?"[ff0000]"+SkillDataCenter.savvy+"[-]":SkillDataCenter.savvy+"");

            int roleLvl = JsonUtil.getInt(config, "useLvl." + skilldata.skillLvl);
            string preLvlStr = PlayerInfoUtil.ChangeLvl(roleLvl);
            if(roleData.lvl < roleLvl)preLvlStr = "[ff0000]"+preLvlStr+"[-]";
            this.levelInfo.text = string.Format(LanUtil.getValue(101712), preLvlStr);
        }
    }

    /// <summary>
    /// Updates only the state line, choosing from the same three texts as UpdateData.
    /// </summary>
    public void Equip(bool hassEquipped)
    {
        if (hassEquipped)
            lblState.text = LanUtil.getValue(101706);
        else
            lblState.text = LanUtil.getValue(SkillDataCenter.skillData.ContainsKey(this.skillID) ? 101705 : 101704);
    }
}
