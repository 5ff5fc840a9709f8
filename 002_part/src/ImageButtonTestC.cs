public class ImageButtonTestC : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Sprite to adjust. Will use the one on this object if none was specified.
    /// </summary>

    public UISprite target;

    /// <summary>
    /// Sprite name used for the "normal" state.
    /// </summary>

    public string normalSprite;

    /// <summary>
    /// Sprite name used for the "hover" (mouse is hovering) state.
    /// </summary>

    public string hoverSprite;

    /// <summary>
    /// Sprite name used for the "pressed" state.
    /// </summary>

    public string pressedSprite;
    public ImageButtonTestC()
    {
    }
    void Start()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
    }

    void OnHover(bool isOver)
    {
        if (target != null) target.spriteName = isOver ? hoverSprite : normalSprite;
    }

    void OnPress(bool pressed)
    {
        if (target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
    }
}
