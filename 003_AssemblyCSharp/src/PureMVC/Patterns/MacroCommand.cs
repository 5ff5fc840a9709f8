/*
 * Runs a fixed sequence of command types as one command. Subclasses override
 * InitializeMacroCommand, which the constructor calls, and register types there with
 * AddSubCommand. Execute creates each type in order, passes every one the same notification and
 * removes it, so the list is used up after one run.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class MacroCommand : Notifier, ICommand
    {
    	public MacroCommand()
		{
            m_subCommands = new List<Type>();
            // A virtual call from the constructor, so a subclass override runs before that
            // subclass's own constructor body.
            InitializeMacroCommand();
		}

		public virtual void Execute( INotification notification )
		{
            // Because entries are removed as they run, a second Execute on the same instance does
            // nothing.
            while ( m_subCommands.Count > 0 )
            {
                Type commandType = m_subCommands[0];
                // Activator.CreateInstance needs a public parameterless constructor, otherwise it
                // throws. A created object that is not an ICommand is skipped.
                object commandInstance = Activator.CreateInstance( commandType );
                if ( commandInstance is ICommand )
                {
                    ( commandInstance as ICommand ).Execute( notification );
                }
                m_subCommands.RemoveAt(0);
            }
		}

        protected virtual void InitializeMacroCommand()
        {
        }

        protected void AddSubCommand( Type commandType )
        {
            m_subCommands.Add( commandType );
        }

		private IList<Type> m_subCommands;
	}
}
