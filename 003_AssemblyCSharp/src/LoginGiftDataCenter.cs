/*
 * Holds static login-gift state. giftList stores five gifts per day, and GetNextDayGifts returns
 * the block at loginDays, so loginDays 2 gives entries 10 to 14; giftList must hold at least
 * (loginDays + 1) * 5 items. HasNextDayGifts is true only when the icon is shown and loginDays is
 * below 7.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;
public class LoginGiftDataCenter
{
	public static bool showIcon = false;
	public static bool showWin = false;
	public static int loginDays = 0;
	public static List<int> drawDays;
	public static List<TipsItem> giftList;
	public static List<int> drawVips;

	public static bool HasNextDayGifts()
	{
		if (showIcon && loginDays < 7) 
		    return true;
		return false;
	}

	public static List<TipsItem> GetNextDayGifts()
	{
		int i = loginDays;
		List<TipsItem> list = new List<TipsItem>();
		int col = 5;
		int temp = i*col;
		for (int j = temp; j < temp+col; j++) {
			list.Add(giftList[j]);	
		}
		return list;
	}
}
