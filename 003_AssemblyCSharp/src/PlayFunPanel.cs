/*
 * Icon panel for the play-function group, built on OtherIconPanel and exposed through a static
 * instance. It adds level-gated icons from configData and opens the "playFunIcon" function once
 * any icon is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayFunPanel : OtherIconPanel
{
    public static PlayFunPanel instance;
    public static string module = "playFunIcon";
    public PlayFunPanel(GameObject parent, AssemblyCSharp.CustomInlayButton icon)
    {
        instance = this;
        CreatePanel(parent, icon);
        this.content.name = "PlayFunPanel";
    }

    /// <summary>
    /// After the base shows the icons, the module is opened if at least one icon is active;
    /// otherwise it stays untouched.
    /// </summary>
    public override void ShowSurfaceIcon()          //点击功能收纳岛 出现的小图标
    {
        base.ShowSurfaceIcon();
        for (int i = 0; i < iconList.Count; i++)
        {
            if (iconList[i].gameObject.activeSelf)
            {
                MainWinUtil.OpenFunction(module, true);
                return;
            }
        }
    }

    public override void RefreshIcon()
    {
        base.RefreshIcon();

        // Keys "1" to configData.Count are read in order and missing keys are skipped, so with
        // keys "1" and "3" and a count of 2 only "1" is visited.
        for (int k = 1; k <= configData.Count; ++k)
        {
            Dictionary<string, object> sub;
            string key = k.ToString();
            object val;
            if (!configData.TryGetValue(key, out val))
            {
                continue;
            }
            sub = val as Dictionary<string, object>;
            if (isEnoughLv(Convert.ToInt32(sub["lv"])))
            {
                string name = sub["res"].ToString();
                // Icons already present are skipped, so repeated refreshes add nothing twice; only
                // type 2 entries get a new icon wired to the shared click handler.
                if (GetIconByName(name) != null)
                {
                    continue;
                }
                if (Convert.ToInt32(sub["type"]) == 2)
                {
                    AssemblyCSharp.CustomInlayButton iconObj = addNewIcon(name);
                    iconObj.onClick = this.onClickHandler;

                }
            }
        }
    }
}
