/*
 * A skill icon button built from NGUI atlas sprites stacked by depth: background, icon, top
 * highlight, lock and a single/group type badge. Start builds these from fields set beforehand
 * (skillBgName, skillSize, index, skillID, depth) and hooks up press input. Most setters called
 * before Start only store their values. SetCDTime runs a cooldown with a filled gray mask and a
 * countdown label, driven by a FrameTimerManager callback that reports the end back to
 * SkillDataCenter.SkillCool. The lock, canUse, Gray and IsAttacking together decide when the icon
 * is tinted gray.
 */
using AssemblyCSharp;
using System;
using UnityEngine;
public class SkillItem : NewBieButton
{
    public int index = 0;
    /// <summary>
    /// 技能depth
    /// </summary>
    private int _depth = 1;
    public int skillID = -1;
    public string skillBgName = "itemBg";
    public int skillSize = 0;
    /// <summary>
    /// Stored by SettopEffectSize and read only in Start, so it must be set before Start runs.
    /// </summary>
    private int effectSize_x = 0;
    private int effectSize_y = 0;
    public bool isScale = false;

    public UIEventListener listener;

    public BoxCollider box;

    public GameObject collision;

    protected UIAtlasSimpleBg skill;
    protected UIAtlasSimpleBg bg;
    protected UIAtlasSimpleBg topEffect;
    protected UIAtlasSimpleBg sp_lock;
    protected UIAtlasSimpleBg sp_type;
    /// <summary>
    /// cdTime is the full cooldown length, and deadline is the realtimeSinceStartup value at which
    /// the cooldown ends.
    /// </summary>
    private float cdTime;
    private float deadline;
    private bool isGray = false;
    private bool isAttacking = false;
    private UISprite grayMask;
    private UILabel lblTimer;
    public bool canUse { 
        get;
        set;
    }

    public UIEventListener.VoidDelegate onClick = null;
    /// <summary>
    /// 完成初始化回调
    /// </summary>
    public VoidCallback onFinishInit = null;
    private bool isLock = true;
    /// <summary>
    /// 为了可以在外部排序改depth,注意是总depth,还要留2个depth出来
    /// </summary>
    public int depth
    {
        get
        {
            return _depth;
        }
        // Layers are bg at depth, icon at +1, badge and lock at +2, and top effect at +3; the
        // cooldown mask and its label later take +10 and +11. Before Start only the value is kept,
        // and Start reapplies it.
        set
        {
            _depth = value;
            if (this.skill != null)
            {
                if (this.bg != null)
                {
                    this.bg.depth = value;
                    this.sp_type.setDepth(value + 2);
                    this.sp_lock.setDepth(value + 2);
                    this.topEffect.setDepth(value + 3);
                }
                this.skill.depth = value + 1;
            }
        }
    }

    public void SetBgSize(int w,int h)
    {
        if (this.bg != null)
            this.bg.SetDimensions(w, h);
    }

    public void SettopEffectSize(int w, int h)
    {
        this.effectSize_x = w;
        this.effectSize_y = h;
       
    }

    private void Start()
    {
        // With skillBgName null, only the icon is built, and bg, topEffect, sp_lock and sp_type
        // stay null.
        if (skillBgName != null)
        {
            this.bg = UICreate.createUIAtlasSimpleBg(base.gameObject, "", 0, 0, 75, 75, 0);
            this.bg.name = "bg";
            this.bg.Url = UrlManager.ModuleAtlasPath("skill", skillBgName, "uiatlas");
            this.topEffect = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("skill", "skillTop", "uiatlas"), -1, 1, effectSize_x, effectSize_y, 0);
            this.topEffect.name = "topEffect";

            this.sp_lock = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("skill", "lock", "uiatlas"), 0, 0, 32, 42, 0);
            this.sp_lock.name = "sp_lock";
            this.sp_lock.gameObject.SetActive(false);

            this.sp_type = UICreate.createUIAtlasSimpleBg(base.gameObject, "", 25, -25, 1, 1, 0);
            this.sp_type.name = "sp_type";
            this.sp_type.gameObject.SetActive(false);
        }
        this.skill = UICreate.createUIAtlasSimpleBg(base.gameObject, "", 0, 0, 1, 1, 0);
      
        if (skillSize != 0)
            this.skill.setSize(skillSize, skillSize);

        // Slot 0 gets a 140 hit box; other slots get 87.
        this.box = base.gameObject.AddComponent<BoxCollider>();

            if(index==0)
                this.box.size = new Vector3(140f, 140f);
            else
                box.size = new Vector3(87f, 87f);
            this.listener = UIEventListener.Get(base.gameObject);
            this.listener.onPress = this.OnSkillPress;
        if(skillID>0)
        	SetSkillID(skillID);
        this.depth = this._depth;
        if(onFinishInit!=null)
            onFinishInit();
    }

    /// <summary>
    /// onClick fires on press down rather than release. isScale enlarges the item to 1.1 while it
    /// is held.
    /// </summary>
    private void OnSkillPress(GameObject go,bool state)
    {
        if(state && onClick != null)
            onClick(go);
        if (isScale)
            go.transform.localScale = Vector3.one * (state ? 1.1f : 1f);
    }

    /// <summary>
    /// Before Start only the id is stored. Clearing to 0 or less during a cooldown ends the
    /// cooldown for the previous id, because this.skillID still holds that id until the last line.
    /// The icon object is then named by slot index.
    /// </summary>
    public void SetSkillID(int skillID)
    {
        if(skill!=null)
        {
            base.gameObject.name = skillID+"";
            if (skillID > 0)
            {
                canUse = true;
                skill.Url = UrlManager.ModuleAtlasPath("skill", skillID + "", "uiatlas");
                skill.gameObject.name = skillID+"";
            }
            else
            {
                if (!canUse && grayMask != null)
                {
                    SkillDataCenter.SkillCool(this.skillID, false);
                    FrameTimerManager.getInstance("default").remove(CDTimer);
                    grayMask.gameObject.SetActive(false);
                }

                isGray = false;
                skill.color = Color.white;
                skill.Unload();
                skill.gameObject.name = index+"";
            }
        }
        this.skillID = skillID;
    }

    /// <summary>
    /// Expects Start to have built the sprites with a background name. Icons load here only for
    /// skills that are neither base nor passive. Locked skills show the lock in gray; unlocked
    /// skills show the group or single badge.
    /// </summary>
    public void SetSkillID(int skillID, bool isLock)
    {

        if(!SkillUtil.isBase(skillID) && !SkillUtil.isPassive(skillID))
        {
            skill.Url = UrlManager.ModuleAtlasPath("skill", skillID + "", "uiatlas");
            skill.gameObject.name = skillID + "";
        }

        if (isLock)
        {
            sp_lock.gameObject.SetActive(true);
            isGray = true;
            skill.color = Color.gray;
        }
        else
        {
            canUse = true;
            sp_lock.gameObject.SetActive(false);
            sp_type.Url = UrlManager.ModuleAtlasPath("skill", SkillUtil.isMulit(skillID) ? "group" : "single", "uiatlas");
            sp_type.gameObject.SetActive(true);
            isGray = false;
            skill.color = Color.white;

        }
        this.skillID = skillID;
        this.isLock = isLock;
    }

    public bool Gray
    {
        get
        {
            return this.isGray;
        }
        // The tint changes only while canUse is true. A change made during a cooldown is applied
        // by CDTimer when the cooldown ends.
        set
        {
            if(this.isGray == value)
                return;
            isGray = value;
            if(this.canUse)
                skill.color = value?Color.gray:Color.white;
        }
    }

    public bool IsAttacking
    {
        get
        {
            return isAttacking;
        }
        // Ignored while gray. Turning it off always restores white; turning it on tints gray only
        // while the skill is usable.
        set
        {
            if(this.isAttacking == value || this.isGray)
                return;
            isAttacking = value;
            if(!value || this.canUse)
                skill.color = value?Color.gray:Color.white;
        }
    }

    public void SetCDTime(float cdTime)
    {
        // Clearing attack first restores white while canUse is still true. The initial label
        // truncates, so 5.7 seconds shows "5".
        this.IsAttacking = false;
        this.canUse = false;
        this.cdTime = cdTime;
        this.deadline = Time.realtimeSinceStartup+cdTime;
        //下一帧开始冷却，避免事件冲突导致的引用为空问题
        FrameTimerManager.getInstance("default").add(1, 0, CDTimer, null,-1);
        // Must run before lblTimer is used, because the first cooldown creates that label here.
        ShowGrayMask(true);
        lblTimer.text = ((int)cdTime)+"";
    }

    /// <summary>
    /// The first show creates the mask and its label. Later calls reset the fill to full, clear the
    /// text and toggle visibility. Hiding before the mask exists does nothing.
    /// </summary>
    private void ShowGrayMask(bool isShow)
    {
        if(grayMask==null && isShow)
        {
            grayMask = UICreate.createUISprite(base.gameObject, "joystick_dead", 0, 0, null, null, 0);
            grayMask.SetDimensions(70, 70);
            grayMask.type = UISprite.Type.Filled;
            grayMask.depth = depth+10;

            lblTimer = UICreate.createLabel(grayMask.gameObject, "", 0, 0, 100, 30, 0x14);
            lblTimer.depth = depth +11;
            lblTimer.color = Color.red;
            lblTimer.pivot = UIWidget.Pivot.Center;
            lblTimer.transform.localPosition = Vector3.zero;
        }else if(grayMask!=null)
        {
            lblTimer.text = "";
            grayMask.fillAmount = 1.0f;
            grayMask.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// On each tick, fill is remaining time divided by total and the label rounds up. With a 10
    /// second total and 3.2 seconds left, fill is 0.32 and the label shows "4". Once the deadline
    /// passes, progress drops below 0 and the cooldown ends.
    /// </summary>
    public void CDTimer()
    {
        float lastTime = deadline - Time.realtimeSinceStartup;
        float progress = lastTime/cdTime;
        lblTimer.text = Mathf.CeilToInt(lastTime) + "";
        grayMask.fillAmount = progress;
        if(progress<0)
        {
            canUse = true;
            SkillDataCenter.SkillCool(this.skillID, false);
            FrameTimerManager.getInstance("default").remove(CDTimer);
            grayMask.gameObject.SetActive(false);
            if (Gray||IsAttacking) skill.color = Color.gray;
        }
    }

    /// <summary>
    /// Fires once immediately, then repeats OnHook through FrameTimerManager until release removes
    /// it.
    /// </summary>
    private void onLongPress(bool isLongPress)
    {
        if (isLongPress)
        {
            OnHook();
            FrameTimerManager.getInstance("default").add(5,0, OnHook,null, -1);
        }
        else
        {
            FrameTimerManager.getInstance("default").remove(OnHook);
        }
    }

    void OnHook()
    {
        if(onClick!=null)
            onClick(base.gameObject);
    }

    private void OnDestroy()
    {
        // Removing CDTimer stops the timer from calling into this object after it is destroyed.
        FrameTimerManager.getInstance("default").remove(CDTimer);
        if (skill!=null)
        {
            skill.Clean();
            skill = null;
        }
        if(bg!=null)
        {
            bg.Clean();
            bg = null;
        }
        if(topEffect!=null)
        {
            topEffect.Clean();
            topEffect = null;
        }
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        // collision holds the overlapping collider's object and is cleared on exit.
        this.collision = collisionInfo.gameObject;
    }

    void OnTriggerStay(Collider collisionInfo)
    {
        this.collision = collisionInfo.gameObject;
    }

    void OnTriggerExit(Collider collisionInfo)
    {
        this.collision = null; 
    }

    /// <summary>
    /// Width and height report the icon's size, not the background's.
    /// </summary>
    public override int width
    {
        get
        {
            return skill.width;
        }
    }

    public override int height
    {
        get
        {
            return skill.height;
        }
    }

    public override GameObject owner
    {
        get
        {
            return base.gameObject;
        }
    }

    /// <summary>
    /// Has no effect on a locked item or before Start.
    /// </summary>
    public void EnableBtn(bool enable) 
    {
        if (this.skill != null && !isLock)
        {
            skill.color = enable ? Color.white : Color.gray;
            this.canUse = enable;
        }
    }
    public void ShowSkillType(bool isShow)
    {
        this.sp_type.gameObject.SetActive(isShow);
    }
}
