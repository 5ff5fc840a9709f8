/*
 * Converts between pixel and grid-cell coordinates and answers walkability questions against the
 * shared mapData grid. It also looks up scene entries in the "scene" and "scene_effect" configs.
 * getCellPoint turns pixel points into cells, and getPixelPoint turns cells back into cell
 * centres. The path checks step with one shared LineGenerator. getNearest, CanWalkThePath and
 * getNearestPixPoint use mapData without a null check, so it must be assigned before they run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    class MapUtil
    {
        public static MapData mapData = null;
        public static Vector2 getCellPoint(double x, double y)
        {
            // Truncates toward zero: with a cell width of 64, x = 130 gives cell 2.
            return new Vector2
            {
                x = (int)(x / MapConfig.cellWidth),
                y = (int)(y / MapConfig.cellHeight)
            };
        }
        public static Vector2 getPixelPoint(double x, double y)
        {
            // Returns the centre of the cell: cell 2 at width 64 gives 2*64 + 32 = 160.
            return new Vector2
            {
                x = (int)(x * MapConfig.cellWidth + MapConfig.cellWidth * 0.5),
                y = (int)(y * MapConfig.cellHeight + MapConfig.cellHeight * 0.5)
            };
        }
        public static Vector2 getCenterPixelPoint(Vector2 pos)
        {
            pos = getCellPoint(pos.x, pos.y);
            return getPixelPoint(pos.x, pos.y);
        }
        public static int getPointValue(int x, int y)
        {
            if (mapData != null)
            {
                if (mapData.gridYNum > y)
                {
                    int[] temp = mapData.gridData[y];
                    if (temp != null && temp.Length > x)
                    {
                        return temp[x];
                    }
                }
            }
            // -1 also covers three other cases: no map loaded, a row past gridYNum, or a column
            // past that row's length.
            return -1;
        }

        /// <summary>
        /// One generator serves both path methods, and each of them calls start on it before
        /// walking.
        /// </summary>
        private static LineGenerator line = new LineGenerator();

        public static Vector2 getNearest(Vector2 p1, Vector2 p2)
        {
            // Steps from p2 toward p1 with line.next and stops at the first point that mapData
            // reports walkable. If the walk ends first, the last point reached is returned; p2
            // itself is never tested.
            line.start(p2, p1);
            while (line.hasNext())
            {
                p2 = line.next(p2, 1);
                if (mapData.isWalk((int)p2.x, (int)p2.y))
                {
                    break;
                }
            }
            return p2;
        }

        //p1起点像素 p2终点像素
        public static bool CanWalkThePath(Vector2 p1, Vector2 p2) {
            p1 = MapUtil.getCellPoint(p1.x, p1.y);
            p2 = MapUtil.getCellPoint(p2.x, p2.y);
            // Only points returned by next are tested, so the starting cell never decides the
            // result.
            line.start(p1, p2);
            while (line.hasNext())
            {
                p1 = line.next(p1, 1);
                if (!mapData.isWalk((int)p1.x, (int)p1.y))
                    return false;
            }
            return true;
        }
        public static Vector2 getNearestPixPoint(Vector2 p1, Vector2 p2)
        {
            p1 = getCellPoint(p1.x, p1.y);
            p2 = getCellPoint(p2.x, p2.y);
            Vector2 pix = getNearest(p1, p2);
            return getPixelPoint(pix.x, pix.y);
        }

        public static int getParentScene(int sceneId)
        {
            if (!isBaseScene(sceneId))
            {
                return sceneId;
            }
            //Main scene
            int mainScene = (int)(sceneId * 0.01);
            mainScene *= 100;
            return mainScene;
        }

        public static bool isBaseScene(int sceneId = 0)
        {
            // 0 stands for the player's current scene.
            if (sceneId == 0)
                sceneId = PlayerData.getInstance().data.sceneId;
            return sceneId < 20000;
        }

        public static bool isFuBenScene(int sceneId)
        {
            return sceneId >= 20000 && sceneId < 30000;
        }
        
        //跳转 ．
        public static int getSceneSrc(int sceneId)
        {
            Dictionary<string, object> sceneConst = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>;
            // A loopTo of 0, or a missing one, leaves the id unchanged.
            if (JsonUtil.getInt(sceneConst, sceneId + ".loopTo") != 0)
                return JsonUtil.getInt(sceneConst, sceneId + ".loopTo");
            return sceneId;
        }

        public static object getNpcs(int sceneId)
        {
            Dictionary<string, object> sceneConst = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>;

            return JsonUtil.getMiniObject(sceneConst, sceneId + ".npc");
        }

        public static object getEffects(int sceneId)
        {
            Dictionary<string, object> sceneConst = ConfigManager.getInstance().getMiniJson("scene_effect") as Dictionary<string, object>;
            return JsonUtil.getMiniObject(sceneConst, sceneId.ToString());
        }

        public static object getExit(int sceneId)
        {
            Dictionary<string, object> sceneConst = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>;

            return JsonUtil.getMiniObject(sceneConst, sceneId + ".exits");
        }

    }
}
