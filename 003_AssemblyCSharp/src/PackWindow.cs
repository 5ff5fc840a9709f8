/*
 * Main backpack screen, plus a popup for choosing how many of an item to use. PackWindow builds
 * its layout in a coroutine, creates the item list 0.1 s later and shares that list through
 * PackUtil. Its public r* and update methods are the entry points for outside refreshes, and it
 * receives cooldown and lock callbacks through notifyCooling and toolLock. Opening cells is a
 * loop: delayCreateList queries the next cell, rGetPackCellOpenInfo shows its cost and wait time,
 * sendCellCostNoti requests the opening, and rOpenPackCell queries the following cell until
 * capacity is reached. ToolUseWindow is created lazily and sends the chosen count to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/**
 * 背包主界面
 */
public class PackWindow : Window ,IToolLock,ICoolDown
    {
        private PackMediator mediator;
        private PackListContainer listContainer;
        /// <summary>
        /// Static, so other code reaches the info panel through the class. destroy disposes it and
        /// sets it back to null.
        /// </summary>
        public static PlayerInfoPanel infoPanel;
        private ButtonList buttonList;
        private UISprite bg;
        private GameObject openMuddleEffect;
        private ModelPlayer userModel;
        private UsData modelData;
        /// <summary>
        /// Index from the latest open-info reply. sendCellCostNoti sends it, possibly later from
        /// the alert's confirm callback.
        /// </summary>
        private int tempCellIndex;
      
        protected override void OnStart()
        {
            isHaveModel = true;
            // The layout is built over several frames, so listContainer is still null when OnStart
            // returns.
            StartCoroutine(initUI());
            GlobalVar.coolManager.registerCoolDown(this);
            // Registers with the tool-lock manager under 2. toolLock is the callback that receives
            // lock changes.
            GlobalVar.toolLockManager.registerLock(this, 2);
            mediator = new PackMediator(this);
            AppFacade.getInstance().RegisterMediator(mediator);
        }
       
        public override void destroy()
        {
            if (this.bg != null) this.bg = null;
            if (PackWindow.infoPanel != null) {
                PackWindow.infoPanel.dispose();
                PackWindow.infoPanel = null;
            }
            if (listContainer != null) {
                listContainer.dispose();
                listContainer = null;
            }
            // Releases the pack and shizhuang UI atlas resources by their paths.
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("pack", "uiatlas"));
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("shizhuang", "uiatlas"));
            // Removal uses a literal name, which must match the name PackMediator registers under.
            AppFacade.getInstance().RemoveMediator("PackMediator");
            AppFacade.getInstance().SendNotification("sOpenPackItemTips", -1);
            AppFacade.getInstance().SendNotification("sGetPackInfo", 2);
            // The base teardown runs last, after the panels are disposed and the notifications are
            // sent.
            base.destroy();
        }

        private IEnumerator initUI() {
            this.setSize(974, 535);
            this.gameObject.name = "pack";
            // Yielding 1 resumes on the next frame, so the size set above applies before the
            // children are built.
            yield return 1;
            this.bg = UICreate.createUISprite(imageContain, "defaultBaseboard2", 738, -330);
            this.bg.SetDimensions(475, 469);
            this.bg.depth = -1;
            GameObject btnObj = new GameObject("ButtonList");
            this.buttonList = btnObj.AddComponent<ButtonList>();
            btnObj.layer = this.content.layer;
            btnObj.transform.parent = this.content.transform;
            this.buttonList.gameObject.transform.localPosition = new Vector3(-127, -7, 0);
            this.buttonList.setType(3, "pack");
            // Once the tabs exist, a running newbie guide that has no current target is pointed at
            // its tab.
            buttonList.onCreateCompletely = checkOtherWinNewBie;
            GameObject listInfoContainer = new GameObject();
           PackWindow.infoPanel = listInfoContainer.AddComponent<PlayerInfoPanel>();
            listInfoContainer.name = "PlayerInfoPanel";
            listInfoContainer.layer = this.content.layer;
            listInfoContainer.transform.parent = this.content.transform;
            PackWindow.infoPanel.gameObject.transform.localPosition = new Vector3(73, -114, 0);
            PackWindow.infoPanel.imageType = 8;
            // The opening page is set only when no guide step is active and tip status 1009 is 1.
            // With 45 entries, 45 / 20 + 1 gives page 3; a null table gives -1.
            if (NewBieUtil.curGuideThingID == null && TipsIconVo.tipsStatue.ContainsKey(1009) && TipsIconVo.tipsStatue[1009] == 1)
            {
                Hashtable hs = PackListUtil.getInstance().getDataProvides(0);
                PackUtil.getInstance().openPackPage = hs != null ? hs.Count / 20 + 1 : -1;
            }
            // The list is created by method name 0.1 s later. Any method called before then sees a
            // null listContainer.
            this.Invoke("delayCreateList", 0.1f);
        }

        private void checkOtherWinNewBie()
        {
            if (NewBieUtil.IsGuiding() && NewBieUtil.curGuideThingID == null)
            {
                NewBieUtil.ShowGuiding(this.buttonList.GetTab(NewBieUtil.curGuideFun));
            }
        }



    /// <summary>
    /// Builds the item list and publishes it as PackUtil.packListContainer. It raises the close
    /// button above the list (parent depth +3 against +2). When data index 0 is shown, it asks for
    /// the open info of the cell at index packCounts, with fromClick false so the player is not
    /// prompted.
    /// </summary>
    private void delayCreateList()
    {
        GameObject listObj = new GameObject("listContainer");
        listContainer = listObj.AddComponent<PackListContainer>();
        listObj.layer = this.content.layer;
        listObj.transform.parent = this.content.transform;
        listContainer.gameObject.transform.localPosition = new Vector3(559f, -83, 0);
        listContainer.setIsAllSale(false, false);
        listContainer.setDepth(this.getParentDepth() + 2);
        PackUtil.getInstance().packListContainer = listContainer;
        setCloseBtnDepth(this.getParentDepth() + 3);
        if (listContainer.currDataIndex == 0)
        {
            Hashtable hs = new Hashtable();
            hs.Add("packType", 2);
            hs.Add("index", PackListUtil.getInstance().packCounts);
            hs.Add("fromClick", false);
            AppFacade.getInstance().SendNotification("sGetPackCellOpenInfo", hs);
        }
    }

    //调试代码
    private void DebugData()
    {
        // Fills the list data with 24 test entries: slots 0 to 23 with counts 1 to 24, all sharing
        // one id, and a capacity of 25. It then shows data index 0, page 0.
        PackUpdateVO vo;
        List<PackUpdateVO> itemList = new List<PackUpdateVO>();
        for (int i = 1; i < 25; i++)
        {
            vo = new PackUpdateVO();
            vo.packType = 10000;
            vo.index =i - 1;
            vo.id = (100012001).ToString();
            vo.count = i;
            vo.bind = 1;
            itemList.Add(vo);
        }
        PackListUtil.getInstance().setDataProvides(25, itemList);
        listContainer.setPackItemsData(0, 0, 0);
    }
    /// <summary>
    /// Simulates an ADD update that puts stacks of 4, with ids 201000020 and 201000021, into slots
    /// 13 and 14.
    /// </summary>
    private void addData()
    {
        Hashtable hs = new Hashtable();
        hs.Add("packType", 10000);
        PackUpdateVO vo;
        List<PackUpdateVO> itemList = new List<PackUpdateVO>();
        for (int i = 0; i < 2; i++)
        {
            vo = new PackUpdateVO();
            vo.packType = 10000;
            vo.index = 13 + i;
            vo.id = (201000020 + i).ToString();
            vo.count = 4;
            vo.bind = 1;
            itemList.Add(vo);
        }
        hs.Add("itemList", itemList);

        updateHDebugData(hs, UpdateConfig.ADD);
    }
    /// <summary>
    /// Simulates a DEL update that removes a count of 1 from slot 14.
    /// </summary>
    private void delData()
    {
        Hashtable hs = new Hashtable();
        hs.Add("packType", 10000);

        PackUpdateVO vo;
        List<PackUpdateVO> itemList = new List<PackUpdateVO>();
        for (int i = 0; i < 1; i++)
        {
            vo = new PackUpdateVO();
            vo.packType = 10000;
            vo.index = 14;
            vo.count = 1;
            itemList.Add(vo);
        }
        hs.Add("itemList", itemList);

        updateHDebugData(hs, UpdateConfig.DEL);
    }

    /// <summary>
    /// Wraps the debug table in an UpdateVO holding the list, the source pack type and the entry
    /// count. It applies the update to PackListUtil first and then to the view. The table must hold
    /// a List&lt;PackUpdateVO&gt; and a boxed int, or the casts fail.
    /// </summary>
    private void updateHDebugData(Hashtable obj, string type)
    {
        UpdateVO vo = new UpdateVO(type);
        vo.uList = obj["itemList"] as List<PackUpdateVO>;
        vo.source = (int)obj["packType"];
        vo.count = (obj["itemList"] as List<PackUpdateVO>).Count;
        vo.type = type;
        string noti = null;
        int packType = (int)obj["packType"];
        switch (packType)
        {
            case 2:
                noti = "UpdatePackItem";
                break;
        }
        PackListUtil.getInstance().update(vo);
        updateItems(vo);
    }

    /// <summary>
    /// Sends a sell request for one item in slot 1 of pack type 2.
    /// </summary>
    private void onAddClick(GameObject gameObject)
    {
        Hashtable hs = new Hashtable();
        hs.Add("packType", 2);
        hs.Add("index", 1);
        hs.Add("count", 1);
        AppFacade.getInstance().SendNotification("sSellItem", hs);
    }

    /// <summary>
    /// Sends a drop request for two items in slot 0 of pack type 2.
    /// </summary>
    private void onDelClick(GameObject gameObject)
    {
        Hashtable hs = new Hashtable();
        hs.Add("packType", 2);
        hs.Add("index", 0);
        hs.Add("count", 2);
        AppFacade.getInstance().SendNotification("sDropPackItem", hs);
    }

    /// <summary>
    /// Starts a cooldown on a fixed item id with 250 left out of 250, using the same argument order
    /// as rGetPackCellOpenInfo.
    /// </summary>
    private void onLockClick(GameObject gameObject)
    {
        GlobalVar.coolManager.startCoolDown(100012001.ToString(), 250, 1, 250);
    }

    /// <summary>
    /// Sends a use request for one item in slot 2 of pack type 2.
    /// </summary>
    private void onCoolClick(GameObject gameObject)
    {
        Hashtable hs = new Hashtable();
        hs.Add("packType", 2);
        hs.Add("index", 2);
        hs.Add("count", 1);
        AppFacade.getInstance().SendNotification("sUsePackItem", hs);
    }

    /**
     * 刷新背包数据
     */
    public void rGetPackInfo()
        {
            // Reloads data index 0 at the page currently shown. Does nothing before the list
            // exists.
            if (listContainer != null) listContainer.setPackItemsData(0, listContainer.currPage, 0);
        }

        public void listItemInitOver()
        {
            // Assumes delayCreateList has already run.
            listContainer.listItemInitOver();
        }

        /**
         * 刷新物品
         */
        public void updateItems(UpdateVO vo)
        {
            // Each target is null-checked, so updates that arrive before the delayed list creation
            // still refresh the panel and the buttons.
            if (listContainer != null)
            {
                listContainer.updateItems(vo);
            }
            if (infoPanel != null) infoPanel.refreshList();
            if (buttonList != null) buttonList.SetArrowEnable();
        }

        /**
         * 打开背包格子信息
         */
        public void rGetPackCellOpenInfo(object data)
        {
            // Expects index, goldCost, leftTime and totalTime as boxed ints and fromClick as a
            // bool. A missing key or a different type makes the casts throw.
            Hashtable hs = data as Hashtable;
            tempCellIndex = (int)hs["index"];
            listContainer.setUnUSEBGCoolDown((int)hs["index"], (int)hs["goldCost"], 3);
            // The wait cooldown starts only when the index equals packCounts.
            if (tempCellIndex == PackListUtil.getInstance().packCounts) GlobalVar.coolManager.startCoolDown(PackConfig.PACKCELLWAITCD, (int)hs["leftTime"], 1, (int)hs["totalTime"]);
            // Only player clicks lead to an open request. With time left, the player first
            // confirms a gold cost; with leftTime 0, the request goes out at once. Automatic
            // queries only update the cell display and the cooldown.
            if ((bool)hs["fromClick"])
            {
                if ((int)hs["leftTime"] > 0)
                {
                    MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100206"), TimeTransform.getInstance().transSeconds6((int)hs["leftTime"]), hs["goldCost"], hs["addexp"]), new MyAlert.ConfirmCallback(this.sendCellCostNoti), "", null, 0, false, 24, 400, 250);
                }
                else
                {
                    sendCellCostNoti();
                }
            }
            if (buttonList != null) buttonList.SetArrowEnable();
        }

        /// <summary>
        /// Reads tempCellIndex at send time, so a newer open-info reply before the player confirms
        /// changes which cell is requested.
        /// </summary>
        private void sendCellCostNoti()
        {
            Hashtable hs = new Hashtable();
            hs.Add("packType", 2);
            hs.Add("index", tempCellIndex);
            AppFacade.getInstance().SendNotification("sOpenPackCell", hs);
        }

        /**
         * 打开成功
         */
        public void rOpenPackCell()
        {
            // After a cell opens, the page is reloaded and the wait cooldown is cleared. While
            // packCounts is below PACK_MAX_CAPACITY, the next index is queried without a prompt,
            // and that reply starts its own wait cooldown.
            listContainer.setPackItemsData(0, listContainer.currPage, 0);
            GlobalVar.coolManager.clearCoolByID(PackConfig.PACKCELLWAITCD);
            if (PackListUtil.getInstance().packCounts < PackConfig.PACK_MAX_CAPACITY)
            {
                Hashtable hs = new Hashtable();
                hs.Add("packType", 2);
                hs.Add("index", PackListUtil.getInstance().packCounts);
                hs.Add("fromClick", false);
                AppFacade.getInstance().SendNotification("sGetPackCellOpenInfo", hs);
            }
        }

        public void rPackSort()
        {
            // Sorting always jumps back to page 1 of data index 0.
            listContainer.setPackItemsData(0, 1, 0);
        }

        public void updateMoney() 
        {
            listContainer.updateMoney();
        }

        public void changePackCounts()
        {
                listContainer.changePackCounts();
        }

        public void notifyCooling(string id, int percent, int remainTime, int totalTime)
        {
            if (listContainer == null) return;
            // The cell-wait cooldown is shown only while data index 0 is displayed. All other ids
            // always pass through.
            if (listContainer.currDataIndex != 0 && id == PackConfig.PACKCELLWAITCD) return;
            listContainer.setCellCoolDown(id, percent, remainTime, totalTime);
        }

        public void toolLock(int index, bool isLock = true)
        {
            // IToolLock callback. Assumes the list exists.
            listContainer.setCellLock(index, isLock);
        }

        public void updateEquip(int index)
        {
        if (infoPanel != null) infoPanel.updateEquip(index);
        if (buttonList != null)
        {
                buttonList.SetArrowEnable();
            }
        }

        public void upgradeEffect(int index)
        {
            // During an upgrade, the slot refresh waits for the effect to finish. checkEffect
            // polls every second, starting after 0.5 s, until no active object named
            // castLightEffect is found. It then refreshes the slot and clears the upgrade flag.
            if (UpgradeEquipUtil.isUpgrade)
            {
                this.index = index;
                infoPanel.upgradeEffect2(index);
                InvokeRepeating("checkEffect", 0.5f, 1);
            }
            else
            {
                updateEquip(index);
            }
        }
        /// <summary>
        /// Slot index kept for checkEffect, which runs later through InvokeRepeating and cannot
        /// take parameters.
        /// </summary>
        int index;
        void checkEffect()
        {
            if (GameObject.Find("castLightEffect") == null)
            {
                // CancelInvoke with no arguments stops every pending Invoke on this component, not
                // only this poll.
                CancelInvoke();
                updateEquip(index);
                UpgradeEquipUtil.isUpgrade = false;
            }
        }

        public void AfterSuitControl()
        {
            if (infoPanel != null) infoPanel.refreshList();
        }

        public void updateForce()
        {
            if (infoPanel != null)
            {
                infoPanel.updateForce();
            }
        }

    public void setFashionModel(int fashionID)
    {
        EquipVO vo = new EquipVO();
        // The id decides the slot: true writes the cloth entry of fashionList, false writes the
        // weapon entry. infoPanel.changeModel is then called without a null check.
        bool isCloth = ToolUtil.getCloseORweaponByID(fashionID.ToString());
        if (isCloth)
        {
            vo = vo.getInstanceEquipVo(vo, fashionID.ToString());
            PlayerData.getInstance().data.fashionList[ToolUtil.PART_CLOTH] = vo;
        }
        else
        {
            vo = vo.getInstanceEquipVo(vo, fashionID.ToString());
            PlayerData.getInstance().data.fashionList[ToolUtil.PART_WEAPON] = vo;
        }
        infoPanel.changeModel();
    }

    internal void rRefineEquip(int id)
    {
       // Forwarded only while the info panel exists.
       if(infoPanel != null) infoPanel.RefineEffect(id);
    }

}


/// <summary>
/// Popup for choosing how many of an item to use. showWindow stores the item and fills the view 0.1
/// s later. The number buttons and the input keep the count between 1 and the item's count. The
/// confirm button sends that count and closes the popup.
/// </summary>
public class ToolUseWindow : Window
    {   
        /// <summary>
        /// Assigned by getInstance, which creates the popup on a new GameObject whenever this is
        /// null.
        /// </summary>
        public static ToolUseWindow instance;
        private UISprite titleBg;
        private UILabel titleLabel;
        private UISprite bgSprite;
        private UISprite bgImage;
        private ToolImage itemImage;
        private UISprite cutoffRule;
        private UILabel desLabel;
        private UILabel itemNameText;
        private NumTextInput numInput;
        private ToolVO data;
        private CustomInlayButton add;
        private CustomInlayButton reduce;

        private CustomInlayButton batchAdd;

        public ToolUseWindow(){
                
        }

        protected override void OnStart()
        {
            this.setBGStyle("defaultBaseboard7");
            initUI();
            z = -700;
            updateReaderQ(3410);
           
            
        }


        private void initUI()
        {
            this.setSize(340, 367);

            this.titleBg = UICreate.createUISprite(this.content, "titleBg2", 170f, 25f);
            this.titleBg.name = "titleBg";
            this.titleBg.depth = 0;
            this.titleBg.SetDimensions(300, 30);

            this.titleLabel = UICreate.createLabel(this.content, LanUtil.getValue(105703), 145, 25, 100, 30, 20);
            this.titleLabel.name = "titleLabel";
            this.titleLabel.depth = 1;


            this.bgSprite = UICreate.createUISprite(this.content, "defaultBaseboard2", 170, -120);
            this.bgSprite.name = "bgSprite";
            this.bgSprite.depth = 0;
            this.bgSprite.SetDimensions(310, 240);

            GameObject obj = new GameObject();
            this.itemImage = obj.AddComponent<ToolImage>();
            obj.name = "itemImage";
            obj.layer = this.content.layer;
            obj.transform.parent = this.content.transform;
            this.itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            this.itemImage.setLocation(72, -60, 0);
            this.itemImage.setPackImageDepth(2);
            this.itemImage.showItemCount = false;

            this.itemNameText = UICreate.createLabel(this.content, "", 125, -40, 100, 30, 20);
            this.itemNameText.name = "itemNameText";
            this.itemNameText.depth = 1;

            this.cutoffRule = UICreate.createUISprite(this.content, "cutoffRule", 170f, -110);
            this.cutoffRule.SetDimensions(270, 3);
            this.cutoffRule.name = "cutoffRule";
            this.cutoffRule.depth = 1;

            this.desLabel = UICreate.createLabel(this.content, "", 35, -122, 100, 30, 20);
            // A top-left pivot with height resizing lets long descriptions grow downward while the
            // left edge stays put.
            this.desLabel.pivot = UIWidget.Pivot.TopLeft;
            this.desLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            this.desLabel.SetDimensions(275, 20);
            this.desLabel.name = "desLabel";
            this.desLabel.depth = 1;

            this.bgImage = UICreate.createUISprite(this.content, "defaultBaseboard6", 170, -200);
            this.bgImage.name = "bgImage";
            this.bgImage.depth = 1;
            this.bgImage.SetDimensions(290, 56);

            this.add = UICreate.createCustomInlayButton(content, "add", "add", "add", "",195, -200, new UIEventListener.VoidDelegate(OnNumBtnClick), "mall", true);
            this.add.setSize(35, 35);
            this.add.setDepth(2);
  
            this.numInput = UICreate.CreateNumTextInput(content, "numInput", 95, 25, 77, -200, new VoidCallback(this.clampInputValue));
            this.numInput._depth = 2;
            // The input caps at 999, and clampInputValue further limits it to the item's count.
            this.numInput.setMax(999);

            this.reduce = UICreate.createCustomInlayButton(content, "reduce", "reduce", "reduce", "", 55, -200, new UIEventListener.VoidDelegate(OnNumBtnClick), "mall", true);
            reduce.setSize(35, 35);
            reduce.setDepth(2);

            this.batchAdd = UICreate.createCustomInlayButton(content, "Button_defaultImage", "Button_defaultImage", "Button_defaultImage", "", 265, -200, new UIEventListener.VoidDelegate(OnNumBtnClick), "iconantlas1", false);

            batchAdd.setText("MAX", true);
            batchAdd.setSize(90, 35);
            batchAdd.setTextlabelPosition(Vector3.zero);
            batchAdd.setTextlabelColor(Color.white);
            batchAdd.setDepth(2);
            // Renamed so the name-based switch in OnNumBtnClick can recognise this button.
            this.batchAdd.name = "batchAdd";


            Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
            btn.setText(LanUtil.getValue(110357));
            btn.setLocation(170, -276, -10);
            btn.onClick = onBtnClick;
            // While guide step 201201016 runs, the guide is shown on the confirm button.
            if (NewBieUtil.IsGuiding("201201016")) NewBieUtil.ShowGuiding(btn, NewBieUtil.callBack);




        }


        private void OnNumBtnClick(GameObject go)
        {
            // Every path ends in clampInputValue. With counts 5, pressing add at 5 gives 6, which
            // is clamped back to 5; MAX sets the full count.
            switch (go.name)
            { 
                case "add":
                    this.numInput.text += 1;
                    break;

                case "reduce":
                    // Reduce never takes the value below 1.
                    if (this.numInput.text > 1) this.numInput.text -= 1;
                    break;

                case "batchAdd":
                    this.numInput.text = data.counts;
                    break;
            }


            this.clampInputValue();
        }

        public void showWindow(ToolVO Value)
        {
            this.show();
            this.data = Value;
            // The view is filled by method name 0.1 s after show.
            this.Invoke("setUI", 0.1f);
        }

        private void setUI()
        {
            this.itemImage.Value = data;
            this.itemNameText.text = ToolUtil.getItemNameWithColor(data);
            // Each opening starts the count at 1.
            this.numInput.text = 1;
            this.desLabel.text = data.des;
        }



        private void onBtnClick(GameObject gameObject)
        {
            // A zero count sends nothing and keeps the window open.
            if (!(this.numInput.text != 0))
            {
                return;
            }

            PackUtil.getInstance().useThingSendServer(this.data, this.numInput.text);


            destroy();
        }

        private void onCancelBtnClick(GameObject gameObject)
        {
            destroy();
        }

        private void clampInputValue()
        {
            // Mathf.Clamp checks the minimum before the maximum. With counts 0, an input of 1
            // becomes 0, and onBtnClick then sends nothing.
            this.numInput.text = Mathf.Clamp(this.numInput.text, 1, this.data.counts);
        }

        public override void destroy()
        {

            // Disposes the three custom buttons before the base teardown. Each is set to null, so
            // a second destroy skips it.
            if(add !=null)
            {
                add.dispose();
                add = null;
            }
            if(reduce !=null)
            {
                reduce.dispose();
                reduce = null;
            }
            if(batchAdd !=null)
            {
                batchAdd.dispose();
                batchAdd = null;
            }
            base.destroy();
        }

        public static ToolUseWindow getInstance()
        {
            if (instance == null)
            {
                GameObject gameObject = new GameObject();
                instance = gameObject.AddComponent<ToolUseWindow>();
                gameObject.name = "ToolUseWindow";
            }
            return instance;
        }
    }
