/*
 * Keeps a layer's children in step with which players are in view. On each pass addAllThing looks
 * at every entry from ThingUtil.things(). In-view UserPlayer objects that are not RolePlayer are
 * parented under the layer and recorded in hadAddThing; other in-view types are passed over.
 * Out-of-view players still under the layer are removed from the stage, except GlobalVar.player.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// 场景物体层
    /// </summary>
    public class PlayerLayer : BaseLayer
    {
        private int count;              //之前层的角色个数

        private int sortCount = 0;      //当前层的角色个数

        public System.Collections.ArrayList hadAddThing = new System.Collections.ArrayList ();

        public PlayerLayer(int level) : base(level)
        {
           
        }

        /// <summary>
        /// 添加所有视野内的角色
        /// </summary>
        public void addAllThing()
        {
            // count starts at the previous list size, rises for each player kept and falls for
            // each one removed. With 5 before, 4 in view and 1 removed, it ends at 8.
            count = hadAddThing.Count;                                                  //记录之前层次的角色

            // Rebuilt on every pass, so afterwards it holds only the players added or kept during
            // this pass.
            hadAddThing.Clear ();

            foreach (KeyValuePair<string, ThingPlayer> entry in ThingUtil.things())
            {
                if (SceneRange.isInView(entry.Value.currentPoint.x, entry.Value.currentPoint.y))
                {
                    if (entry.Value is UserPlayer && !(entry.Value is RolePlayer))
                    {
                        // Only players not yet under this layer are reparented and get
                        // updateInView; those already here are just recorded.
                        if (entry.Value.avatar.transform.parent != layerObj.transform)
                        {
                            addThing(entry.Value);
                            hadAddThing.Add (entry.Value);
                            count++;
                        } else {
                            hadAddThing.Add (entry.Value);
                            count++;
                        }
                    } else if (entry.Value is RolePlayer)    //主角直接跳过
                    { 
                        // The RolePlayer is skipped even when in view, so this pass never adds it
                        // to the layer or to hadAddThing.
                        continue;
                    }
                }
                else {

                    // Only players parented to this layer are removed, and GlobalVar.player stays
                    // even when it is out of view.
                    if (entry.Value.avatar.transform.parent == layerObj.transform && entry.Value != GlobalVar.player)
                    {
                        entry.Value.removeFromStage();
                        count--;
                    }
                }
            }
        }
	
        public void addThing(ThingPlayer thing)
        {
            // Assigning transform.parent keeps the avatar's world position, so only the hierarchy
            // changes.
            thing.avatar.transform.parent = layerObj.transform;
            thing.updateInView();
        }
       
    }
}
