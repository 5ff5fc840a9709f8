/*
 * Shared base for paged faction list windows: OnStart builds a horizontal DragList once, and
 * setData loads one page from a Hashtable reply. When the list scrolls to its end it calls
 * refreshCallBack, which asks for the next page through the virtual reqData. reqData is empty
 * here, so subclasses supply the request. The page counters are only corrected by setData from the
 * reply, so each request should be answered through it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FactionListBase : Window
	{
		public DragList dragList;
		public int totalPage = 0;
		/// <summary>
		/// 1-based page index. refreshCallBack increments it before requesting, and setData
		/// overwrites it with the reply's pageNow.
		/// </summary>
		public int currentPageIndex = 1;
		public FactionListBase ()
		{
		}

        public void hide()
        {
            gameObject.SetActive(false);
        }

        protected override void OnLaterStart()
        {
            base.OnLaterStart();
            setLocation(-w / 2, h / 2 + 46, -10);
        }

        public void callShow()
        {
            show();
            gameObject.SetActive(true);
        }

		protected override void OnStart ()
		{
			setSize (974,535);
			// The guard stops a repeated OnStart from creating a second list on the same
			// gameObject.
			if (dragList == null) {			
                dragList = new DragList(gameObject, new Vector4(335, -143, 750, 342), DragList.Horizontal, "dragList");
                dragList.setLocation(171, -176, 0);
                dragList.setBarLocation(779 , -275, 0);
                dragList.isNeedToLoadNextData = true;
                dragList.autoRefreshNextPageCallBack = refreshCallBack;
                dragList.setAutoRefreshPos(323 , -435);
				dragList.depth = this.getParentDepth()+1;
			}
		}
		
		public void refreshCallBack()
		{
			currentPageIndex++;
			
			// With totalPage 3 and page 3 loaded, the next scroll makes the index 4, so no request
			// is sent and the alert shows instead. The index stays at 4 until another setData.
			if (currentPageIndex <= totalPage) {
				reqData();
			} else {
				OperateAlert.getInstance().show (LanUtil.getValue (7));
			}
		}
	
		public virtual void setData(Hashtable result)
		{
			if (dragList != null) {
				currentPageIndex = (int)result["pageNow"];
				totalPage = (int)result["totalPages"];
				// Page 1 replaces the rows, and any later page is appended to the rows already
				// shown.
				if (currentPageIndex == 1) {
					dragList.setListData (result ["list"] as List<object>);
				} else {
					dragList.addNewData(result ["list"] as List<object>);
				}
				dragList.refresh ();
			}
		}

        // 测试
        public void test()
        {
            List<object> list = new List<object>();
            for (int i = 0; i < 20; i++)
            {
                FactionVo vo = new FactionVo();
                vo.indexShow = i+1;
                vo.index = i+1;
                vo.name = "name";
                vo.lvl = 50;
                vo.leaderName = "leaderName";
                vo.count = 50;
                vo.fighting = 230000;
                list.Add(vo);
            }
            dragList.setListData(list);
        }

        public override void destroy()
        {
            base.destroy();
            if (FactionSiegeActionWindow.Instance != null) FactionSiegeActionWindow.Instance.SetPlayerActive(true);
        }
	
	
		public void dispose()
		{
			this.destroy ();
		}

		public virtual void reqData()
		{
		}
	}
}
