/*
 * Second-based callback timer plus a standalone delay item. TimeManager.update ticks whenever the
 * clock's seconds field differs from the last seen value, bumps GlobalVar.cur_tick, calls every
 * registered TimeVo, then purges those marked ended. add ignores a delegate already registered
 * unless it was ended, in which case it revives it; remove only marks and queues, so removal takes
 * effect after the next tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeFrameItem
{
	public int lastTime = 0;
	public int delay;
	public int repeat;
	public FrameTimeItem.OnTick0 callback;
	public FrameTimeItem.OnTick0 onOver;

	public TimeFrameItem(int delay,int repeat,FrameTimeItem.OnTick0 callBack,FrameTimeItem.OnTick0 onOver = null)
	{
		this.delay = delay ;
		this.repeat = repeat ;
		this.callback = callBack ;
		this.onOver = onOver ;
	}

	public bool exec(int nowTime)
	{
		int delayTime = delay;
		// On the first call lastTime is set one below nowTime, so with delay 5 first seen at 100
		// it fires at 104 and then every 5 units.
		if(lastTime == 0) lastTime = nowTime -1;
		int difftime = nowTime - lastTime;
		if(difftime >= delayTime)
		{
			lastTime = nowTime;
			callback();
			return true;
		}
		return false;
	}
}

namespace AssemblyCSharp
{
	public class TimeVo
	{
		public delegate void TimeFunc();
		public TimeVo.TimeFunc timeFunc;
		public bool isEnd;

		public TimeVo(TimeVo.TimeFunc func)
		{
			timeFunc = func;
		}

		public void call()
		{
			if(!isEnd && timeFunc != null)
				timeFunc();
		}
	}

	public class TimeManager
	{
		public delegate void TimeFunc();

		//计时延迟
		private static int rateTime = 10;
		private static int currentTimeCount = 0;
		public static int currentSecond = 0;
		public static int nowSecond = 0;

		public static List<TimeVo> funcList = new List<TimeVo>();
		private static int count = 0;
		public static List<TimeVo> delList = new List<TimeVo>();

		public TimeManager ()
		{
		}

		private static void updateServerTime()
		{
			GlobalVar.cur_tick++;
		}

		public static void update()
		{
			nowSecond = System.DateTime.Now.Second;

			// Only the seconds field is compared, so any gap collapses into one tick, and a gap of
			// exactly a whole minute produces none.
			if (currentSecond != nowSecond)
			{
				currentTimeCount++;
				updateServerTime();
				currentSecond = nowSecond;
				
				TimeVo vo ;
				// The count is taken first, so functions added by a callback wait for the next
				// tick; removals only mark entries, so indices stay valid.
				int c = funcList.Count;
				for(int i = 0 ; i < c ; i ++)
				{
					vo = funcList[i];
					if(vo != null)
					{
						vo.call();
					}
				}
				clearAllEndFunc();
			}
		}

		private static void clearAllEndFunc()
		{
			int len = delList.Count;
			TimeVo vo;
			for(int i = 0 ; i < len ; i ++)
			{
				vo = delList[i];
				if(funcList.IndexOf(vo) >= 0)
				{
					funcList.Remove(vo);
					count --;
				}
			}
		}

		public static void add(TimeVo.TimeFunc func)
		{
			TimeVo vo = hasFunc(func);
			if(vo == null)
			{
				funcList.Add(new TimeVo(func));
				count ++;
			}
			else if(vo.isEnd)
			{
				vo.isEnd = false;
				delList.Remove(vo);
			}
		}

		public static void remove(TimeVo.TimeFunc func)
		{
			TimeVo vo = hasFunc(func);
			if(vo != null)
			{
				vo.isEnd = true;
				if(delList.IndexOf(vo) < 0)
					delList.Add(vo);
			}
		}

		//查找某个方法是否已经在计时器中
		public static TimeVo hasFunc(TimeVo.TimeFunc func)
		{
			TimeVo found = null;
			TimeVo vo;
			int c = funcList.Count;
			for(int i = 0 ; i < c ; i ++)
			{
				vo = funcList[i];
				// Delegates compare equal when they share the same method and target.
				if(vo.timeFunc == func)
				{
					found = vo;
					break;
				}
			}

			return found;
		}
		private static TimeManager instance;

		public static void dispose()
		{
			funcList.Clear();
			delList.Clear();

			AudioManager.removeAllSound(true);
		}

		public static TimeManager getInstance()
		{
			if (instance == null)
			{
				instance = new TimeManager();
			}
			
			return instance;
		}
	}
}
