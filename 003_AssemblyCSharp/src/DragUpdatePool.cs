/*
 * Keeps, for each item id, the list of icons that show that item. It refreshes them in batches.
 * addItem and delItem register and unregister icons. addUpdateList queues ids that have changed.
 * doUpdate copies counts, pack type and index from PackListUtil's current data into every icon
 * registered for each queued id, redraws each icon and then starts a new queue. A single shared
 * instance comes from getInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragUpdatePool
{

    private Hashtable pool;
    private List<IToolImage> tmpArray;
    private IToolImage tmpItem;
    private List<string> updateList;

    private static DragUpdatePool instance;
    public DragUpdatePool()
    {
        pool = new Hashtable();
        updateList = new List<string>();
    }

    public void addItem(string id, IToolImage item)
    {
        tmpArray = pool[id] as List<IToolImage>;
        // A missing or empty list is replaced by a new one.
        if (tmpArray == null || tmpArray.Count <= 0)
        {
            tmpArray = new List<IToolImage>();
            pool[id] = tmpArray;
        }
        // The same icon is never registered twice under one id.
        if (tmpArray.IndexOf(item) == -1)
            tmpArray.Add(item);
    }

    public void delItem(string id, IToolImage item)
    {
        tmpArray = pool[id] as List<IToolImage>;
        if (tmpArray == null || tmpArray.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < tmpArray.Count; i++)
        {
            if (tmpArray[i] == item)
            {
                // The index steps back so the element that shifted into slot i is checked too.
                tmpArray.RemoveAt(i); i--;
            }
        }
    }

    public void addUpdateList(string id)
    {
        // Ids are not de-duplicated, so an id queued twice is refreshed twice.
        updateList.Add(id);
    }
    public void doUpdate()
    {
        if (updateList == null || updateList.Count <= 0)
            return;
        object packInfo = new object();
        PackInfoVO info;
        for (int i = 0; i < updateList.Count; i++)
        {
            string modelID = updateList[i];
            tmpArray = pool[modelID] as List<IToolImage>;
            // Ids with no registered icons, or with no current data from PackListUtil, are
            // skipped.
            if (tmpArray == null || tmpArray.Count <= 0)
            {
                continue;
            }
            info = PackListUtil.getInstance().getDragInfoVO(modelID);
            if (info == null)
            {
                continue;
            }
            int len = tmpArray.Count;
            IToolImage item;
            for (int j = 0; j < len; j++)
            {
                item = tmpArray[j];
                if (item == null || item.Value == null)
                {
                    continue;
                }
                item.Value.counts = info.counts;
                item.Value.packType = info.packType;
                item.Value.index = info.index;
                item.UpdateImage();
            }
        }
        packInfo = null;
        // A fresh list replaces the queue, so ids queued after this call wait for the next
        // doUpdate.
        updateList = new List<string>();
    }

    public static DragUpdatePool getInstance()
    {
        if (instance == null)
            instance = new DragUpdatePool();
        return instance;
    }
}
