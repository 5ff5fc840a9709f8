/*
 * Holds the in-dungeon info panels for the scene the player is in, each created under one
 * container and kept in its own field. Each toggle follows the same pattern: true creates the
 * panel once if its field is null, and false destroys it and clears the field, so repeated calls
 * in either direction are harmless. showTypePanel picks one toggle from a chain of scene checks in
 * which the first match wins, and hideTypePanel closes most of the panels and deactivates the
 * container. Some toggles also move or hide TaskAndTeamPanel or TaskPanel, or send AppFacade
 * notifications.
 */
using System;
using Proto;
using UnityEngine;
using AssemblyCSharp;


public class FubenPanel
{
		public GameObject content;
		/// <summary>
		/// Local position of TaskAndTeamPanel saved by GongBoss(true) and restored by
		/// GongBoss(false); it stays zero until the first save.
		/// </summary>
		private UnityEngine.Vector3 pos = new UnityEngine.Vector3(0, 0, 0);
		private ExpInfoPanel expInfo;
		private AssemblyCSharp.FubenRankPanel rankPanel;
		private AssemblyCSharp.BeiJiInfoPanel beiJiPanel;
		private SpiritBeastInfoPanel beastPanel;
		private AssemblyCSharp.CoupleInfoPanel couplePanel;
		private ZhuXianInfoPanel zhuXianPanel;
		private TaiXuInfoPanel taiXuPanel;
		private AIFubenInfoPanel aiFubenPanel;
		private AssemblyCSharp.ShuShanInfoPanel shushanPanel;
		private BossInfoPanel bossinfoPanel;
		private XianZhongInfoPanel xianzhongPanel;
		private FourXiangInfoPanel fourxiangPanel;
		private HolyFlamePanel firePanel;
		public TowardsWelkinInfoPanel twiPanel;
		public TopWarPanel topWarPanel;
		public DeliveryPanel deliveryPanel;
		private FactionSiegeActionScenePanel siegeActionPanel;
		private GetMonyKillSoldie getMoneyKillPeoplePanel;
		
		private PeakVsEliminatePanel  eliminatePanel;
		private PeakVsPromotPanel     promotPanel;
		
		/// <summary>
		/// Assigned by every constructor call, so it refers to the most recently built FubenPanel.
		/// </summary>
		public  static FubenPanel	 instance;
		public FubenPanel ( GameObject parent)
		{
				content = UICreate.createGameObject (parent, 0, 0, 0);
				content.name = "fubenPanel";
				content.gameObject.transform.localScale = new Vector3 (1, 1, 1);
				instance = this;
		}
	public void setLocation (int x, int y, int z=0)
	{
		content.gameObject.transform.localPosition = new Vector3(x,y,z);
	}
		/**
		 *经验副本
		 *
		 **/
		
		public void expFuben (bool isShow)
		{
				// Hiding destroys the panel and nulls the field; showing creates the panel only
				// while the field is null, so a second show keeps the existing one. The other
				// per-dungeon toggles repeat this shape with their own field and offset.
				if (!isShow) {
						if (expInfo != null) {
								UnityEngine.Object.Destroy (expInfo.gameObject);
								expInfo = null;
						}
				} else {
						if (expInfo == null) {
								// Most panels sit at (0, -70) inside content; FirePanel,
								// rankFuben, ShuShanSuoYao, TopWar and DeliveryPanel use their own
								// offsets.
								expInfo = UICreate.create<ExpInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		public void factionsiegeFuben (bool isShow)
		{
				if (!isShow) {
						if (siegeActionPanel != null) {
								UnityEngine.Object.Destroy (siegeActionPanel.gameObject);
								siegeActionPanel = null;
						}
				} else {
						if (siegeActionPanel == null) {
								siegeActionPanel = UICreate.create<FactionSiegeActionScenePanel> (content, 0, -70, 0);
						}
				}
		}
		public void beiJiFuben (bool isShow)
		{
				if (!isShow) {
						if (beiJiPanel != null) {
								UnityEngine.Object.Destroy (beiJiPanel.gameObject);
								beiJiPanel = null;
						}
				} else {
						if (beiJiPanel == null) {
								beiJiPanel = UICreate.create<BeiJiInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		
		/**
		 *诛仙副本
		 *
		 **/
		public void zuXianFuben (bool isShow)
		{
				if (!isShow) {
						if (zhuXianPanel != null) {
								UnityEngine.Object.Destroy (zhuXianPanel.gameObject);
								zhuXianPanel = null;
						}
				} else {
						if (zhuXianPanel == null) {
								zhuXianPanel = UICreate.create<ZhuXianInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		/**
		 *太虚副本
		 *
		 **/
		public void taiXuFuben (bool isShow)
		{
				if (!isShow) {
						if (taiXuPanel != null) {
								UnityEngine.Object.Destroy (taiXuPanel.gameObject);
								taiXuPanel = null;
						}
				} else {
						if (taiXuPanel == null) {
								taiXuPanel = UICreate.create<TaiXuInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		/**
		 *杀人获得银两副本
		 *
		 **/
		public void GetMoneyKillPeople (bool isShow)
		{
				if (!isShow) {
						if (getMoneyKillPeoplePanel != null) {
								UnityEngine.Object.Destroy (getMoneyKillPeoplePanel.gameObject);
								getMoneyKillPeoplePanel = null;
						}
				} else {
						if (getMoneyKillPeoplePanel == null) {
								getMoneyKillPeoplePanel = UICreate.create<GetMonyKillSoldie> (content, 0, -70, 0);
						}
				}
		}
		
		public void peakEliminate (bool isShow)
		{
				if (!isShow) {
						if (eliminatePanel != null) {
								UnityEngine.Object.Destroy (eliminatePanel.gameObject);
								eliminatePanel = null;
						}
				} else {
						if (eliminatePanel == null) {
								eliminatePanel = UICreate.create<PeakVsEliminatePanel> (content, 0, -70, 0);
						}
				}
		}
		public void peakPromot (bool isShow)
		{
				if (!isShow) {
						if (promotPanel != null) {
								UnityEngine.Object.Destroy (promotPanel.gameObject);
								promotPanel = null;
						}
				} else {
						if (promotPanel == null) {
								promotPanel = UICreate.create<PeakVsPromotPanel> (content, 0, -70, 0);
						}
				}
		}
		
		/**
		 *圣炎之火
		 *
		 **/
		public void FirePanel (bool isShow)
		{
				if (!isShow) {
						if (firePanel != null) {
								UnityEngine.Object.Destroy (firePanel.gameObject);
								firePanel = null;
						}
				} else {
						if (firePanel == null) {
								firePanel = UICreate.create<HolyFlamePanel> (content, -101, 33, 0);
						}
				}
		}
		
		/**
		 *首领兽岛
		 *
		 **/
		public void beastFuben (bool isShow)
		{
				if (!isShow) {
						if (beastPanel != null) {
								UnityEngine.Object.Destroy (beastPanel.gameObject);
								beastPanel = null;
						}
				} else {
						if (beastPanel == null) {
								beastPanel = UICreate.create<SpiritBeastInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		/**
		 *通天塔,帮派塔,霸主副本通关 等时间总计排行副本
		 *
		 **/
		
		public void rankFuben (bool isShow)
		{
				if (!isShow) {
						if (rankPanel != null) {
								rankPanel.dispose ();
								UnityEngine.Object.Destroy (rankPanel.gameObject);
								rankPanel = null;
						}
						// Closing also destroys the hegemon rank and countdown singletons, even
						// when rankPanel was never created.
						HegemontMyRankPanel.getInstance ().destroy ();
						FubenCountDownPanel.getInstance ().destroy ();
				} else {
						if (rankPanel == null) {
								rankPanel = UICreate.create<FubenRankPanel>(content,-142,112,0);
								rankPanel.name = "FubenRankPanel";
						}
				}
		}
		
		/**
		 *讨伐首领副本
		 * 
		 **/
		public void GongBoss (bool isShow)
		{
				if (!isShow) {
						if (bossinfoPanel != null) {				
								// In these two scene ids the method returns before any cleanup, so
								// the boss panel stays alive and the task bar stays off-screen.
								if(PlayerData.getInstance().data.sceneId==40103 
								   ||PlayerData.getInstance().data.sceneId==40113)//这两个副本
										return;//这个直接返回，不移动任务栏
								
								TaskAndTeamPanel.instance.setLocation((int)pos.x,(int)pos.y,(int)pos.z);
								TaskAndTeamPanel.instance.btnExpand.spriteName = "arrow2_1";
								TaskAndTeamPanel.instance.btnExpand.transform.localPosition = new UnityEngine.Vector3 (252f, 0f, 0f);
						
				
								// The panel's task, people and team parts are switched off and
								// Clean runs before the object is destroyed and the field is
								// cleared.
								bossinfoPanel.GetTask(false); 
								bossinfoPanel.GetPeople (false);
								bossinfoPanel.GetTeam (false);
								bossinfoPanel.peoplePanel.setVisible(false);
								bossinfoPanel.Clean();
								UnityEngine.Object.Destroy (bossinfoPanel.gameObject);
								bossinfoPanel = null;
								
								// The hideTaskTeam notification is sent with true on close and
								// with false on open, so the two sends bracket the boss panel's
								// lifetime.
								AssemblyCSharp.AppFacade.getInstance().SendNotification("hideTaskTeam", true);
						}
				} else {
						if (bossinfoPanel == null) {
								// The task bar's position is saved before it is parked at (-1000,
								// -1000), so the close branch can put it back.
								pos = TaskAndTeamPanel.instance.pos;
								TaskAndTeamPanel.instance.setLocation(-1000, -1000, 0);
						
								// Parented to MainPanel.bottomLeft rather than content, so
								// deactivating content leaves it visible until GongBoss(false)
								// runs.
								bossinfoPanel = UICreate.create<BossInfoPanel> (MainPanel.bottomLeft, 567, 329, 0);
								bossinfoPanel.name = "bossinfoPanel";
								
								AssemblyCSharp.AppFacade.getInstance().SendNotification("hideTaskTeam", false);
								
						} 
				}
		}
		
		public void ShenSheng (bool isShow)
		{
				// Uses ShengShenJingShi's own static instance as the open flag instead of a field
				// here, places the panel under TaskPanel's parent, and hides TaskPanel while it is
				// open; closing reverses both.
				if (isShow) {
						if (ShengShenJingShi.instance == null) {
								ShengShenJingShi.instance = UICreate.create<ShengShenJingShi> (TaskPanel.instance.gameObject.transform.parent.gameObject, 99, -115, 0);
								if (TaskPanel.instance != null) {
										TaskPanel.instance.gameObject.SetActive (false);
								}
						}
				} else {
						if (ShengShenJingShi.instance != null) {
								UnityEngine.Object.Destroy (ShengShenJingShi.instance.gameObject);
								ShengShenJingShi.instance = null;
								if (TaskPanel.instance != null) {
										TaskPanel.instance.gameObject.SetActive (true);
								}
                        
						}
				}
		}
	
	
		/**
		 *情人副本
		 *
		 **/
		public void coupleFuben (bool isShow)
		{
				if (!isShow) {
						if (couplePanel != null) {
								UnityEngine.Object.Destroy (couplePanel.gameObject);
								couplePanel = null;
				
						}
				} else {
						if (couplePanel == null) {
								couplePanel = UICreate.create<CoupleInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		
		/**
		 *蜀山锁妖塔
		 *
		 **/
		public void ShuShanSuoYao (bool isShow)
		{
				if (!isShow) {
						if (shushanPanel != null) {
								UnityEngine.Object.Destroy (shushanPanel.gameObject);
								shushanPanel = null;
				
						}
				} else {
						if (shushanPanel == null) {
				
								shushanPanel = UICreate.create<ShuShanInfoPanel> (content, -93, 32, 0);
								shushanPanel.name = "ShuShanSuoYao";
						}
				}
		}
		/**
		 *AI副本
		 *
		 **/
		public void aiFuben (bool isShow)
		{
				if (!isShow) {
						if (aiFubenPanel != null) {
								UnityEngine.Object.Destroy (aiFubenPanel.gameObject);
								aiFubenPanel = null;
						}
				} else {
						if (aiFubenPanel == null) {
								aiFubenPanel = UICreate.create<AIFubenInfoPanel> (content, 0, -70, 0);
						}
				}
		}
		
		/**
		 *镜湖仙踪副本
		 *
		 **/
		public void xianzhongFuben (bool isShow)
		{
				if (!isShow) {
						if (xianzhongPanel != null) {
								UnityEngine.Object.Destroy (xianzhongPanel.gameObject);
								xianzhongPanel = null;
						}
				} else {
						if (xianzhongPanel == null) {
								xianzhongPanel = UICreate.create<XianZhongInfoPanel> (content, 0, -70, 0);

						}
				}
		}
		
		/**
		 *飞升之路答题副本
		 *
		 **/
		public void TowardsWelkin (bool isShow)
		{
				// No panel is held here; the show flag is passed on in the notification, so both
				// showing and hiding go through this one call.
				AssemblyCSharp.AppFacade.getInstance().SendNotification("ShowTWInfoPanel",isShow);
		}
		
		/**
		 *四象幻境副本
		 *
		 **/
		public void fourXiang (bool isShow)
		{
				if (!isShow) {
						if (fourxiangPanel != null) {
								UnityEngine.Object.Destroy (fourxiangPanel.gameObject);
								fourxiangPanel = null;
						}
				} else {
						if (fourxiangPanel == null) {
								fourxiangPanel = UICreate.create<FourXiangInfoPanel> (content, 0, -70, 0);
				
								// Opening also sends menuOpen for BossMainWindow, once for each
								// time the panel is created.
								AssemblyCSharp.AppFacade.getInstance ().SendNotification ("menuOpen", new AssemblyCSharp.ModuleParam ("BossMainWindow", -1, 2, null));
						}
				}
		}
		
		/**
		 *青云之巅副本
		 *
		 **/
		public void TopWar (bool isShow)
		{
				if (!isShow) {
						if (topWarPanel != null) {
								UnityEngine.Object.Destroy (topWarPanel.gameObject);
								topWarPanel = null;
								
								if (AssemblyCSharp.TaskAndTeamPanel.instance != null) {
										
										// The task bar's x follows the top-left anchor; its y is
										// 175 while the TopWar panel is open and 99 after it
										// closes.
										AssemblyCSharp.TaskAndTeamPanel.instance.setLocation((int)DataUtils.getTopLeftGo.transform.localPosition.x, 99 ,0); 
								}
				
						}
				} else {
						if (topWarPanel == null) {
								// Created with z 300, while the other panels use z 0.
								topWarPanel = UICreate.create<TopWarPanel> (content, -115, 43, 300);
								topWarPanel.name = "topWarPanel";
								
								if (AssemblyCSharp.TaskAndTeamPanel.instance != null) {
										AssemblyCSharp.TaskAndTeamPanel.instance.setLocation((int)DataUtils.getTopLeftGo.transform.localPosition.x, 175 ,0); 
								}
				
						}
				}
		}
		/**
		 *行镖副本 
		 *
		 **/
		public void DeliveryPanel (bool isShow)
		{
				if (!isShow) {
						if (deliveryPanel != null) {
								UnityEngine.Object.Destroy (deliveryPanel.gameObject);
								deliveryPanel = null;				
						}
				} else {
						if (deliveryPanel == null) {
								deliveryPanel = UICreate.create<DeliveryPanel> (content, 550, 255, 0);
								deliveryPanel.name = "deliveryPanel";
						}
				}
		}
		public void setVisible (bool isVisible)
		{
				content.gameObject.SetActive (isVisible);
		}
	
	public void showTypePanel(FubenTypeVo vo)
	{	
		
		// The first matching check wins, so order matters when a scene satisfies more than one.
		// The first checks test vo.sceneId, later ones use FuBenUtil helpers that take no scene
		// argument, and the AI check parses MapConfig.currSceneId with int.Parse, which throws on
		// a non-numeric id. If nothing matches, no panel is shown.
		if(FuBenUtil.isYouLinHeFuBen(vo.sceneId))
		{
			expFuben(true);
		}
		else if(vo.sceneId==30201)
		{
			// Scenes 30201, 40003 and 40001 all use the rank panel; only 30201 also requests the
			// first page of the hegemon rank.
			rankFuben(true);
			AssemblyCSharp.AppFacade.getInstance ().SendNotification ("sHegemontAllRank", AssemblyCSharp.HegemontUtil.getfubenRankNextPage (0));
		}else if(vo.sceneId==40003)//通天塔副本
        {
            rankFuben(true);
        }else if(vo.sceneId==40001)
        {
            rankFuben(true);
        }
		else if(FuBenUtil.isBeiJiFuBen(vo.sceneId))
		{
			beiJiFuben(true);
		}
		else if(FuBenUtil.isZhanYaoFuBen(vo.sceneId))
		{
			// Both this check and the next one open the zuXianFuben panel.
			zuXianFuben(true);
		}
		else if(FuBenUtil.isZhuXianFuBen(vo.sceneId) || FuBenUtil.isZhenMoFuben())
		{
			zuXianFuben(true);
		}
		else if(FuBenUtil.isTaiXuFuBen(vo.sceneId))
		{
			taiXuFuben(true);
		}
		else if(FuBenUtil.isShushan())
		{
			ShuShanSuoYao(true);
		}else if(FuBenUtil.isCoupleFuben())//情人副本
		{
			coupleFuben(true);
		}else if(FuBenUtil.isFourxiangFuBen())//四象幻境
		{
			fourXiang(true);
		}else if(FuBenUtil.isGongBoss())//讨伐首领
		{
			GongBoss(true);
		}
		else if (FuBenUtil.isXianzhong())//镜湖仙踪
		{	
			xianzhongFuben(true);
		}
		else if (FuBenUtil.isBeastIsland())
		{	
			beastFuben(true);
		}
		else if (FuBenUtil.isTowardsWelkin())
		{	
			TowardsWelkin(true);
		}
		else if (AIFuBenUtil.isAiFuBen(int.Parse(MapConfig.currSceneId)))
		{	
			aiFuben(true);
		}
		else if (FuBenUtil.isTopWar())
		{	
			TopWar(true);
		}
		else if (FuBenUtil.isInSelfDelivery())//进入自己的行镖副本
		{	
			DeliveryPanel(true);
		}
		else if (FuBenUtil.isTaiXuMiShi())
		{	
			// isTaiXuMiShi and isFactionSiegeFuben share the siege action panel.
			factionsiegeFuben(true);
		}
		else if (FuBenUtil.isFactionSiegeFuben())
		{	
			factionsiegeFuben(true);
		}
		else if (FuBenUtil.isFactionGuard())
		{	
			FirePanel(true);
		}
		else if (FuBenUtil.isKillPeople())
		{	
			GetMoneyKillPeople(true);
		}
		else if (FuBenUtil.isPeakEliminate())
		{	
			// The two peak panels replace each other: the other one is closed before this one
			// opens.
			peakPromot(false);
			peakEliminate(true);
		}
		else if (FuBenUtil.isPeakPromot())
		{	
			peakEliminate(false);
			peakPromot(true);
		}
		

		
		
	}
	
	public void hideTypePanel()
	{
		// Each listed toggle runs its close branch, which does nothing for panels that are not
		// open; peakEliminate, peakPromot and ShenSheng are not called here, so those panels are
		// left as they are.
		rankFuben(false);
		expFuben(false);
		zuXianFuben(false);
		beiJiFuben(false);
		taiXuFuben(false);
		ShuShanSuoYao(false);
		// In its two special scenes GongBoss(false) returns early and leaves the boss panel in
		// place.
		GongBoss(false);
		TowardsWelkin(false);
		xianzhongFuben(false);
		fourXiang(false);
		beastFuben(false);
		 coupleFuben(false);
		aiFuben(false);
		TopWar(false);
		DeliveryPanel(false);
		factionsiegeFuben(false);
		FirePanel(false);
		GetMoneyKillPeople(false);
		
		// Deactivating content hides any children still under it; showTypePanel does not
		// reactivate it, and setVisible(true) brings it back.
		content.SetActive(false);
	}
	
}
