/*
 * Turns a start and end pixel point into a walking path of evenly spaced points. gotoPoint returns
 * null when the points coincide or no path is found, and moves an unwalkable target to the nearest
 * walkable cell. The path comes from a NavMeshAgent2D built by init, then calcPath splits long
 * legs into cell-width steps. canMove gates movement on global player state.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
    class MoveUtil
    {
        private static NavMeshAgent2D nav;
        public static ArrayList gotoPoint(Vector2 stPoint, Vector2 endPoint)
        {
            Vector2 v = stPoint;
            Vector2 cv = MapUtil.getCellPoint(v.x, v.y);
            Vector2 cEndV = MapUtil.getCellPoint(endPoint.x, endPoint.y);

            // Identical start and end pixels return null rather than an empty list, so callers
            // must check for null.
            if (stPoint.x == endPoint.x && stPoint.y == endPoint.y)
                return null;

            // An unwalkable target cell is replaced by the nearest cell MapUtil.getNearest finds
            // from the start cell, and the end point moves to that cell's pixel position.
            if (MapUtil.getPointValue((int)cEndV.x, (int)cEndV.y) < MapNodeType.WALK_MIN_VALUE)
            {
                cEndV = MapUtil.getNearest(cv, cEndV);
                endPoint = MapUtil.getPixelPoint(cEndV.x, cEndV.y);
            }

            DateTime beforTim = DateTime.Now;
            ArrayList paths = getPath(v, endPoint);
            TimeSpan ts0 = DateTime.Now - beforTim;

            if (paths == null)
                return null;

            paths = calcPath(paths);

            TimeSpan ts = DateTime.Now - beforTim;
            return paths;
        }

        /// <summary>
        /// Resamples a polyline so no step is longer than MapConfig.cellWidth; expects at least two
        /// points, since the final check reads the last entry of result.
        /// </summary>
        private static ArrayList calcPath(ArrayList paths)
        {
            ArrayList result = new ArrayList();
            int length = paths.Count;
            for (int i = 0; i < length - 1; i++)
            {
                // Distance is truncated to int, so a leg of 32.9 with a cell width of 32 counts as
                // 32 and is kept whole.
                int dis = (int)Vector2.Distance((Vector2)paths[i], (Vector2)paths[i + 1]);
                if (dis > MapConfig.cellWidth)
                {
                    // With cell width 32, a leg from (0,0) to (100,0) gives times 3.125, time 4
                    // and xv 32, adding (0,0), (32,0), (64,0) and (96,0).
                    double times = dis / (float)MapConfig.cellWidth;
                    int time = (int)Math.Ceiling(times);
                    float xv = ((float)MapConfig.cellWidth / dis) * (((Vector2)paths[i + 1]).x - ((Vector2)paths[i]).x);
                    float yv = ((float)MapConfig.cellWidth / dis) * (((Vector2)paths[i + 1]).y - ((Vector2)paths[i]).y);
                    for (int j = 0; j < time; j++)
                    {
                        Vector2 v = new Vector2();
                        v.x = ((Vector2)paths[i]).x + xv * j;
                        v.y = ((Vector2)paths[i]).y + yv * j;
                        result.Add(v);
                    }
                }
                else
                {
                    Vector2 v = new Vector2();
                    v.x = ((Vector2)paths[i]).x;
                    v.y = ((Vector2)paths[i]).y;
                    result.Add(v);
                }
            }
            // Each leg emits only its start, so the path's final point is added here unless the
            // loop already ended on it.
            if (((Vector2)result[result.Count - 1]).x != ((Vector2)paths[length - 1]).x || ((Vector2)result[result.Count - 1]).y != ((Vector2)paths[length - 1]).y)
            {
                Vector2 v = new Vector2();
                v.x = ((Vector2)paths[length - 1]).x;
                v.y = ((Vector2)paths[length - 1]).y;
                result.Add(v);
            }

            return result;
        }

        private static ArrayList getPath(Vector2 startPoint, Vector2 endPoint)
        {
            return nav.FindPath(startPoint, endPoint);
        }

        /// <summary>
        /// Movement is refused with no player, during a jump or camera move, or while
        /// ThingUtil.isWatchStatue is set; otherwise the player object decides.
        /// </summary>
        public static bool canMove()
        {
            if(GlobalVar.player == null)
                return false;
            if(GlobalVar.isJumping || GlobalVar.isMovingCam)
                return false; 
            if (ThingUtil.isWatchStatue)
                return false;  
            return GlobalVar.player.CanMove();
        }

        public static void init()
        {
            // Must run before any gotoPoint call, since getPath uses nav without a null check.
            nav = new NavMeshAgent2D(Model.getInstance().cellV, MapConfig.width, MapConfig.height, 100, 100);
        }
    }
}
