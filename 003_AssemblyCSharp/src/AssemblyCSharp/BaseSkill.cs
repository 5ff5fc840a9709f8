// 技能使用

namespace AssemblyCSharp
{
    public class BaseSkill
    {
        public bool multi = false;
        public int kid;
        public int attackDis;
        public bool used = false;
        public int rushRange = 0;
        public int minBackRange;
        public int maxBackRange;

        /// <summary>
        /// Zeroes only kid and attackDis; multi, used and the rush and back ranges keep their
        /// values.
        /// </summary>
        public void clear()
        {
            kid = 0;
            attackDis = 0;
        }
    }

}
