using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/**
	 * A base <code>ICommand</code> implementation.
	 */
	public class SimpleCommand : Notifier, ICommand
	{

		/// <summary>
        /// Fulfills the use-case initiated by the given <code>INotification</code>
		/// </summary>
		/// 
		/// <remarks>
        /// In the Command Pattern, an application use-case typically begins with some
		/// user action, which results in an <code>INotification</code> being broadcast, which
        /// is handled by business logic in the <code>Execute</code> method of an
		/// <code>ICommand</code>.
		/// </remarks>
		/// 
        /// <param name="notification">The <code>INotification</code> to handle.</param>
		public virtual void Execute( INotification notification )
		{
		}
	}
}
