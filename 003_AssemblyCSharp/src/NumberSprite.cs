/*
 * Shows a non-negative integer as a row of digit icons, taken from the NumberIconUtils pool or
 * newly created, and hands them back through returnPool. A value set before Start is held in num
 * and drawn once Start has recorded the base position.
 */
using System;
using UnityEngine;

/**  
 * @file NumberSprite.cs
 * @brief 独立的数字图集
 */
public class NumberSprite : MonoBehaviour
{
    int count = 0;
    Vector3 location;
    public Vector3 scale = Vector3.one;
    public int numWidth = 20;

    int w;
    int h;
    private int num = -1;

    private bool isCreate = false;

    /// <summary>
    /// 数字起始帧头部
    /// </summary>
    public string prefix="";


	// Use this for initialization
	void Start () {
        // location is the base position that setNum offsets from.
        location = transform.localPosition;

        isCreate = true;
        if (num != -1)
        {
            setNum(num);
            num = -1;
        }
	}

    private int _depth=3;

    public void setNum(int n)
    {
        try
        {
            count = 0;

            if (!isCreate || transform == null || this.gameObject == null)
            {
                num = n;
                return;
            }

            gameObject.transform.localScale = this.scale;
            // Digits are placed right to left from the least significant: with numWidth 20, 123
            // puts 3 at x 0, 2 at -20 and 1 at -40. A value of 0 or less places no icon.
            while (n > 0)
            {
                // The sprite name is prefix followed by the digit.
                String st = prefix + (n % 10);
                NumberIcon icon;
                //从池里拿
                icon = NumberIconUtils.fromPool();
                if (icon == null)
                {
                    icon = UICreate.create<NumberIcon>(gameObject, 0, 0);
                }
                else
                {
                    NumberIconUtils.removeOne(icon);
                    icon.transform.parent = gameObject.transform;
                }
                if (w != 0 && h != 0) icon.SetSize(w, h);
                icon.spriteName(st, MyUISettings.number);
                icon.gameObject.SetActive(true);
                icon.setLocation(-numWidth * count, 0, 0);
                icon.SetDepth(_depth);
                icon.transform.localScale = Vector3.one;
                n /= 10;
                count++;
            }
            // The container then moves right by numWidth times one less than the digit count, +40
            // for 123, so the first digit sits at location.x. One digit shifts by 10, and no
            // digits (count 0) shifts by -numWidth.
            if (count == 1)
            {
                transform.localPosition = new Vector3(location.x + 10, location.y, location.z);
            }
            else {
                transform.localPosition = new Vector3(location.x + numWidth * (count - 1), location.y, location.z);
            }
        }
        catch (Exception e)
        {
            DebugManager.LogError(e);
            OutLog.Log(new object[] { "error" + e });
        }
    }

    public void setLocation(int x, int y, int z)
    {
        transform.localPosition = new Vector3(x, y, z);
        location = transform.localPosition;
    }

    public void SetSize(int w, int h)
    {
        this.w = w;
        this.h = h;
    }

    public void returnPool()
    {
        int i = 0;
        // Returning an icon clears its parent, so the next child moves into slot i and i stays. A
        // rejected icon is destroyed only at frame end and is still a child, so i advances. Icons
        // without a sprite are left in place.
        while(i<gameObject.transform.childCount)
        {
            NumberIcon icon = gameObject.transform.GetChild(i).GetComponent<NumberIcon>();
            if (icon != null)
            {
                string spName = icon.spName;
                if (spName == string.Empty)
                {
                    i++;
                }
                else
                {
                    if (!NumberIconUtils.returnPool(icon))
                    {
                        i++;
                    }
                }
            }
            else { i++; }
        }
    }

    public bool IsCreate
    {
        get {
            return isCreate;
        }
    }

    public void SetDepth(int d)
    {
        _depth=d;
    }
}
