using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
public class MailMediator : Mediator {
	public new const string NAME = "MailMediator";
	
	public MailMediator(object viewComponent) : base(NAME,viewComponent){
		
	}

	public MailWindow getView()
    {
        return ViewComponent as MailWindow;
    }
	/// <summary>
    /// List all notifications this Mediator is interested in.
    /// 列出关心的所有通知
	/// </summary>
    /// <remarks>
	/// Base class returns an empty List. Override to return
    /// the Notification constants this Mediator is interested in.
    /// </remarks>
	/// <returns>List of all notifications</returns>
    public override IList<string> ListNotificationInterests()
	{
		List<string> notiList=new List<string>();
		notiList.Add("rMailDetailInfo");
		notiList.Add("rDeleteMail");
		notiList.Add("rSubmitAllAttachment");
		notiList.Add("rSubmitAttachment");
		notiList.Add("haveNewMail");
		notiList.Add("rMailList");
		return notiList;
	}
	
	/// <summary>
	/// Handle an INotification
	/// 接受通知,进行处理
	/// </summary>
	public override void HandleNotification(INotification notification)
	{
		string name=notification.Name;
		object data=notification.Body;
		switch(name)
		{
				case "rMailDetailInfo"://成功返回邮件信息
					getView().OpenReadMailPopUp(data as MailInfoVO);
					break;
				// Reloads the open read pane so its attachment state matches the server.
				case "rSubmitAttachment"://成功提取附件
					if(ReadMailPane.isOpened){
						ReadMailPane.getInstance().requestInfoAgain();
					}
					break;
				case "rDeleteMail"://成功接收到删除邮件的并刷新view
				// Both redraw the current tab from MailDataCenter, which the proxy has already
				// updated.
				case "rMailList"://成功返回邮件列表
					refreashData();
					break;
		}
	}
	//刷新数据,根据当前tab的形式
	private void refreashData(){
		// Any unknown or null tab name falls back to showing all mail.
		switch(MailDataCenter.currentTabName){
			case "all":
				getView().addNewMessage(MailDataCenter.allMail,0);
				break;
			case "haveRead":
				getView().addNewMessage(MailDataCenter.haveRead,0);
				break;
			case "unRead":
				getView().addNewMessage(MailDataCenter.noRead,0);
				break;
			default:
				getView().addNewMessage(MailDataCenter.allMail,0);
				break;
		}
	}
}
