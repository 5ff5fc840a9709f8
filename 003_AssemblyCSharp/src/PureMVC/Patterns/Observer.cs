// PureMVC part with only what the game calls: one entry of the View's observer lists.
using System;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Calls notifyMethod for each notification it is given. The context (the mediator, or the
    /// controller for commands) is what the View compares when an observer is removed.
    /// </summary>
    public class Observer
    {
        public Observer(Action<INotification> notifyMethod, object notifyContext)
        {
            m_notifyMethod = notifyMethod;
            m_notifyContext = notifyContext;
        }

        public void NotifyObserver(INotification notification)
        {
            m_notifyMethod(notification);
        }

        public bool CompareNotifyContext(object obj)
        {
            return ReferenceEquals(obj, m_notifyContext);
        }

        private Action<INotification> m_notifyMethod;
        private object m_notifyContext;
    }
}
