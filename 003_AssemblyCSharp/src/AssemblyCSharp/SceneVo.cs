/*
 * Plain data holders: BaseVo carries a scene id, a position, a name, ids and an exit flag, while
 * SceneVo carries only a scene id.
 */
using System;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class BaseVo
    {
        public int posX = 0;
        public int posY = 0;
        public int sceneId = 0;
        public int index = 0;
		public String id = null;
		public string srcId = null;
		public bool isExit = false;//是否有出口，复活点

        public string name = "";
    }

    public class SceneVo
    {
        public int sceneId = 0;
    }
}
