/*
 * Integer codes for the eight facing directions, numbered 1 to 8 clockwise from UP, and for action
 * states numbered from STAND at 0.
 */
namespace AssemblyCSharp
{
    class AnConst
    {

        public const int UP = 1;
        public const int RIGHT_UP = 2;
        public const int RIGHT = 3;
        public const int RIGHT_DOWN = 4;
        public const int DOWN = 5;
        public const int LEFT_DOWN = 6;
        public const int LEFT = 7;
        public const int LEFT_UP = 8;

        /// <summary>
        /// Action codes overlap the direction values (WALK and UP are both 1), so a value only has
        /// meaning next to the field it was read from.
        /// </summary>
        public const int STAND = 0;
        public const int WALK = 1;
        public const int ATTACK = 2;
        public const int INJURY = 3;
        public const int DEATH = 4;
        public const int JUMP = 5;
        public const int RUSH = 6;
        public const int COLLECT =7;

        
        /// <summary>
        /// JUMP2 sits outside the 0 to 7 action run.
        /// </summary>
        public const int JUMP2 = 25;
    }
}
