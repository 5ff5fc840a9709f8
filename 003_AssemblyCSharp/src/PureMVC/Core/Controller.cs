// PureMVC part with only what the game calls: notification names mapped to command types.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    /// <summary>
    /// A name maps to one command type; each notification of that name creates a fresh command
    /// (parameterless constructor) and runs its Execute.
    /// </summary>
    public class Controller
    {
        public Controller(View view)
        {
            m_view = view;
        }

        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!m_commandMap.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            ICommand command = Activator.CreateInstance(commandType) as ICommand;
            if (command != null)
            {
                command.Execute(notification);
            }
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!m_commandMap.ContainsKey(notificationName))
            {
                m_view.RegisterObserver(notificationName, new Observer(ExecuteCommand, this));
            }
            m_commandMap[notificationName] = commandType;
        }

        public bool HasCommand(string notificationName)
        {
            return m_commandMap.ContainsKey(notificationName);
        }

        public void RemoveCommand(string notificationName)
        {
            if (m_commandMap.Remove(notificationName))
            {
                m_view.RemoveObserver(notificationName, this);
            }
        }

        private View m_view;
        private Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
    }
}
