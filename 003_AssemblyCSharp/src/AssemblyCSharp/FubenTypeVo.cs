namespace AssemblyCSharp
{
	/// <summary>
	/// Fuben type vo.
	/// </summary>
	public class FubenTypeVo
	{
		//副本内的地图id
		public int sceneId;
		//上一个场景的id（回来用）
		public int lastSceneId;
		//副本面板索引（从0开始）
		public int showFuBenPanelIndex=0;

		/// <summary>
		/// 1=时间到了副本打开，2=正在副本里面 3=副本结束
		/// </summary>
		public int fubenExitState=2;

		/// <summary>
		/// Button caption text is fetched from the language table when the object is built.
		/// </summary>
		public string btnTitle = LanUtil.getValue(110306);

	}
}
