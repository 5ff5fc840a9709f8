/*
 * Shows a paged ranking list in a window. OnStart sizes the window, registers a
 * FactionProtectRankMediator for it and calls initUI. initUI builds headers, backgrounds and a
 * DragList of FactionProtectRankCellItem rows, resets the shared FactionWarUtil.page to 1 and
 * sends "sFactionProtectRank". The reply, "rFactionProtectRank", reaches setRankingData through
 * the mediator. Paging resends the same request after moving FactionWarUtil.page up or down,
 * bounded by FactionWarUtil.totalPage and 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class FactionProtectRank : Window
    {
        private UISprite winBg;
        private UISprite winBg1;
        private UISprite winBg2;

        private UILabel  title;
        private UILabel indexLabel;
        private UILabel nameLabel;
        private UILabel scoreLabel;
        private DragList dragList;

        protected override void OnStart()
        {
            setSize(677, 474);
            setBGStyle("defaultBaseboard7");
            // The mediator is registered before initUI sends the request, so the
            // rFactionProtectRank reply has a listener that can hand the rows to this window.
            AppFacade.getInstance().RegisterMediator(new FactionProtectRankMediator(this));

            initUI();
          
        }

        protected void initUI() 
        {
            // Each widget is created only while its field is still null, so calling initUI again
            // adds no duplicates but still resends the first-page request.
            if (title == null)
            {
                title = UICreate.createColorLabel(gameObject, LanUtil.getValue("110559"), 261, -27, 100, 30, 24);
                title.name = "title";
                title.depth = 1;
            }

            if (indexLabel == null) 
            {
                indexLabel = UICreate.createLabel(gameObject, LanUtil.getValue("110560"), 42, -65, 100, 30, 20);
                indexLabel.name = "rank";
                indexLabel.depth = 1;
            }

            if (nameLabel == null) 
            {
                nameLabel = UICreate.createLabel(gameObject,LanUtil.getValue("104802"), 300, -65, 100, 30, 20);
                nameLabel.name = "name";
                nameLabel.depth = 1;
            }

            if (scoreLabel == null) 
            {
                scoreLabel = UICreate.createLabel(gameObject,LanUtil.getValue("104803"), 570, -65, 100, 30, 20);
                scoreLabel.name = "score";
                scoreLabel.depth = 1;
            }

            if (winBg == null)
            {
                winBg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 338, -245);
                winBg.SetDimensions(658 - 10, 404);
            }

            if (winBg1 == null)
            {
                winBg1 = UICreate.createUISprite(gameObject, "titleBg2", 338, -25);
                winBg1.SetDimensions(270, 32);
            }

            if (winBg2 == null)
            {
                winBg2 = UICreate.createUISprite(gameObject, "titleBg2", 329, -65);
                winBg2.SetDimensions(600, 29);
            }

            if (dragList == null)
            {
                this.dragList = new DragList(content, new Vector4(310, (-210 + 28), 640, 360), DragList.Horizontal, "dragList");
                dragList.setCell<FactionProtectRankCellItem>(37, 630, 1, 1, 315, -18);
                dragList.setLocation(25, -30, -1);
                dragList.setBarLocation(650, -210, -2);
                dragList.isNeedToLoadNextData = false;
                // The list calls nextPageData when it wants the next page of rows.
                dragList.autoRefreshNextPageCallBack = nextPageData;
                dragList.depth = getParentDepth() + 1;
                dragList.refresh();
            }

            // FactionWarUtil.page is static and outlives this window, so it is reset here before
            // the first request.
            FactionWarUtil.page = 1;
            AppFacade.getInstance().SendNotification("sFactionProtectRank");
        }


        public void setRankingData(List<object> data)
        {
            if (this.dragList != null)
            {
                this.dragList.setListData(data);
               
            }
        }

        public void nextPageData() 
        {
            FactionWarUtil.page++;

            // The page is advanced before the check: with totalPage 3 and page 3, page becomes 4,
            // no request is sent, and page stays 4.
            if (FactionWarUtil.totalPage >= FactionWarUtil.page)
            {
                AppFacade.getInstance().SendNotification("sFactionProtectRank");
            }
          
        }

        public void lastPageData() 
        {
            FactionWarUtil.page--;
            // From page 1 the counter drops to 0 and no request is sent.
            if (FactionWarUtil.page > 0)
            {
                AppFacade.getInstance().SendNotification("sFactionProtectRank");
            }
        }
        public override void destroy()
        {
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("factionwar", "uiatlas"));
            LoadManager.UnloadUnusedAssets();
            // This string must equal FactionProtectRankMediator.NAME for the registration made in
            // OnStart to be removed.
            AppFacade.getInstance().RemoveMediator("FactionProtectRankMediator");
            base.destroy();
        }
    }
}
