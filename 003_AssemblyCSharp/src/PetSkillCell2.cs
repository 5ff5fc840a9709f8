/*
 * Draws one pet skill inside a drag list and hands the visuals to a PetSkillItem on the same
 * object. createChildren builds that item, a long-press component, the collider and a hidden
 * forbidden icon once. setData, Set and SetAllSKill store a ProtoBeastSkill and start
 * delaySetData, which draws the skill once the item exists. Clicking sends the skill to the flaunt
 * module through two notifications. resetData, SetName and SetNull switch the cell between empty,
 * locked and named states, and showEffect shows the item's effect only while the cell is inside
 * the visible scroll area.
 */
using Proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using System;

public class PetSkillCell2 : DragListCell
{
    public bool _isLock = false;
    /// <summary>
    /// 100 marks a cell with no slot index: resetData skips its level check while it holds this
    /// value.
    /// </summary>
    public int currentIndex = 100;
    public int beastLvl = 0;
    public ProtoBeastSkill thisVO;
    private PetSkillFuseVO currentDropVO;
    public PetSkillItem items;
    private UISprite forbiddenIcon;
    private Dictionary<string, object> petSkillData;
    public object myData;

    private UISprite lockSprite;

    public override void clean()
    {
        if (items != null)
        {
            items.dispose();
            items = null;
        }

        base.clean();
    }

    protected override void createChildren()
    {
        onClick = onAllClick;
        base.createChildren();
        petSkillData = MountEvolutionConfig.getSkillConfig();

        // created limits the child build to one run, so isEffect only reaches the item if
        // setCreateEffect is called before the first run.
        if (!created)
        {
            items = this.gameObject.AddComponent<PetSkillItem>();
            items.isCreateEffect = isEffect;

            this.gameObject.AddComponent<ScreenLongPress>();

            bgCollider.size = new Vector3(100, 100, 1);
            bgCollider.center = new Vector3(0, 0, -1.3f);
            forbiddenIcon = UICreate.createUISprite(this.gameObject, "petSkillLockBG", 0, 0, null, null, 0);
            forbiddenIcon.SetDimensions(61, 61);
            forbiddenIcon.gameObject.SetActive(false);
            forbiddenIcon.depth = 3;
            created = true;
        }
        if (isChange)
        {
            bgCollider.center = vec;
        }

    }

    public void setCreateEffect(bool isCreate)
    {
        isEffect = isCreate;
    }

    private bool created = false;
    private bool isEffect = true;

    private Vector3 vec = Vector3.zero;
    private bool isChange = false;
    public void SetBoxSize(Vector3 _vec, bool _isChange)
    {
        vec = _vec;
        isChange = _isChange;
    }
    private bool isCanClick = true;
    private bool showBtn = false;

    public void onAllClick(GameObject go)
    {
        // Set enables clicking; SetName and SetNull disable it.
        if (!isCanClick)
            return;
		AudioUtil.biaoqianClickBtnSound();
        if (thisVO != null)
        {
            PetSkillInfoVO petskillvo = new PetSkillInfoVO();
            petskillvo.type = 3;
            petskillvo.petskillInfo = thisVO;

            PetSkillVO vo = new PetSkillVO();
            vo.type = 70001;
            vo.petskillvo = petskillvo;
            vo.skillId = thisVO.skill_id;
            if (MountAndPetDataCenter.currentVO != null)
                vo.beastId = MountAndPetDataCenter.currentVO.petID;

            // showBtn is set by Set and SetName and cleared by SetNull.
            if (showBtn)
                vo.isSkillBtn = true;

            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("flaunt", 0, 0, null));
            AppFacade.getInstance().SendNotification("rGetFlauntInfo", vo);
        }
    }



    protected override void setData(object v)
    {
        // Expects the keys listdata, beastLvl and currentIndex; a missing int key unboxes null and
        // throws. beastLvl and currentIndex are updated even when listdata is not a skill, and in
        // that case the previous thisVO is kept.
        Hashtable vo = v as Hashtable;

        ProtoBeastSkill mVO = vo["listdata"] as ProtoBeastSkill;
        beastLvl = (int)vo["beastLvl"];
        currentIndex = (int)vo["currentIndex"];

        if (mVO == null)
        {
            return;
        }
        thisVO = mVO;
        _isLock = false;
        StartCoroutine(delaySetData());
    }

    void SetAllData(ProtoBeastSkill vo)
    {
        if (vo == null)
            return;
        thisVO = vo;
        _isLock = false;
        StartCoroutine(delaySetData());
    }

    public IEnumerator delaySetData()
    {
        // Waits 0.1 s, then polls every 0.1 s until items is assigned. thisVO is read only at draw
        // time, so the most recently stored skill is the one drawn.
        yield return new WaitForSeconds(0.1f);
        while (true)
        {
            if (items == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                items.setBG("hangBtnClick");
                items.setNameAndLvl(thisVO);
                forbiddenIcon.gameObject.SetActive(false);
                break;
            }
        }
    }

    public void setProDepth(int depth = 2)
    {
        items.setProDepth(depth);
    }

    private void initData()
    {
        if (petSkillData == null)
        {
            petSkillData = MountEvolutionConfig.getSkillConfig();
        }
        // Locked while the player level is below the threshold for this slot; e.g. threshold 40
        // and level 35 shows the forbidden icon.
        if (PlayerData.getInstance().data.lvl < JsonUtil.getInt(petSkillData, "lvlArr." + currentIndex))
        {
            _isLock = true;
        }
        else
        {
            _isLock = false;
        }

        if (forbiddenIcon != null && forbiddenIcon.gameObject != null)
        {
            forbiddenIcon.gameObject.SetActive(_isLock);
        }
     

    }

    public void resetData(string bgName = "hangBtnNormal")
    {
        _isLock = false;
        thisVO = null;
        // Cancels any pending delaySetData, so a queued draw cannot repaint the cleared cell.
        StopAllCoroutines();
        if (items != null)
            items.resetFun();

        if (currentIndex != 100)
        {
            // Compares the beast level using <=. initData runs last and sets the icon from the
            // player level, so only the background change made here outlasts it.
            if (beastLvl <= JsonUtil.getInt(petSkillData, "lvlArr." + currentIndex))
            {
                if (forbiddenIcon != null)
                {
                    forbiddenIcon.gameObject.SetActive(true);
                }
                if (items != null)
                {
                    items.setBG("hangBtnNormal");
                }
            }
        }
        initData();
    }

    public void Set(object v)
    {
        myData = v;
        ShowLock(false);
        setData(v);
        showBtn = true;
        isCanClick = true;
    }

    public void SetAllSKill(ProtoBeastSkill v)
    {
        SetAllData(v);
    }

    public void SetName(string needText)
    {

        // An empty string leaves the cell unchanged; any other text shows the lock, draws the name
        // and blocks clicks.
        if (!needText.Equals(""))
        {
            ShowLock(true);
            items.SetName(needText);
            items.setBG("hangBtnClick");
            showBtn = true;
            isCanClick = false;
        }
    }

    public GameObject GetBg()
    {
        return items.GetBg();
    }

    public void SetNull()
    {
        ShowLock(false);
        items.setBG("hangBtnClick");
        items.SetName("");
        showBtn = false;
        isCanClick = false;
        if (GetEffect() != null)
            Destroy(GetEffect());
    }

    public void ShowLock(bool isShow)
    {
        if (isShow)
        {
            // The lock sprite is created the first time it is shown and only toggled after that.
            if (lockSprite == null)
            {
                lockSprite = UICreate.createUISprite(this.gameObject, "petskillLock", 0, 0, null, null, 0);
                lockSprite.depth = 2;
            }
            else
                lockSprite.gameObject.SetActive(true);
        }
        else
        {
            if (lockSprite != null)
                lockSprite.gameObject.SetActive(false);
        }
    }

    public void SetEffectActive(bool isShow)
    {
        if (items != null && items.GetEffect() != null)
            items.GetEffect().gameObject.SetActive(isShow);
    }
    public GameObject GetEffect()
    {
        return items.GetEffect();
    }
	public override void showEffect(bool show){
		base.showEffect (show);
		if(dragPanelCon ==null ||  dragPanelCon.draggablePanel == null)return;
		
		// The visible window starts at the absolute panel x and spans 525 units, and the cell
		// centre is x+50. E.g. panel x -200 gives 200..725: a cell at x 300 (centre 350) shows its
		// effect, but one at x 150 (centre 200) does not, because both bounds are strict.
		int viewLeft = (int)dragPanelCon.draggablePanel.gameObject.transform.localPosition.x;
		viewLeft = Mathf.Abs(viewLeft);
		
		int viewRight = viewLeft + 525;
		// child item x
		int cellCentre = (int)this.gameObject.transform.localPosition.x+50;
		if(viewLeft < cellCentre && cellCentre < viewRight) SetEffectActive(true);
		else SetEffectActive(false);
	}
}
