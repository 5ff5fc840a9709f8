namespace AssemblyCSharp
{
	/// <summary>
	/// 追踪跟随者
	/// </summary>
	public interface IFollower
	{
		/// <summary>
		/// 目标移动
		/// </summary>
		/// <param name="leader">Leader.</param>
		void onTargetMoved (AnimalPlayer leader);
		/// <summary>
		/// 目标死亡
		/// </summary>
		/// <param name="leader">Leader.</param>
		void onTargetDead (AnimalPlayer leader);
		/// <summary>
		/// 目标消失
		/// </summary>
		/// <param name="leader">Leader.</param>
		void onTargetGone (AnimalPlayer leader);
	}
}
