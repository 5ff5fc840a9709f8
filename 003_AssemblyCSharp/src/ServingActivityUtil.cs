/*
 * Static helpers for the selected activity. getType, isRepeated and setAskFlowerWinType all read
 * currActivityData, so it must be set first. tickTimeLabel drives one countdown label at a time
 * through static fields and a frame-timer callback. The callback stops once the label is gone or
 * the time runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;
using MiniJSON;
using System.Security.Cryptography;
using Ionic.Zlib;
public class ServingActivityUtil
{
	public static PActTypeItem currActivityData;
	private static List<object> canRepeatActIdList;

	public const int SACount = 5;

	public static int askFlowerWinType;
	
	/// <summary>
	/// Copies priority only for type 10004; otherwise askFlowerWinType keeps its last value.
	/// </summary>
	public static void setAskFlowerWinType()
	{
		if (getType() == 10004)
		{
			askFlowerWinType = currActivityData.priority;
		}

	}

	public static bool isRepeated()//当前数据是否可重复领取
	{
		if (canRepeatActIdList == null)
		{
			// The repeatAward list is read once and cached. MiniJSON parses integers as long, so
			// first_type is cast to long; an int would never match a boxed long.
			canRepeatActIdList = JsonUtil.getMiniObject(ServingActivityConfig.getConfig(), "repeatAward") as List<object>;
		}
		return canRepeatActIdList.Contains((long)currActivityData.first_type);
	}

	/// <summary>
	/// For first_type 1007 it returns second_type instead: first 1007 with second 10004 gives
	/// 10004.
	/// </summary>
	public static int getType()
	{
		if (currActivityData.first_type == 1007)
		{
			return currActivityData.second_type;
		}
		return currActivityData.first_type;
	}

	private static UILabel label;
	private static long stopTick;
	private static long serverTick;
	private static string content;
	private static string endStr;
	private static string followStr;
	/// <summary>
	/// A new call replaces the static label and times, so only the latest label counts down.
	/// </summary>
	public static void tickTimeLabel(UILabel _label, string _content, PActTypeItem data, string _followStr, string _endStr = "")
	{
		label = _label;
		content = _content;
		stopTick = data.stop_tick;
		endStr = _endStr;
		followStr = _followStr;
		serverTick = Convert.ToInt64(data.times);
		setleftTick();
		FrameTimerManager.getInstance().add(30, int.MaxValue, setleftTick);
	}
	
	private static void setleftTick()
	{
		if (label == null)
		{
			FrameTimerManager.getInstance().remove(setleftTick);
			return;
		}
		string time = "[00ff00]";
		// Splits the remaining seconds into two-digit days, hours, minutes and seconds, adding
		// each unit only once the total exceeds it. 90061 gives 01 of each unit, and 59 shows
		// seconds only.
		int ticktime = Convert.ToInt32(stopTick - serverTick);
		if(ticktime > 0)
		{
			if (ticktime > 86400)
				time=time+(ticktime / 86400).ToString("D2")+LanUtil.getValue(110365);
			if(ticktime>3600)
				time=time+(ticktime / 3600 %24).ToString("D2")+LanUtil.getValue(110366);
			if(ticktime>60)
				time=time+(ticktime / 60 %60).ToString("D2")+LanUtil.getValue(110367);
			time=time+(ticktime % 60).ToString("D2")+LanUtil.getValue(110368)+"[-]";
			label.text = content+time;
			// Each call counts as one elapsed second.
			serverTick++;
		}
		else
		{
			label.text = endStr;
			FrameTimerManager.getInstance().remove(setleftTick);
		}
		// followStr is appended on both paths, after the end text too.
		label.text += "\n" + followStr;
	}

	public static bool showLighEffect(string _id)
	{
		// Convert.ToInt32 throws on a non-numeric id.
		int id = Convert.ToInt32(_id);
		for (int i=0; i<ServingActivityConfig.getLightItemIdList().Count; i++)
		{
			if (id == Convert.ToInt32(ServingActivityConfig.getLightItemIdList()[i])) return true;
		}
		return false;
	}
}
