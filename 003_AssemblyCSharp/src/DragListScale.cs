/*
 * Fits an NGUI panel to the screen. Start takes the screen height (vertical) or width (horizontal)
 * as the reference size, then schedules SetPanel. SetPanel detaches the parent and the first
 * child, makes the scale uniform, reattaches them and scales the panel's clip width. The object
 * must carry a UIPanel, or SetPanel fails.
 */
using UnityEngine;

public class DragListScale : MonoBehaviour
{
    public enum ScreenDirection
    {
        horizontal = 0,
        vertical = 1
    };

    private Transform parent;//父
    private Transform child;//子
    private float ScaleSize;

    private float rateX;
    private float rateY;
    private UIPanel PanelScript;

    public ScreenDirection screenDirection = ScreenDirection.vertical;
    public float size = 1f;

    void Start()
    {
        if (screenDirection == ScreenDirection.vertical)
        {
            size = Screen.height;
        }
        else
        {
            size = Screen.width;
        }
        // Invoke calls SetPanel by name after 0.1 seconds, so renaming the method silently breaks
        // this call.
        Invoke("SetPanel", 0.1f);
    }

    public void SetPanel()
    {
        parent = this.transform.parent;
        if (this.transform.childCount > 0)
        {
            // Only the first child is detached; any other children keep scaling with this
            // transform.
            child = this.transform.GetChild(0);
        }

        PanelScript = GetComponent<UIPanel>();

        PanelScript.depth = PopupUtil.getNewDepth();

        //解除父子关系 目的--在当做parent的scale = 0 时  清空scale 避免误差
        this.transform.parent = null;
        if (child != null)
            child.parent = null;

        //-----Screen 竖版计算-------
        if (screenDirection == ScreenDirection.vertical)
        {
            // In vertical mode size is the screen height, so a 720x1280 screen gives rateX =
            // 0.5625 and the clip width shrinks by that factor while the height stays.
            rateX = Screen.width / size;
            rateY = 1;
            // Vertical mode copies the y scale to all axes, horizontal mode copies the x scale.
            ScaleSize = this.transform.localScale.y;
        }
        else if (screenDirection == ScreenDirection.horizontal)
        {
            rateX = 1;
            rateY = 1;
            ScaleSize = this.transform.localScale.x;
        }
        //---scale 变化-------
        this.transform.localScale = new Vector4(ScaleSize, ScaleSize, ScaleSize, ScaleSize);

        //恢复父子关系 目的--做完scale 调整后  回复父子关系 保持模态框原来内容的相对位置不变
        this.transform.parent = parent;
        if (child != null)
            child.parent = this.transform;

        //动态调settings改后对应的clipRange 
        PanelScript.clipRange = new Vector4(PanelScript.clipRange.x, PanelScript.clipRange.y, PanelScript.clipRange.z * rateX, PanelScript.clipRange.w * rateY);

    }



}
