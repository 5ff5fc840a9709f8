/*
 * A PureMVC proxy that takes the default connection as an IMainConnection when built and sends a
 * bare BaseCmd with a fixed message id over it, both from sceneChanged and after a scene line
 * change.
 */
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
    class MapProxy : Proxy
    {
        public static string NAME = "MapProxy";
        private IMainConnection con;

        public MapProxy() : base(NAME)
        {            
            // If the default connection is not an IMainConnection, the cast leaves con null and
            // every send here throws NullReferenceException.
            con = ConnectionManager.getConnection(ConnectionManager.DEFAULT) as IMainConnection;
        }

        private void onMainConnectted(object evt)
        {
            sceneChanged();
        }

        public void sceneChanged()
        {
            BaseCmd baseCmd = new BaseCmd(10400108);
            con.sendMsg(baseCmd);
        }

        public void sceneLineChange(int sceneId)
        {
            int parentScene = MapUtil.getParentScene(sceneId);
            sceneChanged();
        }
    }
}
