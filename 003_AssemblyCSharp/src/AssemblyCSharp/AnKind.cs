/*
 * Builds numeric kind codes by packing a type into the bits above the low eight and an id into the
 * low eight, and names the kinds of things in a scene.
 */
namespace AssemblyCSharp
{
    class AnKind
    {

        public const int T_THING = 1;//角色类型
        public const int T_EFFECT = 8;//特效类型
        public const int T_EXIT = 9;//出口类型

        public static int getType(int kind)
        {
            // Shifting right by 8 drops the id, e.g. 262 >> 8 = 1, which is T_THING.
            return (kind) >> 8;
        }

        public static int getId(int type, int id)
        {
            // (1 << 8) + 6 = 262 for PLAYER; ids must stay below 256 or they spill into the type
            // bits.
            return (type << 8) + id;
        }

        public static int NPC = AnKind.getId(AnKind.T_THING, 1);
        public static int EFFECT = AnKind.getId(AnKind.T_EFFECT, 1);
        public static int EXIT = AnKind.getId(AnKind.T_EXIT, 1); 
        public static int USER = AnKind.getId(AnKind.T_THING, 3); 
        public static int MOUNTS = AnKind.getId(AnKind.T_THING, 4);//坐骑
        public static int MONSTER = AnKind.getId(AnKind.T_THING, 5); //怪物
        public static int PLAYER = AnKind.getId(AnKind.T_THING, 6); //玩家
        public static int PET = AnKind.getId(AnKind.T_THING, 7); //宠物 
        public static int ACTIVITY_THING = AnKind.getId(AnKind.T_THING, 8); //活动物体 
        public static int DROP_ITEM = AnKind.getId(AnKind.T_THING, 9); //掉落物
        /// <summary>
        /// Set to 100 directly rather than through getId, so getType returns 0 for it.
        /// </summary>
        public static int BiaoChe = 100; //龙舟

    }
}
