/*
 * Plain data holder pairing a rank with a UsData record and an empty-entry flag.
 */
using System;

using AssemblyCSharp;

namespace AssemblyCSharp
{
	/**
	 * 
	 * 数据结构
	 * */
	public class AreaVo
	{
		public int rank;
		public UsData data = new UsData();
		public Boolean isEmptyData = false;
		public AreaVo()
		{

		}
	}
}
