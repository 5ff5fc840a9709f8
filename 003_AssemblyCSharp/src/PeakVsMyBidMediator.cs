/*
 * Binds a PeakVsMyBidWindow to the rPeakMyBidInfo notification. It passes each such notification's
 * body, cast to a list of ProtoTravelPeakBet, to the window's setData.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class PeakVsMyBidMediator : Mediator {

    public new const string NAME = "PeakVsMyBidMediator";
	
    public PeakVsMyBidMediator( object viewComponent ) : base(NAME, viewComponent) {
    }
	
    public PeakVsMyBidWindow view {
        get { return (ViewComponent as PeakVsMyBidWindow); }
    }
	
    override public IList<string> ListNotificationInterests() {
		
        List<string> s = new List<string>();
        s.Add("rPeakMyBidInfo");

        return s;
    }

    override public void HandleNotification( INotification notification ) {
        string name = notification.Name;
        object body = notification.Body;
		
        switch ( name ) {
            case "rPeakMyBidInfo": {
                    // The window registers this mediator in OnStart and removes it by NAME in
                    // destroy, so replies reach it only while the window is open.
                    view.setData(body as List<ProtoTravelPeakBet>);
                    break;
                }
        }
    }
}
