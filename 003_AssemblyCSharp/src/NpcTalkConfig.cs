/*
 * Holds in a static field the id of the NPC being talked to.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class NpcTalkConfig
{
    //对话的npcid
    public static int selectNpcId;
}
