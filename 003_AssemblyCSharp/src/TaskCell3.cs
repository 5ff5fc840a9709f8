/*
 * Shows a task title under localized default labels and stays hidden until data is given. setValue
 * only updates the title; called before Start it just stores the data, which Start then applies.
 */
using UnityEngine;

public class TaskCell3 : MonoBehaviour
{
		public TaskCell3 ()
		{
		}

	//任务标题
	private UILabel lblTitle;
	//任务描述
	private UILabel lblDesc;
	//数据
	private TaskVO data;

	void Start ()
	{		
		lblTitle = UICreate.createLabel (gameObject, LanUtil.getValue (110404), 0, 0);
		lblDesc = UICreate.createLabel (gameObject, LanUtil.getValue (110405), 20, -20);		
		if (data != null) {			
			setValue (data);
		} else {			
			gameObject.SetActive (false);
		}
	}

	public void setValue (TaskVO data)
	{
		this.data = data;
		gameObject.SetActive (true);
		if (lblTitle != null) {
			lblTitle.text = data.name;
		}
	}
}
