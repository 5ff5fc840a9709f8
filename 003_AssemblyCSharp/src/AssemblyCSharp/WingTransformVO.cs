/*
 * Loads the "wing_pos" mini-JSON config through ConfigManager on the first getConfig call and
 * caches it in a static dictionary. A null result is loaded again on the next call.
 */
using System.Collections.Generic;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class WingTransformVO
    {
        private static Dictionary<string, object> config = null;

        public WingTransformVO()
        {
        }

        public static Dictionary<string, object> getConfig()
        {
            if (config == null)
            {
                config = ConfigManager.getInstance().getMiniJson("wing_pos") as Dictionary<string, object>;
            }
            return config;
        }
    }
}
