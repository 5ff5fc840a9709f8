/*
 * Tracks which kind of scene the player is in and reconfigures the UI each time the scene changes.
 * updateScene is the entry point. It clears the per-scene static flags and tidies up after the
 * previous scene using the stored vo. It then builds a fresh FubenTypeVo for the new scene, picks
 * one branch of a long else-if chain, and broadcasts notifications such as fubenEnter and
 * fubenButton through AppFacade. Most predicates classify a scene id by integer division or a
 * range check, and when passed 0 they read the current id from PlayerData. One lazily created
 * instance keeps vo between calls, and clear drops it together with the static flags.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssemblyCSharp
{
	/// <summary>
	/// Mixes per-instance state (vo, isHook), reached through getInstance, with public static flags
	/// that other code reads directly and that updateScene and clear rewrite.
	/// </summary>
	public class FuBenUtil
	{
		/// <summary>
		/// Scene ids compared against the updateScene argument and against PlayerData's current
		/// scene id.
		/// </summary>
		public const int FACTION_GUARD_SCENEID = 30001;
		public const int FIGHTING_READY_SCENE = 30101;
		public const int FIGHTING_SCENE = 30102;
		public const int XIAN_YU_ZHENG_BA = 30201;
		public const int FACTION_PROTECT = 30301;
		public const int FACTION_EXPRESS = 30401;
		public const int TREASUREMAP_SCENEID = 10300;
		public const int MAIN_CITY = 10400;
		public const int RI_YUE_ZHENG_HUI = 40003;
		public const int SHUSHAN = 40004;
		public const int TowardsWelkin = 40005;
		public const int AREA = 50001;
		public const int COUPLE_PK = 50002;
		public const int WORLD_BOSS = 40001;
		public const int GONG_BOSS = 40101;
		public const int PUSH_BOSS = 40103;
		public const int PUSH_BOSS2 = 40113;
		public const int LIPUSH_BOSS = 40104;
		public const int topWarSceneId = 40006;
		public const int SELF_DELIVERY = 50201;
		public const int NEWBIE_FUBEN = 60100;
		public const int NEWBIE_FUBEN2 = 60400;
		/// <summary>
		/// Holds the same value as TREASUREMAP_SCENEID, so a test against either name matches the
		/// same scene.
		/// </summary>
		public const int FACTION_CAR_MAP = 10300;
		public const int KILL_PEOPLE = 40007;

		/// <summary>
		/// Read at the end of updateScene: "taixu" starts a TaiXuFubenEffect and "zhuxian" starts a
		/// ZhuXianFubenEffect; null or any other value starts nothing. updateScene does not reset
		/// it.
		/// </summary>
		public static string dramaEffect;
		/// <summary>
		/// Describes the scene last passed to updateScene. Until updateScene replaces it, it still
		/// describes the scene being left, which is what the world-boss and boss-head checks at the
		/// top of updateScene rely on.
		/// </summary>
		private FubenTypeVo vo;
		public static int left_relive = 0;
		/// <summary>
		/// When set, the next updateScene into a base scene shows FubenFailTip; updateScene clears
		/// it on every call, so the tip appears at most once per failure.
		/// </summary>
		public static bool isfail = false;
		/// <summary>
		/// A non-zero fuBenId lets updateScene create FubenCountDownPanel2 inside a dungeon; the
		/// arena, couple PK, faction protect and faction express branches assign it, and the exit
		/// branches set it back to 0.
		/// </summary>
		public static int fuBenId,chapter,piece;
		/// <summary>
		/// Created on demand by getInstance and set to null by clear, which also discards the vo it
		/// holds.
		/// </summary>
		static FuBenUtil instance;
		public static bool isFirstEnter = false;
		public static bool isGuiding = false;
		public static bool isCouple_PK = false;
		public static bool isInXianYuZhengBa = false;
		public static bool isInFactionFighting = false;
		public static bool isInFactionProtect = false;
		public static bool isWorldBoss = false;
		public static bool isBeginWorldBoss = false;
		public static bool isSecondJump = false;
		public static bool isInArea = false;
		public static bool isInTowards = false;
		public static bool isInTopWar = false;
		public static bool isInGongBoss = false;
		public static bool isTaiXu = false;
		/// <summary>
		/// Applies a scene change. Several branch conditions call predicates with no argument or 0,
		/// so they test PlayerData's current scene id rather than sceneId. The chain is order
		/// sensitive: for example, isCoupleFuben (21201) is tested before isFourxiangFuBen, whose
		/// sceneId/1000 == 21 test would also match 21201. In the same way, the arena-exit and
		/// faction-protect-exit branches take precedence over every branch after them.
		/// </summary>
		public void updateScene (int sceneId)
		{
			// isCouple_PK and isInFactionProtect are deliberately left untouched here, because the
			// arena-exit and faction-protect-exit branches below read them to detect that the
			// player is leaving those scenes.
			isInXianYuZhengBa = false;
			isInFactionFighting = false;
			isWorldBoss = false;
			isInArea = false;
			isInTowards = false;
			isInTopWar = false;
			isTaiXu = false;
			// Hides the settings icon for every scene; only the TowardsWelkin branch sends it back
			// as false.
			AppFacade.getInstance().SendNotification("HideSettingIcon" , true);
			FactionExpressTipPanel.GetInstance().DestroySubviews();

			// Integer division selects ids 20000 to 29999, the same band isFuben uses: for example
			// 20301/10000 == 2, so auto-hook is started for any dungeon scene.
			if (sceneId/10000 == 2)
            {
                HookControl.Instance.Start();
            }
			if (sceneId == FuBenUtil.NEWBIE_FUBEN)
			{
				AppFacade.getInstance ().SendNotification ("sFubenExit");
			}

			// vo still holds the previous scene here, so this tears down the world-boss head and
			// image alert when leaving WORLD_BOSS.
			if (vo != null && vo.sceneId == FuBenUtil.WORLD_BOSS) {
				AppFacade.getInstance().SendNotification("hideBossHead");
				ImageOperaAlert.getInstance().dispose();
			}
			if (vo!=null&&(isZhanYaoFuBen(vo.sceneId)||isZhuXianFuBen(vo.sceneId)))
			{
				AppFacade.getInstance().SendNotification("hideBossHead");
			}
			// The argument 0 makes this test PlayerData's current scene, so fuBenId survives only
			// while that scene is in the 203xx band; for example 20312/100 == 203 keeps it.
			if (!isZhanYaoFuBen(0)) {
				fuBenId = 0;
			}
			// Entering a base scene shows the fail tip if the last dungeon was failed; entering
			// any other scene disposes of a live NewBieFuben.
			if(MapUtil.isBaseScene(sceneId))
			{
				if(isfail)
				{
					UICreate.create<FubenFailTip>(DataUtils.getMainUIGo,0f,0f,0f);

				}
			} else
			{
				if(NewBieFuben.Instance!=null)
				{
					NewBieFuben.Instance.destroy();
				}
			}
			isfail = false;
			AppFacade.getInstance().SendNotification ("hookIconState",1);
			// A new vo is built on every call, with exit state 1 as the default. Each branch
			// overwrites fubenExitState and showFuBenPanelIndex before sending the vo to
			// listeners.
			this.vo = new FubenTypeVo();
			this.vo.sceneId = sceneId;
			this.vo.fubenExitState = 1;
			if(sceneId == SHUSHAN)
			{
				AppFacade.getInstance().SendNotification ("menuOpen",new ModuleParam("shuShan",-1,2));
				this.vo.fubenExitState = 3;
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
			}
			else if (isYouLinHeFuBen(0))
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",false);
				TaskAndTeamPanel.instance.ActivityHide(false);
			} else if(sceneId ==FACTION_GUARD_SCENEID)
			{
				this.vo.fubenExitState = 7;
				this.vo.showFuBenPanelIndex = 4;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("faction",-1,2));
				TopRightPanel.instance.IsOpen=false;
				TopRightPanel.instance.OpenActivityPanel();

			}
			else if(sceneId == FIGHTING_SCENE || sceneId == FIGHTING_READY_SCENE)
			{
				isInFactionFighting = true;
				FactionFightingUtil.updateFightingScene();
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				if(sceneId == FIGHTING_READY_SCENE)
				{
					this.vo.fubenExitState = 7;
					AppFacade.getInstance().SendNotification("fubenButton" , this.vo);
				}
				this.vo.showFuBenPanelIndex = 0;
				AppFacade.getInstance().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("hideTaskAndTeam",false);
				TopRightPanel.instance.IsOpen=false;
				TopRightPanel.instance.OpenActivityPanel();
				TaskAndTeamPanel.instance.Hide(true);

			}
			else if(sceneId == AREA)
			{
				fuBenId = AREA;
				isInArea = true;

                HookControl.Instance.Start();

				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("area",0,2));
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				AppFacade.getInstance().SendNotification("showFightingInfoPanel");

				if(GlobalVar.player!=null)
				{
					// The player and pet face one way or the other depending on which side of x =
					// 1000 they stand: a player at x = 800 gets direction -5, and one at x = 1200
					// gets 170.
					if(GlobalVar.player._currentPoint.x < 1000)
					{
						GlobalVar.player.direction = -5;
					}
					else
					{
						GlobalVar.player.direction = 170;
					}
					if(GlobalVar.player.pet!=null)
					{
						if(GlobalVar.player.pet._currentPoint.x < 1000)
						{
							GlobalVar.player.pet.direction = -5;
						}
						else
						{
							GlobalVar.player.pet.direction = 170;
						}
					}
				}
				AppFacade.getInstance().SendNotification("hideNpcHead");
				AppFacade.getInstance()	.SendNotification("showMiniMap",false);
			}
			else if(sceneId == COUPLE_PK)
			{
				fuBenId = COUPLE_PK;
				isInArea = true;
				isCouple_PK = true;
				AppFacade.getInstance().SendNotification("hideTopMenu",false);
				AppFacade.getInstance().SendNotification("showFightingInfoPanel");
				
				if(GlobalVar.player!=null)
				{
					// Same side test as the arena, with different thresholds: 1100 for the player
					// and 1300 for the pet, which face 0 or 180.
					if(GlobalVar.player._currentPoint.x < 1100)
					{
						GlobalVar.player.direction = 0;
					}
					else
					{
						GlobalVar.player.direction = 180;
					}
					if(GlobalVar.player.pet!=null)
					{
						if(GlobalVar.player.pet._currentPoint.x < 1300)
						{
							GlobalVar.player.pet.direction = 0;
						}
						else
						{
							GlobalVar.player.pet.direction = 180;
						}
					}
				}
				AppFacade.getInstance().SendNotification("hideNpcHead");
				AppFacade.getInstance().SendNotification("showMiniMap",false);
			}
			else if(sceneId != AREA && AreaUtil.isBeginGame )//退出竞技场
			{
				fuBenId = 0;
				AreaUtil.isBeginGame = false;
				if (AreaUtil.haveClickBeStrongButton)
				{
					AreaUtil.haveClickBeStrongButton = false;
				}
				else if(NpcTalkPopup.instance == null)//npc菜单不存在时
				{
					if (!isCouple_PK)
					{
						AppFacade.getInstance().SendNotification ("menuOpen",new ModuleParam("area",0,1));
					}
					else
					{
						AppFacade.getInstance()	.SendNotification("showMiniMap",true);
						TaskAndTeamPanel.instance.Hide(false);
					}
				}
				// Cleared only after it has been read above, because it decides whether the arena
				// menu or the minimap path is taken.
				isCouple_PK = false;
				this.vo.showFuBenPanelIndex = 0;
				this.vo.fubenExitState = 0;
				resetToNormalScene ();
			}
			else if (isBeiJiFuBen (0))
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification("showMiniMap",false);
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if (isZhanYaoFuBen (0))
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",true);
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if(isCoupleFuben())
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				
				UICreate.create<PoemInfoPanel>(DataUtils.getMainUIGo,0f,0f,0f);
			}
			else if (isFourxiangFuBen (0))
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			}
			else if(isXianzhong())
			{
				AppFacade.getInstance().SendNotification("hookIconState",0);
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",true);
			}
			else if(isZhuXianFuBen(0))
			{
                // isHook still holds the hooking state captured by the previous showExit call. The
                // showExit(false) call on the next line overwrites it, so the read must come
                // first.
                if (isHook) HookControl.Instance.Start();

                showExit(false);
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 2;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",false);
				TaskAndTeamPanel.instance.ActivityHide(false);
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenList",-1,2));
			}
			else if(isTaiXuMiShi())
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 3;
				this.vo.showFuBenPanelIndex = 4;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification ("showMiniMap",false);
				AppFacade.getInstance().SendNotification ("hookIconState",0);
				ExitEffect.showEffect=false;
			}
			else if(isFactionSiegeFuben())
			{
				NewBieUtil.closeAllWin();
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 3;
				this.vo.showFuBenPanelIndex = 4;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			}
			else if(isNewBieFuBen(0))
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 3;
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			}
			else if(isTaiXuFuBen(0))
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				isTaiXu = true;
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenList",-1,2));
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if(isPeakEliminate())
			{
				AppFacade.getInstance().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if(isPeakPromot())
			{
				AppFacade.getInstance().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if(isBeastIsland())
			{
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				TaskAndTeamPanel.instance.ActivityHide(false);
			}
			else if (sceneId == XIAN_YU_ZHENG_BA)
			{
				isInXianYuZhengBa = true;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 2;
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				TaskAndTeamPanel.instance.Hide(true);
			}
			else if(sceneId == FACTION_PROTECT)
			{
				fuBenId = FACTION_PROTECT;
				isInFactionProtect = true;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 2;
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				TaskAndTeamPanel.instance.Hide(true);

			} else if(sceneId != FACTION_PROTECT && isInFactionProtect)
			{
				fuBenId = 0;
				isInFactionProtect = false;
				if(FactionProtectTipPanel.isShow)
				{
					FactionProtectTipPanel.getInstance().destroy();
				}
				this.vo.showFuBenPanelIndex = 0;
				this.vo.fubenExitState = 0;
				resetToNormalScene();
			}
			else if(sceneId == FACTION_EXPRESS)
			{
				fuBenId = FACTION_EXPRESS;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 2;
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",true);
				FactionExpressTipPanel.GetInstance();
			}
			else if(sceneId == SELF_DELIVERY)
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("showMiniMap",true);
				FactionExpressTipPanel.GetInstance();
			}
			else if(sceneId == WORLD_BOSS)
			{
				AppFacade.getInstance().SendNotification("hideNpcHead");
				AppFacade.getInstance().SendNotification("hideTopMenu",false);
				AppFacade.getInstance().SendNotification("hideTaskAndTeam",false);
				this.vo.showFuBenPanelIndex = 2;
				// fubenEnter is sent while fubenExitState still holds the default 1; the value 3
				// is assigned just before fubenButton is sent with the same vo object.
				AppFacade.getInstance().SendNotification("fubenEnter" , this.vo);
				this.vo.fubenExitState = 3;
				AppFacade.getInstance().SendNotification("fubenButton" , this.vo);
				isWorldBoss = true;
			}
			else if(sceneId == RI_YUE_ZHENG_HUI)
			{
				AppFacade.getInstance().SendNotification("hideTopMenu",false);
				AppFacade.getInstance().SendNotification("hideTaskAndTeam",false);
				this.vo.showFuBenPanelIndex = 2;
				AppFacade.getInstance().SendNotification("fubenFactionWarEnter" , this.vo);
				this.vo.fubenExitState = 3;
				AppFacade.getInstance().SendNotification("fubenButton" , this.vo);
				TaskAndTeamPanel.instance.Hide(true);
			}else if(sceneId == TowardsWelkin)
			{
				isInTowards = true;
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				AppFacade.getInstance().SendNotification("HideSettingIcon" , false);
				// The watching state comes from ThingUtil.isWatchStatue and decides which exit
				// state and hook icon state the helper sends.
				WelkinWatchingStatue(ThingUtil.isWatchStatue);
				AppFacade.getInstance().SendNotification("hideTaskAndTeam",false);
			}
			else if(AIFuBenUtil.isAiFuBen(sceneId))
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("aiFuBen",0,2));
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			}
			else if(isTopWar())
			{
				isInTopWar = true;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 3;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance().SendNotification("showMiniMap",false);
				TaskAndTeamPanel.instance.Hide(false);

			}else if (isZhenMoFuben (0))
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("MagicTower",0,2));
				AppFacade.getInstance ().SendNotification ("sFubenInfo");
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				AppFacade.getInstance ().SendNotification ("showMiniMap",true);
				this.vo.showFuBenPanelIndex = 1;
				this.vo.fubenExitState = 2;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			}
			else if(sceneId == GONG_BOSS || sceneId == LIPUSH_BOSS)
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("BossMainWindow",-1,2));
				this.vo.fubenExitState = 3;
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				if(sceneId == LIPUSH_BOSS)
				{
					AppFacade.getInstance().SendNotification ("hideTopMenu",true);
					TopRightPanel.instance.IsOpen=false;
					TopRightPanel.instance.OpenActivityPanel();
				}
				if(sceneId == GONG_BOSS)
				{
					this.vo.showFuBenPanelIndex = 3;
					AppFacade.getInstance ().SendNotification ("showMiniMap",false);
				}
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
			}
			else if(sceneId == PUSH_BOSS || sceneId == PUSH_BOSS2)
			{
				AppFacade.getInstance().SendNotification("sCreatePanel" , true);
			}
			else if(sceneId == KILL_PEOPLE)
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				AppFacade.getInstance().SendNotification("showMiniMap",true);
				vo.showFuBenPanelIndex = 5;
				vo.fubenExitState = 2;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				
				TaskAndTeamPanel.instance.ActivityHide(false);
				
			}
			else
			{
				AppFacade.getInstance().SendNotification("hideTaskAndTeam" , true);
				if (MainPanel.Instance != null)
					MainPanel.Instance.taskAndTeamPanel.showEverything(true);
				AppFacade.getInstance().SendNotification("sCreatePanel" , false);
				this.vo.fubenExitState = 0;
				if(PlayerData.getInstance().data.sceneId != PUSH_BOSS && PlayerData.getInstance().data.sceneId != PUSH_BOSS2)
					resetToNormalScene();
				AppFacade.getInstance().SendNotification("showMiniMap",true);
				ExitEffect.showEffect = true;
				TaskAndTeamPanel.instance.ActivityHide(true);
				TaskAndTeamPanel.instance.Hide(false);
				if(PlayerData.getInstance().data.sceneId == PUSH_BOSS ||
				   PlayerData.getInstance().data.sceneId == LIPUSH_BOSS ||
				   PlayerData.getInstance().data.sceneId == PUSH_BOSS2)
					TaskAndTeamPanel.instance.Hide(true);
			}
			// Dungeon UI is added after the branch has run: the countdown panel needs a non-zero
			// fuBenId and no existing instance, and the star panel is only for 2xxxx scenes. Both
			// checks on instance stop duplicate panels when updateScene runs twice.
			if(isFuben()||isFightingFuBen(0))
			{
				if(FuBenUtil.fuBenId!=0&&FubenCountDownPanel2.instance==null)
					UICreate.create<FubenCountDownPanel2>(DataUtils.getMainUIGo,0f,0f,0f);
				if(isFuben()&&FubenStarPanel.instance==null)
					UICreate.create<FubenStarPanel>(MainPanel.topRight,-160f,-58f,0f);
			}
			
			if (dramaEffect != null) {
				if (dramaEffect == "taixu")
					new TaiXuFubenEffect ().start ();
				if (dramaEffect == "zhuxian")
					new ZhuXianFubenEffect ().start ();
			}
			
			// The scene id comes from PlayerData rather than the sceneId argument, and
			// FirstTipDialog decides whether a tip is still needed for it.
			if (isFirstEnter)
				ShowFirstTip ();
		}

		void ShowFirstTip () {
			int sceneId = PlayerData.getInstance().data.sceneId;
			if(FirstTipDialog.IsNeedTip(sceneId))
				FirstTipDialog.Show(sceneId);
		}
		
		
		/// <summary>
		/// Configures the TowardsWelkin UI for the two statue states: watching sends exit state 4
		/// and hook icon state 0, otherwise exit state 5 and hook icon state 4. Both send the vo
		/// and a TowardsWelkinWatchingStatue flag.
		/// </summary>
		private void WelkinWatchingStatue(bool isWatching)
		{
			if(isWatching)
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 4;
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("TowardsWelkinWatchingStatue",true);
				AppFacade.getInstance().SendNotification("hookIconState",0);
			}else
			{
				AppFacade.getInstance ().SendNotification ("hideTopMenu",false);
				this.vo.fubenExitState = 5;
				this.vo.showFuBenPanelIndex = 1;
				AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
				AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
				AppFacade.getInstance ().SendNotification ("TowardsWelkinWatchingStatue",false);
				AppFacade.getInstance().SendNotification("hookIconState",4);
			}
		}

		
		/// <summary>
		/// Sends the current vo, which callers set to exit state 0 beforehand, and restores the top
		/// menu and VIP icon while hiding the fighting info panel.
		/// </summary>
		private void resetToNormalScene()
		{
			AppFacade.getInstance ().SendNotification ("fubenButton" , this.vo);
			AppFacade.getInstance ().SendNotification ("fubenEnter" , this.vo);
			AppFacade.getInstance ().SendNotification ("hideTopMenu",true);
			AppFacade.getInstance ().SendNotification("hide_VipIcon" , true);
			AppFacade.getInstance().SendNotification("hideFightingInfoPanel");
		}
		
		/// <summary>
		/// Shows or hides the scene exit effect, thing id 50. An existing avatar is toggled, and a
		/// missing one is loaded only when b is true. The named scene object is toggled only when
		/// the effect exists. The hooking state is then saved into isHook, and while hooking with
		/// an effect present, goExit is queued on the default frame timer.
		/// </summary>
		public void showExit(bool b)
		{
			ExitEffect.showEffect = b;
            ExitEffect effect = ThingUtil.getThingById(50L) as ExitEffect;

			if(effect != null)
			{
				if(effect.avatar!=null)
					effect.avatar.SetActive(b);
				else if(b)
				{
					effect.loadBody();
				}
                GameObject d = GameObject.Find ("chuansong(Clone)");
                if (d != null)
                    d.SetActive(b);
			}
            isHook = GlobalVar.hooking;
            if (isHook && effect != null) {
                FrameTimerManager.getTimer ("default").add (3, 1, goExit, null);
            }
		}

        /// <summary>
        /// Written by showExit and read by updateScene's ZhuXian branch on the following scene
        /// change.
        /// </summary>
        private bool isHook = false;
        /// <summary>
        /// Fetches the exit effect again when the timer fires and walks the player to its position
        /// only if hooking is still on at that moment.
        /// </summary>
        private void goExit()
        {
            ExitEffect effect = ThingUtil.getThingById(50L) as ExitEffect;
            if (effect != null)
                if(GlobalVar.hooking)
                GlobalVar.player.moveToObject (new Vector2 (effect.data.px, effect.data.py), RolePlayer.SCENE);
        }

		/// <summary>
		/// Scene id of the last updateScene call, or the fixed value 9999999 while vo is null,
		/// which is the case before the first call and after clear replaces the instance.
		/// </summary>
		public int LastFubenID { get{ if (vo!=null) return vo.sceneId;
																	else return 9999999;
			}
				
		}

		/// <summary>
		/// Reloads the map's mpt file only while PlayerData's scene is world boss, BeiJi, newbie or
		/// beast island. With scene source S and index 2, the path is /maps/sS/sS_2.mpt; an index
		/// of -1 selects /maps/sS/sS.mpt.
		/// </summary>
		public void changeMpt(int sceneId, int index)
		{
			if(isWorldBossFuBen() || isBeiJiFuBen() || isNewBieFuBen() || isBeastIsland())
			{
				if(index != -1)
					LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s" + MapUtil.getSceneSrc(sceneId) + "/s" + MapUtil.getSceneSrc(sceneId) + "_" + index + ".mpt"), this.mptComplete, null, null, null, 2);
				else
					LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s" + MapUtil.getSceneSrc(sceneId) + "/s" + MapUtil.getSceneSrc(sceneId) + ".mpt"), this.mptComplete, null, null, null, 2);
			}
		}

		/// <summary>
		/// The mapId is copied from the current MapUtil.mapData before that field is replaced. The
		/// bytes are then parsed into the new MapData, which is registered with MapResource and
		/// becomes the active map data.
		/// </summary>
		private void mptComplete(LoadParam param)
		{
			MapData mapData = new MapData();
			mapData.mapId = MapUtil.mapData.mapId;
			mapData.read(param.byteArr, true);
			MapResource.getInstace().addMapData(mapData);
			MapUtil.mapData = mapData;
		}
		/// <summary>
		/// This and most of the following predicates treat 0 as "use PlayerData's current scene",
		/// so a real scene id of 0 can't be tested explicitly.
		/// </summary>
		public static bool isZhanYaoFuBen(int sceneId=0) //战妖副本
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId/100 == 203 ;
		}

		public static bool isArea(int sceneId=0) //竞技场
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId == AREA ;
		}
		public static bool isCouplePK (int sceneId = 0) //情侣切磋
		{
			if (sceneId == 0)
				sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId == COUPLE_PK;
		}
		public static bool isBeiJiFuBen(int sceneId=0) //秘藏阵图
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId/100 == 202 ;
		}

		public static bool isFactionSiegeFuben()
		{
			return PlayerData.getInstance().data.sceneId==30501;
		}
		public static bool isTaiXuMiShi()
		{
			return PlayerData.getInstance().data.sceneId == 30502;
		}
		public static bool isYouLinHeFuBen(int sceneId=0) //游戏-VIP（水帘洞等）
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId/100 == 201 ;
		}
		public static bool isTaiXuFuBen(int sceneId=0) //同伴
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			// Integer division by 100 keeps the band: 20512/100 == 205 and 20601/100 == 206 both
			// match.
			return sceneId/100 == 205 || sceneId/100 == 206;
		}
		public static bool isNewBieFuBen(int sceneId=0) //新手副本
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			// Any id from 60000 to 69999 matches, which includes NEWBIE_FUBEN (60100) and
			// NEWBIE_FUBEN2 (60400).
			return sceneId/10000 == 6;
		}
		public static bool isZhuXianFuBen(int sceneId=0)//主线
		{
			if(sceneId==0)sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId/100 == 207 || sceneId/100 == 208;
		}
		public static bool isWorldBossFuBen(int sceneId=0) //世界BOSS
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId == 40001 ;
		}
		public static bool isFourxiangFuBen(int sceneId=0) //四象副本    包括降妖伏魔
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			// The second test spans 21000 to 21999, which overlaps isCoupleFuben (21201),
			// isFengYing and part of isGongBoss, so callers that need the narrower scene must test
			// it first.
			return sceneId/100 == 209||sceneId/1000 == 21;
		}
		/// <summary>
		/// Inclusive range 28100 to 28740; for example 28500 matches and 28741 does not.
		/// </summary>
		public static bool isZhenMoFuben(int sceneId=0) 
		{
			int sceneid;
			if(sceneId==0)
				sceneid = PlayerData.getInstance().data.sceneId;
			else sceneid = sceneId;
			if(sceneid>=28100 && sceneid <=28740)    //真魔排行
				return true;
			else return false;
		}
		/// <summary>
		/// Inclusive sub-range 28700 to 28740 of isZhenMoFuben's range, so any id that matches here
		/// also matches there.
		/// </summary>
		public static bool isZhenMoLastFuben(int sceneId=0)
		{
			int sceneid;
			if(sceneId==0)
			{
				sceneid = PlayerData.getInstance().data.sceneId;
			}else
			{
				sceneid = sceneId;
			}
			if(sceneid>=28700 && sceneid <=28740)
				return true;
			else return false ;
		}
		public static bool isFightingFuBen(int sceneId=0) //排位赛副本
		{
			if(sceneId==0) sceneId = PlayerData.getInstance().data.sceneId;
			return sceneId==30102;
		}

		public static bool isXianYuZhengBa()
		{
			// Returns false rather than reading sceneId when PlayerData has no data yet;
			// isFactionGuard and isRiYueZenHui use the same guard.
			if (PlayerData.getInstance().data == null) return false;
			return PlayerData.getInstance().data.sceneId == XIAN_YU_ZHENG_BA;
		}

		public static bool isFactionGuard()
		{
			if (PlayerData.getInstance().data == null) return false;
			return PlayerData.getInstance().data.sceneId == FACTION_GUARD_SCENEID;
		}
		

		public static bool isFuben()
		{
			// Selects 20000 to 29999 by integer division; for example 28100/10000 == 2, so ZhenMo
			// scenes also count.
			return PlayerData.getInstance().data.sceneId/10000==2;
		}


		public static bool isNormalScene()
		{
			// Selects 10000 to 19999, which includes MAIN_CITY (10400) and TREASUREMAP_SCENEID
			// (10300).
			return PlayerData.getInstance().data.sceneId/10000==1;
		}

		public static bool isPeakEliminate()
		{
			return PlayerData.getInstance().data.sceneId/100 == 701;
		}
		
		public static bool isPeakPromot()
		{
			return PlayerData.getInstance().data.sceneId/100 == 702;
		}

		public static bool isShushan()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.SHUSHAN;
		}
		

		/// <summary>
		/// True for GONG_BOSS, LIPUSH_BOSS, or an id from 21101 to 21107 inclusive. That range is
		/// the same as isFengYing's, because 21100 is excluded and 21107 included.
		/// </summary>
		public static bool isGongBoss()
		{
			return (PlayerData.getInstance().data.sceneId==FuBenUtil.GONG_BOSS ||
			        PlayerData.getInstance().data.sceneId==FuBenUtil.LIPUSH_BOSS)||
				(PlayerData.getInstance().data.sceneId<=21107  &&
			 	PlayerData.getInstance().data.sceneId>21100);
		}
		public static bool isKillPeople()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.KILL_PEOPLE;
		}
		
		public static bool isXianzhong()
		{
			return PlayerData.getInstance().data.sceneId == 50101;
		}
		
		public static bool isTowardsWelkin()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.TowardsWelkin;
		}
		
		public static bool isTopWar()
		{
			return PlayerData.getInstance().data.sceneId==topWarSceneId;
		}

		public static bool isBeastIsland()
		{
			return PlayerData.getInstance().data.sceneId/100 == 204;
		}
		
		public static bool isMainCity()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.MAIN_CITY;
		}

		public static bool isShenHua()
		{
			return PlayerData.getInstance().data.sceneId == 60200;
		}

		public static bool isFactionGuardScene()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.FACTION_GUARD_SCENEID;
		}

		public static bool isCoupleFuben()
		{
			return PlayerData.getInstance().data.sceneId==21201;
		}
		

		public static bool isFengYing()
		{
			return PlayerData.getInstance().data.sceneId>=21101&&PlayerData.getInstance().data.sceneId<=21107;
		}
		
		public static bool isInFactionExpress()
		{
			return PlayerData.getInstance().data.sceneId==FuBenUtil.FACTION_EXPRESS;
		}
		public static bool isInSelfDelivery ()
		{
			return PlayerData.getInstance ().data.sceneId == SELF_DELIVERY;
		}
		/// <summary>
		/// Lazily creates the shared instance; after clear, the next call builds a new one with vo
		/// null.
		/// </summary>
		public static FuBenUtil getInstance()
		{
			if(instance==null) instance = new FuBenUtil();
			return instance;
		}

		public static bool isRiYueZenHui()
		{
			if (PlayerData.getInstance ().data != null && PlayerData.getInstance().data.sceneId == RI_YUE_ZHENG_HUI)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only requests the next rank page when PlayerData's scene equals XIAN_YU_ZHENG_BA's
		/// value; other scenes send nothing.
		/// </summary>
		public static void sFubenRankData(int pageType)
		{
			//仙峪争霸
			if(PlayerData.getInstance().data.sceneId == 30201)
			{
				AppFacade.getInstance().SendNotification("sHegemontAllRank",HegemontUtil.getfubenRankNextPage(pageType));
			}
		}
		
		/// <summary>
		/// Both axes must be strictly within 40 units of the target. For a player at (100, 200),
		/// the target (130, 239) gives 30 and 39 and returns true, while (130, 240) gives 40 on y
		/// and returns false.
		/// </summary>
		public static bool canJump(float endX , float endY)
		{
			if(DataUtils.absFloat(GlobalVar.player._currentPoint.x - endX) < 40
			   && DataUtils.absFloat(GlobalVar.player._currentPoint.y - endY) < 40)
			{
				return true;
			}	
			else
				return false;
		}
		
		/// <summary>
		/// Returns false only for a JumpEffect while the current scene is the world boss scene, so
		/// those effects are kept there.
		/// </summary>
		public static bool canRemoveThing(ThingPlayer player)
		{
			if(isWorldBossFuBen(PlayerData.getInstance().data.sceneId) && player is JumpEffect)
			{
				return false;
			}
			else
				return true;
		}
		//人物死亡后复活那一刻，此时地图已经加载了游戏主城地图。切换到死亡地图
		public static void rPlayerRevive()
		{
			// Uses the revived position to choose the map data: px left of
			// WorldBossUtil.endPoint.x - 50 loads variant 2 and clears isJumping, otherwise the
			// base mpt. For example, with endPoint.x = 600, px 540 loads variant 2 and px 560
			// loads the base.
			if(isWorldBossFuBen(PlayerData.getInstance().data.sceneId))
			{
				if(PlayerData.getInstance().data.px < WorldBossUtil.endPoint.x - 50)
				{
					FuBenUtil.getInstance().changeMpt(40001 , 2);
					WorldBossUtil.isJumping = false;
				}
				else
				{
					FuBenUtil.getInstance().changeMpt(40001 , -1);
				}
			}
		}

		/// <summary>
		/// False while any of the arena, couple PK, faction fighting or TowardsWelkin flags that
		/// updateScene sets is on.
		/// </summary>
		public static bool canVisible()
		{
			if(isInArea)
				return false;
			if(isCouple_PK)
				return false;
			if(isInFactionFighting)
				return false;
			if(isInTowards)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Resets fuBenId, left_relive, isfail and the scene flags, and drops the shared instance
		/// so its vo and isHook start over on the next getInstance.
		/// </summary>
		public static void  clear()
		{
			fuBenId = 0;
			left_relive = 0;
			isfail = false;
			instance = null;
			isInArea= false;
			isCouple_PK = false;
			isInXianYuZhengBa = false;
			isInFactionFighting = false;
			isWorldBoss = false;
			isInTowards = false;
			isInTopWar = false;
			isTaiXu = false;
		}
	}
}
