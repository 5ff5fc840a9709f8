// PureMVC part with only what the game calls: the proxies by name.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Model
    {
        /// <summary>
        /// Stores the proxy under its ProxyName, over any earlier one (AppFacade removes that one
        /// first so it gets OnRemove), then runs its OnRegister.
        /// </summary>
        public void RegisterProxy(IProxy proxy)
        {
            m_proxyMap[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            m_proxyMap.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public bool HasProxy(string proxyName)
        {
            return m_proxyMap.ContainsKey(proxyName);
        }

        public void RemoveProxy(string proxyName)
        {
            IProxy proxy;
            if (m_proxyMap.TryGetValue(proxyName, out proxy))
            {
                m_proxyMap.Remove(proxyName);
                proxy.OnRemove();
            }
        }

        private Dictionary<string, IProxy> m_proxyMap = new Dictionary<string, IProxy>();
    }
}
