/*
 * Forwards rPeakRequestList notifications to PeakVsRequestWindow.setData with the body cast to
 * Proto50101505. The window registers it at start and removes it by NAME in destroy.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class PeakVsRequestMediator : Mediator {

    public new const string NAME = "PeakVsRequestMediator";
	
    public PeakVsRequestMediator( object viewComponent ) : base(NAME, viewComponent) {
    }
	
    public PeakVsRequestWindow view {
        get { return (ViewComponent as PeakVsRequestWindow); }
    }
	
    override public IList<string> ListNotificationInterests() {
		
        List<string> s = new List<string>();
        s.Add("rPeakRequestList");

        return s;
    }

    override public void HandleNotification( INotification notification ) {
        string name = notification.Name;
        object body = notification.Body;
		
        switch ( name ) {
            case "rPeakRequestList": {
                    view.setData(body as Proto50101505);
                    break;
                }
        }
    }
}
