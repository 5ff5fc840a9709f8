/*
 * Small geometry helpers. They give the angle between two points from Math.Atan2, in radians from
 * -π to π, a radians-to-degrees factor, and straight-line distance.
 */
using System;

using UnityEngine;

namespace AssemblyCSharp
{
    class MathUtil
    {
        /// <summary>
        /// Degrees per radian, 180/π; getAngle(Math.PI) gives 180.
        /// </summary>
        public static double ONE_RADIANS = 57.29577951308232;
        /**
         *两点之间的弧度
        */
        public static double getRadiansByPoint(Vector2 p1, Vector2 p2)
        {
            return Math.Atan2(p2.y - p1.y, p2.x - p1.x);
        }

        /**
		传入弧度返回角度
		return 传入弧度对应的角度
        */
        public static double getAngle(double radians)
        {
            return radians * ONE_RADIANS;
        }

        /**
		两点确定的弧度
		x1 .第一点x坐标
		y1 .第一点y坐标
		x2 .第二点x坐标
		y2 .第二点y坐标
		return 弧度数
		*/
        public static double getRadiansByXY(int x1, int y1, int x2, int y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1);
        }

        /**
         * 根据两点计算直线距离
        */
        public static double getDistanceByTwoPoint(Vector2 p1, Vector2 p2)
        {
            // Computed with float Mathf.Sqrt and then widened to double, so the precision is that
            // of a float.
            return Mathf.Sqrt((p2.y - p1.y) * (p2.y - p1.y) + (p2.x - p1.x) * (p2.x - p1.x));
        }

    }
}
