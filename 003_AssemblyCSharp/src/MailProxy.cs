/*
 * Sends mail requests over the default connection and handles the server's replies. The
 * constructor binds each server message code to a reply handler. Each s-method builds and sends a
 * request; each reply handler checks the error code or deserializes the body, updates
 * MailDataCenter and raises a facade notification. Most successful replies end by requesting the
 * mail list again, and that reply rebuilds the local lists through arrSortAll.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
using Proto;
public class MailProxy : Proxy {
	
	public static string NAME="MailProxy";
	private IConnection con;
	public MailProxy():base(NAME){
		con=ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400301",rMailList);
		MsgUtil.addEventListener("51400302",rMailDetailInfo);
		MsgUtil.addEventListener("51400304",rSubmitAttachment);
		MsgUtil.addEventListener("51400305",rSubmitAllAttachment);
		MsgUtil.addEventListener("51400306",rDeleteMail);
		MsgUtil.addEventListener("51400307",rSendMail);
		MsgUtil.addEventListener("81400301",newMail);
		MsgUtil.addEventListener("81400302",serverDeleteMail);
	}
	//请求邮件列表
	public void sMailList(){
		Proto11400301 pro=new Proto11400301();
		con.sendMsg(pro);
	}
	//请求邮件列表返回--此处需按照已读未读排序
	private void rMailList(object bc){
		Proto51400301 pro=MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51400301)) as Proto51400301;
		// Rebuilds the local read and unread lists before the notification goes out, so listeners
		// read fresh data.
		MailDataCenter.arrSortAll(pro.mail_list);
		// The notification body is the server's deposit_mail_amount, not the list.
		AppFacade.getInstance().SendNotification("rMailList",pro.deposit_mail_amount);
	}
	//丢失邮件重新获取列表
	private void serverDeleteMail(object bc){
		if((bc as ByteCode).getErrorCode()==0){
			sMailList();
		}
	}
	
	//请求邮件详细信息
	public void sMailDetailInfo(long mailID){
		Proto11400302 pro=new Proto11400302();
		pro.mail_id=mailID;
		con.sendMsg(pro);
	}
	//邮件详细信息返回	
	private void rMailDetailInfo(object bc){
		Proto51400302 pro=MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51400302)) as Proto51400302;
		MailInfoVO mailInfo=new MailInfoVO();
		mailInfo.copper=pro.copper;
		mailInfo.coupon=pro.coupon;
		mailInfo.gold=pro.gold;
		mailInfo.bind_copper=pro.bind_copper;
		mailInfo.goods_list=pro.goods_list;
		mailInfo.mail_content=pro.mail_content;
		mailInfo.mail_id=pro.mail_id;
		mailInfo.mail_type=pro.mail_type;
		mailInfo.mail_title=pro.mail_title;
		mailInfo.role_name=pro.role_name;
		mailInfo.left_minute=pro.left_minute;
		mailInfo.roleVipType=pro.sender_vip;
		// Marks the mail read locally, and drops it when left_minute is 0, before the detail view
		// opens; the list is then fetched again.
		MailDataCenter.readMail(pro.mail_id,pro.left_minute);
		AppFacade.getInstance().SendNotification("rMailDetailInfo",mailInfo);
		sMailList();
	}
	
	
	
	//提取一个邮件附件
	public void sSubmitAttachment(long mailID){
		Proto11400304 pro=new Proto11400304();
		pro.mail_id=mailID;
		con.sendMsg(pro);
	}
	//提取一个邮件附件返回	
	private void rSubmitAttachment(object bc){
		if((bc as ByteCode).getErrorCode()==0){
			sMailList();
			AppFacade.getInstance().SendNotification("rSubmitAttachment");
		}
	}
	
	
	//提取全部邮件附件
	public void sSubmitAllAttachment(){
		// This request carries no fields, so a bare BaseCmd with the code is sent.
		BaseCmd pro=new BaseCmd(11400305);
		con.sendMsg(pro);
	}
	//提取全部邮件附件返回	
	private void rSubmitAllAttachment(object bc){
		if((bc as ByteCode).getErrorCode()==0){
			sMailList();
		}
	}
	
	
	//删除邮件
	public void sDeleteMail(deleteMailVO vo){
		Proto11400306 pro=new Proto11400306();
		// A null del_list leaves the request's list empty.
		if(vo.del_list!=null){
			int datalength=vo.del_list.Count;
			for(int i=0;i<datalength;i++){
				pro.del_list.Add(vo.del_list[i]);
			}
		}
		pro.del_type=vo.del_type;
		// Only one delete is remembered: a second call before the reply overwrites it, and the
		// reply is then applied with the newer del_type.
		tempDeleteMail=vo;
		con.sendMsg(pro);
	}
	//删除邮件返回	
	private deleteMailVO tempDeleteMail;
	private void rDeleteMail(object bc){

		if((bc as ByteCode).getErrorCode()==0){
			if(tempDeleteMail!=null){
				switch(tempDeleteMail.del_type){
					case 1://删除所有邮件
						MailDataCenter.deleteAllMail();
						break;
					case 2://删除已读邮件
						MailDataCenter.deleteReadMail();
						break;
					case 3://删除单个邮件
						// Type 3 uses only the first ID in del_list.
						MailDataCenter.delteOneMail(tempDeleteMail.del_list[0]);
						break;
				}
				// Cleared so that a repeated reply with no new request changes nothing.
				tempDeleteMail=null;
				SendNotification("rDeleteMail");
			}
		}
	}
	
	
	//发送邮件
	public void sSendMail(MailInfoVO vo){
		Proto11400307 pro=new Proto11400307();
		if(vo.sendGood_list!=null){
			int datalength=vo.sendGood_list.Count;
			for(int i=0;i<datalength;i++){
				MailAttach ma=new MailAttach();
				ma.mail_index=vo.sendGood_list[i].mail_index;
				ma.pack_index=vo.sendGood_list[i].pack_index;
				ma.pack_amount=vo.sendGood_list[i].pack_amount;
				pro.attach_list.Add(ma);
			}
		}
		pro.mail_content=vo.mail_content;
		pro.mail_copper=vo.copper;
		pro.mail_title=vo.mail_title;
		pro.mail_gold=vo.gold;
		pro.receiver_name=vo.role_name;
		con.sendMsg(pro);
	}
	//发送邮件返回	
	private void rSendMail(object bc){
		if((bc as ByteCode).getErrorCode()==0){
			// A body of 1 reports success and 0 reports failure.
			AppFacade.getInstance().SendNotification("rSendMail",1);
		}else{
			AppFacade.getInstance().SendNotification("rSendMail",0);
		}
	}
	
	//接受邮件说明邮件有更新	
	private void newMail(object bc){
		if((bc as ByteCode).getErrorCode()==0){
			// haveNewMail is raised before the list refresh is requested.
			AppFacade.getInstance().SendNotification("haveNewMail");
			sMailList();
		}
	}
	
}
