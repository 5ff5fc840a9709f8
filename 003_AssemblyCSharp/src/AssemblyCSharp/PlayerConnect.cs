/*
 * Static pass-through from game code to a single PlayerProxy. Each method forwards its arguments
 * to one proxy method, sometimes under a different name. init must be called with the proxy before
 * any other method is used.
 */
using System.Collections;

using AssemblyCSharp;
using UnityEngine;

namespace AssemblyCSharp
{
class PlayerConnect
{
    /// <summary>
    /// Shared by every call, and replaced on each init.
    /// </summary>
    static PlayerProxy proxy;

    public static void init(PlayerProxy p)
    {
        proxy = p;
    }

    static public void sPlayerMove(BlockPlayerMove obj)
    {
        proxy.sPlayerMove(obj);
    }
    static public void sPlayerAttack(AttackVO data)
    {
        proxy.sPlayerAttack(data);
    }

    /// <summary>
    /// Forwards to sPlayerPrepare, not a method named after collecting.
    /// </summary>
    static public void sCollectPrepare(long id)
    {
        proxy.sPlayerPrepare(id);
    }

    static public void sPlayerCollect(long id)
    {
        proxy.sPlayerCollect(id);
    }

    static public void sCollectAction()
    {
        proxy.sCollectAction();
    }

    static public void sCollectInterrupt()
    {
        proxy.sCollectInterrupt();
    }

    static public void sMainSkillList()
    {
        proxy.sShortCutsSkill();
    }
    static public void sMainAllSkillList()
    {
        proxy.sShortCutsAllSkill();
    }

    static public void sSkillIndex(int index)
    {
        proxy.sSkillIndex(index);
    }

    static public void pickUp(int id)
    {
        proxy.pickUp(id);
    }

    /// <summary>
    /// index defaults to -1 when the caller passes only a type.
    /// </summary>
    static public void sUseMedicine(int type, int index = -1)
    {
        proxy.UseMedicine(type,index);
    }

    static public void sPlayerRevive(Hashtable data)
    {
        proxy.sPlayerRevive(data);
    }

    static public void NoTipToday(int flag)
    {
        proxy.NoTipToday(flag);
    }

    static public void AskRushing(long targetID, Vector2 pos)
    {
        proxy.sAskRushing(targetID,pos);
    }
}
}
