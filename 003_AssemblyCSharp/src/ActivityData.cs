/*
 * Scene activity data: the shared thing data plus one untyped activity payload.
 */
using AssemblyCSharp;

//场景活动效果数据
public class ActivityData:ThingData
{
	public object activityData;
	public ActivityData ()
	{
	}
}
