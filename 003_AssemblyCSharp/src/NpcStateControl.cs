/*
 * Singleton mapping NPC ids to states in a Hashtable and calling notifiNPC after each add, remove
 * or update. notifiAllNPC replays every stored pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using AssemblyCSharp;

public class NpcStateControl
{
    private static NpcStateControl instance;

    private Hashtable npcStateMap;

    public NpcStateControl()
    {
        this.npcStateMap = new Hashtable();
    }

    public static NpcStateControl getInstance()
    {
        if (instance == null)
            instance = new NpcStateControl();
        return instance;
    }

    public void addNPCState(int npcID, int state)
    {

        // Hashtable.Add throws if npcID is already present; updateNPCState overwrites instead.
        this.npcStateMap.Add(npcID, state);
        notifiNPC(npcID, state);
    }
    public void delNPCState(int npcID,int state)
    {
        
        // The state argument is not used; removal always notifies with state 0.
        this.npcStateMap.Remove(npcID);
        notifiNPC(npcID, 0);
    }
    public void updateNPCState(int npcID,int state)
    {

        this.npcStateMap[npcID] = state;
        notifiNPC(npcID, state);
    }

    public void notifiAllNPC() 
    {
        foreach (DictionaryEntry item in npcStateMap)
        {
            // Keys and values are boxed objects, so they go through a string and int.Parse.
            notifiNPC(int.Parse(item.Key + ""), int.Parse(item.Value + ""));
        }
    }

    public void notifiNPC(int npcID, int state)
    {
        AnimalPlayer animal = null;
        if (animal == null) return;
    }

    public void removeAllTaskSign(AnimalPlayer animal)
    {
        
    }

}
