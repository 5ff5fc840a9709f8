// Written from its callers (MarryProxy: 80101401 starts one's own wedding ride, 80101402 stops it) and MarryUtil/FashionProxy: while the ride lasts its data stays in MarryUtil.selfData (FashionProxy holds its window back 525 frames then, the ride's length); the float itself is a thing of the scene (FlowerCarPlayer).
using AssemblyCSharp;
using Proto;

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
