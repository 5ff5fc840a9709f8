/*
 * Routes ranking requests to RankingProxy: "sGetRankList" asks for a list page, and
 * "sSetRankingModel" asks for one entry's model data, with the body taken as a RankInfoVO.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;
public class RankingCommand : SimpleCommand {
	private RankingProxy proxy;
	public RankingCommand(){
		proxy = Facade.RetrieveProxy(RankingProxy.NAME) as RankingProxy;
	}
	public override void Execute(INotification notification){
		object data = notification.Body;
		string eventName = notification.Name;
		switch(eventName){
			case "sGetRankList":
				proxy.sGetHangList(data);
				break;
			case "sSetRankingModel":
				proxy.sGetSingleInfo(data as RankInfoVO);
				break;
		}
	}
}
