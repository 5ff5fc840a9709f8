/*
 * Swaps a target sprite's name between a normal, a hover and a pressed name in response to NGUI
 * hover and press messages. If no target is assigned, the first UISprite in the children is used.
 */
using UnityEngine;

public class ImageButtonTest : MonoBehaviour
{

    public UISprite target;

    public string normalSprite;

    public string hoverSprite;

    public string pressedSprite;
	// Use this for initialization
	void Start () {
	    if(target==null) target=GetComponentInChildren<UISprite>();
	}
	
    void OnHover(bool isOver)
    {
        if(target != null)
        {
            target.spriteName=isOver ? hoverSprite : normalSprite;
        }
    }

    void OnPress(bool pressed)
    {
        if(target !=null)
        {
            // Release always restores the normal sprite, even while the pointer is still over the
            // object.
            target.spriteName=pressed ? pressedSprite : normalSprite;
        }
    }
}
