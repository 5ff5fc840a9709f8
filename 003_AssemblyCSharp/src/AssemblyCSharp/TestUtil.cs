/*
 * Debug hooks chosen by a command string: "task" prints task panel and task control state,
 * "debugpanel" shows the FPS window, "download" sets HttpHelper.isPrint, and any other string does
 * nothing, since the match is case-sensitive.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class TestUtil
    {

        public static void task()
        {
            TaskPanel.instance.print();
            TaskControl.getInstance().print();
        }

        public static void debugPanel()
        {
            FpsPanel.getInstance().showWindow();
            // Depth 200 puts the FPS window's panel in front of panels with a lower depth.
            FpsPanel.getInstance().gameObject.AddComponent<UIPanel>().depth = 200;
        }

        public static void debug(string type)
        {
            switch (type)
            {
                case "task":
                    task();
                    break;
                case "debugpanel":
                    debugPanel();
                    break;
                case "download":
					HttpHelper.isPrint = true;
                     break;
                default:
                    break;
            }
        }
    }
}
