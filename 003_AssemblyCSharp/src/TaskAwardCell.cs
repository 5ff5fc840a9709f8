/*
 * List cell that always shows the same 50x50 image; setData ignores the data it receives.
 */
using UnityEngine;

public class TaskAwardCell : ListCell
{
		public TaskAwardCell ()
		{
		}

	private Image img;

	protected override void createChildren ()
	{
		img = UICreate.createImage (gameObject, UrlManager.GetImagesPath ("u11.png"), 0, 0, 50, 50);
	}

	protected override void setData (object data)
	{
	}
}
