namespace AssemblyCSharp
{
    /// <summary>
    /// 地图节点相关类
    /// </summary>
    internal class MapNodeType
    {

        /// <summary>
        /// 可行走类型最小值
        /// </summary>
        public static int WALK_MIN_VALUE = 5;

        /// <summary>
        /// 水面
        /// </summary>
        public static int SWIMMING = 7;

        /// <summary>
        /// 安全区
        /// </summary>
        public static int SAFE_AREA = 8;

        /// <summary>
        /// 判断地图格子是否是可行走区域
        /// </summary>	 
        public static bool isWalk(int type)
        {
            // Walkable values are 5 and up, which takes in water (7) and safe areas (8).
            return type >= WALK_MIN_VALUE;
        }

        /// <summary>
        /// 半透明 
        /// </summary>	 
        public static bool isAlpha(int type)
        {
            return type == 6;
        }
    }
}
