// PureMVC part with only what the game calls: the mediators and who hears which notification.
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    /// <summary>
    /// Each facade builds its own View. Observers of one name are notified in the order they were
    /// registered.
    /// </summary>
    public class View
    {
        public void RegisterObserver(string notificationName, Observer observer)
        {
            List<Observer> observers;
            if (!m_observerMap.TryGetValue(notificationName, out observers))
            {
                observers = new List<Observer>();
                m_observerMap[notificationName] = observers;
            }
            observers.Add(observer);
        }

        public void RemoveObserver(string notificationName, object notifyContext)
        {
            List<Observer> observers;
            if (!m_observerMap.TryGetValue(notificationName, out observers))
            {
                return;
            }
            observers.RemoveAll(o => o.CompareNotifyContext(notifyContext));
            if (observers.Count == 0)
            {
                m_observerMap.Remove(notificationName);
            }
        }

        /// <summary>
        /// The observers are copied first, so handlers may send further notifications and register
        /// or remove mediators and commands: one registered meanwhile waits for the next
        /// notification, and one removed meanwhile (a mediator after its OnRemove) is skipped.
        /// </summary>
        public void NotifyObservers(INotification notification)
        {
            List<Observer> observers;
            if (!m_observerMap.TryGetValue(notification.Name, out observers))
            {
                return;
            }
            foreach (Observer observer in observers.ToArray())
            {
                if (observers.Contains(observer))
                {
                    observer.NotifyObserver(notification);
                }
            }
        }

        /// <summary>
        /// The first mediator under a name is kept and a second one is ignored (AppFacade removes
        /// the old one first). Its interests are read once, here, then OnRegister runs.
        /// </summary>
        public void RegisterMediator(IMediator mediator)
        {
            if (m_mediatorMap.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            m_mediatorMap[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                Observer observer = new Observer(mediator.HandleNotification, mediator);
                foreach (string name in interests)
                {
                    RegisterObserver(name, observer);
                }
            }
            mediator.OnRegister();
        }

        public bool HasMediator(string mediatorName)
        {
            return m_mediatorMap.ContainsKey(mediatorName);
        }

        /// <summary>
        /// Drops every observer of the mediator, then runs its OnRemove. An unknown name does nothing.
        /// </summary>
        public void RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!m_mediatorMap.TryGetValue(mediatorName, out mediator))
            {
                return;
            }
            foreach (string name in new List<string>(m_observerMap.Keys))
            {
                RemoveObserver(name, mediator);
            }
            m_mediatorMap.Remove(mediatorName);
            mediator.OnRemove();
        }

        private Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();
        private Dictionary<string, List<Observer>> m_observerMap = new Dictionary<string, List<Observer>>();
    }
}
