/*
 * Passes rPeakWorthRank notifications to PeakVsRankWindow.setData, with the body cast to a list of
 * ProtoTravPeakWorth. A reply may be the first page or a later one; the window decides which by
 * its current row count.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class PeakVsRankMediator : Mediator {

    public new const string NAME = "PeakVsRankMediator";
	
    public PeakVsRankMediator( object viewComponent ) : base(NAME, viewComponent) {
    }
	
    public PeakVsRankWindow view {
        get { return (ViewComponent as PeakVsRankWindow); }
    }
	
    override public IList<string> ListNotificationInterests() {
		
        List<string> s = new List<string>();
        s.Add("rPeakWorthRank");

        return s;
    }

    override public void HandleNotification( INotification notification ) {
        string name = notification.Name;
        object body = notification.Body;
		
        switch ( name ) {
            case "rPeakWorthRank": {
                    // The window registers this mediator in OnStart and removes it by NAME in
                    // destroy.
                    view.setData(body as List<ProtoTravPeakWorth>);
                    break;
                }
        }
    }
}
