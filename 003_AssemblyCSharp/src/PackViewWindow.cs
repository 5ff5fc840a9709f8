/*
 * Modal pack view that hosts a PackListContainer and communicates through PackViewMediator.
 * OnStart builds the list, then registers the mediator, which calls the public refresh methods
 * when notifications arrive. destroy disposes the list, removes the mediator and notifies three
 * shop modules. windowType and any open auction or mail window decide whether the list starts in
 * sell-all mode. setWindowType re-applies that check and reloads the list.
 */
using UnityEngine;
using AssemblyCSharp;

    public class PackViewWindow : Window
    {
        private PackViewMediator mediator;
        private PackListContainer listContainer;
        private int windowType = 0;//窗口类型
        /// <summary>
        /// 立绘最左边开始点
        /// </summary>
        public float StartPositionX = -0.44f;
        /// <summary>
        /// 立绘滑出末屏幕外距离
        /// </summary>
        public float EndPositionX = 1.5f;

        public PackViewWindow()
        {
            isModel = true;
        }

        protected override void OnStart()
        {
            initUI();
            this.gameObject.name = "packView";
            mediator = new PackViewMediator(this);
            AppFacade.getInstance().RegisterMediator(mediator);
            // Gives an open mail pane a reference to this window. destroy later asks the pane to
            // reposition itself.
            if (WriteMailPane.instance != null) { WriteMailPane.instance.pack = this; }
        }

        public override void destroy()
        {
            // The shared sell-all flag is reset here and allSaleList is emptied at the end, so no
            // selection outlives the window.
            PackUtil.getInstance().isAllSale = false;
            listContainer.dispose();
            listContainer = null;
            base.destroy();
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("shop", -1, 2));
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pointsshopwindow", -1, 2));
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionShop", -1, 2));
            AppFacade.getInstance().RemoveMediator(this.mediator.MediatorName);
            if (WriteMailPane.instance != null) { 
                WriteMailPane.instance.SetLocalPos();
            }
            ShowWin.getInstance().resetTween();
            if (PackUtil.getInstance().allSaleList != null)
            {
                PackUtil.getInstance().allSaleList.Clear();
            }
        }

        protected void initUI()
        {
            this.setSize(510, 520);
            this.gameObject.name = "packView";
            GameObject obj = new GameObject();
            listContainer = obj.AddComponent<PackListContainer>();
            obj.name = "listContainer";
            obj.layer = this.content.layer;
            obj.transform.parent = this.content.transform;
            listContainer.gameObject.transform.localPosition = new Vector3(75f, -15f, 0);
            // The slide positions are copied once, so later changes to StartPositionX or
            // EndPositionX do not reach the list.
            listContainer.StartPositionX = StartPositionX;
            listContainer.EndPositionX = EndPositionX;
            listContainer.setDepth(this.getParentDepth() + 1);

            checkSaleState();

            // The first load runs by method name 0.1 s after setup.
            this.Invoke("rPackSort", 0.1f);
        }

        /// <summary>
        /// 检查是否开启出售状态
        /// </summary>
        private void checkSaleState()
        {
            if (listContainer == null) return;
            // Sell-all is off when an auction or mail window is open or windowType is 13 or 14,
            // and on otherwise. During OnStart windowType is still 0, so only the other windows
            // matter until setWindowType is called.
            if (AuctionWindow.instance != null || WriteMailPane.instance != null || windowType == 13 || windowType == 14)
            {
                listContainer.setIsAllSale(false, true);

            }
            else
            {
                listContainer.setIsAllSale(true, false);
            }
        }

        public void updateItems(UpdateVO vo)
        {
            listContainer.updateItems(vo);
        }

        /**
         * 刷新背包数据
         */
        public void rGetPackInfo()
        {
            listContainer.setPackItemsData(this.windowType, 1, 0);
        }

        public void rPackSort()
        {
			if(listContainer != null)
			{
           	 	// Both loads request page 1 of the current windowType. Only this one checks for
           	 	// the null container that destroy leaves behind.
           	 	listContainer.setPackItemsData(this.windowType, 1, 0);
			}
        }

        public void updateMoney() 
        {
            listContainer.updateMoney();
        }

        public void updateSale(int s)
        {
            listContainer.updateSale(s);
        }

        public void listItemInitOver()
        {
            listContainer.listItemInitOver();
        }

        public void setWindowType(int type)
		{
			// The type must be stored before the sale check and the reload, because both of them
			// read it.
			this.windowType = type;
            checkSaleState();
            rPackSort();
        }
    }   
