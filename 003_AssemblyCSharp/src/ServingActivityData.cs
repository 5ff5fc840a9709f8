/*
 * Shared serving-activity state: integer constants for activity kinds, static dictionaries that
 * outlive any one window, and plain value objects holding names, prices, counts and states.
 */
using System.Collections.Generic;
using System.Collections;
using Proto;
using AssemblyCSharp;

public class ServingActivityData
{
	public const int charge = 1;//辉煌·宝典
	public const int vip = 2;//VIP仙殿
	public const int level = 4;//冲级挑战
	public const int force = 5;//甜蜜双拍
	public const int pet = 6;//无限神宠
	public const int fashion = 7;//天降时装
	public const int intensify = 8;//一飞冲天
	public const int zhanyao = 9;//战幻战姬
	public const int faction = 10;//霸者至尊

	public static Dictionary<int, int> typeCountDic = new Dictionary<int, int>();//快速领取记录
	/// <summary>
	/// Starts at -1 until a type is stored.
	/// </summary>
	public static int getType = -1;
	public static Dictionary<int, Hashtable> discountDic = new Dictionary<int, Hashtable>();
}

public class IntroduceVo
{
	public string name;
	public string context;
}

public class ChargeVO
{
	public string name;
	public string money;
	public int pageIndex;
	public ProtoPairObj statue;
}

public class ZhanYaoVO
{
	public int target;
	public List<object> item;
	public int statue;
}

public class DiscountVO
{
	public int packId;
	public int count;
	public int beforePrice;
	public int currentPrice;
	public string name;
}
