///fuben的信息统计此类control面板显示
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// Plain holder for one row of a dungeon ranking; its index, name, value and kill colors start
    /// as white, so a row only sets the ones it changes.
    /// </summary>
    public class FubenRankVo
    {
        public long index;
        public string name;
        public string value;
        public long playerID;
        public string realName;
        public int px;
        public int py;
        public long roleId;
        public int camp_id;
        public long factionId;
        public Color indexColor = Color.white;
        public Color nameColor = Color.white;
        public Color valueColor = Color.white;
        public int kill;
        public Color killColor = Color.white;

        public FubenRankVo()
        {

        }
    }




    public class FubenRankUtil
    {

        public FubenRankUtil()
        {
        }
        //出panel
        public static void showPanel(bool isShow)
        {
            // Showing goes through getInstance; hiding touches the panel only if its instance
            // field is already set.
            if (isShow)
            {
                FubenRankPanel.getInstance().show(true);
            }
            else
            {
                if (FubenRankPanel.instance != null)
                {
                    FubenRankPanel.getInstance().show(false);
                }
            }
        }
        //出panel
        public static void showFactionWarPanel(bool isShow)
        {
            // Same pattern for the faction war panel, checked through thisInstance.
            if (isShow)
            {
                FactionWarInfoPanel.getInstance().show(true);
            }
            else
            {
                //已经初始化该panel
                if (FactionWarInfoPanel.thisInstance != null)
                {
                    FactionWarInfoPanel.getInstance().show(false);
                }
            }
        }
    }
}
