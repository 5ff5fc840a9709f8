/// <summary>
/// One named-timer entry: onTick runs every frame-th pumped frame; after count ticks (count 0 or
/// less: never) the entry ends and onEnd runs once.
/// </summary>
public class FrameTimeItem
{
	public delegate void OnTick0();
	public delegate void OnTickEnd();

	internal int frame;
	internal int count;
	internal OnTick0 onTick;
	internal OnTickEnd onEnd;
	internal bool removed;
	private int passed;

	internal FrameTimeItem(int frame, int count, OnTick0 onTick, OnTickEnd onEnd)
	{
		this.frame = frame < 1 ? 1 : frame;
		this.count = count;
		this.onTick = onTick;
		this.onEnd = onEnd;
	}

	/// <summary>
	/// Called once per pumped frame; true when the entry has run its last tick.
	/// </summary>
	internal bool step()
	{
		if (++passed < frame)
			return false;
		passed = 0;
		onTick();
		return count > 0 && --count == 0;
	}
}
