/*
 * Static pools of NGUI labels, sprites and buttons: each get method takes the first pooled item if
 * there is one, moves it under the given parent, copies the parent's layer and activates it, and
 * otherwise creates a new one through UICreate.createGameObject. All state is static and shared by
 * every caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPool
{
    static List<UILabel> labelPool = new List<UILabel>();
    static List<UISprite> spritePool = new List<UISprite>();
    static List<Button> btnPool = new List<Button>();


    static UILabel tempLabel;
    static UISprite tempSprite;
    static Button tempBtn;
    static BoxCollider tempBc;
    static UIEventListener tempEvent;

    static GameObject parert;

    /// <summary>
    /// Creates the holder object only once; repeat calls keep the existing one.
    /// </summary>
    public static void init()
    {
        if (parert == null)
        {
            parert = new GameObject("uiPool");
        }
    }

    public static void retrunUILabel(UILabel label)
    {

    }

    public static UILabel getUILabel(GameObject p, int x = 0, int y = 0)
    {
        // A reused label keeps its previous local position, because x and y are used only when a
        // new object is created; its alignment is reset to Left.
        if (labelPool.Count > 0)
        {
            tempLabel = labelPool[0];
            labelPool.RemoveAt(0);
            tempLabel.transform.parent = p.transform;
            tempLabel.alignment = NGUIText.Alignment.Left;
            tempLabel.gameObject.layer = p.layer;
            tempLabel.gameObject.SetActive(true);
			return tempLabel;
        }
        else
        {
            return UICreate.createGameObject(p, x, y, 0).AddComponent<UILabel>();
        }
    }

    public static void retrunUISprite(UISprite sprite)
    {

    }

    public static UISprite getUISprite(GameObject p, float x = 0, float y = 0)
    {
        if (spritePool.Count > 0)
        {
            tempSprite = spritePool[0];
            spritePool.RemoveAt(0);
            tempSprite.transform.parent = p.transform;
            tempSprite.gameObject.layer = p.layer;
            tempSprite.gameObject.SetActive(true);
            // Unlike labels, reused sprites are moved to (x, y) at z 0.
            tempSprite.gameObject.transform.localPosition = new Vector3(x, y, 0);
            return tempSprite;
        }
        else
        {
            return UICreate.createGameObject(p, x, y, 0).AddComponent<UISprite>();
        }
    }

    public static void retrunButton(Button btn)
    {

    }

    public static Button getButton(GameObject p, float x = 0, float y = 0)
    {
        if (btnPool.Count > 0)
        {
            tempBtn = btnPool[0];
            btnPool.RemoveAt(0);
            tempBtn.transform.parent = p.transform;
            tempBtn.gameObject.layer = p.layer;
            // Reused buttons get unit scale but keep their previous local position.
            tempBtn.gameObject.transform.localScale = Vector3.one;
            tempBtn.gameObject.SetActive(true);
            return tempBtn;
        }
        else
        {
            return UICreate.createGameObject(p, x, y, 0).AddComponent<Button>();
        }
    }

}
