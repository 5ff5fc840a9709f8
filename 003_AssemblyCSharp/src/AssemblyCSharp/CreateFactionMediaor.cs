/*
 * A PureMVC mediator that wraps a CreateFactionWindow view. It registers interest in
 * "rFactionDonate" and receives those notifications without acting on them.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;

namespace AssemblyCSharp {
public class CreateFactionMediaor : Mediator {
    public new const string NAME = "CreateFactionMediaor";
    public CreateFactionMediaor(object viewComponent) : base(NAME, viewComponent) {
    }

    public CreateFactionWindow getView() {
        return ViewComponent as CreateFactionWindow;
    }

    public override IList<string> ListNotificationInterests() {
        List<string> result = new List<string>( );
        result.Add("rFactionDonate");
        return result;
    }

    /// <summary>
    /// The switch has no cases, so every notification delivered here is read and then dropped.
    /// </summary>
    public override void HandleNotification(INotification notification) {
        string name = notification.Name;
        object body = notification.Body;
        switch(name) {
        }
    }
}
}
