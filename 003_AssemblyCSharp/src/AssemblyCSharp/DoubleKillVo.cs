/*
 * Carries one event's winner name, loser name and count for rDoubleKillInfo.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class DoubleKillVo
	{
		public string winNmae;
		public string loseName;
		public int count;
	}
}
