// PureMVC part with only what the game calls: base class of every *Proxy.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Base class for every proxy: it keeps the name passed at construction, which has no setter,
    /// and an untyped Data slot that starts null; OnRegister and OnRemove do nothing unless a
    /// subclass overrides them.
    /// </summary>
    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName)
        {
            m_proxyName = proxyName;
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public string ProxyName
        {
            get { return m_proxyName; }
        }

        /// <summary>
        /// Data is virtual, so a subclass can replace the plain get and set with its own.
        /// </summary>
        public virtual object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        private string m_proxyName;
        private object m_data;
    }
}
