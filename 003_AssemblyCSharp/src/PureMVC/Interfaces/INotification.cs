// PureMVC part with only what the game calls: the message a notifier sends.
namespace PureMVC.Interfaces
{
    /// <summary>
    /// Name selects the commands and mediators that receive it; Body and Type are whatever the
    /// sender passed (null when left out).
    /// </summary>
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
        string Type { get; }
    }
}
