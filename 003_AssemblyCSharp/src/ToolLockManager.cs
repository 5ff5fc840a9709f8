/*
 * Routes lock and unlock requests for item slots to registered IToolLock windows. A window
 * registered with a nonzero packType owns that type, one per type, and a later registration
 * replaces it; with packType 0 it joins a set of extra windows. addLock sends each request to the
 * owner of the given type, if any, and then to every extra window.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class ToolLockManager
{
    /// <summary>
    /// 包裹锁
    /// </summary>
    private Dictionary<int, IToolLock> locks;
    //其他
    private Hashtable others;

    public ToolLockManager()
    {
        locks = new Dictionary<int, IToolLock>();
        others = new Hashtable();
    }

    /// <summary>
    /// 注册拖拽锁
    /// </summary>
    /// <param name="lockWindow"></param>
    public void registerLock(IToolLock lockWindow,int packType=0)
    {
        //判断类型是否已存在
        if (packType != 0)
        {
            locks[packType] = lockWindow;
        }
        else
        {
            // The Hashtable is keyed by the window itself, so registering one twice keeps one
            // entry.
            if (!others.Contains(lockWindow)) others.Add(lockWindow, lockWindow);
        }
    }

    /// <summary>
    /// 移除拖拽锁
    /// </summary>
    /// <param name="lockWindow"></param>
    public void removeLock(IToolLock lockWindow)
    {
        // Extra windows are checked first; otherwise the first type key mapped to this window is
        // removed.
        if (others.Contains(lockWindow))
        {
            others.Remove(lockWindow);
        }
        else
        {
            int index = -1;
            foreach (int temp in locks.Keys)
            {
                if (locks[temp] == lockWindow)
                {
                    index = temp;
                    break;
                }
            }

            if (index >= 0)
            {
                locks.Remove(index);
            }
        }
    }

    /// <summary>
    /// 锁定
    /// </summary>
    /// <param name="index"></param>
    /// <param name="packType"></param>
    public void addLock(int index, bool isLock, int packType)
    {
        //接受到空,则不进行锁定
        if (index < 0) return;
        IToolLock currintLockManager;
        // TryGetValue leaves the lock null when no window owns packType, including packType 0,
        // which is never stored as a key.
        locks.TryGetValue(packType, out currintLockManager);
        if (currintLockManager != null)
        {
            currintLockManager.toolLock(index, isLock);
        }

        foreach (IToolLock lockVo in others.Values)
        {
                if (lockVo != null)
                {
                    lockVo.toolLock(index, isLock);
                }
        }
    }
}
