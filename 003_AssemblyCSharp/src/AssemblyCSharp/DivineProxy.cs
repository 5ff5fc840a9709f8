using UnityEngine;
using System;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    /// <summary>
    /// Registered under NAME. DivineCommand looks it up by this key.
    /// </summary>
    public class DivineProxy : Proxy
    {
        private IConnection con;
        public static String NAME = "DivineProxy";

        public DivineProxy()
            : base(NAME)
        {

        }
    }
}
