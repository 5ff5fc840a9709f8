/*
 * Multi-line variant of TextInput: after the base build it anchors background and label top-left,
 * turns on multi-line text and moves the label to (padding, -8).
 */
using UnityEngine;

/// <summary>
/// 多行文本编辑控件
/// </summary>
public class TextArea : TextInput
{
    protected override void createChildren()
    {
        base.createChildren();
        bg.pivot = UIWidget.Pivot.TopLeft;
        label.pivot = UIWidget.Pivot.TopLeft;
        label.transform.localPosition = new Vector3(padding, -8, 0);
        label.multiLine = true;
        label.supportEncoding = false;
    }
}
