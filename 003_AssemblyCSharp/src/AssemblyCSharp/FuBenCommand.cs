/*
 * Routes fuben (instance) notifications to FuBenProxy by matching the notification name, and turns
 * the untyped body into the arguments each proxy call needs. The body's expected shape depends on
 * the case. Scene entry and award claims expect a List<int>. Movement expects a boxed Vector2 or
 * Vector3, and some cases expect a boxed int, a Hashtable or a Proto10401402. Most of the rest
 * parse the body's text as an int, long or bool. A name with no matching case is ignored.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System;
using Proto;
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace AssemblyCSharp
{
	public class FuBenCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object body = notification.Body;
			string name = notification.Name;
			// The proxy is looked up again on every Execute. The `as` cast yields null if the
			// registered object is not a FuBenProxy.
			FuBenProxy fuben = Facade.RetrieveProxy(FuBenProxy.NAME) as FuBenProxy;
			switch (name)
			{
			case "sExchallengeFuben":
				// The list needs at least three entries. The third is raised to at least 1, so [5,
				// 2, 0] becomes intoScene(5, 2, 1). The sMopupFuben case passes its third value
				// through unchanged.
				List<int> ids1 = body as List<int>;
				fuben.intoScene(ids1[0], ids1[1], Math.Max(ids1[2], 1));
				break;
			case "sMopupFuben":
				List<int> ids = body as List<int>;
				fuben.intoScene(ids[0],ids[1],ids[2]);
				break;
			case "sFubenExit":
				fuben.exitScene ();
				break;
			case "sFubenInfo":
				fuben.getInfo();
				break;
			case "sFubenStart":
				fuben.start ();
				break;
			case "sFubenPause":
				fuben.stop ();
				break;
			case "sExitNewbie":
				fuben.exitNewbie ();
				break;
			case "sFubenRankData":
				// This case goes to the static FuBenUtil, not the proxy. The direct (int) cast
				// unboxes, so a body boxed as any other type, even long, throws
				// InvalidCastException.
				FuBenUtil.sFubenRankData((int)body);
				break;
			case "sPlayerJump":
                // Unboxing must match exactly: a Vector3 body here, or a Vector2 in
                // sPlayerJumpOver, throws.
                fuben.sJump((Vector2)body);
				break;
			case "sPlayerJumpOver":
				fuben.sJumpOver((Vector3)body);
				break;
			case "sPlayerSlide":
                fuben.sSlide((Vector2)body);
				break;
			case "sFubenZhanyao":
				// Parsing ToString() accepts either a boxed int or a numeric string, so 3 and "3"
				// give the same call.
				fuben.getZhanyaoInfo(int.Parse(body.ToString()));
				break;
			case "sTurnCard":
				fuben.turnCard(int.Parse(body.ToString()));
				break;
			case "sFubenChapter":
				fuben.getChater();
				break;
			case "sFubenMopupInfo":
				fuben.getMopupInfo();
				break;
			case "sFubenMopupAward":
				fuben.getMopupAward();
				break;
			case "sFubenMopup":
				fuben.mopup(int.Parse(body.ToString()));
				break;
			case "sFubenFastMopup":
				fuben.fastMopup();
				break;
			case "sFubenOverMopup":
				fuben.overMopup();
				break;
			case "sFubenTeamInfo":
				fuben.getTeamInfo(int.Parse(body.ToString()));
				break;
			case "sFubenResponseTeam":
				fuben.responseTeam(int.Parse(body.ToString()));
				break;
			case "sFubenAvatarList":
				fuben.getAvatarList();
				break;
			case "sFubenRecruit":
				// Parsed as long rather than int, so values beyond the int range are kept.
				fuben.recruit(long.Parse(body.ToString()));
				break;
			case "sFubenDissolve":
				fuben.dissolveTeam();
				break;
			case "sFubenTeamFriend":
				fuben.getFubenTeamFriend();
				break;
			case "sFubenMopupStop":
				fuben.stopMopup();
				break;
			case "sFubenTime":
				fuben.getFubenMopupTime(int.Parse(body.ToString()));
				break;
			case "sFubenFastTime":
				fuben.getFubenMopupTime2();
				break;
			case "sFubenMopupMoney":
				fuben.getFubenMopupMoney();
				break;
			case "sFubenMoneyMopup":
				fuben.moneyPopup();
				break;
			case "sFubenPrepare":
				// bool.Parse ignores case, so a boxed true (text "True") and the string "true"
				// both work.
				fuben.prepare(bool.Parse(body.ToString()));
				break;
			case "sFubenRecruitAll":
				fuben.recruitAll();
				break;
			case "sFubenSwitch":
				fuben.switchFuben(int.Parse(body.ToString()));
				break;
			case "sFubenInto":
				List<int> a = body as List<int>;
				fuben.intoFuben2(a[0],a[1]);
				break;
			case "sFubenTeamInfo2":
				fuben.getTeamInfo();
				break;
			case "sMopupLeftTimes":
				fuben.mopupLeftTimes();
				break;
			case "sFubenLeftTimes":
				fuben.fubenLeftTimes(int.Parse(body.ToString()));
				break;
			case "sFubenZhenFa":
				fuben.zhenFaLvlUp((int)body);
				break;

            case "sTeamerCloseWindow":
                fuben.teamerCloseWindow();
                break;
			case "sStartFuben":
				fuben.start0 ();
				break;
			case "sFubenBuyUse":
				fuben.buyAndUse(int.Parse(body.ToString()));
				break;
			case "sFubenReveiveInfo":
				fuben.getReveiveInfo(int.Parse(body.ToString()));
				break;
			case "sFubenList":
				fuben.getFubenList();
				break;
			case "sRecruitNewbie":
				fuben.sRecruitNewbie((int)body);
				break;
			case "sFubenAddTimes":
				// A body that is not a Hashtable reaches getUseMoney as null.
				fuben.getUseMoney(body as Hashtable);
				break;
			case "sDramaFubenStart":
				fuben.sEnterDramaFuben(int.Parse(body.ToString()));
				break;
			case "sDramaFubenStep":
				fuben.sDramaFubenStep(int.Parse(body.ToString()));
				break;
			case "sZhayaoAwardInfo":
				fuben.sZhanyaoAwardInfo(int.Parse(body.ToString()));
				break;
			case "sGetZhanyaoAward":
				List<int> c2s = body as List<int>;
				fuben.sGetZhanyaoAward(c2s[0],c2s[1]);
				break;
			case "sEnterFieldFuben":
				fuben.sEnterFieldFuben();
				break;
			case "sNewBieFubenFight":
				fuben.newBieFubenFight();
				break;
			case "sBossLastHit":
				fuben.bossLastHit();
				break;
			case "sBuyFubenTime":
				// Convert.ToInt32 accepts numeric types and numeric strings, and turns a null body
				// into 0.
				fuben.addTimes(Convert.ToInt32(body));
				break;
			case "sKillPeople":
				fuben.GoToKillPeople();
				break;
			case "sSendMaterial":
				fuben.SendMaterial((Proto10401402) body);
				break;
			}
		}
	}
}
