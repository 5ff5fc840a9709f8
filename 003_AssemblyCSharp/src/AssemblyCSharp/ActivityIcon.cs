/*
 * Shows a count badge over a button. setNumData creates the background sprite and centred label on
 * its first call, then shows them when the count is positive and hides them otherwise. clean
 * destroys both, so the next setNumData call builds them again.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ActivityIcon : NewBieButton {

		protected UISprite bg;
		protected UILabel numLabel;
		public int Count = 0;

		public void setNumData(int num = 0)
		{
			Count =	num; 
			
			if(bg == null)
			{
				bg = UICreate.createUISprite(gameObject,"numBg",23f,23f);
				bg.SetDimensions(25,25);
				bg.depth = 1;
			}
			if(numLabel == null)
			{
				numLabel =UICreate.createLabel(gameObject,"",22,23);
				numLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				numLabel.alignment = NGUIText.Alignment.Center;
				numLabel.pivot = UIWidget.Pivot.Center;
				numLabel.transform.localPosition = new Vector3(22,23,0);
				numLabel.depth = 2;
				numLabel.SetDimensions(20,20);
				numLabel.text = num.ToString();
			}
			
			if(num > 0)
			{
				// Count keeps the raw value, and only the displayed text is capped: a count of 150
				// shows as 99.
				num = num > 99 ? 99 : num;
				numLabel.text = (num).ToString();
				bg.gameObject.SetActive(true);
				numLabel.gameObject.SetActive(true);
			}
			else
			{
				bg.gameObject.SetActive(false);
				numLabel.gameObject.SetActive(false);
			}
		}

		public int NotinNum
		{
			get { return _notiNum; }
		}

		protected int _notiNum = 0;

		protected void clean ()
		{
			if (bg != null) {
				Destroy (bg.gameObject);
				bg = null;
			}
			if (numLabel != null) {
				Destroy (numLabel.gameObject);
				numLabel = null;
			}
		}
	}
}
