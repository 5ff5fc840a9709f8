/*
 * Shows the couple dungeon's time left and revives left in two labels built in Awake. setData
 * rewrites both from a Proto50400903 reply, and the static instance gives callers the live panel.
 */
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	/// <summary>
	/// Couple dungeon info: time left and revives left.
	/// </summary>
	public class CoupleInfoPanel : MonoBehaviour
	{
		public static CoupleInfoPanel instance;

		private UILabel lblLeftTime;
		private UILabel lblRevive;

		void Awake()
		{
			instance = this;
			lblLeftTime = UICreate.createLabel(gameObject, LanUtil.getValue("102303"), -81, 79, 200, 30, 20);
			lblRevive = UICreate.createLabel(gameObject, LanUtil.getValue("102302"), -81, 51, 200, 30, 20);
		}

		public void setData(Proto50400903 data)
		{
			// left_sec is split into zero-padded minutes and seconds: 125 shows as 02:05.
			lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0:D2}:{1:D2}", data.left_sec / 60, data.left_sec % 60);
			lblRevive.text = LanUtil.getValue("102302") + string.Format("{0}/{1}", data.left_relive, data.total_relive);
		}

		void OnDestroy()
		{
			if (instance == this) instance = null;
		}
	}
}
