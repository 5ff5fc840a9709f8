/*
 * Handles ranking messages with the server. The send methods build request protos from command
 * data. The handlers registered in the constructor decode responses and send them on as
 * notifications: "rGetRankList" for rank lists, "R_OPENBOX_RANK" for box ranks and
 * "rSetRankingModel" for one entry's details.
 */
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class RankingProxy : Proxy{
	private IConnection con;
	public static string NAME = "RankingProxy";
	public  RankingProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection();
		MsgUtil.addEventListener("50100701",rGetHangList);
		MsgUtil.addEventListener("50100702",rGetSingleInfo);
	}

	/// <summary>
	/// 请求获取排行榜排名
	/// </summary>
	public void sGetHangList(object data)  {
		// The Hashtable must hold boxed ints under "rankType" and "isFirstTime"; the unboxing
		// casts throw otherwise.
		Hashtable tempData = data as Hashtable;
		Proto.Proto10100701 proto = new Proto.Proto10100701();
		proto.rank_type = (int)tempData["rankType"];
		proto.data_type = (int)tempData["isFirstTime"];
		con.sendMsg<Proto.Proto10100701>(proto);
	}

	/// <summary>
	/// 收到排行榜返回的信息
	/// </summary>
	private void rGetHangList(object evt){
		// Responses with a non-zero error code are dropped without any notification.
		if(((ByteCode) evt).getErrorCode() == 0)
		{
			Proto.Proto50100701 receiceData = MsgUtil.unSerialize(((ByteCode) evt).getBody(),typeof(Proto.Proto50100701))as Proto.Proto50100701;
			Hashtable result = new Hashtable ();
			List<object> recordList = new List<object>();

			int len = receiceData.rank_record_list.Count;
			bool isBox = false;
			// Rank types 10001 and 10002 become OpenBoxCellData rows with a 1-based index and text
			// fields. All other types become RankInfoVO rows.
			if(receiceData.rank_type == 10001 || receiceData.rank_type == 10002)
			{
				isBox = true;
				for(int i=0 ;i < len ;i++)
				{
					OpenBoxCellData vo = new OpenBoxCellData();
					vo.score = receiceData.rank_record_list[i].rank_value.ToString();
					vo.rank = receiceData.rank_record_list[i].cur_rank.ToString();
					vo.index = i + 1;
					vo.name = receiceData.rank_record_list[i].display_content;
					recordList.Add( vo);
				}
			}
			else
			{
				for(int i=0 ;i < len ;i++){
					RankInfoVO  vo = new RankInfoVO();
					vo.rankFighting = receiceData.rank_record_list[i].rank_value;
					vo.rankHang = receiceData.rank_record_list[i].cur_rank;
					vo.rankType = receiceData.rank_type;
					vo.rankName = receiceData.rank_record_list[i].display_content;
					vo.rankPlayerID = receiceData.rank_record_list[i].role_id;
					vo.lastRankHang = receiceData.rank_record_list[i].last_rank;
					vo.otherID=receiceData.rank_record_list[i].additional_id;
					recordList.Add( vo);
				}
			}
			result.Add("rankType" , receiceData.rank_type);
			result.Add("dataType" , receiceData.data_type);
			result.Add("rankRecord" ,receiceData.my_rank_record);
			result.Add("list" , recordList);

			if(isBox)
			{
				SendNotification("R_OPENBOX_RANK" , result);
			}
			else
			{
				SendNotification("rGetRankList" , result);
			}
			// The table is emptied right after sending, so listeners must copy what they need
			// while handling the notification.
			result.Clear();
			result = null;
			receiceData = null;
		}

	}

	/// <summary>
	/// 请求获取ranking人物的详细信息
	/// </summary>
	public void sGetSingleInfo(RankInfoVO data){
		Proto.Proto10100702 temp = new Proto.Proto10100702();
		temp.rank_type = data.rankType;
		temp.role_id = data.rankPlayerID;
		con.sendMsg<Proto.Proto10100702>(temp);
	}

	private void rGetSingleInfo(object evt){
		if(((ByteCode) evt).getErrorCode() == 0)
		{
			Proto.Proto50100702  receiceData = MsgUtil.unSerialize(((ByteCode) evt).getBody(),typeof(Proto.Proto50100702))as Proto.Proto50100702;
			SendNotification("rSetRankingModel" ,receiceData);
			receiceData = null;
		}
	}
}
