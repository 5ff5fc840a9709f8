using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Named frame timers ("default", "audioManager", "chat" ...). Scene scripts call frameHandle
	/// from their Update or FixedUpdate; all timers step once per frame however many scripts call
	/// it. getInstance gives the timer for a name, counting in frames; getTimer gives the same
	/// entries counting in seconds (each step FrameTimer.DEFAULT_FRAME_RATE frames), so an add
	/// through either is replaced, removed or disposed through either. Without a name it is "default".
	/// </summary>
	public class FrameTimerManager
	{
		private static Dictionary<string, FrameTimerManager> timers = new Dictionary<string, FrameTimerManager>();
		private static Dictionary<string, FrameTimerManager> secondTimers = new Dictionary<string, FrameTimerManager>();
		private static int lastFrame = -1;
		private List<FrameTimeItem> items = new List<FrameTimeItem>();
		private int rate = 1;

		public static FrameTimerManager getInstance(string name = "default")
		{
			FrameTimerManager timer;
			if (!timers.TryGetValue(name, out timer))
			{
				timer = new FrameTimerManager();
				timers[name] = timer;
			}
			return timer;
		}

		public static FrameTimerManager getTimer(string name = "default")
		{
			FrameTimerManager timer;
			if (!secondTimers.TryGetValue(name, out timer))
			{
				timer = new FrameTimerManager();
				timer.items = getInstance(name).items;
				timer.rate = FrameTimer.DEFAULT_FRAME_RATE;
				secondTimers[name] = timer;
			}
			return timer;
		}

		/// <summary>
		/// onTick runs every frame frames (seconds on a getTimer timer), count times (0 or less:
		/// until removed), then onEnd runs. Adding a callback that is already on this timer
		/// replaces its entry, so it never runs twice a round. The last argument is accepted as the
		/// callers pass it (-1 nearly always) and changes nothing.
		/// </summary>
		public void add(int frame, int count, FrameTimeItem.OnTick0 onTick, FrameTimeItem.OnTickEnd onEnd = null, int reserved = -1)
		{
			if (onTick == null)
				return;
			remove(onTick);
			items.Add(new FrameTimeItem((frame < 1 ? 1 : frame) * rate, count, onTick, onEnd));
		}

		/// <summary>
		/// Removes the entry of the callback without calling its onEnd.
		/// </summary>
		public void remove(FrameTimeItem.OnTick0 onTick)
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (items[i].onTick == onTick)
				{
					items[i].removed = true;
					items.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Drops every entry of this timer; the timer stays usable.
		/// </summary>
		public void dispose()
		{
			foreach (FrameTimeItem item in items)
				item.removed = true;
			items.Clear();
		}

		/// <summary>
		/// Entries added during the round start on the next frame; entries removed during the
		/// round are skipped.
		/// </summary>
		private void handle()
		{
			FrameTimeItem[] round = items.ToArray();
			for (int i = 0; i < round.Length; i++)
			{
				FrameTimeItem item = round[i];
				if (item.removed)
					continue;
				if (item.step() && !item.removed)
				{
					item.removed = true;
					items.Remove(item);
					if (item.onEnd != null)
						item.onEnd();
				}
			}
		}

		public static void frameHandle()
		{
			if (Time.frameCount == lastFrame)
				return;
			lastFrame = Time.frameCount;
			FrameTimerManager[] all = new FrameTimerManager[timers.Count];
			timers.Values.CopyTo(all, 0);
			for (int i = 0; i < all.Length; i++)
				all[i].handle();
		}

		/// <summary>
		/// Drops all timers and their entries.
		/// </summary>
		public static void clear()
		{
			foreach (FrameTimerManager timer in timers.Values)
				timer.dispose();
			timers.Clear();
			secondTimers.Clear();
		}
	}
}
