/*
 * Builds the pet screen: a pet list, a tab panel holding six pet function pages, and three red-dot
 * markers over the grow-up, soul and fuse tabs. Start calls createUI, which lays out the children,
 * picks the opening tab, shows markers from static flags, sends a notification asking for the pet
 * list, and starts any newbie guide. Data coming back through setPetListData and setPetDetailInfo
 * first has page components resolved lazily by getPanels, then goes to the selected tab's page.
 * Static flags and the static instance let SetPointState update markers whether or not the panel
 * is open, and dispose clears instance.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class PetsPanel : MonoBehaviour , ITabbed{
    public static bool isSecond = true;
    /// <summary>
    /// Red-dot flags are static, so they keep their values after the panel closes; SetPointState
    /// writes them and Refresh reads them.
    /// </summary>
    public static bool isGrowUp = false;
    public static bool isSoul = false;
    public static bool isFuse = false;
    public static bool isShow = false;

	public PetTabPanel petFunctionalTab;
	public PetListPanel petListPanel;
	public PetFuse petFuse;
	public PetInfomations petInfomations;
	public PetForgeSoul petForgeSoul;
	public PetGrowUp petGrowUP;
	public PetProtect petProtect;
	public PetSkillPanel petSkillPanel;

    /// <summary>
    /// Set in the constructor and cleared in dispose, so static callers such as SetPointState check
    /// it for null before touching the panel.
    /// </summary>
    public static PetsPanel instance ;
    public UISprite pointGrowUp;
    public UISprite pointSoul;
    public UISprite pointFuse;

    /// <summary>
    /// Names are in the same order as the appendTab indexes in createUI; PackUtil.PetPanelIndex and
    /// getPanels index into this array, so the two orders must stay in step.
    /// </summary>
    private readonly string[] PetTagName = new string[] { "PetInfomations", "PetGrowUp", "PetForgeSoul", "PetFuse", "PetProtect", "PetSkillPanel" };

    public PetsPanel() {
        instance = this ;
    }

    void Start(){
        gameObject.name = "PetsPanel";
        createUI ();
    }
  

 public void createUI(){
     GameObject petListObj = new GameObject();
     petListPanel = petListObj.AddComponent<PetListPanel>();
	 petListObj.transform.parent = this.gameObject.transform;
	 petListPanel.setLocation(20,-35,-1);
	 petListPanel.name = "petListPanel";
	 petListPanel.transform.localScale = new Vector3(1f, 1f, 1f);

	 GameObject tabpanelObj = new GameObject();
	 petFunctionalTab = tabpanelObj.AddComponent<PetTabPanel>();
	 tabpanelObj.name = "PetTabPanel";
	 tabpanelObj.layer = this.gameObject.layer;
	 tabpanelObj.transform.parent = this.gameObject.transform;
	 petFunctionalTab.setLocation(275,-74);
	 petFunctionalTab.setSize(701,425);
	 petFunctionalTab.needDispose = false;

     petFunctionalTab.appendTab<PetInfomations>(0);
     petFunctionalTab.appendTab<PetGrowUp>(1);
     petFunctionalTab.appendTab<PetForgeSoul>(2);
     petFunctionalTab.appendTab<PetFuse>(3);
     petFunctionalTab.appendTab<PetProtect>(4);
     petFunctionalTab.appendTab<PetSkillPanel>(5);

     // Markers sit above tabs 1 to 3 at x 485, 594 and 706 and start hidden until Refresh applies
     // the static flags.
     pointGrowUp = UICreate.createUISprite(gameObject, "tipsIcon", 485f, -75f, null, null, 0);
     pointGrowUp.depth = 5;
     pointGrowUp.SetDimensions(15, 15);
     pointGrowUp.gameObject.SetActive(false);

     pointSoul = UICreate.createUISprite(gameObject, "tipsIcon", 594f, -75f, null, null, 0);
     pointSoul.depth = 5;
     pointSoul.SetDimensions(15, 15);
     pointSoul.gameObject.SetActive(false);

     pointFuse = UICreate.createUISprite(gameObject, "tipsIcon", 706f, -75f, null, null, 0);
     pointFuse.depth = 5;
     pointFuse.SetDimensions(15, 15);
     pointFuse.gameObject.SetActive(false);

     // When opened through PackUtil, the tab comes from PackUtil.PetPanelIndex, which must be 0 to
     // 5 to index PetTagName; otherwise the information tab at index 0 opens.
     if (PackUtil.isPackUse)
     {
         petFunctionalTab.selectedTabName = PetTagName[PackUtil.PetPanelIndex];
     }
     else
     {
         petFunctionalTab.selectedIndex = 0;
     }

	 petFunctionalTab.setBgVisible(true);

     // Refresh reads the markers created above, so it must come after them; init then sends the
     // list request and checkNewBie places any guide over the tab bar.
     Refresh();
     init();
     checkNewBie();
 }

    /// <summary>
    /// Builds the guide highlight rectangle over a tab button, and only indexes 1 to 5 give one;
    /// index 0 and anything out of range give null. x starts at -20 and steps by tabWidth plus
    /// tabGap per tab, all times Popup.Scale: with tabWidth 100 and tabGap 10, index 3 gives -20 +
    /// 2*110 = 200, times Scale.
    /// </summary>
    private NewBieVo GetNewBieVoByIndex(int index)
    {
        if (index < PetTagName.Length && index > 0)
        {
            NewBieVo vo = new NewBieVo();
            vo.shapeType = 1;
            vo.w = (int)(petFunctionalTab.tabNormalWidth * Popup.Scale);
            vo.h = (int)(petFunctionalTab.tabNormalHeight * Popup.Scale);
            vo.x = (int)((-20 + (index - 1) * (petFunctionalTab.tabWidth + petFunctionalTab.tabGap)) * Popup.Scale);
            vo.y = (int)(200 * Popup.Scale);
            return vo;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Acts only when the current guide names one of four tabs; it looks up that tab's index by
    /// name and shows the highlight after 0.01 seconds.
    /// </summary>
    private void checkNewBie()
    {
        string indexName = NewBieUtil.curGuideFun;
        if (indexName != null) {
            switch (indexName) {
                case "PetFuse":
                case "PetGrowUp":
                case "PetForgeSoul":
                case "PetSkillPanel":

                    NewBieVo vo = GetNewBieVoByIndex(petFunctionalTab.GetTabIndexByName(NewBieUtil.curGuideFun));
                    // For the fuse and skill guides the step resets to 0 and the list panel's
                    // CheckNewbie runs when the highlight finishes, so the guide goes on to the
                    // pet list.
                    if (NewBieUtil.IsGuiding("PetFuse") || NewBieUtil.IsGuiding("PetSkillPanel"))
                    {
                        NewBieUtil.curGuideStep = 0;
                        vo.overCall = new VoidCallback(petListPanel.CheckNewbie);
                    }

                    NewBieUtil.ShowGuiding(vo, 0.01f);
                    
                    break;
            }
        }
    }

    public void init(){
        AppFacade.getInstance().SendNotification("sGetPetLIst");
    }

    /// <summary>
    /// Disposes each page that was resolved, then resets PackUtil.isPackUse so the next open uses
    /// the default tab, and clears instance so static callers stop updating this panel.
    /// </summary>
    public void dispose(){
	    if(petInfomations != null){
			petInfomations.dispose();
		}
		if(petGrowUP != null){
			petGrowUP.dispose();
		}
        if (petProtect != null) petProtect.dispose();
        if (petSkillPanel != null) petSkillPanel.dispose();
        if(petForgeSoul != null)petForgeSoul.dispose();
	    if(petFuse != null)petFuse.dispose();
		if(petListPanel != null)petListPanel.dispose();
        PackUtil.isPackUse = false;
        instance = null;
    }

    public void setListData(List<object> petlist) {
		getPanels();
		petListPanel.setData(petlist);
    }
    /// <summary>
    /// Fills the list, then on a normal open initializes the information page and resets it when
    /// the list is empty; when opened through PackUtil it initializes whichever tab was
    /// preselected.
    /// </summary>
    public void setPetListData(List<object> petlist){
        int prePetNum = petlist.Count;
		getPanels();
		petListPanel.setData(petlist);
        if (!PackUtil.isPackUse)
        {
            petInfomations.init();
            if (prePetNum == 0)
            {
                petInfomations.resetData();
            }
        }
        else
        {
            setSelectPet();
        }
        
        Dictionary<string, object> grow = MountEvolutionConfig.getGrowUpConfig();
        Dictionary<string, object> soul = MountEvolutionConfig.getSoulConfig();
	}

    /// <summary>
    /// Shows each marker by its flag; the main button list's cutePet tab shows a tip when any of
    /// the three flags is set and the cutePet function is open.
    /// </summary>
    public void Refresh()
    {
        pointGrowUp.gameObject.SetActive(isGrowUp);
        pointSoul.gameObject.SetActive(isSoul);
        pointFuse.gameObject.SetActive(isFuse);
        if (ButtonList.instance != null && ButtonList.instance.GetTab("cutePet") != null) ButtonList.instance.GetTab("cutePet").ShowTips((isGrowUp || isSoul || isFuse) && MainWinUtil.IsOpenedFunction("cutePet", false));
    }

    /// <summary>
    /// Sets a flag when tab is GrowUp, Soul or Fuse, true only for isPoint 1; any other tab string
    /// changes nothing. Only the fuse marker and the two fuse item tips update at once, and the
    /// other markers wait for Refresh.
    /// </summary>
    public static void SetPointState(string tab, int isPoint)
    {
        if (tab == "GrowUp")
            isGrowUp = isPoint == 1;
        if (tab == "Soul")
            isSoul = isPoint == 1;
        if (tab == "Fuse")
            isFuse = isPoint == 1;
        if (instance != null && instance.pointFuse != null)
            instance.pointFuse.gameObject.SetActive(isFuse);
        if (instance != null)
        {
            if (instance != null && instance.petFuse != null)
            {
                if (instance.petFuse.fuseItem1 != null)
                    instance.petFuse.fuseItem1.ShowRedTip(isFuse);
                if (instance.petFuse.fuseItem2 != null)
                    instance.petFuse.fuseItem2.ShowRedTip(isFuse);
            }
        }
    }

	/// <summary>
	/// Re-initializes the page of the selected tab; an unknown name does nothing.
	/// </summary>
	public void setSelectPet(){
		switch(petFunctionalTab.selectedTabName){
		case "PetInfomations":
			petInfomations.init();
			break;
		case "PetGrowUp":
			petGrowUP.init();
			break;
		case "PetForgeSoul":
            petForgeSoul.init();
			break;
        case "PetFuse":
			petInfomations.init();
			break;
		case "PetProtect":
            petProtect.init();
			break;
        case "PetSkillPanel":
			petSkillPanel.init();
			break;
		}
	}
	
	/// <summary>
	/// Sends detail data to the selected page; only the information and fuse pages take the data
	/// object, protect and skill just reload, and other tabs ignore it.
	/// </summary>
	public void setPetDetailInfo(PetDetailInfoVO vo){
        getPanels();

		switch(petFunctionalTab.selectedTabName){
		case "PetInfomations":
			petInfomations.setData(vo);
			break;
		case "PetFuse":
			petFuse.setData(vo);
			break;
		case "PetProtect":
            petProtect.setData();
			break;
		case "PetSkillPanel":
			petSkillPanel.setData();
            break;
		}
	}

	/// <summary>
	/// Refreshes money text on each of the grow-up and soul pages that is active, and on the skill
	/// window if one is open.
	/// </summary>
	public void setPanelMoneyLabel() {
        if (petGrowUP != null && petGrowUP.gameObject.activeSelf)
        {
            petGrowUP.setMoney();
        }
        if (petForgeSoul != null && petForgeSoul.gameObject.activeSelf)
        {
            petForgeSoul.moneyChange();
        }

        if (GetSkillWindow.instance != null)
        {
            GetSkillWindow.instance.RefreshMoney();
        }
	}

	/// <summary>
	/// Unlike setPanelMoneyLabel, only the first active page, grow-up before soul, gets the data.
	/// </summary>
	public void setPanelMoney(Proto51400152 data) {
		if(petGrowUP != null && petGrowUP.gameObject.activeSelf ){
			petGrowUP.setPanelMoney(data);
		}
		else if(petForgeSoul != null && petForgeSoul.gameObject.activeSelf){
			petForgeSoul.setPanelMoney(data);
		}
	}
    /// <summary>
    /// Resolves page components once, guarded by petInfomations being null; the information page is
    /// looked up without a check, while the other five are null-checked and stay null if the tab
    /// panel returns no object.
    /// </summary>
    private void getPanels() {
        if (petInfomations == null)
        {
            petInfomations = petFunctionalTab.getPanelByName(PetTagName[0]).GetComponent<PetInfomations>();
            var petGrowUP_ = petFunctionalTab.getPanelByName(PetTagName[1]);
            if (petGrowUP_ != null)
            {
                petGrowUP = petGrowUP_.GetComponent<PetGrowUp>();
            }

            var petForgeSoul_ = petFunctionalTab.getPanelByName(PetTagName[2]);
            if (petForgeSoul_ != null)
            {
                petForgeSoul = petForgeSoul_.GetComponent<PetForgeSoul>();
            }

            var petFuse_ = petFunctionalTab.getPanelByName(PetTagName[3]);
            if (petFuse_ != null)
            {
                petFuse = petFuse_.GetComponent<PetFuse>();
            }

            var petProtect_ = petFunctionalTab.getPanelByName(PetTagName[4]);
            if (petProtect_ != null)
            {
                petProtect = petProtect_.GetComponent<PetProtect>();
            }

            var petSkillPanel_ = petFunctionalTab.getPanelByName(PetTagName[5]);
            if (petSkillPanel_ != null)
            {
                petSkillPanel = petSkillPanel_.GetComponent<PetSkillPanel>();
            }
        }

    }
	
	//ITabbed interface
	public bool isCreated(){
		return true;
    }

	public string getTitle(){
		// Title text comes from the localization table by key.
		return LanUtil.getValue("105481");
	}

    public string getEnglishTitle() { return "pets"; }
}
