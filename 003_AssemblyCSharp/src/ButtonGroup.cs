using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// button按钮组选择状态
/// </summary>
public class ButtonGroup
{
    /// <summary>
    /// Shared selection groups keyed by name; groups are created on first use and live for the
    /// whole program.
    /// </summary>
    private List<Component> list = new List<Component>();
    static Dictionary<string, ButtonGroup> groupDic = new Dictionary<string, ButtonGroup>();
    public ButtonGroup()
	{
	
	}

    public static ButtonGroup getGroup(string groupName)
    {
        if (!groupDic.ContainsKey(groupName))
            groupDic[groupName] = new ButtonGroup();
        return groupDic[groupName];
    }


    public void add(Component ponent)
    {
        // Adding the same component twice is ignored, so reset visits each member once.
        if (list.IndexOf(ponent) < 0) list.Add(ponent);
    }

    public void reomve(Component ponent)
    {
        if (list.IndexOf(ponent) < 0) return;
        list.Remove(ponent);
    }
    public void reset()
    {

        Component ponent;
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            ponent = list[i];
            // Only these four types are cleared; other members are kept but left untouched.
            if (ponent is Button)
            {
                (ponent as Button).Selected = false;
            }
            if (ponent is CheckBox)
            {
                (ponent as CheckBox).Selected = false;
            }
            if (ponent is CheckDots)
            {
                (ponent as CheckDots).Selected = false;
            }
            if (ponent is TabButton)
            {
                (ponent as TabButton).Selected = false;
            }
        }

    }
}
