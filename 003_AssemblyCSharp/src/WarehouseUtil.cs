/*
 * Static state shared by the warehouse code; WarehouseWindow reads openOnNpc when building and
 * clears it on destroy.
 */
using System.Collections;
using UnityEngine;

public class WarehouseUtil
{
		//记录打开角色仓库的次数
		public static int initTimes = 0;
		public static bool isReachLvl = false;
		//从NPC打开
		public static bool openOnNpc = false;
		public static Hashtable warehouse;
		public static string takeOutItemId;
		
}
