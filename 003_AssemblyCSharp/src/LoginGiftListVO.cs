/*
 * Holds one day's number and its five rewards. If the array is null or its length is not
 * THING_NUM, day stays 0 and giftsData stays null.
 */
using Proto;

 public class LoginGiftListVO
	{
		public int day;
		public TipsItem[] giftsData;
		public LoginGiftListVO(int day,TipsItem[] gifts)
		{
			if(gifts!=null &&gifts.Length==LoginGiftListCell.THING_NUM)
			{
				this.day=day;
				this.giftsData=gifts;
			}
		}
	}
