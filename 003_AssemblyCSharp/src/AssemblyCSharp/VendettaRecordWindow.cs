/*
 * Shows two tabs of kill records, each in a paged drag list with six records per page. OnStart
 * registers VendettaRecordMediator, requests the records from the server and builds the UI; the
 * mediator passes the reply body to SetData, which stores both lists and shows the current tab. A
 * tab's list is built the first time it is shown with data, and after that it is only shown or
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Proto;
using UnityEngine;
namespace AssemblyCSharp
{
    public class VendettaRecordWindow : Window
    {
        /// <summary>
        /// Static so the list cells can read it to pick their text; it starts at 1 so that InitUI's
        /// selection of tab 0 is not ignored as a repeat click, and destroy resets it for the same
        /// reason.
        /// </summary>
        public static int selectedTabIndex = 1;
        private SimpleBg title;
        private UIAtlasImage[] tab = new UIAtlasImage[2];
        private DragList[] playerInfoDragList = new DragList[2];
        /// <summary>
        /// Index 0 holds kill_myself_list and index 1 holds killed_player_list; SetData fills both.
        /// </summary>
        private List<ProtoKiller>[] data = new List<ProtoKiller>[2];
        private int pageIndex = 0;
        protected override void OnStart()
        {
            setSize(974, 535);
            AppFacade.getInstance().RegisterMediator(new VendettaRecordMediator(this));

            AppFacade.getInstance().SendNotification("sGetVendettaRecordInfo");//向服务器发起请求
            InitUI();
        }

        public override void destroy()
        {
            selectedTabIndex = 1;
            base.destroy();
            AppFacade.getInstance().RemoveMediator(VendettaRecordMediator.NAME);
            if (title != null)
            {
                title.Unload();
                title = null;
            }
        }

        private void InitUI()
        {
            btnClose.setLocation(-393, 265, -2);
            //背景属性
            title = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("activity/VendettaRecordTitle.png"), 410, -25, 790, 48);
            UILabel label = UICreate.createLabel(content, LanUtil.getValue(106105), 50, -77, 100, 30, 20);
            label.effectStyle = UILabel.Effect.None;
            label.spacingY = 5;
            label.depth = 1;
            UISprite bgRoleintro = UICreate.createUISprite(content, "itemNormal", 433, -275, null);
            bgRoleintro.SetDimensions(680, 350);
            bgRoleintro.depth = 1;
            //tab
            int[] yPos = new int[] { -200, -355 };
            for (int i = 0; i < tab.Length; i++)
            {
                tab[i] = UICreate.createUIAtlasImage(content, "", 60, yPos[i], 70, 150);
                tab[i].setPivot(UIWidget.Pivot.Right);
                tab[i].gameObject.name = i.ToString();
                tab[i].setDepth(1);
                tab[i].onClick = SelectTab;
                
                // Tab captions use text ids 106110 and 106111.
                UILabel lab = UICreate.createLabel(tab[i].gameObject, LanUtil.getValue(106110 + i), 2, 0, 100, 30, 20);
                lab.fontSize = 20;
                lab.overflowMethod = UILabel.Overflow.ResizeHeight;
                lab.SetDimensions(20, 120);
                lab.effectStyle = UILabel.Effect.Outline;
                lab.effectColor = new Color(154f/255, 135f/255, 28f/255);
            }
            SelectTab(tab[0].gameObject);
        }

       

        public void SelectTab(GameObject go)
        {
            int index = int.Parse(go.name);
            // A click on the tab that is already selected does nothing.
            if (index == selectedTabIndex) return;
          
            //先去掉上次选中的高亮
            tab[selectedTabIndex].Url = UrlManager.ModuleAtlasPath("shushan", "tab_grey", "uiatlas");
            tab[selectedTabIndex].setSize(65, 150);
            if (playerInfoDragList[selectedTabIndex]!=null)
            playerInfoDragList[selectedTabIndex].SetActive(false);

            selectedTabIndex = index;
            // The selected tab is drawn 70 wide, the grey one 65.
            tab[selectedTabIndex].setSize(70, 150);
            tab[selectedTabIndex].Url = UrlManager.ModuleAtlasPath("shushan", "tab", "uiatlas");
            ShowDragList(selectedTabIndex);
        }

        /// <summary>
        /// 生成dragList
        /// </summary>
        private void ShowDragList(int index)
        {
            // An existing list is only shown again; otherwise a list is built only once the
            // selected tab has records, so the call from InitUI before the data arrives builds
            // nothing.
            if (playerInfoDragList[index] != null)            
            playerInfoDragList[index].SetActive(true);             
            else if (data[selectedTabIndex] != null&&data[selectedTabIndex].Count>0)
            {
                int[] pageNum=new int[2];
                // Pages per list at six records each: 13 records give ceil(13 / 6) = 3 pages.
                for (int i = 0; i < 2;i++ )
                    pageNum[i] = Mathf.CeilToInt(data[i].Count / 6.0f);

                playerInfoDragList[index] = new DragList(content, new Vector4(0, -113, 660, 339), DragList.Vertical, "dragList");
                playerInfoDragList[index].isHorizontalPage = true;
                playerInfoDragList[index].setCell<VendettaRecordItem>(339, 660, 1,1,0);
                playerInfoDragList[index].setLocation(430, -160, -2);
                // The page dots move 15 to the left for each extra page; 3 pages put them at x =
                // 404 - 30 = 374.
                playerInfoDragList[index].showPageDot(new Vector3(404 + (pageNum[selectedTabIndex] - 1) * -15, -458), 30);
                playerInfoDragList[index].depth = getParentDepth() + 1;
                playerInfoDragList[index].setBarVisible(false);
                List<object> arr1 = new List<object>();
                // Each list entry is one page of up to six records; with 13 records, the third
                // page holds only record 12.
                for (int row = 0; row < pageNum[selectedTabIndex]; row++)
                {
                    List<ProtoKiller> arrR1 = new List<ProtoKiller>();
                    for (int j = 0; j < 6; j++)
                    {
                        int n = row * 6 + j;
                        if (n >= data[selectedTabIndex].Count) break;{
                            arrR1.Add(data[selectedTabIndex][n]);
                        }
                    }
                    arr1.Add(arrR1);
                }
                playerInfoDragList[selectedTabIndex].setListData(arr1);
            }          
        }

        public void SetData(object obj)
        {
            Hashtable ht = obj as Hashtable;
            data[0] = ht["kill_myself_list"] as List<ProtoKiller>;     //我追杀的
            data[1] = ht["killed_player_list"] as List<ProtoKiller>;     //追杀我的
            
            // Shows the current tab again now that its data may exist.
            ShowDragList(selectedTabIndex);
        }
    }
}
