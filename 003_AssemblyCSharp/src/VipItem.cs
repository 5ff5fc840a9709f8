/*
 * A list cell for one VIP level that shows a level badge and, when the level has a fashion entry,
 * an activate button. createChildren builds the sprites once through InitUI; initData may run
 * before or after that, since it stores the level and id first and InitUI applies them on
 * creation. Clicking the cell sends changeVipType, which VipMediator passes to the window's
 * changeInfo; clicking the button sends sUseFashion and records the matching fashion pairs in
 * VipDataCenter. SetBtnEnable supplies the fashion list that decides the button's visibility and
 * later feeds OnActivateClick.
 */
using System;
using UnityEngine;
using Proto;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// 列表对象的皮肤life类
/// </summary>
public class VipItem : DragListCell
{

    public AtlasButton activateBtn;

    public UIAtlasSimpleBg itemSprite;
    private UIAtlasSimpleBg itembg;
    private Dictionary<string,object> vipData;
    public int vipId;
    private UIAtlasSimpleBg vipicon;
    private UISprite viplvl;
    private UISprite viplvl2;
    private bool isCreated = false;
    public int thisVipType = 0;
    /// <summary>
    /// Set by SetBtnEnable; OnActivateClick copies from it the pairs whose obj_value equals the
    /// clicked level.
    /// </summary>
    public List<ProtoPairObj> vipFashionList = new List<ProtoPairObj>();

    //初始化UI
    private void InitUI()
    {

        // isCreated stops a second call from building the sprites again.
        if (isCreated)
            return;

        itemSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("vip", "choose", "uiatlas"), 0, 0, 140, 72, 0);
        itemSprite.depth = NGUITools.CalculateNextDepth(this.gameObject);
        // The choose highlight is created hidden, and nothing in this cell shows it.
        this.itemSprite.gameObject.SetActive(false);

        itembg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("vip", "button_bg", "uiatlas"), 0, 0, 132, 60, 0);
        itembg.depth = NGUITools.CalculateNextDepth(this.gameObject);
        vipData = VipConfig.getConfig();
        activateBtn = UICreate.createAtlasBtn(this.gameObject, UrlManager.ModuleAtlasPath("vip", "normalBtn", "uiatlas"), LanUtil.getValue(107597), 0, 0, 125, 60);
        // The level is encoded in the button name and read back in OnActivateClick, so the name
        // must keep the form UseFashion_ followed by the type.
        activateBtn.name = "UseFashion_" + thisVipType;
        activateBtn.SelectedUrl = UrlManager.ModuleAtlasPath("vip", "selectBtn", "uiatlas");
        activateBtn.SetDepth(8);
        activateBtn.onClick = OnActivateClick;
        activateBtn.gameObject.SetActive(false);
        activateBtn.gameObject.transform.localPosition = new Vector3(93, -93, -10);

        // onClick handles a click on the whole cell, separate from the activate button.
        onClick = onAllClick;

        vipicon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("vip", "vipicon2", "uiatlas"), -10, 0, 34, 18, 0);
        // The digit sprite is "z" plus the level modulo 100 plus one, or "z0" for 0; for example
        // 103 gives 103 % 100 + 1 = 4, so "z4".
        viplvl = UICreate.createUISprite(gameObject, "z" + (thisVipType == 0 ? 0 : (thisVipType % 100 + 1)), 15f, 0, null, MyUISettings.number);
        viplvl2 = UICreate.createUISprite(gameObject, "z" + (thisVipType == 0 ? 0 : (thisVipType % 100 + 1)), 25f, 0, null, MyUISettings.number);
        vipicon.setDepth(7);
        viplvl.SetDimensions(16, 20);
        viplvl2.SetDimensions(16, 20);
        viplvl.depth = 7;
        viplvl2.depth = 7;
        // The second digit sprite stays hidden except for type 109, handled in initData.
        viplvl2.gameObject.SetActive(false);
        isCreated = true;
        // Applies any level and id stored by an initData or setData call made before the UI
        // existed.
        initData(thisVipType, vipId);
    }


    protected override void createChildren()
    {
        // The sprites are built before base.createChildren runs.
        InitUI();
        base.createChildren();
    }

    /// <summary>
    /// 激活的点击
    /// </summary>
    /// <param name="go"></param>
    private void OnActivateClick(GameObject go)
    {
        // Example: a button named "UseFashion_103" gives 103; Convert.ToInt32 throws if the part
        // after the underscore is not a number.
        int vipType = Convert.ToInt32(go.name.Split('_')[1]);
        AppFacade.getInstance().SendNotification("sUseFashion", vipType);
        // The global choice is recorded on the click itself, before any reply to sUseFashion.
        VipDataCenter.useFashionType = vipType;
        VipDataCenter.useFashionList = new List<ProtoPairObj>();
        int listCount = vipFashionList.Count;
        for (int i = 0; i < listCount; i++)
        {
            ProtoPairObj obj = vipFashionList[i];
            if (obj.obj_value == vipType)
            {
                // Copies of the pairs are stored, so later edits to the objects in vipFashionList
                // do not reach VipDataCenter.useFashionList.
                ProtoPairObj po = new ProtoPairObj();
                po.obj_id = obj.obj_id;
                po.obj_value = obj.obj_value;
                VipDataCenter.useFashionList.Add(po);
            }
        }
    }

    /// <summary>
    /// 列表对象的点击
    /// </summary>
    /// <param name="go">点击对象的go</param>
    private void onAllClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        // VipMediator handles changeVipType by calling VipWindow.changeInfo with this level.
        AppFacade.getInstance().SendNotification("changeVipType", thisVipType);
    }

    protected override void setData(System.Object data)
    {
        // The data must be a Hashtable with boxed int values under "vipType" and "id"; any other
        // boxed type fails the cast.
        Hashtable ddata = data as Hashtable;
        int vipType = (int)ddata["vipType"];
        int id = (int)ddata["id"];
        initData(vipType, id);
        base.setData(data);
    }
    public override void clean()
    {
        if (itemSprite != null)
        {
            itemSprite.Clean();
            itemSprite = null;
        }
        if (itembg != null)
        {
            itembg.Clean();
            itembg = null;
        }
        if (vipicon != null)
        {
            vipicon.Clean();
            vipicon = null;
        }
        // The digit sprites are only dropped, not cleaned like the atlas sprites.
        if (viplvl != null)
        {
            viplvl = null;
        }
        if (viplvl2 != null)
        {
            viplvl2 = null;
        }
        if (activateBtn != null)
        {
            activateBtn.Clean();
            activateBtn = null;
        }
        base.clean();
    }

    //设置数据
    public void initData(int vipType, int id)
    {
        thisVipType = vipType;
        vipId = id;
        // Before InitUI only the values are stored; InitUI calls back here to apply them.
        if (!isCreated)
            return;

        activateBtn.name = "UseFashion_" + thisVipType;
        // Type 109 would give 10 from the formula, which needs two digit sprites, so it shows "z1"
        // and "z0" side by side.
        if (thisVipType != 109)
        {
            viplvl.spriteName = "z" + (thisVipType == 0 ? 0 : (thisVipType % 100 + 1));
            viplvl2.gameObject.SetActive(false);
        }
        else
        {
            viplvl.spriteName = "z" + 1;
            viplvl2.spriteName = "z" + 0;
            viplvl2.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 设置激活按钮显示和时装显示
    /// </summary>
    /// <param name="data"></param>
    public void SetBtnEnable(List<ProtoPairObj> data)
    {
        // The list is kept by reference for OnActivateClick.
        vipFashionList = data;
        // The button is hidden first and shown if any pair's obj_value equals this level; an empty
        // list leaves it hidden.
        activateBtn.gameObject.SetActive(false);
        int listCount = vipFashionList.Count;
        for (int i = 0; i < listCount; i++)
        {
            ProtoPairObj po = vipFashionList[i];
            if (po.obj_value == thisVipType)
            {
                activateBtn.gameObject.SetActive(true);
            }
        }
  
    }
}
