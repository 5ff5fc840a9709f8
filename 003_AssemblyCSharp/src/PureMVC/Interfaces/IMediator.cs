// PureMVC part with only what the game calls: what the View asks of a mediator.
using System.Collections.Generic;
namespace PureMVC.Interfaces
{
    /// <summary>
    /// The View reads ListNotificationInterests when the mediator is registered and sends each of
    /// those notifications to HandleNotification until the mediator is removed. OnRegister and
    /// OnRemove run when it is added to and removed from the View.
    /// </summary>
    public interface IMediator
    {
        string MediatorName { get; }
        object ViewComponent { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }
}
