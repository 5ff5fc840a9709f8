// PureMVC part with only what the game calls: base class of every *Mediator.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Subclasses pass their NAME and their window; they override ListNotificationInterests and
    /// HandleNotification. The base has no interests and ignores notifications.
    /// </summary>
    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName, object viewComponent)
        {
            m_mediatorName = mediatorName;
            m_viewComponent = viewComponent;
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public string MediatorName
        {
            get { return m_mediatorName; }
        }

        public object ViewComponent
        {
            get { return m_viewComponent; }
        }

        private string m_mediatorName;
        private object m_viewComponent;
    }
}
