using System.Collections.Generic;
using AssemblyCSharp;

	/// <summary>
	/// Tower VO.电梯界面的数据结构
	/// </summary>
	public class TowerVO
	{
		/// <summary>
		/// 选择了第几层
		/// </summary>
		public int select;
		/// <summary>
		/// 需要战力
		/// </summary>
		public int power;

		/// <summary>
		/// 需要等级
		/// </summary>
		public string needLevel;

		/// <summary>
		/// 奖励列表
		/// </summary>
		public List<object> awardList;
	}
