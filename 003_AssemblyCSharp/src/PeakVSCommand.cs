/*
 * Turns peak-contest notifications into calls on PeakVSProxy, converting each body to the argument
 * types the call needs. The proxy is looked up in the constructor, so PeakVSProxy must be
 * registered before this command runs. A body is either absent, a single value parsed from its
 * ToString text, or a list read by index. Names that match no case do nothing.
 */
using System;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using PureMVC.Core;
using Proto;
using AssemblyCSharp;

public class PeakVSCommand : SimpleCommand
{
    private PeakVSProxy proxy;
    public PeakVSCommand()
    {
        // If the proxy is not registered, this yields null, and the first Execute call that
        // reaches a case throws NullReferenceException.
        proxy = Facade.RetrieveProxy(PeakVSProxy.NAME) as PeakVSProxy;
    }

    public override void Execute(INotification notification)
    {
        object data = notification.Body;
        switch (notification.Name)
        {
            case "sPeakEnroll":
                proxy.enroll();
                break;
            case "sPeakEnter":   
                proxy.enter();
                break;
            case "sPeakCreateTeam":
                // The body is two strings: an integer first, then a string. A non-numeric first
                // element throws FormatException.
                List<string> list = data as List<string>;
                proxy.createTeam(int.Parse(list[0]), list[1]);
                break;
            case "sPeakTeamInfo":
                proxy.getTeamInfo(long.Parse(data.ToString()));
                break;
            case "sPeakMyTeamInfo":
                proxy.getMyTeamInfo();
                break;
            case "sPeakTeamList":
                List<object> lst = data as List<object>;
                // Going through ToString accepts either boxed ints or numeric strings, for example
                // {1, 0} sent by the join-team window.
                proxy.getTeamList(int.Parse(lst[0].ToString()), int.Parse(lst[1].ToString()));
                break;
            case "sPeakJoinTeam":
                proxy.joinTeam(long.Parse(data.ToString()));
                break;
            case "sPeakRequestList":   
                proxy.getRequestList();
                break;
            case "rPeakResponseRequest":
                List<object> list1 = data as List<object>;
                proxy.responseJoinTeam(long.Parse(list1[0].ToString()), int.Parse(list1[1].ToString()));
                break;
            case "sPeakKickedTeam":
                proxy.kickedTeamer(long.Parse(data.ToString()));
                break;
            case "sPeakAssignTeamer":
                proxy.assignmentTeamer(long.Parse(data.ToString()));
                break;
            case "sPeakDivisionInfo":
                proxy.getDivision(int.Parse(data.ToString()));
                break;
            case "sPeakInvite":
                proxy.invite(data.ToString());
                break;
            case "sPeakResponseInvite":
                List<object> list2 = data as List<object>;
                // Convert accepts any boxed numeric type or numeric string, and turns a null
                // element into 0.
                proxy.responseInvite(Convert.ToInt64(list2[0]), Convert.ToInt32(list2[1]));
                break;
            case "sPeakDissolutionTeam":
                proxy.dissolutionTeam();
                break;
            case "sPeakExitTeam":
                proxy.exitTeam();
                break;
            case "sPeakWaitScene":
                proxy.toWaitScene();
                break;
            case "sPeakWorthRank":                
                proxy.getWorthRank(int.Parse(data.ToString()));
                break;
            case "sPeakVsSchemeList": //planList
                proxy.getSchemeList();                
                break;
            case "sPeakMyRecord":
                proxy.getMyRecord();
                break;
            case "sPeakBidList":
                proxy.getBidList(int.Parse(data.ToString()));
                break;
            case "sPeakBid":
                List<object> list3 = data as List<object>;
                // Three values in order: int, long, int.
                proxy.bid(Convert.ToInt32(list3[0]), Convert.ToInt64(list3[1]), Convert.ToInt32(list3[2]));
                break;
            case "sPeakMyBidInfo":
                proxy.getMyBidInfo();
                break;
            case "sPeakCombatResult":
                List<object> list4 = data as List<object>;
                // Three values in order: int, long, long.
                proxy.getCombatResultList(Convert.ToInt32(list4[0]), Convert.ToInt64(list4[1]), Convert.ToInt64(list4[2]));
                break;
        }
    }
}
