/*
 * Creates an empty GameObject for a layer and moves it back along z by the level, so level 3 sits
 * at z = -3.
 */
using UnityEngine;


namespace AssemblyCSharp
{
    /// <summary>
    /// 基础层(包含场景特效，场景物体，场景交互对象，角色，角色特效)
    /// </summary>
    public class BaseLayer
    {
        public GameObject layerObj;
        public BaseLayer(int level)
        {
            layerObj = new GameObject();
            layerObj.transform.localPosition = new Vector3(0f, 0f, -level);
            
        }

    }
}
