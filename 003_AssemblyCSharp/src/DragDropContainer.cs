/*
 * Holds the kind of dragged item this drop target accepts.
 */
using UnityEngine;

/**  
 * @file DragDropContainer.cs
 * @brief 放置操作代理
 */
public class DragDropContainer:MonoBehaviour
{
    private string _thisContainerThing;
    /// <summary>
    /// 是哪种类型可以往容器放置
    /// </summary>
    public string thisContainerThing
    {
        get
        {
            return _thisContainerThing;
        }
        set
        {
            // Null is ignored, so once set the value cannot be cleared.
            if (value != null)
            {
                _thisContainerThing = value;
            }
        }
    }
}
