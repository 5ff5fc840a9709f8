/*
 * Holds state shared by the faction fighting proxy and windows in static fields, and switches the
 * UI between the fight layout and the normal one. The proxy fills resultList newest first and
 * creates and fills fightingData from its push handlers. updateFightingScene reads fightingData to
 * choose the layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
public class FactionFightingUtil
{
    public static List<object> resultList = new List<object>();
    public static FactionFightingVO fightingData = null;
    public static long otherRobotId = 0;
    private static Vector3 pos;

    public FactionFightingUtil()
    {
    }

    public static void addResultList(Hashtable data)
    {
        // Inserting at index 0 keeps the newest result first; the list is not trimmed here.
        resultList.Insert(0,data);
    }

    public static void updateFightingScene()
    {
        // Both conditions are needed. In scene 30102 without fightingData, the else branch runs,
        // hiding the fight panel and showing the top menu.
        if (PlayerData.getInstance().data.sceneId == 30102 && fightingData != null)
        {
            NewBieUtil.closeAllWin();
            AppFacade.getInstance().SendNotification("hideTopMenu", false);
            AppFacade.getInstance().SendNotification("hideNpcHead");
            if (FactionFightingWindow.instance != null && FactionFightingWindow.getInstance().isShow)
                FactionFightingWindow.getInstance().destroy();

            if (FactionFightingCountDownWindow.instance != null && FactionFightingCountDownWindow.getInstance().isShow)
                FactionFightingCountDownWindow.getInstance().destroy();

            AppFacade.getInstance().SendNotification("showFightingInfoPanel");

            if (GlobalVar.player != null)
            {
                // Facing depends only on which side of x = 1000 the player stands: at x = 800
                // direction becomes -5, and at x = 1200 it becomes 170. The pet gets the same rule
                // from its own position.
                if (GlobalVar.player._currentPoint.x < 1000)
                {
                    GlobalVar.player.direction = -5;
                }
                else
                {
                    GlobalVar.player.direction = 170;
                }

                if (GlobalVar.player.pet != null)
                {
                    if (GlobalVar.player.pet._currentPoint.x < 1000)
                    {
                        GlobalVar.player.pet.direction = -5;
                    }
                    else
                    {
                        GlobalVar.player.pet.direction = 170;
                    }
                }
            }
        }
        else
        {
            AppFacade.getInstance().SendNotification("hideTopMenu", true);
            AppFacade.getInstance().SendNotification("hideFightingInfoPanel");
        }

        // Runs after either branch above; otherRobotId is not reset here.
        if (otherRobotId != 0)
        {
            ThingUtil.removeThing(otherRobotId);
        }

        // This is checked separately from the first test, so in scene 30101 the else branch above
        // has already run before the signup window is shown.
        if (PlayerData.getInstance().data.sceneId == 30101)
        {
            FactionFightingWindow.getInstance().showWindow();
            TaskAndTeamPanel.instance.Hide(true);
        }
    }
}
}
