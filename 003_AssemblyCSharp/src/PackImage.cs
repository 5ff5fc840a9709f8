/*
 * An item slot image built on CoolDownImage that adds click handling and status overlays. A single
 * click on an unlocked, non-empty slot schedules clickCountHandle through FrameTimerManager. By
 * the time that handler runs, onDoubleClickHandle may have set isDoubleClick; the handler then
 * uses the item or opens its detail, and stopCount resets the click state. SetValue refreshes the
 * overlays for each item: a new logo, a disabled tint, a strength-level label and, after the frame
 * ends, an arrow comparing the item with the one the player already wears. The overlays are
 * created lazily, hidden by Unload and cleaned in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using AssemblyCSharp;

public class PackImage : CoolDownImage
{
    public PackImage()
    {

    }
    /// <summary>
    /// isClickcount stops further clicks from scheduling another handler while one is pending.
    /// </summary>
    private int clickCounts = 0;
    private bool isClickcount = false;
    private bool isDoubleClick = false;
    protected override void createChildren()
    {
        base.createChildren();

        //qianghualvl
        this.qianghuaLvl = UICreate.createLabel(this.gameObject, "", 0,  0, 100, 30, 20);
        this.qianghuaLvl.transform.localScale = Vector3.one;
        this.qianghuaLvl.pivot = UIWidget.Pivot.BottomRight;
        this.qianghuaLvl.transform.localPosition = new Vector3(30, 13, 0);
        this.qianghuaLvl.depth = 4+baseDepth;
        this.qianghuaLvl.name = "qianghuaLvl";
        this.qianghuaLvl.gameObject.SetActive(false);


    }

    protected override void onSingeClickHandle()
    {
        if (this.isLock) return;
        if (this.isEmpty) return;
        // Only the first click schedules the handler; any later clicks before it runs are ignored
        // until stopCount clears the guard.
        if (!isClickcount)
        {
            isClickcount = true;
            FrameTimerManager.getInstance().add(5, 1, clickCountHandle);           
        }
    }
    private void OnDoubleClick()
    { }
    //处理双击事件
    private void onDoubleClickHandle()
    {
        if (this.isLock) return;
        if (this.isEmpty) return;        

        isDoubleClick = true;
    }

    /// <summary>
    /// The checks run in order. A pending double click on a cellType 0 slot uses the item, unless
    /// the item is a PropsVO with unUse equal to 1, which shows an alert. cellType 26 opens the
    /// detail. A bound item in a cellType 29 slot shows an alert. Anything else clears the item's
    /// new flag if it is set, sending its index by notification, and then opens the detail.
    /// </summary>
    private void clickCountHandle()
    {
        if (isDoubleClick && cellType == 0)
        {            
            isDoubleClick = false;
            if (Value is PropsVO && (Value as PropsVO).unUse == 1)
            {
                OperateAlert.getInstance().show(LanUtil.getValue("100207"));
            }
            else
            {
               
                //进行使用操作
                PackUtil.getInstance().useThing(this.Value);
            }       
        }
        else if (cellType == 26)
        {
            this.openDetail();            
        }
        else if (cellType == 29 && Value.bind == ToolUtil.BINDED)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110448));
        }
        else
        {
           
            if ((this.Value as ToolVO).isNew)
            {
                AppFacade.getInstance().SendNotification("sOpenPackItemTips", this.Value.index);              
                (this.Value as ToolVO).isNew = false;
                if (this.newLogo != null) this.newLogo.gameObject.SetActive(false);
            }

          
            //弹出详细
            this.openDetail();
        }
        // This runs after every branch, so the next click can schedule a fresh handler.
        stopCount();
    }

    private void stopCount()
    {
        clickCounts = 0;
        isClickcount = false;
        FrameTimerManager.getInstance().remove(clickCountHandle);
    }

    protected override void Unload()
    {
        base.Unload();
        if (this.scoreChange != null) this.scoreChange.gameObject.SetActive(false);
        if (this.diableBg != null) this.diableBg.gameObject.SetActive(false);
        if (this.qianghuaLvl != null) this.qianghuaLvl.gameObject.SetActive(false);
        if (this.newLogo != null) this.newLogo.gameObject.SetActive(false);
    }

    /// <summary>
    /// The base value is applied first, and the new logo is hidden up front so that an empty slot
    /// never keeps it.
    /// </summary>
    protected override void SetValue(IToolVO data)
    {
        base.SetValue(data);
        if (this.newLogo != null) this.newLogo.gameObject.SetActive(false);
        if (data != null)
        {
            voData = data;
            setNew();
            int type = ToolUtil.getType(data.id);
            // Type 1 is treated as equipment: the count is hidden, and the comparison arrow is
            // worked out only when the equipment's career matches the player's.
            if (type == 1)
            {
                this.showItemCount = false;
                if ((data as EquipVO).career == PlayerData.getInstance().data.career)
                {
                    StartCoroutine(createForceChange(data));
                }
                else
                {
                    if (this.scoreChange != null) this.scoreChange.gameObject.SetActive(false);
                }
            }
            else
            {
                this.showItemCount = true;
                if (this.scoreChange != null) this.scoreChange.gameObject.SetActive(false);
            }

        }

        // The disabled tint covers non-mount equipment whose use_lvl exceeds
        // PlayerInfoUtil.GetTopLevel or whose career differs from the player's; for example,
        // use_lvl 60 against a top level of 50 shows it.
        if (data is EquipVO && !ToolUtil.isMountEquip(data.id) && ((data as EquipVO).use_lvl > PlayerInfoUtil.GetTopLevel() || (data as EquipVO).career != PlayerData.getInstance().data.career))
        {
            if (this.diableBg == null) this.diableBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("otherToolIcon","diableBg","uiatlas"), 0, 0, 1, 1);
            this.diableBg.gameObject.SetActive(true);
            this.diableBg.SetDimensions(65, 65);
            this.diableBg.name = "diableBg";
            this.diableBg.depth = 4;
        }
        else
        {
            if (this.diableBg != null) this.diableBg.gameObject.SetActive(false);

        }

        //if Equip
        if (data is EquipVO && (data as EquipVO).intensifyLevel > 0)
        {
            if (this.qianghuaLvl != null)
            {
                this.qianghuaLvl.gameObject.SetActive(true);
                // The level shows as "+N" inside a colour tag, for example "+5" for intensifyLevel
                // 5.
                this.qianghuaLvl.text = "[FFFF00]+" + (data as EquipVO).intensifyLevel;
            }
        }
        else
        {
            if (this.qianghuaLvl != null)
            {
                this.qianghuaLvl.gameObject.SetActive(false);
                this.qianghuaLvl.text = "";
            }
        }

    }

    /// <summary>
    /// This waits until the end of the frame, then shows no arrow if the slot has been cleared or
    /// the equipment carries a fashionVo.
    /// </summary>
    IEnumerator createForceChange(IToolVO data)
    {
        yield return new WaitForEndOfFrame();
        if (this.Value == null || (data as EquipVO).fashionVo!=null)
        {
            if (this.scoreChange != null) this.scoreChange.gameObject.SetActive(false);

        }
        else
        {
            if (this.scoreChange == null)
            {
                this.scoreChange = UICreate.createUISprite(this.gameObject, "up_arrow", 21, -20);
                this.scoreChange.depth = 3;
            }
            else
            {
                this.scoreChange.gameObject.SetActive(true);
            }
            int part = ToolUtil.getEquipsPart(data.id);
            
            EquipVO euipOn = null;
            // The worn piece for the same equipment part is looked up in equipList; if there is
            // none, euipOn stays null.
            PlayerData.getInstance().data.equipList.TryGetValue(part, out euipOn);
            int forceOn=(int)IntensifyUtil.GetForce(euipOn);
            int forceNew=(int)IntensifyUtil.GetForce(data as EquipVO);

            // Both forces are cast to int before comparing: worn 1200 against new 1350 gives
            // up_arrow, 1350 against 1200 gives hint_arrow turned 180 degrees, and equal values
            // hide the arrow.
            if (forceOn > forceNew)
            {
                this.scoreChange.spriteName = "hint_arrow";
                this.scoreChange.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else if (forceOn < forceNew)
            {
                this.scoreChange.transform.eulerAngles = Vector3.zero;
                this.scoreChange.spriteName = "up_arrow";
            }
            else
            {
                this.scoreChange.gameObject.SetActive(false);
            }
        }        
    }

    private void OnDestroy()
    {
        if (this.diableBg != null)
        {
            this.diableBg.Clean();
            this.diableBg = null;
        }
        if (this.newLogo != null)
        {
            this.newLogo.Clean();
            this.newLogo = null;
        }
    }

    private UIAtlasSimpleBg diableBg;
    private UIAtlasSimpleBg newLogo;
    private UISprite scoreChange;
    private UILabel qianghuaLvl;
    private IToolVO voData;

    /// <summary>
    /// The new flag is read from the stored value as a ToolVO. The logo is created the first time
    /// it is needed, at (-19, 20) with depth 5, and after that it is only switched on or off.
    /// </summary>
    public void setNew()
    {
        bool isShow = (voData as ToolVO).isNew;
        if (isShow && newLogo == null)
        {
            newLogo = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "new", "uiatlas"), -19, 20);
            newLogo.depth = 5;
        }
        else
        {
            if (newLogo != null) newLogo.gameObject.SetActive(isShow);
        }
    }
}
