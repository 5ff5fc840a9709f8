using PureMVC.Interfaces;
namespace PureMVC.Interfaces
{
    /// <summary>
    /// Execute receives the whole notification that triggered it, so a command reads its input from
    /// that object.
    /// </summary>
    public interface ICommand
    {
	/**
	 * <P>
	 * Implement this interface to create <code>ICommands</code> for execution by the
	 * <code>Facade</code> or <code>Controller._controller</code>. Exposes the complete <code>INoticiaction</code>
	 * instance.
	 * </P>
	 * 
	 * @param notification The notification (message) object that triggered execution of the command.
	 */
        void Execute(INotification notification);
    }
}
