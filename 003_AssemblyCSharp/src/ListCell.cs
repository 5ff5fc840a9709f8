/*
 * Base list cell that defers data binding: setValue stores a value and raises a flag, and the next
 * FixedUpdate hands it once to the overridable setData. Start first resets the scale and calls
 * createChildren so subclasses can build their widgets.
 */
using UnityEngine;

/// <summary>
/// 列表格
/// </summary>
public class ListCell : NewBieButton
{
	private Button button;

	public object data;
	public int cellSeqIndex=0; //子项顺序索引

	/// <summary>
	/// 值发生变化
	/// </summary>
	private bool isChange = false;

	public float w;
	public float h;

	public Vector2 bgColliderCenter;//中心点

    public bool isHorizontalPage; //是否横向翻页
	
	private void Start()
	{
		this.gameObject.transform.localScale = Vector3.one;
		createChildren();
	}
	
	protected virtual void createChildren()
	{

	}
	
	public virtual void selected(bool s)
	{
		
	}
	
	protected virtual void setData(object data)
	{
		
	}
	
	/// <summary>
	/// 设置有变化的值
	/// </summary>
	/// <param name="v"></param>
	public void setValue(object v)
	{
		data = v;
		// Several setValue calls before the next fixed step lead to a single setData with the last
		// value.
		this.isChange = true;
	}
	
	private void FixedUpdate()
	{
		if (isChange)
		{
			setData(data);
			isChange = false;
		}
	}

    public virtual void clean()
    { 
    
    }

    public override int width
    {
        get { return (int)w; }
        set { w = value; }
    }

    public override int height
    {
        get { return (int)h; }
        set { h = value; }
    }
}
