/*
 * Holds static map and screen metrics that the rest of the game reads. updateMapData copies grid
 * and cell sizes from a parsed MapData and works out how many slices cover the screen and the map.
 * It then initialises SceneRange and calls update, which centres a small map through
 * displayOffset, rebuilds the angle-to-direction table and derives a step length for each
 * direction. isInitMap turns true only after all of that. The direction helpers turn two points
 * into radians through MathUtil, then into an angle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace AssemblyCSharp
{
    public class MapConfig
    {
        /// <summary>
        /// 地图宽
        /// </summary>
        public static int M_width;
        /// <summary>
        /// 地图高
        /// </summary>
        public static int M_height;

        /// <summary>
        /// 横向的热点图数量
        /// </summary>
        public static int screenImageCol;
        /// <summary>
        /// 纵向的热点图数量
        /// </summary>
        public static int screenImageRow;

        /// <summary>
        /// 当前屏宽
        /// </summary>
        public static int V_width = 960;

        /// <summary>
        /// 当前屏高
        /// </summary>
        public static int V_height = 640;

        /// <summary>
        /// 切片的宽度
        /// </summary>
        public static float sliceWidth = 272f;

        /// <summary>
        /// 切片的高度
        /// </summary>
        public static float sliceHeight = 423.81f;

        /// <summary>
        /// 横向的图数量
        /// </summary>
        public static int imageRow = 20;

        /// <summary>
        /// 纵向的图数量
        /// </summary>
        public static int imageCol = 20;


        /// <summary>
        /// Map size in pixels, copied from MapData's gridWidth and gridHeight.
        /// </summary>
        public static int width;
        public static int height;

        /// <summary>
        /// Defaults until updateMapData overwrites them with the values from the map file.
        /// </summary>
        public static int cellWidth = 30;
        public static int cellHeight = 30;

        public static bool isInitMap = false;

        public static double cellLen;

        /// <summary>
        /// Pixel offset that centres a map smaller than the screen; it is zero on an axis where the
        /// map is at least as large as the screen.
        /// </summary>
        public static UnityEngine.Vector2 displayOffset = new UnityEngine.Vector2();

        public static string currSceneId = "0";

        public static double[] walkStepDistance ;

        /// <summary>
        /// Maps whole degrees from -180 to 180 to a direction code from 1 to 8; update fills it.
        /// </summary>
        private static Dictionary<int, int> _directionMap = new Dictionary<int, int>();

        public static void updateScreen()
        {
            // Rounds up so a partly covered slice still counts: 640 / 423.81 ≈ 1.51 gives 2 rows,
            // and 960 / 272 ≈ 3.53 gives 4 columns.
            screenImageRow = (int)Math.Ceiling((double)V_height / sliceHeight);
            screenImageCol = (int)Math.Ceiling((double)V_width / sliceWidth);
        }

        /// <summary>
        /// 初始化地图节点信息
        /// </summary>
        public static void updateMapData(MapData mapData)
        {

            width = mapData.gridWidth;
            height = mapData.gridHeight;

            cellWidth = mapData.cellWidth;

            cellHeight = mapData.cellHeight;
            screenImageRow = (int)Math.Ceiling((double)V_height / sliceHeight);
            screenImageCol = (int)Math.Ceiling((double)V_width / sliceWidth);

            // Map slice counts use the map's pixel size, so a map 2000 pixels wide needs ceil(2000
            // / 272) = 8 columns.
            imageCol = (int)Math.Ceiling((double)width / sliceWidth);
            imageRow = (int)Math.Ceiling((double)height / sliceHeight);

            // SceneRange sizes its map rect from the same MapData before update runs.
            SceneRange.init(mapData);

            //地图过小使其置中
            update();
            // Set last, so the flag is true only once the offsets, the direction table and the
            // step distances exist.
            isInitMap = true;
        }

        /// <summary>
        /// 更新地图
        /// </summary>
        public static void update()
        {
            //计算 偏移坐标
            if (width < V_width)
            {
                // Integer division: a map 900 wide on a 960 screen gets an offset of 30, and one
                // 901 wide gets 29, because the odd half pixel is dropped.
                displayOffset.x = (V_width - width) / 2;
            }
            else
            {
                displayOffset.x = 0;
            }
            if (height < V_height)
            {
                displayOffset.y = (V_height - height) / 2;
            }
            else
            {
                displayOffset.y = 0;
            }
			
			// 新建方向映射哈希表
			int dt;
			// Bands: 1 covers -110..-70, 3 covers -20..20, 5 covers 70..110 and 7 covers 160 and
			// beyond at either end. The open bands between them get 2, 4, 6 and 8, so -45 gives 2
			// and -135 gives 8. Each call overwrites every key, so the table never grows.
			for (int i = -180; i <= 180; i++) {
				if ((i >= -110) && (i <= -70))
				{
					dt = 1;
				}
				else if ((i > -70) && (i < -20))
				{
					dt = 2;
				}
				else if ((i >= -20) && (i <= 20))
				{
					dt = 3;
				}
				else if ((i > 20) && (i < 70))
				{
					dt = 4;
				}
				else if ((i >= 70)&& (i <= 110))
				{
					dt = 5;
				}
				else if ((i > 110) && (i < 160))
				{
					dt = 6;
				}
				else if ((i >= 160) || (i <= -160))
				{
					dt = 7;
				}
				else
				{
					dt = 8;
				}
				_directionMap[i] = dt;
			}

            // Half of the cell diagonal: 30×30 cells give sqrt(1800) / 2 ≈ 21.21.
            cellLen = Math.Sqrt(Math.Pow(cellWidth, 2) + Math.Pow(cellHeight, 2)) / 2.0;
            // Indexed by direction code. Codes 1 and 5 use cellHeight, 3 and 7 use cellWidth, the
            // even codes use cellLen, and index 0 is 0.
            walkStepDistance = new double[]{
		0.0,
		cellHeight,
		cellLen,
		cellWidth,
		cellLen,
		cellHeight,
		cellLen,
		cellWidth,
		cellLen
	};
        }

        /// <summary>
        /// 通过弧度获得移动方向
        /// </summary>	
        /// <param name="radians"></param>
        public static int getDirectionByRadians(double radians)
        {
            // The cast truncates toward zero, so 44.9 becomes 44 and -44.9 becomes -44.
            int value = (int)MathUtil.getAngle(radians);

            return value;
        }

        /// <summary>
        /// 通过点 获取方向
        /// </summary>
        public static int getDirectionByPoint(Vector2 p1, Vector2 p2)
        {
            // Coordinates are truncated to ints before the angle is computed, so differences below
            // one pixel are dropped.
            return getDirectionByXY((int)p1.x, (int)p1.y, (int)p2.x, (int)p2.y);
        }

        /// <summary>
        /// 通过XY 获取方向
        /// </summary>
        public static int getDirectionByXY(int x1, int y1, int x2, int y2)
        {
            return getDirectionByRadians(MathUtil.getRadiansByXY(x1, y1, x2, y2));
        }
    }
}
