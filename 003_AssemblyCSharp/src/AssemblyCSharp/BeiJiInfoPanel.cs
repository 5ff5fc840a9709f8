using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	/// <summary>
	/// BeiJi dungeon info: the wave (current of total), monsters left and revives left. lastBo is
	/// the last wave shown; FuBenProxy sets it to -1 when the fifth wave is finished.
	/// </summary>
	public class BeiJiInfoPanel : MonoBehaviour
	{
		public static BeiJiInfoPanel instance;

		public int lastBo = -1;

		private UILabel lblBo;
		private UILabel lblMonster;
		private UILabel lblRevive;

		void Awake()
		{
			instance = this;
			lblBo = UICreate.createLabel(gameObject, "", -81, 79, 200, 30, 20);
			lblMonster = UICreate.createLabel(gameObject, LanUtil.getValue("102304"), -81, 51, 200, 30, 20);
			lblRevive = UICreate.createLabel(gameObject, LanUtil.getValue("102302"), -81, 23, 200, 30, 20);
		}

		public void setData(Proto50400903 data)
		{
			lblMonster.text = LanUtil.getValue("102304") + data.left_monster;
			lblRevive.text = LanUtil.getValue("102302") + string.Format("{0}/{1}", data.left_relive, data.total_relive);
		}

		public void updateBo(Proto80400904 data)
		{
			lastBo = data.current_wave;
			lblBo.text = string.Format("{0}/{1}", data.current_wave, data.total_wave);
		}

		public void updateMonster(Proto80400902 data)
		{
			lblMonster.text = LanUtil.getValue("102304") + data.left_monster;
		}

		public void updateReveive(Proto80400903 data)
		{
			lblRevive.text = LanUtil.getValue("102302") + string.Format("{0}/{1}", data.left_relive, data.total_relive);
		}

		void OnDestroy()
		{
			if (instance == this) instance = null;
		}
	}
}
