using UnityEngine;

public class FlauntUtil
{
	/// <summary>
	/// Values match the proto type numbers used for flaunt messages; FlauntWindow.setData switches
	/// on them.
	/// </summary>
	public const int FLAUNT_EQUIP= 10001;//装备
	public const int FLAUNT_ITEM = 10002;//物品
	public const int FLAUNT_FASHION = 10003;//时装
	public const int FLAUNT_GIFT = 10004;//礼包
	public const int FLAUNT_PETEGG = 10005;//宠物蛋
	public const int PET_SKILLINTRO = 70001;//技能
}
