/*
 * Links the ranking window to notifications: it listens only for "r_GetWelkinRankInfo", which the
 * proxy sends after storing ranking data, and then has the window redraw from those stored values.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TowardsWelkinRankMediator : Mediator {

    public const string NAME = "TowardsWelkinMediator";

    public TowardsWelkinRankMediator(object viewCompontent)
        : base(NAME, viewCompontent) {
    }

    public TowardsWelkinRankWin getView() {
        return ViewComponent as TowardsWelkinRankWin;
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests() {
        System.Collections.Generic.List<string> titles = new System.Collections.Generic.List<string>();
        titles.Add("r_GetWelkinRankInfo");
        return titles;
    }

    public override void HandleNotification(INotification notification) {
        string name = notification.Name;
        object data = notification.Body;
        switch (name) {
            // The notification body is unused; SetData reads TowardsWelkinVO.rankingData and
            // myRank directly.
            case "r_GetWelkinRankInfo":
                getView().SetData();
                break;
        }
    }
}
