/*
 * Passes rPeakMyRecord notifications to PeakVsRecordWindow.setData with the body cast to
 * Proto50101520. The window creates and registers it in OnStart and removes it by NAME when
 * destroyed.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class PeakVsRecordMediator : Mediator {

    public new const string NAME = "PeakVsRecordMediator";
	
    public PeakVsRecordMediator( object viewComponent ) : base(NAME, viewComponent) {
    }
	
    public PeakVsRecordWindow view {
        get { return (ViewComponent as PeakVsRecordWindow); }
    }
	
    override public IList<string> ListNotificationInterests() {
		
        List<string> s = new List<string>();
        s.Add("rPeakMyRecord");

        return s;
    }

    override public void HandleNotification( INotification notification ) {
        string name = notification.Name;
        object body = notification.Body;
		
        switch ( name ) {
            case "rPeakMyRecord": {
                    view.setData(body as Proto50101520);
                    break;
                }
        }
    }
}
