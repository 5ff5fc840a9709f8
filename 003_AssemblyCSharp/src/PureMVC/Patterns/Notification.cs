// PureMVC part with only what the game calls: the notification Facade sends.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Facade.SendNotification builds one Notification per send and hands it to the View. Its
    /// shorter overloads pass null for the body and type they leave out. The fields are set only in
    /// this constructor.
    /// </summary>
    public class Notification : INotification
    {
        public Notification(string name, object body, string type)
        {
            m_name = name;
            m_body = body;
            m_type = type;
        }

        public string Name
        {
            get { return m_name; }
        }

        public object Body
        {
            get { return m_body; }
        }

        public string Type
        {
            get { return m_type; }
        }

        private string m_name;
        private object m_body;
        private string m_type;
    }
}
