/*
 * Static marriage state shared across the client, mostly written by MarryProxy.
 */
using Proto;

public class MarryUtil
{
	public static int keepsakeId;
	public static long selectedUserId;
	
	public static long partnerId;
	public static string partnerName;
	
	public static Proto80101409 othersData;
	
	public static Proto80101401 selfData;
	
	public static bool isMarried;


	/// <summary>
	/// Prefers selfData over othersData; career 2 gives "xianlv2", and neither set returns "".
	/// </summary>
	public static string getHubandSrc(){
		if(selfData!=null){
			return "xianlv"+selfData.partner_career_1;
		}else if(othersData!=null){
			return "xianlv"+othersData.partner_career_1;
		}else{return "";}
	}
}
