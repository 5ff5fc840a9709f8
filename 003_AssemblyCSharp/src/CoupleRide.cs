using AssemblyCSharp;
using Proto;

/// <summary>
/// One's own wedding ride, from push 80101401 (MarryProxy) until push 80101402 or 525 frames, the
/// ride's length; meanwhile its data stays in MarryUtil.selfData. The float itself is a thing of
/// the scene (FlowerCarPlayer).
/// </summary>
public class CoupleRide
{
	public static CoupleRide instance;

	public void playEffect(Proto80101401 info)
	{
		if (instance != null) instance.dispose();
		instance = this;
		MarryUtil.selfData = info;
		FrameTimerManager.getInstance("default").add(525, 1, dispose);
	}

	public void dispose()
	{
		FrameTimerManager.getInstance("default").remove(dispose);
		if (instance != this) return;
		instance = null;
		MarryUtil.selfData = null;
	}
}
