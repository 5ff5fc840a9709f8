/*
 * Pairs a display label with an arbitrary data value for one combo box entry; toString returns the
 * label.
 */
using UnityEngine;

public class ComboBoxItem{
	
	private string _label;
	private object _data;
	public ComboBoxItem(string str,object v)
	{
		_label=str;
		_data=v;
	}
	public string label
	{
		get{
			return _label;
		}
		set{
			_label=value;
		}
	}
	
	public object data
	{
		get{
			return _data;
		}
		set{
			_data=value;
		}
	}
	public string toString()
	{
		return _label;
	}
}
