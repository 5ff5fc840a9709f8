/*
 * Extends LockImage with an itemFrom string, readable and writable, and a write-only dragAble flag
 * stored in _dragable; its createChildren and SetValue overrides only call the base.
 */
using UnityEngine;
/**
 * 是否可以在背包和各个面板之间拖拽的图片
 * 创建日期：121208
 * **/
public class DragAbleImage : LockImage, IDragAbleImage
{
    private string _itemFrom = "";  //标识是哪里的道具 必须setvariable 之后设置
    private bool _dragable = true; //是否能被拖出去
    public DragAbleImage(){
       
    }

    protected override void createChildren()
    {
        base.createChildren();
    }

    protected override void SetValue(IToolVO data)
    {
        base.SetValue(data);
    }

    public string itemFrom
    {
        get { return _itemFrom; }
        set { _itemFrom = value; }
    }


    public bool dragAble
    {
        set { _dragable = value; }
    }
}
