/*
 * Routes outgoing faction requests: each notification whose name matches a case becomes one call
 * on the registered FactionProxy, with the notification body converted to that call's argument
 * type. The proxy is looked up by FactionProxy.NAME on every Execute, so it must be registered
 * before any of these notifications are sent. Names that match no case fall through the switch and
 * do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;
using System.Timers;
using ProtoBuf;
/// <summary>
/// 	文件：		FactionCommand
/// 	描述：		command控制类；
/// </summary>
namespace AssemblyCSharp
{
    /// <summary>
    /// Keeps no fields, so all its work goes through the proxy retrieved on each Execute.
    /// </summary>
    public class FactionCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            object body = notification.Body;
            // The as cast yields null if whatever is registered under this name is not a
            // FactionProxy, and every case would then throw on its call.
            FactionProxy fp = Facade.RetrieveProxy(FactionProxy.NAME) as FactionProxy;
            switch (notification.Name)
            {
               
                case "sHasFaction":
                    // Cases with no arguments ignore the body, so senders may pass null or
                    // anything else.
                    fp.sHasFaction();
                    break;
                case "sFactionList":
                    // An as cast gives null instead of throwing when the body has another type, so
                    // a wrongly typed body reaches the proxy as null.
                    fp.sFactionList(body as List<int>);
                    break;
                case "sJoinInFaction":
                    fp.sJoinInFaction(body as List<object>);
                    break;
                case "sCancelJoinInFaction":
                    // The body is passed on uncast, so the proxy receives whatever object the
                    // sender supplied.
                    fp.sCancelJoinInFaction(body);
                    break;
                case "sCreateFaction":
                    // Direct casts like this throw InvalidCastException on a body of another type,
                    // unlike the as casts above; a null body still passes through as null.
                    fp.sCreateFaction((Hashtable)body);
                    break;

                case "sExitFaction":
                    fp.sExitFaction();
                    break;

                case "sEditFactionIntro":
                    fp.sEditFactionIntro((string)body);
                    break;
                case "sFactionDonate":
                    fp.sDonate((Hashtable)body);
                    break;
                case "sGetFactionShopInfo":
                    // Unboxing to int needs a body boxed as int exactly; a boxed long or short
                    // throws even when the value would fit.
                    fp.sGetFactionShopInfo((int)body);
                    break;
                case "sExchangeFactionShop":
                    fp.sExchange((Hashtable)body);
                    break;
                case "sFactionSkill":
                    fp.sSkill();
                    break;
                case "sLearnFactionSkill":
                    // Parsing the body's string form accepts either a boxed number or a numeric
                    // string: a body of 7 or "7" both give 7, a null body throws
                    // NullReferenceException and a non-numeric one throws FormatException.
                    fp.sUpgradeSkill(int.Parse(body.ToString()));
                    break;
                case "sMemberManager":
                    fp.sMemberManager((int)body);
                    break;
                case "sMyFactionInfo":
                    fp.sMyFaciton();
                    break;
                case "sfactionPostMan":
                    // Cases that target a member take a long id and need the body boxed as long;
                    // an int body throws here.
                    fp.sFactionPostManager((long)body);
                    break;
                case "sfactionChangeToLeager":
                    fp.sFactionChangeToLeager((long)body);
                    break;
                case "sLeaveFaction":
                    fp.sLeaveFaction((long)body);
                    break;
                case "sFactionLog":
                    fp.sFactionLog((int)body);
                    break;
                case "sFactionAudit":
                    fp.sFactionAudit((int)body);
                    break;
                case "sAcceptFactionAudit":
                    // The cast keeps the same list reference, so the proxy works on the sender's
                    // list itself rather than a copy.
                    fp.sAcceptFactionAudit((List<long>)body);
                    break;
                case "sRejectFactionAudit":
                    fp.sRejectFactionAudit((List<long>)body);
                    break;
                case "sEnterFactionBorFire":
                    fp.sFactionBonfire();
                    break;
                case "sAddFightFactionHit":
                    fp.sAddHit((int)body);
                    break;
                case "sJoinFightFaction":
                    fp.sFactionFight();
                    break;
                case "sJoinFightFactionQuan":
                    fp.sEnterQuanFactionFight();
                    break;
                case "sExitFactionFight":
                    fp.sExitFactionFight();
                    break;
                case "sUseTreasureMapGood":
                    fp.sUsetreasureMapGood((int)body);
                    break;
                case "sFinishTreasureMap":
                    fp.sFinishtreasureMap();
                    break;
                case "sSelectedTreasure":
                    fp.sSelectedtreasureMap();
                    break;
                case "sFactionAccept":
                    fp.sFactionAccept();
                    break;
                case "sEnterFactionGuard":
                    fp.sEnterGuard();
                    break;
                case "sSalaryFaction":
                    fp.sSalary();
                    break;
                case "sDonateLeft":
                    fp.sDonateLeft();
                    break;

                case "sFactionProtectWinInfo":
                    fp.sFactionProtectWinInfo();
                    break;
                case "sOpenFactionProtect":
                    fp.sOpenFactionProtect((int)body);
                    break;
                case "sEnterFactionProtect":
                    fp.sEnterFactionProtect();
                    break;
                case "sFactionProtectRank":
                    fp.sFactionProtectOutSideRank();
                    break;
                case "s_FERankInfo":
                    fp.sFactionExpressRankInfo((int)body);
                    break;
                case "sRecruitFaction":
                    fp.sRecruiFaction();
                    break;
                case "sCrystal_FactionList":
                    fp.sCrystalFactionList((int)body);
                        break;
                case "sEnterOtherFaction":
                        fp.enterOtherFaction((long)body);
                        break;
                case "sRenameFaction":
                    // The body must hold two strings: index 0 is integer text and index 1 is
                    // passed unchanged. For ["3", "Name"] the call becomes sRename(3, "Name"); a
                    // null body or a list shorter than two throws before sRename runs.
                    List<string> list = body as List<string>;
                    fp.sRename(int.Parse(list[0]), list[1]);
                    break;
                case "sIsSameFaction":
                    // A body that is not a UnifChatContainer arrives as null.
                    fp.sIsSameFaction(body as UnifChatContainer);
                    break;
                case "s_FECarPosition":
                    fp.sFECarPosition();
                    break;
            }
        }
    }


}
