/*
 * Sends achievement requests over the shared connection and turns server replies into
 * notifications. The constructor registers listeners for three message codes. Info replies become
 * a Hashtable with "pro_value" and an "achList" of AchievementListItemVO, sent as
 * "rGetAchievementInfo". A successful award reply notifies and then requests info again, so the
 * list refreshes. Pushed achievements open the popup. Any reply with a nonzero error code is
 * dropped without a notification.
 */
namespace AssemblyCSharp
{
		using System.Collections;
		using System.Collections.Generic;
		using PureMVC.Patterns;
		using Proto;

		public class AchievementProxy : Proxy
		{
				public new static string NAME = "AchievementProxy";
				private IConnection con;
		
				public AchievementProxy () : base (NAME)
				{
						this.con = ConnectionManager.getConnection ();
						MsgUtil.addEventListener ("51401101", rGetAchievementInfo);
						MsgUtil.addEventListener ("51401102", rGetAchievementAward);
						MsgUtil.addEventListener ("81401101", newAchievementNoti);
				}

				public void sGetAchievementInfo ()
				{
						BaseCmd cmd = new BaseCmd (11401101);
						con.sendMsg<BaseCmd> (cmd);
				}

				private void rGetAchievementInfo (object evt)
				{
						if (((ByteCode)evt).getErrorCode () == 0) {
								Proto51401101 proto = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51401101)) as Proto51401101;
				
								Hashtable hs = new Hashtable ();
								AchievementListItemVO listVO;
								List<object> list = new List<object> ();
								hs ["pro_value"] = proto.progress;
								// Server fields are renamed as they are copied: sub_id becomes
								// ach_id and draw_status becomes award_status.
								for (int i = 0; i < proto.achieve_list.Count; i++) {
										ProtoAchieveDetail tempItem = proto.achieve_list[i];
										listVO = new AchievementListItemVO ();	
										listVO.type = tempItem.type;
										listVO.ach_id = tempItem.sub_id;
										listVO.curr_value = tempItem.progress;
										listVO.is_done = tempItem.is_done;
										listVO.award_status = tempItem.draw_status;
										list.Add (listVO);
								}
				
								hs ["achList"] = list;
								SendNotification ("rGetAchievementInfo", hs);
						}
				}
				
				public void sGetAchievementAward (object data)
				{
						Hashtable dataVO = data as Hashtable;
						Proto11401102 proto = new Proto11401102 ();
						// dataVO must hold boxed ints under "type" and "achID"; a missing key or
						// another type makes the unboxing throw.
						proto.type = (int)dataVO ["type"];
						proto.sub_id = (int)dataVO ["achID"];
						con.sendMsg<Proto11401102> (proto);
				}
				
				private void rGetAchievementAward (object evt)
				{
						if (((ByteCode)evt).getErrorCode () == 0) {
								SendNotification ("rGetAchievementAward");
								// Asking for info again after a successful claim makes the window
								// receive fresh award states through "rGetAchievementInfo".
								this.sGetAchievementInfo ();
						}
				}

				private void newAchievementNoti (object evt)
				{
						if (((ByteCode)evt).getErrorCode () == 0) {
								Proto81401101 proto = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto81401101)) as Proto81401101;
								
								Hashtable temp = new Hashtable ();
								// The popup reads the keys "type" and "ach_id", which differ from
								// the "achID" key the award request uses.
								temp ["type"] = proto.type;
								temp ["ach_id"] = proto.sub_id;
								AchievementPopup.getInstance ().showWindow(temp);
						}
				}				
		}
}
