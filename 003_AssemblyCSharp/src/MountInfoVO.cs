	/// <summary>
	/// Mount state data: grade, experience, shape and an item money value.
	/// </summary>
	public class MountInfoVO
	{
		
		public int mount_grade;//坐骑等级
		
		public int mount_prop;//经验
		
		public int mount_shape; //坐骑形象
		
		
		public int item_money; 
		
		public MountInfoVO()
		{
			
		}
		
	}
