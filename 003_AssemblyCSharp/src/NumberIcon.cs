/*
 * One digit sprite whose UISprite child is created on the first spriteName call, using the given
 * atlas; size, depth and position are set through small setters.
 */
using UnityEngine;

/**  
 * @file NumberIcon.cs
 * @brief 数字图标
 */
public class NumberIcon : MonoBehaviour
{

    private UISprite sp;
    private int w;
    private int h;

	// Use this for initialization
	void Start () {
	
	}

    private int _depth = 3;

    public void spriteName(string value,UIAtlas atlas)
    {
        if (sp == null)
        {

            sp = UICreate.createUISprite(gameObject, value, 0, 0, null, atlas);
            sp.transform.localScale = Vector3.one;
            // _depth is applied only here at creation; a later SetDepth does not change an
            // existing sprite.
            sp.depth = _depth;
        }

        sp.spriteName = value;
        sp.MakePixelPerfect();
        // A size from SetSize overrides the pixel-perfect size, so SetSize must come before
        // spriteName to take effect.
        if (w != 0 && h != 0) sp.SetDimensions(w, h);
    }

    public void SetSize(int w, int h)
    {
        this.w = w;
        this.h = h;
    }

    public void setLocation(int x, int y, int z)
    {
        transform.localPosition = new Vector3(x, y, z);
    }

    public string spName
    {
        get { if (sp) return sp.spriteName; else return string.Empty; }
    }

    public void SetDepth(int d)
    {
        _depth=d;
    }
}
