using System.Collections.Generic;

using AssemblyCSharp;
using Proto;

public class MailInfoVO {

	public long mail_id;		//邮件ID
	public int mail_type;		//邮件类型
	public string role_name;	//发件人昵称
	public int roleVipType;	//发送者vip
	public string mail_title;	//邮件标题
	public string mail_content;	//邮件内容
	//邮件附件信息
	public int gold;//金钻
	public int coupon;	//绑钻
	public int copper;	//铜子
	public int bind_copper;	//绑定铜子
	/// <summary>
	/// Attachments as received in mail detail.
	/// </summary>
	public List<ProtoItem> goods_list; //物品发送
	
	/// <summary>
	/// Attachments to send, given as pack slots and amounts.
	/// </summary>
	public List<MailAttach> sendGood_list; //物品发送
	
	public int  left_minute;//剩余天数
	
	public MailInfoVO(){
		goods_list=new List<ProtoItem>();
		sendGood_list=new List<MailAttach>();
	}
}
