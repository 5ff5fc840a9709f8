/*
 * Connects RankingWindow to ranking responses: a list result goes to view.setDatas, and a
 * single-entry result goes to view.setModel as a Proto50100702.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
public class RankingMediator : Mediator{
	public new const string NAME = "RankingMediator";
	public RankingWindow view{
		get{return ViewComponent as RankingWindow;}
	}
	public RankingMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}
	/// <summary>
	/// Only these two response notifications reach HandleNotification.
	/// </summary>
	public override IList<string> ListNotificationInterests ()
	{
		List<string> result = new List<string> ();
		result.Add ("rGetRankList");
		result.Add ("rSetRankingModel");
		return result;
	}

	//处理数据

	public override void HandleNotification(INotification notification){
		string eventName = notification.Name;
		object data = notification.Body ;
		switch(eventName){
			case "rGetRankList":
				view.setDatas(data);
				break;
			case "rSetRankingModel":
				view.setModel ( data as Proto.Proto50100702);
				break;
		}
	}
}
