// PureMVC part written from its callers (missing from the project's copy): what Notifier offers.
namespace PureMVC.Interfaces
{
    public interface INotifier
    {
        void SendNotification(string notificationName);
        void SendNotification(string notificationName, object body);
        void SendNotification(string notificationName, object body, string type);
    }
}
