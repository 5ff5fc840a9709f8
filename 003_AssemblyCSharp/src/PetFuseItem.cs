/*
 * Shows one pet slot in the fuse panel: a head icon, a colour-coded name, growth, aptitude and
 * three soul values, plus an upgrade button. Start builds every widget and ends with resetData, so
 * the slot begins empty and its pet-only parts stay hidden until setData receives a pet. setData
 * and resetData report the slot id through setCall and removeCall, and clicking the head clears
 * the slot and sends "rRemoveFusePet". The upgrade button writes PetFuseAddWindow.petId and opens
 * the "UpdateFuse" menu. ShowRedTip creates its marker sprite on first use and afterwards only
 * toggles it.
 */
using System.Collections.Generic;
using Proto;
using ProtoBuf;
using UnityEngine;
using System;
using AssemblyCSharp;
public class PetFuseItem : MonoBehaviour
{
    /// <summary>
    /// Both callbacks receive this slot's id.
    /// </summary>
    public delegate void setCallBack(int id);
    public delegate void removeCallBack(int id);

    private Transform mTrans;
    private Transform mParent;
    private UILabel petNameLabel;
    private UILabel chengchangLabel;
    private UILabel zizhiLabel;
    private UILabel attackLabel;
    private UILabel critLabel;
    private UILabel targetLabel;
    private Button updateBtn;
    private UIAtlasSimpleBg line1;
    private UIAtlasSimpleBg line2;
    private UISprite itemBg;
    private UIAtlasImage headImage;
    private UISprite headGrid;
    private Vector3 drapPosition;
    private bool _isLongPress;
    /// <summary>
    /// Pet shown in the slot, or null when the slot is empty; ShowRedTip and the upgrade button
    /// read it.
    /// </summary>
    public  PetDetailInfoVO currentVO;
    UISprite labelProBg;
    UILabel lblProperty;
    UISprite labelProBg1;
    UILabel lblProperty1;
    private List<UISprite> skyStarList;
    private List<UISprite> landStarList;
    private List<UISprite> lifeStarList;
    private UILabel skySoulText;
    private UILabel landSoulText;
    private UILabel lifeSoulText;
    /// <summary>
    /// Slot index passed to the callbacks; when slot 1 is reset it also turns off the PetFuse
    /// effect.
    /// </summary>
    public int id = 0;
    /// <summary>
    /// True only between setData and the next resetData.
    /// </summary>
    public bool isHaveValue = false;
    public setCallBack setCall;
    public removeCallBack removeCall;
    /// <summary>
    /// Colour tags indexed by nameColorValue from 0 to 5; setData closes each one with "[-]".
    /// </summary>
    string[] nameColor = new string[] { "[ffffff]", "[07ff01]", "[00deff]", "[cc00ff]", "[ffb400]", "[ff0000]" };
    private UISprite pointForgeSoul;

    void Awake()
    {
        mTrans = transform;

    }
    void Start()
    {

        skyStarList = new List<UISprite>();
        landStarList = new List<UISprite>();
        lifeStarList = new List<UISprite>();

        itemBg = UICreate.createUISprite(gameObject, "defaultBaseboard1", 85, -145);
        itemBg.SetDimensions(250, 325);


        headGrid = UICreate.createUISprite(gameObject, "single_grid", 15, -75);
        headGrid.SetDimensions(70, 70);
        headGrid.depth = 5;
        headImage = UICreate.createUIAtlasImage(gameObject, "", 15, -75, 65, 65);
        headImage.setDepth(6);
        // Clicking the icon empties the slot through removeThis.
        headImage.onClick = removeThis;

        petNameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        petNameLabel.depth = 1;
        petNameLabel.name = "petNameLabel";
        petNameLabel.text = "";
        petNameLabel.pivot = UIWidget.Pivot.Center;
        petNameLabel.transform.localPosition = new Vector3(85, -10, 0);

        chengchangLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        chengchangLabel.depth = 1;
        chengchangLabel.name = "chengchangLabel";
        chengchangLabel.transform.localPosition = new Vector3(-10, -165, -1);
        chengchangLabel.text = LanUtil.getValue("105425");
        chengchangLabel.effectStyle = UILabel.Effect.None;

        zizhiLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        zizhiLabel.depth = 1;
        zizhiLabel.name = "zizhiLabel";
        zizhiLabel.transform.localPosition = new Vector3(-10, -189, -1);
        zizhiLabel.text = LanUtil.getValue("105424");
        zizhiLabel.effectStyle = UILabel.Effect.None;

        attackLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        attackLabel.depth = 1;
        attackLabel.name = "attackLabel";
        attackLabel.transform.localPosition = new Vector3(-10, -248, -1);
        attackLabel.text = LanUtil.getValue(110808);
        attackLabel.effectStyle = UILabel.Effect.None;

        critLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        critLabel.depth = 1;
        critLabel.name = "critLabel";
        critLabel.transform.localPosition = new Vector3(-10, -270, -1);
        critLabel.text = LanUtil.getValue(110809);
        critLabel.effectStyle = UILabel.Effect.None;

        targetLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        targetLabel.depth = 1;
        targetLabel.name = "targetLabel";
        targetLabel.transform.localPosition = new Vector3(-10, -292, -1);
        targetLabel.text = LanUtil.getValue(110810);
        targetLabel.effectStyle = UILabel.Effect.None;

        updateBtn = UICreate.createButton(gameObject, LanUtil.getValue(110811), 128, -68, 125, 60, 24);
        // The button is visible only while setData holds a pet, so currentVO is set when this
        // runs.
        updateBtn.onClick = delegate(GameObject go)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("UpdateFuse", 0, 0, null));
            // PetFuseAddWindow reads this value in its OnStart.
            PetFuseAddWindow.petId = currentVO.petID;
            AppFacade.getInstance().SendNotification("sClickTipIcon", 1040);
        };

        labelProBg = UICreate.createUISprite(gameObject, "titleBg2", 83, -132);
        labelProBg.SetDimensions(200, 33);
        labelProBg.name = "labelProBg";

        lblProperty = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        lblProperty.text = LanUtil.getValue(110812);
        lblProperty.pivot = UIWidget.Pivot.Center;
        lblProperty.transform.localPosition = new Vector3(79, -133);
        lblProperty.effectStyle = UILabel.Effect.None;

        labelProBg1 = UICreate.createUISprite(gameObject, "titleBg2", 83, -218);
        labelProBg1.SetDimensions(200, 33);
        labelProBg1.name = "labelProBg1";

        lblProperty1 = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        lblProperty1.text = LanUtil.getValue(110813);
        lblProperty1.pivot = UIWidget.Pivot.Center;
        lblProperty1.transform.localPosition = new Vector3(79, -219);
        lblProperty1.effectStyle = UILabel.Effect.None;

        UISprite titleBg2 = UICreate.createUISprite(gameObject, "titleBg2", 85, -10);
        titleBg2.SetDimensions(176, 34);
        titleBg2.type = UISprite.Type.Sliced;
        titleBg2.depth = 1;
       
        // Hides the pet-only widgets; resetData also calls removeCall if one is already assigned
        // at this point.
        resetData();

    }


    public void OnClick(GameObject go)
    {
    }

    /// <summary>
    /// Updates only the aptitude text; the other labels keep their values.
    /// </summary>
    public void setAbility(int beastAbility)
    {
        zizhiLabel.text = LanUtil.getValue("105424") + beastAbility;
    }

    public void setData(PetDetailInfoVO vo)
    {

        // A null pet leaves the slot unchanged, neither filling nor clearing it.
        if (vo == null)
            return;

        currentVO = vo;
        headImage.gameObject.SetActive(true);

        // setCall fires before the labels are filled, so the listener sees currentVO set while the
        // old text is still shown.
        if (setCall != null)
            setCall(id);

        // The pet type's headPortrait number from the pet config picks the icon in the petIcon
        // atlas.
        int headPortrait = JsonUtil.getInt(MountEvolutionConfig.getPetConfig(), vo.petTypeID + ".headPortrait");
        headImage.Url = UrlManager.ModuleAtlasPath("petIcon", headPortrait.ToString(),"uiatlas");
        // The name colour follows aptitude: nameColorValue picks the index into nameColor.
        petNameLabel.text = nameColor[nameColorValue(vo.beastAbility)] + vo.petName + "[-]";
        chengchangLabel.text = LanUtil.getValue("105425") + vo.beastGrowth;
        zizhiLabel.text = LanUtil.getValue("105424") + vo.beastAbility;
        attackLabel.text = LanUtil.getValue(110808) + vo.skySoulValue;
        critLabel.text = LanUtil.getValue(110809) + vo.earthSoulValue;
        targetLabel.text = LanUtil.getValue(110810) + vo.lifeSoulValue;

        labelProBg.gameObject.SetActive(true);
        lblProperty.gameObject.SetActive(true);
        labelProBg1.gameObject.SetActive(true);
        lblProperty1.gameObject.SetActive(true);
        updateBtn.gameObject.SetActive(true);


        isHaveValue = true;


        // Runs after currentVO is set, because ShowRedTip does nothing without a pet.
        ShowRedTip(PetsPanel.isFuse);


    }

    /// <summary>
    /// Head click handler: empties the slot, then notifies listeners that the pet was removed.
    /// </summary>
    private void removeThis(object bc)
    {
        resetData();
        AppFacade.getInstance().SendNotification("rRemoveFusePet");
    }

    /// <summary>
    /// Scans the aptitude thresholds from 5 down to 0 and returns the first index whose threshold
    /// lvl reaches, so the highest tier met wins. For example, if lvl reaches aptitude.3 but not
    /// aptitude.4 or aptitude.5, it returns 3. It returns -1 when lvl is below aptitude.0.
    /// </summary>
    private int nameColorValue(int lvl)
    {
        for (int i = 5; i >= 0; i--)
        {
            if (lvl >= JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(), "aptitude." + i))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Empties the slot and hides the pet-only widgets; removeCall fires on every call, even when
    /// the slot was already empty.
    /// </summary>
    public void resetData()
    {
        if (removeCall != null)
            removeCall(id);

        // Must run before currentVO is cleared, because ShowRedTip returns early once it is null
        // and would leave the marker showing.
        ShowRedTip(false);

        currentVO = null;
        isHaveValue = false;
        petNameLabel.text = "";
        zizhiLabel.text = "";
        chengchangLabel.text = "";
        attackLabel.text = "";
        targetLabel.text = "";
        critLabel.text = "";
        if (PetFuse.instance != null && id == 1)
            PetFuse.instance.SetEffectActive(false);

        labelProBg.gameObject.SetActive(false);
        lblProperty.gameObject.SetActive(false);
        labelProBg1.gameObject.SetActive(false);
        lblProperty1.gameObject.SetActive(false);
        updateBtn.gameObject.SetActive(false);

        if (headImage != null)
        {
            headImage.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Does nothing while the slot is empty, whatever isShow is.
    /// </summary>
    public void ShowRedTip(bool isShow)
    {
        if (currentVO == null)
            return;

        if (isShow)
        {
            // The marker is created on the first request and kept; later calls only toggle it.
            if (pointForgeSoul == null)
            {
                pointForgeSoul = UICreate.createUISprite(gameObject, "tipsIcon", 178, -50);
                pointForgeSoul.depth = 5;
                pointForgeSoul.SetDimensions(15, 15);
                pointForgeSoul.name = "redPoint";

            }
            else
            {
                pointForgeSoul.gameObject.SetActive(true);
            }

        }
        else
        {
            if (pointForgeSoul != null)
                pointForgeSoul.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Cleans the head image and any line backgrounds; headImage itself stays referenced after
    /// cleaning.
    /// </summary>
    public void dispose()
    {
        if (headImage != null)
        {
            headImage.Clean();
        }
        if (line1 != null)
        {
            line1.Clean();
            line1 = null;
        }
        if (line2 != null)
        {
            line2.Clean();
            line2 = null;
        }
    }
}
