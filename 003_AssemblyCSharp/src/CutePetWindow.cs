/*
 * Builds and runs the pet window. OnStart sizes the window and starts initUI, which waits one
 * frame and then creates, in order, the tab ButtonList, a hidden click-blocking overlay, a
 * registered CutePetMediator and the PetsPanel. The depth, root and overlay are static so the
 * static setShadow can toggle the overlay without an instance. The public setters pass server data
 * straight to petsPanel. destroy reverses the setup: it removes the overlay, resets shared
 * selection state in MountAndPetDataCenter, unloads the pet atlases and unregisters the mediator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using MiniJSON;
using AssemblyCSharp;
public class CutePetWindow : Window
{

    /// <summary>
    /// Set in show to the parent depth plus one; initUI gives the overlay panel this value plus
    /// two.
    /// </summary>
    public static int depth = 0;

    /// <summary>
    /// Static, so the last window started overwrites it for every caller.
    /// </summary>
    public static Transform root;
    public static BoxCollider shadowBC;
    public static GameObject shadowContent;

    public UISprite baseImg;
    
    private bool isHaveCreated = false;
    private bool isWaiting = false;

    private ButtonList buttonList;
    public PetsPanel petsPanel;
    private CutePetMediator cuteMediator;

    int tempIndex = 0;


    protected override void OnStart()
    {
        setSize(974, 535);
        StartCoroutine(initUI());
        root = this.transform;
    }


    /// <summary>
    /// 刷新货币面板.
    /// </summary>
    public void setMoney()
    {
        // petsPanel is assigned only at the end of initUI, after the coroutine resumes a frame
        // later, so an early call does nothing here.
        if (petsPanel != null)
        {
            petsPanel.setPanelMoneyLabel();
        }
    }

    /// <summary>
    /// 玩家信息面板.
    /// </summary>
    public void setPanelMoney(Proto51400152 data)
    {
        petsPanel.setPanelMoney(data);
    }

    private IEnumerator initUI()
    {
        this.gameObject.name = "cutePet";
       
        // Yields one frame before building children.
        yield return 1;
        GameObject tempSkillBtn = null;
        tempSkillBtn = new GameObject();
        buttonList = tempSkillBtn.AddComponent<ButtonList>();
        tempSkillBtn.name = "ButtonListForPetMount";
        tempSkillBtn.layer = content.layer;
        tempSkillBtn.transform.parent = content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-140, 30, 0);
        buttonList.setType(13, "cutePet");
        // Runs checkNewBie once the tabs exist, because the guide targets tabs fetched with
        // GetTab.
        buttonList.onCreateCompletely = checkNewBie;

        //宠物

        shadowContent = UICreate.createGameObject(this.gameObject, 0, 0, 0);
        shadowContent.name = "shadowContent";
        baseImg = UICreate.createUISprite(shadowContent, "defaultBaseboard9", 400, -250);
        // The 2000 by 2000 sprite is centred on the same point (400, -250) as the collider below.
        baseImg.SetDimensions(2000, 2000);

        shadowContent.AddComponent<UIPanel>();
        shadowContent.GetComponent<UIPanel>().depth = depth + 2;
        shadowBC = shadowContent.AddComponent<BoxCollider>();
        shadowBC.size = new Vector3(900, 550, 0);
        // The collider is 900 by 550 at z -10. Clicks on it go to onBgClick, which is empty, so it
        // only absorbs input while the overlay is active.
        shadowBC.center = new Vector3(400, -250, -10);
        UIEventListener.Get(shadowContent).onClick = onBgClick;
        // Starts hidden; setShadow shows it while PetSkillDataCenter.isLockState is true.
        shadowContent.SetActive(false);

        cuteMediator = new CutePetMediator(this);
        // Registered here and removed by name in destroy.
        AppFacade.getInstance().RegisterMediator(cuteMediator);

        GameObject tempGo = new GameObject();
        tempGo.name = "petsPanel";
        petsPanel = tempGo.AddComponent<PetsPanel>();
        tempGo.layer = content.layer;
        tempGo.transform.parent = content.transform;
        tempGo.transform.localPosition = new Vector3(0, 28, 0);
        petsPanel.transform.localScale = Vector3.one;
        
    }

    public void onBgClick(GameObject go)
    {
    }

    /// <summary>
    /// 检查新手引导.
    /// </summary>
    void checkNewBie()
    {
        if (NewBieUtil.IsGuiding("mount")) NewBieUtil.ShowGuiding(buttonList.GetTab("mount"), null, 1, 0.01f);
        // Only the MountEquip guide passes NewBieUtil.GuideOver as its finishing callback; the
        // mount guide passes null.
        if (NewBieUtil.IsGuiding("MountEquip")) NewBieUtil.ShowGuiding(buttonList.GetTab("MountEquip"), NewBieUtil.GuideOver, 1, 0.01f);
    }

    public override void show(int index)
    {
        isHaveModel = true;
        base.show();
        // Computed after base.show so the parent depth is read after the window is shown.
        depth = getParentDepth() + 1;
    }


    /// <summary>
    /// 遮罩控制.
    /// </summary>
    public static void setShadow()
    {
        // Needs shadowContent, so call it only after initUI has run and before destroy nulls it.
        shadowContent.SetActive(PetSkillDataCenter.isLockState);
    }

    /// <summary>
    /// 设置宠物详细信息.
    /// </summary>
    /// <param name="infoVo"></param>
    public void setPetDetailInfo(PetDetailInfoVO infoVo)
    {
        petsPanel.setPetDetailInfo(infoVo);
    }

    public void getPanels()
    {
        if (petsPanel == null)
        {
        }
    }

    public void setPetList(List<object> lists)
    {
        petsPanel.setPetListData(lists);
    }


    
    public override void destroy()
    {
        UnityEngine.Object.Destroy(shadowContent);
        shadowContent = null;
        PetSkillDataCenter.isLockState = false;
        // These resets restore the same defaults MountAndPetDataCenter starts with, including
        // model 70000001, so the next opening starts unselected.
        MountAndPetDataCenter.firstOpen = false;
        MountAndPetDataCenter.currentSelectPet = 0;
        MountAndPetDataCenter.currentSelectPetModel = 70000001;
        MountAndPetDataCenter.lastSelectetPetImage = null;

        petsPanel.dispose();

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("petIcon", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("pet", "uiatlas"));
        // Runs after both atlases are released so their assets count as unused.
        LoadManager.UnloadUnusedAssets();

        AppFacade.getInstance().RemoveMediator(cuteMediator.MediatorName);
        base.destroy();
    }

}
