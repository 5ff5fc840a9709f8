/// <summary>
/// Public-field record of one achievement row, read by AchievementListItem.setData.
/// </summary>
public class AchievementListItemVO
{
	public int type = 0;
	public int ach_id = 0;
	public int curr_value = 0;
	public int is_done = 0;
	public int award_status =0;

	public AchievementListItemVO()
	{
	}
}
