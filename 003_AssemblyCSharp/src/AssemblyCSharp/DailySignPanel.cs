/*
 * Builds the daily check-in panel: a grid of up to eighteen reward cells, the board and title art,
 * an optional clickable score label, and a highlight effect and flying-reward animation for the
 * current day. OnStart computes the cell coordinates, draws the frame, then sends "sGetWelfare".
 * setData reads the current cycle's award list from WelfareUtil.config and builds one SignItem per
 * award through the default frame timer. The effect, grey-out and flying methods all act on the
 * cell at WelfareUtil.currentIndex, so they rely on OnStart and setData having run first. dispose
 * stops any pending cell creation before tearing the cells down.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

using UnityEngine;

namespace AssemblyCSharp
{
    public class DailySignPanel:BasePanel
    {
        /// <summary>
        /// Cells are added in award order, so a cell's list position equals its award index; the
        /// WelfareUtil.currentIndex lookups depend on this.
        /// </summary>
        private List<SignItem> contentItemList;//列表
        
        private UILabel currentScore;//当天积分

        private UIAtlasSimpleBg panelBg;

        private SimpleBg sp_board;

        private UIAtlasSimpleBg sp_title;
        
        //修改下签到坐标
        private int[,] posArrP = new int[18,2];
        
        public DailySignPanel()
        {
            if (contentItemList == null)
            {
                contentItemList = new List<SignItem>();
            }
        }
        protected override void OnStart()
        {
            // Fills posArrP with three rows of six slots: x is 248 + column * 130, and each row
            // has one fixed y (-175, -328, -481). For example, index 7 is row 1, column 1, which
            // gives (378, -328). Cells and the highlight effect read these slots, so OnStart must
            // run before setData or setcurrentEffect.
            int index = 0;
            for (index = 0; index < 6; index++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                        posArrP[index, j] = 248 + index * 130;
                    else
                        posArrP[index, j] = -175;
                }
            }
            for (index = 6; index < 12; index++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                        posArrP[index, j] = 248 + (index - 6) * 130;
                    else
                        posArrP[index, j] = -328;
                }
            }
            
            for (index = 12; index < 18; index++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                        posArrP[index, j] = 248 + (index - 12) * 130;
                    else
                        posArrP[index, j] = -481;
                }
            }
            //面板背景
            if(panelBg == null){
				panelBg = UICreate.createUIAtlasSimpleBg(
					 gameObject,
					 UrlManager.ModuleAtlasPath("checkin" ,"board", "uiatlas"),
					 571, -327,
					 800, 476
				 );

			} 
            
            if(sp_board == null){
				sp_board = UICreate.createSimpleBg(this.gameObject,UrlManager.GetImagesPath("vip/vip_board.png"), 500, -290, 0, 0, 0);
            	sp_board.name = "sp_board";
            	sp_board.depth =-1;
            	sp_board.transform.localScale = new Vector3(1, 1, 1);
                sp_board.setSize(1028,616);
             
			}
			

            if(sp_title == null){
				sp_title = UICreate.createUIAtlasSimpleBg(
					 gameObject,
					 UrlManager.ModuleAtlasPath("checkin" ,"title_sign", "uiatlas"),
					 498, -55,
					 154, 44
				 );
				 sp_title.name="sp_title";
		    	// The title goes one depth above the board so it draws over it, which needs
		    	// sp_board to be created first.
		    	sp_title.depth=sp_board.depth+1;

			}
			
            // setData builds its cells from WelfareUtil state and ignores its own argument.
            AppFacade.getInstance().SendNotification("sGetWelfare");
            
        }
        
        /// <summary>
        /// Index of the next award for createSignItem to build; setData resets it to 0 and each
        /// call moves it on by one.
        /// </summary>
        private int count = 0;
        
        /// <summary>
        /// 当前奖励动画特效
        /// </summary>
        GameObject currentItemEffect;
        /// <summary>
        /// 加载当前动画特效
        /// </summary>
        /// <param name="param">Parameter.</param>
        private void loadEffectsCompleted(LoadParam param)
        {
            // Only the first completed load creates the effect. A later completion leaves the
            // existing object alone, and setcurrentEffect moves that object instead.
            if (currentItemEffect == null)
            {
                currentItemEffect = Instantiate(param.assetbundle.Load("GUI_zhanbu_select")) as GameObject;
                currentItemEffect.transform.parent = this.gameObject.transform;
                currentItemEffect.transform.localScale = Vector3.one;
                // Placed on the current cell's slot, raised 12 in y, with z 1; setcurrentEffect
                // uses the same offset when it reuses the effect.
                currentItemEffect.transform.localPosition = new Vector3(posArrP[WelfareUtil.currentIndex, 0], posArrP[WelfareUtil.currentIndex, 1] + 12, 1);

                currentItemEffect.name = "currentItemEffect";

                EffectUitl.resetShader(currentItemEffect.transform);

                // The loaded resource is released only after the effect has been instantiated,
                // inside this branch.
                LoadManager.getInstance().removeResource(param.url);
            }
        }
        
        public void setSignScore(int score)
        {
            // When showCheckPointLink is not 1, the method does nothing and no score label is ever
            // created.
            if(WelfareUtil.showCheckPointLink == 1)
            {
                if (currentScore == null)
                {
                    // Created on the first call; later calls only replace the text. Localized
                    // string "101323" is formatted with the score as its first argument.
                    currentScore = UICreate.createLabel(gameObject, "", 188, -88, 100, 30);
                    currentScore.text = string.Format(LanUtil.getValue("101323"),score.ToString());
                    currentScore.depth = 1;
                    currentScore.color = Color.black; 
                    currentScore.effectStyle = UILabel.Effect.None;
                    BoxCollider bc = currentScore.gameObject.AddComponent<BoxCollider>();

                    // A 500 by 20 collider centred at (250, 5) is wider than the 100-wide label,
                    // so clicks to the right of the text also reach onLabelClick.
                    bc.size = new Vector3(500, 20, 0);
                    bc.center = new Vector3(250, 5, 0);

                    UIEventListener.Get(currentScore.gameObject).onClick = onLabelClick;
                }
                else
                {
                    currentScore.text = string.Format(LanUtil.getValue("101323"),score.ToString());
                }
            }
           
        }
        
        private void onLabelClick(GameObject gameObject)
        {
            // The shop type is set before the menu notification and the window call, so it is
            // already in place when they run.
            ShopWindow.currType = ShopConfig.SIGN_SCORE;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("welfare", -1, 2, null));
            ShowWin.getInstance().showCoexistWins("shop", "packView", 5);
        }

        private Dictionary<string, object> json;

        private Dictionary<string, object> datajson;

        private List<object> awardsjson;
        /// <summary>
        /// 显示的签到信息
        /// 剔除掉本月已经签到的
        /// </summary>
       
        public override void setData(object data)
        {                 
            // Walks config, then "cycles", then the current cycle number as a string key, then
            // "awards". Each award is a list that createSignItem reads by position.
            json = JsonUtil.getMiniObject(WelfareUtil.config, "cycles") as Dictionary<string, object>;

            datajson = JsonUtil.getMiniObject(json, WelfareUtil.currentCycle.ToString()) as Dictionary<string, object>;

            awardsjson = JsonUtil.getMiniObject(datajson, "awards") as List<object>;

            count = 0;

            // Registers createSignItem on the default frame timer with 1 and the award count,
            // which spreads cell creation across timer ticks. count restarts at 0 so the first
            // call builds award 0, and dispose removes this same callback.
            FrameTimerManager.getInstance("default").add(1, awardsjson.Count, createSignItem);
        }
        private SignItem image;
        private void createSignItem()
        {
            // The award index also indexes posArrP, which has only 18 slots, so it must stay below
            // 18.
            int index = count;
            
            List<object> item = awardsjson[index] as List<object>;
            
            ToolVO toolVo = new ToolVO();

            toolVo.id = item[0].ToString();
            // Award layout is [id, count, bind, vipLvl?, countNum?, needShowLvl?]. The fresh
            // ToolVO only carries the id into MoreUtil.PackVo; its return value replaces it, and
            // count and bind are then set on that returned object.
            toolVo = MoreUtil.PackVo(toolVo.id);
            toolVo.counts = Convert.ToInt32(item[1]);
            toolVo.bind = Convert.ToInt32(item[2]);
            
            SignVo signVo = new SignVo();
            signVo.toolVo = toolVo;
            signVo.index = index;
            // Each optional VIP field is read only when the entry is long enough to hold it.
            if (item.Count >= 4)
            {
                signVo.vipLvl = Convert.ToInt32(item[3]);
                if (item.Count >= 5)
                    signVo.countNum = Convert.ToInt32(item[4]);
                if (item.Count >= 6)
                    signVo.needShowLvl = Convert.ToInt32(item[5]);
            }
            
            // The cell takes the panel's layer and parent so it renders with the panel; image
            // always points at the most recently built cell.
            GameObject go = new GameObject();
            image = go.AddComponent<SignItem>();
            go.gameObject.layer = this.gameObject.layer;
            go.transform.parent = this.gameObject.transform;
            go.transform.localScale = Vector3.one;
            image.setLocation(posArrP[index ,0], posArrP[index, 1]);
            image.name = LanUtil.StringProfile(new string[2]{"SignItem", index.ToString()});
            
            image._data = signVo;
            
            contentItemList.Add(image);

            count++;

        }


        ///设置光效
        public void setcurrentEffect()
        {
            // Runs only when WelfareUtil.award is non-zero. It reuses an existing effect by moving
            // it to the current slot; otherwise it starts an asynchronous load, and
            // loadEffectsCompleted places the result.
            if (WelfareUtil.award != 0)
            {
                if (currentItemEffect != null)
                {
                    currentItemEffect.transform.localPosition = new Vector3(posArrP[WelfareUtil.currentIndex, 0],
                                                                            posArrP[WelfareUtil.currentIndex, 1] + 12, 1);
                    currentItemEffect.SetActive(true);
                }
                else
                {
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu_select", "effects"),
                        loadEffectsCompleted, null, null, null, 2);
                }
            }
           
        }
        
        /// <summary>
        /// 置灰处理
        /// </summary>
        /// <param name="status"></param>
        public void setBtnEnable(int status)
        {

            // Only status 1 changes anything: the current cell's background switches to the
            // selected sprite and its check-in mark is shown. Any other value leaves the cell as
            // it is.
            if (status == 1)
            {
                contentItemList[WelfareUtil.currentIndex].cellBgImage.Url =
                    UrlManager.ModuleAtlasPath("checkin" ,"itemBg_select", "uiatlas") ;
                contentItemList[WelfareUtil.currentIndex].checkInImage.gameObject.SetActive(true);
            }

        }
        /// <summary>
        /// 播放飞行奖励的动画 (item)
        /// </summary>
        public void playItemFlying()
        {
            // Clones the current cell's item image at the image's world position and rotation, so
            // the copy starts exactly where the original appears.
            GameObject go =
                (GameObject) Instantiate(contentItemList[WelfareUtil.currentIndex].itemImage.gameObject,
                    contentItemList[WelfareUtil.currentIndex].itemImage.transform.position,
                    contentItemList[WelfareUtil.currentIndex].itemImage.transform.rotation);
            go.name = "playflying";
            go.AddComponent<VipItemFly>();
            //删除marvelItem的滚动组件
            Destroy(go.GetComponent<UIDraggablePanel>());
            Destroy(go.GetComponent<UIDragPanelContents>());
            Destroy(go.GetComponent<UIGrid>());
            // Without the collider the clone cannot catch clicks while it flies.
            Destroy(go.GetComponent<BoxCollider>());
            go.transform.parent = WelfareWindow.welfareTrans;
            //设置UIpanel相关属性，为了顶层显示飞出动画
            go.AddComponent<UIPanel>();
            go.GetComponent<UIPanel>().depth = WelfareUtil.depth + 10;
            // Scale is reset after reparenting. The tween that follows moves the clone to local
            // (0, 0, -10) under welfareTrans over 2 seconds, then sends "SwithOutEnd" to the
            // clone.
            go.transform.localScale = Vector3.one;
            
            //运动距离
            iTween.MoveTo(go,
                iTween.Hash("position", new Vector3(0, 0, -10), "time", 2, "islocal", true, "oncomplete",
                    "SwithOutEnd"));
        }
        
        /// <summary>
        /// 设置提示信息
        /// </summary>
        public void setTipsInfo(int text = 101327)
        {

        }
        
        public override void dispose()
        {
            // The timer callback is removed first so that createSignItem cannot run during or
            // after teardown and add cells to a list being cleared.
            FrameTimerManager.getInstance("default").remove(createSignItem);
            if (contentItemList != null && contentItemList.Count > 0)
            {
                int length = contentItemList.Count;
                for (int i = 0; i < length; i++)
                {
                    // Each cell is disposed before its SignItem component is destroyed. Its slot
                    // is then nulled, and the list is cleared after the loop.
                    contentItemList[i].dispose();
                    Destroy(contentItemList[i]);
                    contentItemList[i] = null;
                }
                contentItemList.Clear();
            }
            if (image != null)
            {
                image.dispose();
                image = null;
            }
            if (panelBg != null)
            {
                panelBg.Clean();
            }
            if (sp_title != null)
            {
                sp_title.Clean();
            }
            
            base.dispose();
        }
    }
}
