/*
 * Keeps UIEvent handlers per event type string and calls every handler registered for a dispatched
 * event's type.
 */
using System.Collections.Generic;
using ty.game.events;

public class EventDispatcher {
	public delegate void EventDelegate(UIEvent evt);
	Dictionary<string, List<EventDelegate>> eventList = new Dictionary<string, List<EventDelegate>>();
	
	public void dispatchEvent(UIEvent evt)
	{
		List<EventDelegate> ls;
		if (!eventList.TryGetValue(evt.type, out ls))
			return;
		// The list is copied first, so listeners added during dispatch do not run in this pass.
		List<EventDelegate> snapshot = new List<EventDelegate>(ls);
		int len = snapshot.Count;
		for (int i = 0; i < len; ++i) {

			// A handler removed by an earlier handler in the same pass is skipped.
			if (ls.Contains(snapshot[i]))
				snapshot[i](evt);
		}
	}
	public void addEventListener(string type, EventDelegate evt)
	{
		if (!eventList.ContainsKey(type))
			eventList[type] = new List<EventDelegate>();
		// Adding the same delegate twice for one type keeps a single entry.
		if (eventList[type].IndexOf(evt) == -1)
			eventList[type].Add(evt);
	}
	
	public void removeEventListener(string type, EventDelegate evt)
	{
		List<EventDelegate> ls;
		if (eventList.TryGetValue(type, out ls)) {
			ls.Remove(evt);
			// Empty lists are dropped, so a later dispatch of that type returns early.
			if (ls.Count == 0)
				eventList.Remove(type);
		}
	}
	
	public void removeAllListener()
	{
		eventList.Clear();		
	}
}
