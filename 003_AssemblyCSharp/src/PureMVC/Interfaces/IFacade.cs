// PureMVC part with only what the game calls: what a Notifier reaches through its Facade.
namespace PureMVC.Interfaces
{
    public interface IFacade : INotifier
    {
        /// <summary>
        /// Returns the proxy registered under proxyName, or null.
        /// </summary>
        IProxy RetrieveProxy(string proxyName);
    }
}
