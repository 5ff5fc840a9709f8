/// <summary>
/// Public-field record of one activity entry: index, state, counters, random scenes and remaining
/// times.
/// </summary>
public class ActivityListVO
{
	public int index = 0;
	public int condition;
	public int state = 0;
	public int currTimes = 0;
	public bool isFlashing = false;
	public int rand_scene1;
	public int rand_scene2;
	public int left_time = 0;
	public int cycle_left =0;//正一剩余次数
	public int vip_time = 0;//vip加入次数时间
	
	public ActivityListVO ()
	{
	}
}
