/*
 * Tracks the map size, the allowed camera range and two view rectangles used for visibility tests.
 * init takes the map size from MapData's pixel grid and derives cameraRange from MapConfig's
 * M_width and M_height. Both view rects start at zero size and contain no point. They only give
 * useful answers after updateViewRange has been called with the view's origin.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// 视野范围
	/// </summary>
	internal class SceneRange
	{
		/// <summary>
		/// 地图舞台尺寸
		/// </summary>
		public static Rect map = new Rect();

		private static Rect viewRange = new Rect();

        private static Rect setting_viewRange = new Rect();

		/// <summary>
		/// 剪切面板视野尺寸
		/// </summary>
		public static Rect cameraRange;

		/// <summary>
		/// Margin added on every side of viewRange, so things just off screen still count as in
		/// view.
		/// </summary>
		private static int padding = 250;
		
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="info"></param>
		public static void init(MapData info = null)
		{
			if (info != null)
			{
				map.width = info.gridWidth;
				map.height = info.gridHeight;
				
			    // Integer division rounds half of an odd width up: an M_width of 961 gives 481.
			    cameraRange.xMin = (MapConfig.M_width + 1) / 2;
				cameraRange.yMin = MapConfig.M_height / 2+100;
				cameraRange.xMax = map.width - cameraRange.xMin;
				// Worked example: with a map 2000 high and M_height 640, yMin is 320 + 100 = 420
				// and yMax is 2000 - 420 + 200 = 1780.
				cameraRange.yMax = map.height - cameraRange.yMin+200;
			}

		}

        public static void updateViewRange(float x, float y)
		{
			// With M_width 960, M_height 640 and an origin of (1000, 500), viewRange spans x
			// 750..2210 and y 250..1390.
			viewRange.x = x - padding;
			viewRange.y = y - padding;
			viewRange.width = MapConfig.M_width + padding * 2;
			viewRange.height = MapConfig.M_height + padding * 2;

            setting_viewRange.x = x;
            setting_viewRange.y = y;
            setting_viewRange.width = MapConfig.M_width;
            setting_viewRange.height = MapConfig.M_height;
		}

        public static bool isInView(float x, float y)
        {
            // Rect.Contains includes the min edges but excludes the max edges.
            return viewRange.Contains(new Vector2(x, y));
        }

        public static bool isInSettingView(float x, float y)
        {
            return setting_viewRange.Contains(new Vector2(x, y));
        }
	}
}
