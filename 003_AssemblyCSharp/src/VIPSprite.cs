/*
 * Shows a VIP badge: Start adds a UISprite using the size and depth given earlier through SetSize
 * and setDepth, plus a NumberImage child that prints the level with a prefix. Level 0 shows only
 * the plain sprite; any other level shows the second sprite and the number. SetType changes the
 * level later and moves the sprite vertically depending on whether it sits in the player info
 * window.
 */
using UnityEngine;
using AssemblyCSharp;

public class VIPSprite : MonoBehaviour
{
    private UISprite vipSprite;//vip尾巴
    private int width, height;
    private int _depth = 2;
    public int type = 0;

    private NumberImage typeNum;

    void Start()
    {
        vipSprite = gameObject.AddComponent<UISprite>();
        vipSprite.atlas = MyUISettings.atlas2;
        vipSprite.depth = _depth;
        vipSprite.name = "vipSprite";
        vipSprite.SetDimensions(width, height);

        // The raw value is folded into a level: the remainder by 100, plus 1 from 100 upward. For
        // example, 5 stays 5, 100 becomes 1 and 105 becomes 6.
        type = type % 100 + ((type < 100) ? 0 : 1);

        typeNum = UICreate.create<NumberImage>(vipSprite.gameObject, -6f, -15f, 0);
        typeNum._depth = _depth + 2;
        typeNum.name = "typeNum";
        typeNum.numWidth = 11;
        typeNum.prefix = "v-";
        typeNum.gameObject.SetActive(false);

        if (type == 0)
            vipSprite.spriteName = "vip0";
        else
        {
            vipSprite.spriteName = "vip1";
            typeNum.gameObject.SetActive(true);

            typeNum.setNum(type, "");
        }
    }

    public void SetSize(int w, int h)
    {
        width = w;
        height = h;
    }

    public void setDepth(int d)
    {
        _depth = d;
    }

    public void SetType(int vipType,bool isPlayerInfoWindow = false)
    {
        type = vipType % 100 + ((vipType < 100) ? 0 : 1);

        // Before Start has run, vipSprite is null, so a level of 0 returns here without changes.
        if (type == 0)
        {
            if (vipSprite == null)
                return;
            vipSprite.spriteName = "vip0";

            if (!isPlayerInfoWindow)
            {
                vipSprite.transform.localPosition = new Vector3(vipSprite.transform.localPosition.x, -68f, 0);
            }
            else
            {
                vipSprite.transform.localPosition = new Vector3(vipSprite.transform.localPosition.x, -75f, 0);
            }

            if (typeNum != null)
            {
                typeNum.gameObject.SetActive(false);
            }
        }
        else
        {
            // A nonzero level changes the display only after Start has created typeNum.
            if (typeNum != null)
            {
                vipSprite.spriteName = "vip1";

                if (!isPlayerInfoWindow)
                {
                    vipSprite.transform.localPosition = new Vector3(vipSprite.transform.localPosition.x, -60f, 0);
                }
                else
                {
                    vipSprite.transform.localPosition = new Vector3(vipSprite.transform.localPosition.x, -66f, 0);
                }
                typeNum.gameObject.SetActive(true);

                typeNum.setNum(type, "");
            }
        }

        if (vipSprite)
        {
            vipSprite.MakePixelPerfect();
        }
    }
}
