using Proto;
namespace AssemblyCSharp
{
	/// <summary>
	/// Values are implicit ordinals from 0, with Peace as 0. Reordering or inserting entries
	/// changes every number after it.
	/// </summary>
	public enum BattleModeEnum {
		Peace,//和平
		Entirety,//全体
		Team,//队伍
		Faction,//帮派
		GoodEvil,//善恶
		Camp,//阵营
	}
}
