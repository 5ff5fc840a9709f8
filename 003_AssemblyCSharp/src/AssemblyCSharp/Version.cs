/*
 * Holds a numeric program version stamp and a display version string.
 */
using System;

namespace AssemblyCSharp
{
    public class Version
    {
        //精度精确到现实中的分钟
        public static long PROGRAM_VERSION = 201504130000L;
        public static string SHOW_VERSION = "1.0.0.1";

    }
}
