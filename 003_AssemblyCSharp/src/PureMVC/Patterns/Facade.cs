// PureMVC part with only what the game calls: the facade every Notifier sends through.
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Each facade builds its own Model, View and Controller, and the newest facade built is
    /// Instance, so after AppFacade.reset() the next AppFacade.getInstance() is where notifications
    /// go. The View exists before InitializeController runs, since commands observe through it.
    /// </summary>
    public class Facade : IFacade
    {
        protected Facade()
        {
            m_instance = this;
            m_model = new Model();
            m_view = new View();
            InitializeController();
        }

        /// <summary>
        /// A plain facade is built when none exists yet.
        /// </summary>
        public static Facade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Facade();
                }
                return m_instance;
            }
        }

        protected virtual void InitializeController()
        {
            m_controller = new Controller(m_view);
        }

        public virtual void RegisterCommand(string notificationName, Type commandType)
        {
            m_controller.RegisterCommand(notificationName, commandType);
        }

        public virtual void RemoveCommand(string notificationName)
        {
            m_controller.RemoveCommand(notificationName);
        }

        public virtual void RegisterProxy(IProxy proxy)
        {
            m_model.RegisterProxy(proxy);
        }

        public virtual IProxy RetrieveProxy(string proxyName)
        {
            return m_model.RetrieveProxy(proxyName);
        }

        public virtual void RegisterMediator(IMediator mediator)
        {
            m_view.RegisterMediator(mediator);
        }

        public virtual void RemoveMediator(string mediatorName)
        {
            m_view.RemoveMediator(mediatorName);
        }

        public virtual void SendNotification(string notificationName)
        {
            SendNotification(notificationName, null, null);
        }

        public virtual void SendNotification(string notificationName, object body)
        {
            SendNotification(notificationName, body, null);
        }

        public virtual void SendNotification(string notificationName, object body, string type)
        {
            m_view.NotifyObservers(new Notification(notificationName, body, type));
        }

        protected Controller m_controller;
        protected Model m_model;
        protected View m_view;

        private static Facade m_instance;
    }
}
