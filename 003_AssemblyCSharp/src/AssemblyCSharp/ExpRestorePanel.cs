/*
 * Shows the experience-recovery list as horizontally paged cards, four per page, with
 * page-indicator dots and buttons for free or gold-paid recovery. OnStart builds the static frame
 * and an empty, clipped, horizontally draggable scroll area, then sends "sGetAllExpRestoreInfo".
 * setdragPanelData rebuilds the pages, cards and dots from WelfareUtil.expRestoreList. When a drag
 * ends, dragAction springs the scroll area to a whole page and calls changePage to highlight that
 * page's dot. The free button sends "sGetAllExpRestore" with 1; the gold button totals the gold
 * cost and either sends it with 2 or offers recharge, sometimes after a confirmation popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// 经验找回面板
    /// </summary>
    public class ExpRestorePanel : BasePanel
    {
        private UISprite panelBg; //面板背景
        
        private UILabel tipsImageLabel; //提示信息
        
        private Button freeBtn; //免费找回按钮
        
        private Button goldBtn; //元宝找回按钮
        
        //经验找回panel
        private GameObject expPanelItem;
        
        //拖拽面板
        private UIDraggablePanel dragPanel;
        
        private UIPanel loopPanel;

		/// <summary>
		/// Card offsets inside a page, indexed by i % 4 in reading order: (-400, 225) and (-20,
		/// 225) on the top row, (-400, 15) and (-20, 15) on the bottom row.
		/// </summary>
		private int[,] posP =new int[,]{{-400,225},{-20,225},{-400,15},{-20,15}} ;

        /// <summary>
        /// pos_x and pox_y are the scroll area's resting local position for page 0; page n rests at
        /// pos_x - n * size_x. The centre and size fields define the clip rectangle, and size_x
        /// (762) is also the page width, so page n's container sits at x = 762 * n.
        /// </summary>
        private int pos_x = 780;
        private int pox_y = -441 ;
        private int center_x = -219;
        private int center_y = 151;
        private int size_x = 762;
        private int size_y = 461;
       
            
        /// <summary>
        /// Parent of every page container built by setdragPanelData.
        /// </summary>
        private GameObject expGrid;
        
        //底部翻页
        private List<GameObject> pageShowList;
        /// <summary>
        /// pageShowList holds one dot per page, PageCotainerList one container per page, and
        /// expItemList one GameObject per card; setdragPanelData rebuilds all three.
        /// </summary>
        private List<GameObject> expItemList;
        private List<GameObject> PageCotainerList;
        //
        private GameObject tmpExpItemPanel;
        //分页式停靠条Prefab
        private GameObject MailPagePrb;
        
        
        //停靠条
        private GameObject pagePointGO;
        
        /// <summary>
        /// 标题Label
        /// </summary>
        private UILabel titleLabel;
        
        /// <summary>
        /// 标题背景
        /// </summary>
        private UISprite titleSprite;
        
        
        public ExpRestorePanel()
        {
            if (pageShowList == null)
            {
                pageShowList = new List<GameObject>();
            }
            if (PageCotainerList == null)
            {
                PageCotainerList = new List<GameObject>();
            }
            if (expItemList == null)
            {
                expItemList = new List<GameObject>();
            }
        }
        protected override void OnStart()
		{
            //========= title
            if (titleSprite == null)
			{
				// Sliced window_title sprite from atlas2, stretched to 974 by 50 at depth 0,
				// underneath titleLabel at depth 2.
				titleSprite = NGUITools.AddWidget<UISprite>(this.gameObject);
				titleSprite.type = UISprite.Type.Sliced;
				titleSprite.name="titleSprite";
				titleSprite.depth=0;
				titleSprite.atlas=MyUISettings.atlas2;
				titleSprite.spriteName="window_title";
				titleSprite.transform.localScale=new Vector3(1,1,1);
				titleSprite.transform.localPosition=new Vector3(495, -55, 0);//调样式特殊处理  偏移  面板样式需调整按钮样式
				titleSprite.SetDimensions(974, 50);
			}
			
			if (titleLabel == null) 
			{
				titleLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30);
				titleLabel.name="titleLabel";
				titleLabel.spacingX=10;
				titleLabel.fontSize=30;
				titleLabel.fontStyle=FontStyle.Bold;
				titleLabel.pivot=UIWidget.Pivot.Center;
				titleLabel.transform.localPosition=new Vector3(497, -60);
				titleLabel.depth=2;
				titleLabel.text =LanUtil.getValue(110432);
			}
            //========end title
		    //面板背景
		    if(panelBg == null){
				panelBg = UICreate.createUISprite(
	                this.gameObject,
	                "defaultBaseboard2",
	                571,
	                -304,
					null,null,0
	              );
				// Backboard sprite stretched to 800 by 430 behind the card area.
				panelBg.SetDimensions(800, 430);
			}
			
			if(tipsImageLabel == null)
			{
				//有立即找回的记录时，文本显示“今日可找回以前X天未参加的每日玩法经验”；没有立即找回的记录时，文本显示“您已经没有需要立即找回的经验了，每天尽量都去多参加一些活动才能更有效的获得经验！ ”
				tipsImageLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30);
				// Created empty; setdragPanelData sets its position, font size, alignment and text
				// according to whether the list is empty. ResizeHeight lets long text grow taller
				// inside the 340 width.
				tipsImageLabel.pivot=UIWidget.Pivot.Center;
				tipsImageLabel.name="tipsImageLabel";
				tipsImageLabel.transform.localPosition = new Vector3(306, -542, 1);
                tipsImageLabel.applyGradient =false;
                tipsImageLabel.color = Color.black;
                tipsImageLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                tipsImageLabel.SetDimensions(340 , 36);
            }
			
			if(freeBtn == null)
			{
				freeBtn = UICreate.createButton(
					this.gameObject,
					"",628, -550,
					122, 52,24
				);
				freeBtn.name="freeBtn";
                freeBtn.setText(LanUtil.getValue("101317"));
                // Sends the free-recovery request; disabled and hidden when the list is empty.
                freeBtn.onClick = freeOnclick;
                freeBtn.setDepth(1);
            }
			if(goldBtn == null)
			{
				goldBtn = UICreate.createButton(
					this.gameObject,
					"",826, -550 ,
					122, 52,24
				);
				goldBtn.name="goldBtn";
                goldBtn.setText(LanUtil.getValue("101318"));
                // Runs the gold check in goldOnclick; disabled and hidden when the list is empty.
                goldBtn.onClick = goldOnclick;
                goldBtn.setDepth(1);
            }

            expPanelItem = new GameObject();
            expPanelItem.transform.parent = gameObject.transform;

            expPanelItem.name = "activityPanelItem";
            // A scale of (1, 0, 0) limits dragging to the x axis. restrictWithinPanel is off, so
            // paging is left to dragAction and SpringPanel.
            dragPanel = expPanelItem.AddComponent<UIDraggablePanel>();
            dragPanel.scale = new Vector3(1, 0, 0);
            dragPanel.restrictWithinPanel = false;
            
            expPanelItem.transform.localPosition = new Vector3(pos_x, pox_y, 0);
            expPanelItem.transform.localScale = Vector3.one;
						
            // Expects a UIPanel to already be on expPanelItem once UIDraggablePanel is added. The
            // clip rectangle is centred at (-219, 151) with size 762 by 461, and zero softness
            // gives hard edges.
            loopPanel = expPanelItem.GetComponent<UIPanel>();
            loopPanel.clipping = UIDrawCall.Clipping.SoftClip;
            loopPanel.baseClipRegion = new Vector4(center_x, center_y, size_x, size_y);
            loopPanel.clipSoftness = new Vector2(0, 0);
            loopPanel.name = "loopPanel";
            // One depth above the welfare window's base depth.
            loopPanel.depth = WelfareUtil.depth + 1;
            
            expGrid = new GameObject();
            UIGrid uiGrid = expGrid.AddComponent<UIGrid>();
            uiGrid.cellWidth = 300f;
            uiGrid.cellHeight = 180f;
            expGrid.name = "expGrid";
            expGrid.transform.parent = expPanelItem.transform;
            expGrid.transform.localPosition = new Vector3(0, 0, 0);
            
            expGrid.transform.localScale = Vector3.one;
                
            UIDraggablePanel uiDraggablePanel = expPanelItem.GetComponent<UIDraggablePanel>();
            // Delegate.Combine appends dragAction to any existing onDragFinished handlers rather
            // than replacing them.
            uiDraggablePanel.onDragFinished = (UIDraggablePanel.OnDragFinished)Delegate.Combine(uiDraggablePanel.onDragFinished, new UIDraggablePanel.OnDragFinished(dragAction));
            
            // Holds the page-dot prefabs at the panel origin; changePage shows or hides it as a
            // whole.
            pagePointGO = UICreate.createGameObject(gameObject, 0, 0, 0);
            pagePointGO.name = "PagePointGO";

            AppFacade.getInstance().SendNotification("sGetAllExpRestoreInfo");
        }
        
        /// <summary>
        /// 免费找回
        /// </summary>
        public void freeOnclick(GameObject go)
        {
            AppFacade.getInstance().SendNotification("sGetAllExpRestore", 1);
        }
        
        /// <summary>
        /// 元宝找回
        /// </summary>
        public void goldOnclick(GameObject go)
        {
            // Sums need_money over every entry; an empty list gives 0.
            int allNeedGold = 0;
            Proto.ProtoExpRestore vo;//临时变量
            int count = WelfareUtil.expRestoreList.Count; //数量
            for (int i = 0; i < count; i++)
            {
                vo = WelfareUtil.expRestoreList[i];

                allNeedGold += vo.need_money;
            }


            bool tip = true;
            // Only whether the key exists matters; the value read into tip is unused. Without the
            // key, the choice goes through a popup registered under "welfareExpRestore". With the
            // key, the same choice is made at once with no popup.
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("welfareExpRestore", out tip))
            {
                NoMoreTipsWindow.boxShow = true;

                string str;

                // The comparison is strict, so gold equal to the total falls to the recharge
                // branch. For example, a cost of 300 with exactly 300 gold offers recharge.
                if (allNeedGold < PlayerData.getInstance().data.moneyData.gold)
                {
                    //查找经验的元宝消耗是******，是否要花费这些元宝找回您所有的经验？
                    str = string.Format(LanUtil.getValue("101319"), allNeedGold.ToString());

                    // Confirming the popup calls findByGold; the confirm text is localized string
                    // 101300.
                    NoMoreTipsWindow.showPopup("welfareExpRestore", str, findByGold, null, LanUtil.getValue(101300),"");
                }
                else
                {
                    //"您的元宝货币不足以找回所有的经验，是否前往充值？\r\n（充值后再次尝试查找会更有效哦！）"
                    str = LanUtil.getValue("101320");
                    // Confirming this popup calls gotoPay instead.
                    NoMoreTipsWindow.showPopup("welfareExpRestore", str, gotoPay, null, LanUtil.getValue(101300),"");
                }

            }
            else
            {
                if (allNeedGold < PlayerData.getInstance().data.moneyData.gold)
                {
                    findByGold();
                }
                else
                {
                    gotoPay();
                }
            }
        }
        
        /// <summary>
        /// 跳转到充值界面
        /// </summary>
        public void gotoPay()
        {
            // Opens the pay window only when charging is enabled; otherwise it shows alert text
            // 102219.
            if (MainWinUtil.isOpenCharge)
            {
                AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("PayWindow", 0,0,null));
            }
            else
            {
                 OperateAlert.getInstance().show(LanUtil.getValue(102219));
            }
        }
        
        public void findByGold()
        {
            // Reached either from the popup's confirm button or straight from goldOnclick; 2 marks
            // the gold path, as 1 marks the free one.
            AppFacade.getInstance().SendNotification("sGetAllExpRestore", 2);
        }
        
        /// <summary>
        /// 拖拽钩子委托
        /// </summary>
        public void dragAction()
        {
            // Drags shorter than 20 units horizontally are ignored and do not change the page.
            if (DataUtils.absFloat(UICamera.currentTouch.totalDelta.x) < 20f) return;

            // Page from the scroll offset is Ceiling((x - 780) / 762), taken as an absolute value.
            // Dragging left lowers x, and Ceiling rounds a negative ratio toward zero, so a
            // partial drag still counts as the starting page. Example: x = 700 gives -0.105, so 0;
            // at page 1's rest x = 18 it gives -1, so 1.
            int index = (int) Math.Ceiling((loopPanel.gameObject.transform.localPosition.x - pos_x) / (double) (size_x));

            index = DataUtils.absInt(index);
            
            // A leftward drag (negative total delta) advances one page and a rightward drag goes
            // back one.
            if (UICamera.currentTouch.totalDelta.x < 0)
            {
                index++;
            }
            else
            {
                index--;
            }

            // Clamps to page 0 at the low end. With four or fewer entries only page 0 exists;
            // otherwise the index is capped at the last dot.
            if (index < 0) index = 0;

            if (WelfareUtil.expRestoreList.Count <= 4) index = 0;

            if (index >= pageShowList.Count)
            {
                index = pageShowList.Count - 1;
            }

            // Springs the scroll area to the chosen page's x with strength 13; y stays at pox_y.
            SpringPanel.Begin(loopPanel.gameObject, new Vector3(pos_x - index * size_x, pox_y, 0), 13f);

            changePage(index);
        }
        
        /// <summary>
        /// 切换分页
        /// </summary>
        private void changePage(int index)
        {
            // Four or fewer entries fit on one page, so the dots are hidden and nothing else
            // happens. Otherwise only the dot at index is marked chosen; an index outside the dot
            // list marks none.
            if (WelfareUtil.expRestoreList.Count > 4)
            {
                pagePointGO.SetActive(true);
            }
            else
            {
                pagePointGO.SetActive(false);
                return;
            }

            int allAgainShowCount = pageShowList.Count;

            MailPagePrb mailpage;

            for (int i = 0; i < allAgainShowCount; i++)
            {
                mailpage = pageShowList[i].GetComponent<MailPagePrb>();

                if (i == index)
                {
                    mailpage.setChoose(true);
                }
                else mailpage.setChoose(false);
            }
        }

        /// <summary>
        /// 设置dragpanel的数据
        /// </summary>
        public void setdragPanelData()
        {
            if (WelfareUtil.expRestoreList.Count == 0)
            {
                // With an empty list both buttons are disabled and hidden, and the tip moves up
                // into the card area with larger centred text. The else branch reverses this with
                // smaller left-aligned text beside the buttons.
                freeBtn.enable = false;

                goldBtn.enable = false;

                freeBtn.gameObject.SetActive(false);

                goldBtn.gameObject.SetActive(false);

                tipsImageLabel.gameObject.transform.localPosition = new Vector3(480, -220, 0);
                tipsImageLabel.fontSize = 24;
                tipsImageLabel.effectStyle = UILabel.Effect.None;
                tipsImageLabel.alignment = NGUIText.Alignment.Center;
                //您已经没有需要立即找回的经验了，
                //每天尽量都去多参加一些活动才能更有效的获得经验！
                tipsImageLabel.text = LanUtil.getValue("101321");
            }
            else
            {
                freeBtn.enable = true;

                goldBtn.enable = true;

                freeBtn.gameObject.SetActive(true);

                goldBtn.gameObject.SetActive(true);

                tipsImageLabel.gameObject.transform.localPosition = new Vector3(350, -549, 1);
                tipsImageLabel.fontSize = 18;
                tipsImageLabel.effectStyle = UILabel.Effect.None;
                tipsImageLabel.alignment = NGUIText.Alignment.Left;
                //今日可找回以前{0}天未参加的每日玩法经验\n（玩法经验使用顺序为免费->元宝 ）
                tipsImageLabel.text = LanUtil.getValue("101322");
                  
            }
            
            //清理操作
            DestoryUtil.disposeGo(pageShowList, false);
            
            // Dots, page containers and cards from the previous build go to DestoryUtil.disposeGo
            // before the rebuild below.
            DestoryUtil.disposeGo(PageCotainerList, false);
            
            DestoryUtil.disposeGo(expItemList, false);
            
            int length = WelfareUtil.expRestoreList.Count;
            for (int i = 0; i < length; i++)
            {
                // Entries 0, 4, 8 and so on each open a new page container at x = 762 * (i / 4).
                // The next three entries are added to tmpExpItemPanel, which carries over between
                // iterations. Example: entry 5 lands on page 1 (x 762) at slot posP[1] = (-20,
                // 225).
                if (i % 4 == 0)
                {
                    //创建一个panle
                    tmpExpItemPanel = new GameObject();
                    
                    
                    if (length >= 4)
                    {
                        // When there are at least four entries in total, each page gets a 762 by
                        // 370 collider centred on the clip area, so the whole page surface can be
                        // dragged.
                        BoxCollider bc = tmpExpItemPanel.AddComponent<BoxCollider>();

                        bc.size = new Vector3(size_x, 370, 0);
                        bc.center = new Vector3(center_x, center_y);
                    }
                    
                    
                    tmpExpItemPanel.transform.parent = expGrid.transform;

                    UIDragPanelContents uiDragPanelContents = tmpExpItemPanel.AddComponent<UIDragPanelContents>();
                    // Page containers forward drags to the draggable panel; among the cards, only
                    // the first card on each page also gets UIDragPanelContents.
                    uiDragPanelContents.draggablePanel = expPanelItem.GetComponent<UIDraggablePanel>();

                    tmpExpItemPanel.transform.localScale = Vector3.one;
                    tmpExpItemPanel.transform.localPosition = new Vector3(size_x * (i / 4), 0, 0);

                    //产生分页符
                    MailPagePrb = PrefabsUtil.getMailPagePrefab();
                    MailPagePrb.transform.parent = pagePointGO.transform;
					MailPagePrb.transform.localScale=Vector3.one;

					// Dot x is 530 + (dots so far + 1) * 30, taken before the Add, so the first
					// dot sits at 560 and the second at 590, with y at -506 under pagePointGO.
					MailPagePrb.transform.localPosition = new Vector3(530+(pageShowList.Count+1)*30  , -506 , 0);

                    pageShowList.Add(MailPagePrb);
                    // Named after adding, so dot names count from 1.
                    MailPagePrb.name = LanUtil.StringProfile(new string[2] {"itemPage", pageShowList.Count.ToString()});

                    GameObject expItemImage = UICreate.createGameObject(tmpExpItemPanel, 0, 0, 0);
                    ExpCellItem vo = expItemImage.AddComponent<ExpCellItem>();

                    vo.setVo(WelfareUtil.expRestoreList[i]);

                    UIDragPanelContents con = expItemImage.AddComponent<UIDragPanelContents>();
                    con.draggablePanel = dragPanel;

                    expItemImage.name = LanUtil.StringProfile(new string[2] {"cell", i.ToString()});
                    expItemImage.transform.localPosition = new Vector3(posP[i%4, 0],
                        posP[i%4, 1], -1);
                    
                    expItemList.Add(expItemImage);
                    
                    PageCotainerList.Add(tmpExpItemPanel);
                }
                else
                {
                    //添加在最后一张图纸上
                    GameObject expItemImage = UICreate.createGameObject(tmpExpItemPanel, 0, 0, 0);
                    ExpCellItem vo = expItemImage.AddComponent<ExpCellItem>();

                    vo.setVo(WelfareUtil.expRestoreList[i]);

                    expItemImage.name = LanUtil.StringProfile(new string[2] {"cell", i.ToString()});
                    expItemImage.transform.localPosition = new Vector3(posP[i%4, 0],
                        posP[i%4, 1], -1);
                    
                    expItemList.Add(expItemImage);
                }
            }
            
            // Selects the first dot, or hides the dots when everything fits on one page.
            changePage(0);
        }
        
        public override void setData(object data)
        {
           
        }
        
        public override void dispose()
        {
            if (expItemList != null && expItemList.Count > 0)
            {
                GameObject expItem;

                int length = expItemList.Count;

                for (int i = 0; i < length; i++)
                {
                    expItem = expItemList[i];
                    // Each card's ExpCellItem is disposed before its GameObject is destroyed;
                    // every card built by setdragPanelData carries this component.
                    expItem.GetComponent<ExpCellItem>().dispose();

                    UnityEngine.Object.Destroy(expItem);
                }

                expItemList.Clear();
            }
            
            base.dispose();
        }
    }
}
