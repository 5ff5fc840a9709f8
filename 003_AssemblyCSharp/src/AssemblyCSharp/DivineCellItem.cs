using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One prize of the divination board: its item icon at position; setGray greys a prize that is
	/// already won.
	/// </summary>
	public class DivineCellItem : MonoBehaviour
	{
		public ToolVO _data;
		public Vector2 position;
		public bool isOwn;

		private ToolImage image;

		private ToolImage getImage()
		{
			if (image == null)
			{
				image = UICreate.create<ToolImage>(gameObject);
				image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			}
			return image;
		}

		public void setLocation(int x, int y)
		{
			transform.localPosition = new Vector3(x, y, 0);
			transform.localScale = Vector3.one;
		}

		public void setVo(ToolVO vo, bool isOwn)
		{
			_data = vo;
			this.isOwn = isOwn;
			getImage().Value = vo;
		}

		public void setGray(bool gray)
		{
			getImage().setGray(gray);
		}
	}
}
