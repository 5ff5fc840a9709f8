/*
 * Shows or hides animal avatars for a scene step. With isShow false, ThingUtil.filterList keeps
 * only the step's thingId, the player and the first animal matching cid visible. With isShow true,
 * the filter is cleared and every animal is refreshed and shown playing wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeHideMonster
{
    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;

    private long thingId=0;

    public void start()
    {
        if (!data.isShow)
        {
            ThingUtil.filterList = new ArrayList();
            ThingUtil.filterList.Add(data.thingId);
            ThingUtil.filterList.Add(GlobalVar.player.data.roleId);
            // A null cid skips the lookup, which leaves only two ids in the filter.
            AnimalPlayer monster = data.cid != null ? getMonster(data.cid) : null;
            if (monster != null)
                ThingUtil.filterList.Add(monster.data.roleId);
        }
        else
        { 
            // check does not read filterList when isShow is true, so it still works after the list
            // is cleared here.
            showAll();
            ThingUtil.filterList = null;
        }
        check();
    }

    private void check()
    {
        Dictionary<string, ThingPlayer> dic = ThingUtil.things();
        AnimalPlayer thing;
        foreach (KeyValuePair<string, ThingPlayer> kv in dic)
        {
            thing = kv.Value as AnimalPlayer;
            if (thing != null)
            { 
                // In both modes, animals without an avatar and sceneEffect things are left alone.
                if (thing.avatar != null && thing.data.category != "sceneEffect")
                {
                    if (data.isShow)
                    {
                        thing.avatar.SetActive(true);
                        thing.avatar.animation.Play("wait");
                    }
                    else if (ThingUtil.filterList.IndexOf(thing.data.roleId) >= 0)
                        thing.avatar.SetActive(true);
                    else
                        thing.avatar.SetActive(false);
                }
            }
        }
    }

    private void showAll()
    {
        Dictionary<string, ThingPlayer> dic = ThingUtil.things();
        AnimalPlayer thing;
        foreach (KeyValuePair<string, ThingPlayer> kv in dic)
        {
            thing = kv.Value as AnimalPlayer;
            if (thing != null)
            {
                thing.updateInView(); 
            }
        }
    }

    /// <summary>
    /// Returns the first AnimalPlayer with this cid in the dictionary's enumeration order, or null.
    /// </summary>
    private AnimalPlayer getMonster(string cid)
    {
        Dictionary<string, ThingPlayer> dic = ThingUtil.things();
        AnimalPlayer thing;
        foreach (KeyValuePair<string, ThingPlayer> kv in dic)
        {
            thing = kv.Value as AnimalPlayer;
            if (thing != null && thing.data.cid == cid)
            {
                return thing;
            }
        }
        return null;
    }
}
