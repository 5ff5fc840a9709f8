/*
 * Static pool of digit icons shared by every NumberSprite, capped at MAX_LIMIT.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/**  
 * @file NumberIconUtils.cs
 * @brief 数字工具
 */
public class NumberIconUtils
{

    private static List<MonoBehaviour> objPoolDic=new List<MonoBehaviour>();
    public const int MAX_LIMIT = 400;

    public static void initPool()
    {
    }

    public static NumberIcon fromPool()
    {
        if (objPoolDic != null && objPoolDic.Count > 0)
        {
            // Returns the first pooled icon without removing it; the caller must call removeOne,
            // as NumberSprite.setNum does.
            return (NumberIcon)objPoolDic[0];
        }

        return null;
    }

    public static void removeOne(MonoBehaviour p)
    {
        if (objPoolDic != null && objPoolDic.Count > 0)
        {
            objPoolDic.Remove(p);
        }
    }

    public static bool returnPool(MonoBehaviour p)
    {
        // Accepts while the count is at most 400, so up to 401 icons are kept; beyond that the
        // object is destroyed and false is returned.
        if (objPoolDic.Count <= MAX_LIMIT)
        {
            objPoolDic.Add(p);
            p.transform.parent = null;
            p.gameObject.SetActive(false);
            return true;
        }
        else
        {
            UnityEngine.Object.Destroy(p.gameObject);
            p = null;
            return false;
        }
    }
}
