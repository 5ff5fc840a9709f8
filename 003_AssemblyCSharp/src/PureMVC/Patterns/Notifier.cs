/*
 * Base for objects that send notifications. Each SendNotification overload forwards unchanged to
 * the facade singleton, which is captured when the instance is constructed.
 */
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{

    public class Notifier : INotifier
    {	
		public virtual void SendNotification( string notificationName )
		{
			m_facade.SendNotification( notificationName );
		}

		public virtual void SendNotification( string notificationName, object body )
		{
			m_facade.SendNotification( notificationName, body );
		}

		public virtual void SendNotification( string notificationName, object body, string type )
		{ 
			m_facade.SendNotification( notificationName, body, type );
		}

		protected IFacade Facade
		{
			get
			{
				return m_facade;
			}
		}

        /// <summary>
        /// The field initializer reads Facade.Instance at construction time, before any constructor
        /// body runs.
        /// </summary>
        private IFacade m_facade = PureMVC.Patterns.Facade.Instance;
    }
}
