/*
 * A bottom menu bar that slides up and down, holding nine icon buttons, some shown only when their
 * function is open. getInstance creates it under the window UI object. Awake then builds the
 * buttons, a full-screen click collider and two hidden sub-menus, and lays out the active icons
 * left to right. callShow slides the bar up and schedules hide after 5 seconds. A click on the
 * panel's own collider hides the bar and replays the click on whatever lies beneath. Icon clicks
 * either unfold a sub-menu or hide the bar and send a "menuOpen" notification. While a newbie
 * guide holds an icon through GetIcon, isAutoHide is false and hiding is blocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class ExpPanel : MonoBehaviour
{
    private NumTextInput glodInput;
    private static ExpPanel instance;
    /// <summary>
    /// Holds the buttons in display order (role, pack, equip, pet, jewel, faction, socialize,
    /// auction, mall); layout and slot indexes follow this order, not creation order.
    /// </summary>
    private List<CustomInlayButton> iconList;
    private UIPanel uipanel;
    /// <summary>
    /// Set at the end of initUI; updateOpenIconData returns early until then.
    /// </summary>
    private bool isInitComplete = false;
    private BottomMenuNode nodeSocialize;
    private BottomMenuNode nodeJewel;
    public static bool isShow;
    private BoxCollider boxC;
    private UIEventListener listener;
    private GameObject bgGo;

    /// <summary>
    /// Records whether the task-trace arrow was visible when callShow hid it; hide sends this value
    /// back so the arrow returns to that state.
    /// </summary>
    private bool showArrow = false;
    /// <summary>
    /// False while a newbie guide uses an icon; hide and the hiding half of showEverything then
    /// return early, so the bar stays up.
    /// </summary>
    private bool isAutoHide = true;
    /// <summary>
    /// Latches a held mouse press so onFrame handles it once; cleared by hide or when the ray hits
    /// some other collider.
    /// </summary>
    private bool isClick = false;
    private RaycastHit hit;

    public ExpPanel()
    {
    }

    void Start()
    {
       
    }
	
    void Awake()
    {
        // Unity runs Awake during AddComponent inside getInstance, so the icons exist before
        // getInstance returns.
        initUI();
    }

    /**
     * 生成UI界面
     */
    protected void initUI()
    {
		
		iconList = new List<CustomInlayButton>();
		
        	if(bgGo == null)
     	   	{
				bgGo = UICreate.createGameObject(gameObject, 0, 0, 0);
				bgGo.name = "ExpPanel";
			}

        if (boxC == null)
        {
            // The sprite and collider cover the whole screen so clicks outside the icons reach
            // onClick. The center is at half the height, so a height of 640 gives a box from 0 to
            // 640 in local y.
            UISprite sprite = this.gameObject.AddComponent<UISprite>();

            boxC = this.gameObject.AddComponent<BoxCollider>();
            boxC.center = new Vector3(0, GlobalVar.fullScreenHeight / 2, 0);
            boxC.size = new Vector3(GlobalVar.fullScreenWidth, GlobalVar.fullScreenHeight, 0);
            

            listener = UIEventListener.Get(this.gameObject);
            listener.onClick = onClick;
        }
        if (uipanel == null)
        {
            uipanel = this.gameObject.AddComponent<UIPanel>();
        }

        // The sub-menus start hidden; btnClick places and unfolds them.
        nodeSocialize = new BottomMenuNode(gameObject, BottomMenuNode.SOCIALIZE);
        nodeSocialize.setVisible(false);

        nodeJewel = new BottomMenuNode(gameObject, BottomMenuNode.JEWEL_BOX);
        nodeJewel.setVisible(false);

        // Each button's GameObject name is the key that getBtnByName and btnClick look up.
        CustomInlayButton pack = CreateBtn(gameObject, "ExpPack", "icon_pack");
        CustomInlayButton role = CreateBtn(gameObject, "ExpRole", "icon_role_normal");
        CustomInlayButton pet = CreateBtn(gameObject, "ExpPet", "icon_pet");
        CustomInlayButton jewel = CreateBtn(gameObject, "ExpJewel", "icon_jewel");
        CustomInlayButton faction = CreateBtn(gameObject, "ExpFaction", "icon_faction");
        CustomInlayButton socialize = CreateBtn(gameObject, "ExpSocialize", "icon_socialize");

        CustomInlayButton auction = CreateBtn(gameObject, "ExpAuction", "icon_auction");
        CustomInlayButton mall = CreateBtn(gameObject, "ExpMall", "icon_mall");
        CustomInlayButton equip = CreateBtn(gameObject, "ExpEquip", "icon_forge");

        // Insertion order here decides the on-screen order.
        iconList.Add(role);
        iconList.Add(pack);
        iconList.Add(equip);
        iconList.Add(pet);
        iconList.Add(jewel);
        iconList.Add(faction);
        iconList.Add(socialize);
        iconList.Add(auction);
        iconList.Add(mall);
        
        isInitComplete = true;
        updateOpenIconData();
    }

    private CustomInlayButton CreateBtn(GameObject gameObject, string iconName, string spriteName)
    {
        // Makes a 78x78 button with normal and selected backgrounds; the icon sprite is drawn two
        // depths above it.
        CustomInlayButton result = MainWinUtil.getInlayIcon(gameObject, iconName, "expBtnNormal", "expBtnSelect", "", 78, 78, 0, 0, true);
        result.setDepth(1);
        result.SetShow(false);

        UISprite sprite = UICreate.createUISprite(result.gameObject, spriteName, 0, 0);
        sprite.depth = result.depth + 2;
        sprite.name = "btnFg";

        return result;
    }

    /// <summary>
    /// Update is empty, so this runs only when something calls it each frame. On a new press it
    /// casts 100 units from the pointer. A hit on an object named "ExpPanel" (this object or its
    /// child bgGo) hides the bar and replays the click underneath.
    /// </summary>
    public void onFrame()
    {
        if (Input.GetMouseButton(0) && !isClick)
        {
            isClick = true;
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            // When the ray hits nothing, isClick stays true until hide clears it.
            if (Physics.Raycast(ray, out hit, 100))
            {
                // 穿透不好用，需要采用与以前catch基本相同的做法
                if (hit.collider != null && 
                    (hit.transform.parent != null && hit.transform.name == "ExpPanel" || hit.collider.name == "ExpPanel"))
                {
                    this.hide();
                    clickAgain();
                }
                else
                {
                    isClick = false;
                }
            }
        }
    }

    /// <summary>
    /// Casts again, 500 units, after hide has disabled the panel collider, so the ray reaches what
    /// lies behind. The hit object's UIEventListener onClick is called; if it has a listener
    /// without onClick, OnClick and OnPress messages are sent instead. Objects without a listener
    /// get nothing.
    /// </summary>
    private void clickAgain()
    {
        Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 500))
        {
            if (hit.collider != null)
            {
                UIEventListener temp = hit.collider.transform.GetComponent<UIEventListener>();
                if (temp != null)
                {
                    if (temp.onClick != null)
                    {
                        temp.onClick(hit.collider.gameObject);
                    }
                    else
                    {
                        hit.collider.gameObject.SendMessage("OnClick", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
                        hit.collider.gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    void Update()
    {
    }

    private void onClick(GameObject go)
    {
        hide();
        // Invoke calls clickAgain by name 0.1 s later, so renaming that method silently breaks
        // this path.
        base.Invoke("clickAgain", 0.1f);
    }

    /// <summary>
    /// Restores five icons to normal state and scale one; equip, jewel, auction and mall are not
    /// touched.
    /// </summary>
    private void resetExpIconNormal()
    {
        CustomInlayButton icon = null;

        icon = getBtnByName("ExpPet");
        if (icon != null)
        {
            icon.showNormalState();
            icon.setScale(Vector3.one);
        }

        icon = getBtnByName("ExpFaction");
        if (icon != null)
        {
            icon.showNormalState();
            icon.setScale(Vector3.one);
        }

        icon = getBtnByName("ExpSocialize");
        if (icon != null)
        {
            icon.showNormalState();
            icon.setScale(Vector3.one);
        }

        icon = getBtnByName("ExpRole");
        if (icon != null)
        {
            icon.showNormalState();
            icon.setScale(Vector3.one);
        }

        icon = getBtnByName("ExpPack");
        if (icon != null)
        {
            icon.showNormalState();
            icon.setScale(Vector3.one);
        }
    }

    public void showNormalStata()
    {
        // Calls resetExpIconNormal by name one second later.
        base.Invoke("resetExpIconNormal", 1);
    }

    public void updateOpenIconData()
    {
        if (!isInitComplete) return;
        // Six icons follow MainWinUtil.IsOpenedFunction; role, pack and mall are not toggled here.
        getBtnByName("ExpEquip").gameObject.SetActive(MainWinUtil.IsOpenedFunction("equipintensify", false));
        getBtnByName("ExpPet").gameObject.SetActive(MainWinUtil.IsOpenedFunction("cutePet", false));
        getBtnByName("ExpFaction").gameObject.SetActive(MainWinUtil.IsOpenedFunction("faction", false));
        getBtnByName("ExpSocialize").gameObject.SetActive(MainWinUtil.IsOpenedFunction("friend", false));
        getBtnByName("ExpAuction").gameObject.SetActive(MainWinUtil.IsOpenedFunction("auction", false));
        getBtnByName("ExpJewel").gameObject.SetActive(MainWinUtil.IsOpenedFunction("TalismanUpgrade", false));

        refreshPos();
    }

    public void refreshPos()
    {
        // Packs active icons into consecutive slots at y 60, z -10, while inactive icons keep
        // their old positions. Every icon, active or not, gets the click handler and depth 3.
        int num = iconList.Count;
        int count = 0;
        for (int i = 0; i < num; i++)
        {
            if (iconList[i].gameObject.activeSelf)
            {
                iconList[i].setLocation(getPosXByIndex(count), 60, -10);
                count++;
            }
            iconList[i].onClick = btnClick;
            iconList[i].setDepth(3);
        }
    }

    /// <summary>
    /// Returns an icon's slot among active icons, counting the named icon even when it is inactive.
    /// Order role, pack, equip (inactive), pet: "pet" gives 2 and "equip" gives 2. An unknown name
    /// gives 0.
    /// </summary>
    private int getBtnIndexByName(string name)
    {
        int num = iconList.Count;
        int count = 0;
        int result = -1;     // 因为后续起用的时候会加1，所以此处使用-1
        for (int i = 0; i < num; i++)
        {
            if (iconList[i].gameObject.activeSelf)
            {
                result++;
            }
            if(iconList[i].name == name)
            {
                if(iconList[i].gameObject.activeSelf == false) result++;
                count = result;
                break;
            }
        }
        return count;
    }

    public CustomInlayButton getBtnByName(string name)
    {
        int num = iconList.Count;
        CustomInlayButton result = null;
        for (int i = 0; i < num; i++)
        {
            if (iconList[i].name == name)
            {
                result = iconList[i];
                break;
            }
        }
        return result;
    }

    private int getPosXByIndex(int index)
    {
        float basePosx = -450;
        // Index 2 at winScale 1 gives (-450 + 230) = -220.
        return (int)((basePosx + 115 * index) * GlobalVar.winScale);
    }

    private void btnClick(GameObject btn)
    {
        CustomInlayButton go = btn.GetComponent<CustomInlayButton>();
        // The icon's window position goes along with the open request.
        MyVector pos = MainWinUtil.getGoPosInWindow(go.gameObject);

        // Socialize and jewel unfold their own sub-menu 100 units above the icon, hide the other
        // sub-menu and leave the bar up.
        if (go.name == "ExpSocialize")
        {
            nodeSocialize.setLocation(go.transform.localPosition + new Vector3(0, 100, 0));
            nodeJewel.setVisible(false);
            nodeSocialize.folded();
            return;
        }
        else if (go.name == "ExpJewel")
        {
            nodeJewel.setLocation(go.transform.localPosition + new Vector3(0, 100, 0));
            nodeSocialize.setVisible(false);
            nodeJewel.folded();
            return;
        }

        // hide runs before isAutoHide is set back to true, so during a guide the bar stays visible
        // for this click.
        hide();
        isAutoHide = true;
        if (go.name == "ExpRole")
        {
            // While a guide is running, the role icon opens the guide's current function instead
            // of player info.
            if (NewBieUtil.IsGuiding())
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(NewBieUtil.curGuideFun, 0, 1, pos));
            }
            else
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("playerInfo", 0, 1, pos));
            }
        }
        else if (go.name == "ExpPack")
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 1, pos));
        }
        else if (go.name == "ExpEquip")
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipintensify", 0, 1, pos));
        }
        else if (go.name == "ExpPet")
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 1, pos));
        }
        else if (go.name == "ExpFaction")
        {
            FactionUtil.targetPos = pos;
            FactionUtil.clickFactionIcon();
            AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("faction")); // 功能点击图标的提示       
        }
        else if (go.name == "ExpMall")
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 1, pos));
        }
        else if (go.name == "ExpRank")
        {
            if (MainWinUtil.IsOpenedFunction("ranking", false)) AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("ranking", 0, 1, pos));
            else AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("achievement", 0, 1, pos));
        }
        else if (go.name == "ExpAuction")
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("auction", 0, 1, pos));
        }
    }

    /// <summary>
    /// Snaps the bar to 250 below the bottom anchor, then tweens it to 6 below. The panel depth
    /// becomes z + 1, drawing it one layer above z. Auto-hide after 5 s is scheduled only while
    /// isAutoHide is true.
    /// </summary>
    public void callShow(int z)
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(0, DataUtils.getBottomMiddleGo.transform.localPosition.y - 250, 0);
        gameObject.SetActive(true);
        isShow = true;
        if (uipanel == null)
        {
            uipanel = this.gameObject.AddComponent<UIPanel>();
        }
        uipanel.depth = z + 1;
        showEverything(true);
        if (isAutoHide)
        {
            base.Invoke("hide", 5f);
        }

        GameObject trackArrow = DataUtils.getTaskTraceArrawGo;
        // Hides the task arrow while the bar is up and remembers that it had been visible.
        if (trackArrow != null && trackArrow.activeSelf)
        {
            showArrow = trackArrow.activeSelf;
            AppFacade.getInstance().SendNotification("hideTaskTishi", false);
        }
    }

    public bool isHasTips()
    {
        // Only active icons count; returns true at the first one with a tip.
        for (int i = 0; i < iconList.Count; i++)
        {
            if (iconList[i].gameObject.activeSelf)
            {
                if (iconList[i].isHasTips) return true;
            }
        }
        return false;
    }

    public static ExpPanel getInstance()
    {
        if (instance == null)
        {
		GameObject go = new GameObject();
		// Copies the parent's layer so the same camera renders the panel, scales it by winScale,
		// and starts it inactive, 250 below the bottom anchor.
		GameObject parent = DataUtils.getWindowUIGo;
		instance = go.AddComponent<ExpPanel>();
		go.layer = parent.layer;
		go.name = "ExpPanel";
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = Vector3.one * GlobalVar.winScale;
        instance.gameObject.SetActive(false);
        instance.gameObject.transform.localPosition = new Vector3(0, DataUtils.getBottomMiddleGo.transform.localPosition.y - 250, 0);
        }
        return instance;
    }

    public void hide()
    {
        // Returns early during a guide. Otherwise cancels a pending auto-hide, closes the
        // sub-menus, shows the bottom bar again, slides down and restores the arrow.
        if (!isAutoHide) return;
        base.CancelInvoke("hide");
        isShow = false;
        isClick = false;
        nodeSocialize.setVisible(false);
        nodeJewel.setVisible(false);
        AppFacade.getInstance().SendNotification("hideOrShowBottom", true);
        showEverything(false);
        AppFacade.getInstance().SendNotification("hideTaskTishi", showArrow);
    }

    private void showEverything(bool isShow)
    {
        // Hiding is skipped while isAutoHide is false; showing always runs. The collider is
        // enabled only while the bar is shown, so clicks pass through when it is down.
        if (!isAutoHide && !isShow) return;     // 使用新手引导图标显示的时候不要关闭一下操作

        if (boxC != null)
        {
            boxC.enabled = isShow;
        }

        if (isShow)
        {
            // iTween calls "SwithOutEnd" by name when the tween completes.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, DataUtils.getBottomMiddleGo.transform.localPosition.y - 6, 0),
                "time", MainWinUtil.flashShowTime, "islocal", true, "oncomplete", "SwithOutEnd"));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, DataUtils.getBottomMiddleGo.transform.localPosition.y - 250, 0),
                "time", MainWinUtil.flashHideTime, "islocal", true, "oncomplete", "SwithOutEnd"));
        }
    }

    private CustomInlayButton newbieIcon = null;
    private string newbieIconName = null;
    /// <summary>
    /// GetIcon("Role") looks up "ExpRole" and turns auto-hide off until ShowNewbie(true). An
    /// inactive icon gets room made for it through AddNewIcon. An unknown name logs an error and
    /// returns null.
    /// </summary>
    public CustomInlayButton GetIcon(string iconName)
    {
        newbieIconName = "Exp" + iconName;
        newbieIcon = getBtnByName(newbieIconName);
        isAutoHide = false;

        if (newbieIcon == null)
        {
            DebugManager.LogError("no icon: " + newbieIconName);
        }
        else if (!newbieIcon.gameObject.activeSelf)
        {
            AddNewIcon();
        }

        return newbieIcon;
    }

    public void ShowNewbie(bool isOnlyTip = false)
    {
        // true ends the guide and re-enables auto-hide; otherwise the guide points at the icon
        // from GetIcon.
        if (isOnlyTip)
        {
            isAutoHide = true;
            NewBieUtil.GuideOver();
        }
        else if (newbieIcon != null) NewBieUtil.ShowGuiding(newbieIcon);
    }

    public void AddNewIcon()
    {
        // Moves every active icon past the new icon's slot one slot right, leaving a gap at that
        // slot; the new icon itself is not activated here. With index 2 and five active icons,
        // realCount 3, 4 and 5 exceed 2, so those icons go to slots 3, 4 and 5.
        int index = getBtnIndexByName(newbieIconName);
        
        int num = iconList.Count;
        int count = 0;
        int realCount = 0;
        for (int i = 0; i < num; i++)
        {
            if (iconList[i].gameObject.activeSelf)
            {
                realCount++;
                if (realCount > index)
                {
                    count++;
                    iTween.MoveTo(iconList[i].gameObject, iTween.Hash("position", new Vector3(getPosXByIndex(index + count), 60, -10),
                            "time", MainWinUtil.newIconShowTime, "islocal", true));
                }
            }
        }
    }

    /// <summary>
    /// 人物图标提示
    /// </summary>
    /// <param name="btnName"></param>
    public void SetTipsData(string btnName)
    {
        // Loads the tip ids listed for this button. The button shows a tip when any id has a
        // module name, a status of 1 in tipsStatue, and an open function for that module.
        List<object> list = JsonUtil.getMiniObject(TipsConfig.getConfig(), "expTips." + btnName) as List<object>;
        string func = "";
        bool isTip = false;
        CustomInlayButton btn = getBtnByName(btnName);
        // Returns before reading the list when the button name is unknown.
        if(btn == null) return;

        for (int i = 0; i < list.Count;i++ )
        {
            func = JsonUtil.getString(TipsConfig.getConfig(), "singleTip." + list[i] + ".module");
            if (!string.IsNullOrEmpty(func) && TipsIconVo.tipsStatue.ContainsKey(Convert.ToInt32(list[i])))
            {
                if (TipsIconVo.tipsStatue[Convert.ToInt32(list[i])] == 1 && MainWinUtil.IsOpenedFunction(func))
                {
                    isTip = true;
                    break;
                }
            }
        }

        btn.ShowTips(isTip);
    }
}
