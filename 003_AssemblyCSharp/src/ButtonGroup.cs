/*
 * Keeps named groups in a static dictionary; a group is created on first request and is never
 * removed. Each group holds a list of members with no duplicates. reset clears Selected on members
 * that are a Button, CheckBox, CheckDots or TabButton and ignores any other type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// button按钮组选择状态
/// </summary>
public class ButtonGroup
{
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


    public void add(Component component)
    {
        if (list.IndexOf(component) < 0) list.Add(component);
    }

    public void reomve(Component component)
    {
        if (list.IndexOf(component) < 0) return;
        list.Remove(component);
    }
    public void reset()
    {

        Component component;
        int count = list.Count;
        // The count is read once; the Selected setters shown here do not add to or remove from the
        // list.
        for (int i = 0; i < count; i++)
        {
            component = list[i];
            if (component is Button)
            {
                (component as Button).Selected = false;
            }
            if (component is CheckBox)
            {
                (component as CheckBox).Selected = false;
            }
            if (component is CheckDots)
            {
                (component as CheckDots).Selected = false;
            }
            if (component is TabButton)
            {
                (component as TabButton).Selected = false;
            }
        }

    }
}
