/*
 * Tracks timed cooldowns by id and pushes progress to registered listeners. startCoolDown stores a
 * CoolDownVO in coolings and starts a tick callback through TimeManager. Each tick of
 * coolDownRender adds TIME_DELAY to every entry's elapsed time, notifies listeners with the
 * percent and time left, removes finished entries, and stops the tick once none remain. isRunning
 * keeps the callback from being added twice. The clearing methods notify 100 percent before
 * removing entries, and canUse reports whether an id has no entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;
public class CoolDownManager
{
    /// <summary>
    /// Maps an id string to its CoolDownVO.
    /// </summary>
    private Hashtable coolings;

    /// <summary>
    /// Listeners in registration order; the same one may be added more than once.
    /// </summary>
    private List<ICoolDown> registContains;

    private object lessTimeObj;
    /// <summary>
    /// 计时器
    /// </summary>
    private int currentTime;
    /// <summary>
    /// 计时间隔
    /// </summary>
    private int TIME_DELAY = 1;
    //冷却倍速,1为一倍,
    private int _coolSpeed = 1;

    private bool isRunning = false;

    public CoolDownManager()
    {
        coolings = new Hashtable();

        registContains = new List<ICoolDown>();
    }

    private void coolDownRender()
    {
        int tempPercent;
        int tempIndex = 0, tempRemainTime = 0;
        string tempId = null;
        float tempFloat;
         
        foreach (CoolDownVO item in coolings.Values)
        {
            if (item == null) continue;

            item.elapsedTime += TIME_DELAY;

            // Example with totalTime 15: at elapsed 3 the ratio is 0.2, so percent is 20 and 12
            // remains; at elapsed 15 percent reaches 100 and 0 remains.
            tempFloat = item.elapsedTime * 1.0f / item.totalTime;

            tempPercent = (int)(tempFloat * 100);

            // At or past 100 the stored percent is left as it was, but listeners get 100 with 0
            // remaining.
            if (tempPercent >= 100)
            {
                tempPercent = 100;
                tempIndex = 0;
                tempId = item.id;
            }
            else
            {
                item.percent = tempPercent;
                if (item.elapsedTime >= item.totalTime)
                {
                    tempIndex = 0;
                    tempId = item.id;
                }
                else
                {
                    tempIndex = item.totalTime - item.elapsedTime;
                }
            }
            notifyColls(item.id, tempPercent, tempIndex, item.totalTime);
            
        }

        // Every entry that finished in this pass is removed.
        foreach (CoolDownVO item in new ArrayList(coolings.Values))
        {
            // Iterates a copy of the values so removing from coolings does not break the
            // enumeration.
            if (item != null && item.elapsedTime >= item.totalTime) coolings.Remove(item.id);
        }

        if (coolings.Count <= 0)
        {
            stopTimer();
        }
    }

    /// <summary>
    /// 启动计时器
    /// </summary>
    private void startTimer()
    {
       // Registers coolDownRender as a TimeVo.TimeFunc; stopTimer builds an equal delegate for the
       // same method and instance to remove it.
       TimeManager.add(new TimeVo.TimeFunc(coolDownRender));
        isRunning = true;
    }

    private void stopTimer()
    {
       TimeManager.remove(new TimeVo.TimeFunc(coolDownRender));
        isRunning = false;
    }

    /// <summary>
    /// 注册冷却
    /// </summary>
    /// <param name="cool"></param>
    public void registerCoolDown(ICoolDown cool)
    {
        registContains.Add(cool);
    }

    /// <summary>
    /// 移除冷却处理
    /// </summary>
    /// <param name="cool"></param>
    public void removeCoolDown(ICoolDown cool)
    {
        int index = -1;
        for (int i = 0; i < registContains.Count; i++)
        {
            if (registContains[i] == cool)
            {
                index = i;
                break;
            }
        }

        // Remove deletes the first element equal to the found one, which is the one at index.
        if (index >= 0) registContains.Remove(registContains[index]);
    }

    /// <summary>
    /// 开始冷却
    /// </summary>
    /// <param name="id"></param>
    /// <param name="remainTime">剩余时间</param>
    /// <param name="totalTime">总时间</param>
    public void startCoolDown(string id, int remainTime = 0, int lvl = 1, int totalTime = 0)
    {
        CoolDownVO tempVo = new CoolDownVO();
        // An existing entry for the id is reused and overwritten, so restarting a cooldown resets
        // its progress.
        if (coolings.Contains(id)) tempVo = coolings[id] as CoolDownVO;
        else
        {
            tempVo.id = id;
        }

        // A totalTime of 0 or less falls back to getTypeCool, which returns 15.
        if (totalTime <= 0)
            tempVo.totalTime = getTypeCool(id);
        else
        {
            tempVo.totalTime = totalTime;
        }

        // A remainTime above the total does nothing. With defaults (remainTime 0, total 15)
        // elapsed becomes 15 and percent 100, so the entry ends on the next tick; with remainTime
        // 10, elapsed is 5 and percent 33.
        if (tempVo.totalTime > 0 && remainTime <= tempVo.totalTime)
        {
            tempVo.elapsedTime = tempVo.totalTime - remainTime;
            tempVo.totalTime = tempVo.totalTime;
            float tempFloat = tempVo.elapsedTime * 1.0f / tempVo.totalTime;
            tempVo.percent = (int)(tempFloat * 100);
            if (tempVo.percent > 100) tempVo.percent = 100;

            coolings[id] = tempVo;
            // Listeners get the caller's totalTime argument, which is 0 when defaulted, not the
            // resolved total.
            notifyColls(id, tempVo.percent, remainTime, totalTime);
            if (!isRunning) startTimer();
        }
    }

    /// <summary>
    /// 通过类型清除冷却计时
    /// </summary>
    /// <param name="type"></param>
    public void clearCoolByKind(int type = 0, List<string> exceptId = null)
    {
        // The type argument is not read; every entry whose id is not in exceptId is cleared.
        foreach (CoolDownVO item in new ArrayList(coolings.Values))
        {
            if (exceptId == null || exceptId.IndexOf(item.id) == -1)
            {
                notifyColls(item.id, 100);
                coolings.Remove(item.id);
            }
        }
    }

    public void clearCoolByID(string id)
    {
        // Listeners are notified even when the id has no entry.
        notifyColls(id, 100);
        coolings.Remove(id);
    }

    /// <summary>
    /// 通知冷却信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="percent"></param>
    private void notifyColls(string id, int percent, int remainTime = 0, int totalTime = 0)
    {
        for (int i = 0; i < registContains.Count; i++)
        {
            registContains[i].notifyCooling(id, percent, remainTime, totalTime);
        }
    }

    /// <summary>
    /// 获取类型时间
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int getTypeCool(string id)
    {
        //技能CD时间
        int cool = 15;
        return cool;
    }
    /// <summary>
    /// 冷却倍速
    /// </summary>
    /// <returns></returns>
    public int coolSpeed
    {
        get { return _coolSpeed; }
        set
        {
            _coolSpeed = value;
        }
    }
 

    private int getKind(int id)
    {
        return id;
    }

    /// <summary>
    /// 是否可以使用
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool canUse(string id)
    {
        // The Hashtable indexer returns null for a missing key, so an id never started or already
        // finished can be used.
        return coolings[id] == null;
    }
}

/// <summary>
/// 冷却VO
/// </summary>
public class CoolDownVO
{
    /// <summary>
    /// 物品(技能)ID
    /// </summary>
    public string id = null;
    /// <summary>
    /// 已经过去的时间
    /// </summary>
    public int elapsedTime = 0;
    /// <summary>
    /// 总时间
    /// </summary>
    public int totalTime = 0;
    /// <summary>
    /// 百分比
    /// </summary>
    public int percent = 0;
}
