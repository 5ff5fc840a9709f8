/*
 * Keeps static per-type lists of MonoBehaviour instances for reuse. A type must be registered with
 * initTypePool before returnToPool accepts its instances. getFromPool only reads the first entry
 * without removing it, so taking an instance out also needs removeOne.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//保持单进程
public class PoolManager
{
    //池字典
    private static Dictionary<Type, List<MonoBehaviour>> objPoolDic = new Dictionary<Type, List<MonoBehaviour>>();
    //每种类型的对象最大允许数量
    public static Dictionary<Type, int> maxDic = new Dictionary<Type, int>();
	//初始化 池
    public static void initTypePool<T>(int maxCount = 60)
    {
        Type type = typeof(T);
        // Registering a type a second time keeps the first maxCount and the existing list.
        if (!maxDic.ContainsKey(type))
        {
            maxDic.Add(type, maxCount);
            objPoolDic.Add(type, new List<MonoBehaviour>());
        }
    }

	//返回第一个池中实例
    public static T getFromPool<T>() where T:MonoBehaviour
    {
        Type type = typeof(T);
        if (objPoolDic.ContainsKey(type))
        {
            List<MonoBehaviour> objList = objPoolDic[type];
            if (objList != null && objList.Count > 0)
            {
                // The instance stays in the list; calling again returns the same object.
                return  (T)objList[0];
            }
        }
        return null;
    }
	//移除某元素
    public static void removeOne<T>(MonoBehaviour p)
    {
        Type type = typeof(T);
        if (objPoolDic.ContainsKey(type))
        {
            List<MonoBehaviour> objList = objPoolDic[type];
            if (objList != null && objList.Count > 0)
            {
                objList.Remove(p);
            }
        }
    }

	//添加 最大 maxCount个实例
    public static bool returnToPool<T>(MonoBehaviour p)
    {
        Type type = typeof(T);
        // An unregistered type or a null instance returns false.
        if (objPoolDic.ContainsKey(type)&&p!=null)
        {
            List<MonoBehaviour> objList = objPoolDic[type];
            // Adding is allowed while the count is at or below the maximum, so with the default 60
            // the list can reach 61 entries.
            if (objList.Count <= maxDic[type])
            {
                objList.Add(p);
                return true;
            }
        }
        return false;
    }
	//清空某类型池
    public static void clearByType<T>()
    {
        Type type = typeof(T);
        if (objPoolDic.ContainsKey(type))
        {
            List<MonoBehaviour> objList = objPoolDic[type];
            // Registration and maximum are kept, so the type can be refilled without calling
            // initTypePool again.
            objList.Clear();
            objPoolDic[type] = objList;
        }
    }

	//返回某类型池的数量
    public static int countByType<T>()
    {
        Type type = typeof(T);
        if (objPoolDic.ContainsKey(type))
        {
            List<MonoBehaviour> objList = objPoolDic[type];
            return objList.Count;
        }
        // -1 marks a type never registered, distinct from an empty registered pool's 0.
        return -1;
    }
}
