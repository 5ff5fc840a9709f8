using System.Collections.Generic;
/// <summary>
/// 队伍操作类
/// </summary>
namespace AssemblyCSharp
{
	/// <summary>
	/// 队伍数据
	/// </summary>
	public class TeamVo
	{
		public bool hasTeam; //true : 有 false:无
		public bool isLeager;//true : 是 false:否
		/// <summary>
		/// rTeamInfo replaces this list while other handlers clear it in place, so a cached
		/// reference can go stale.
		/// </summary>
		public List<TeamMemVo> mems = new List<TeamMemVo>();//成员资料
		public List<TeamMemVo> requestList = new List<TeamMemVo>();//申请列表
		public int team_state;//队伍状态
		public TeamVo()
		{
		}
	} 
}
