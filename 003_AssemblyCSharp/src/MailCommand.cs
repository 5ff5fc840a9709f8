/*
 * Turns mail notifications into MailProxy requests and keeps a local copy of the mail list, split
 * into unread and read groups. MailCommand picks the proxy call by notification name.
 * MailDataCenter holds static lists: arrSortAll builds them from a server list, and the read,
 * extract and delete helpers edit allMail in place and then regroup it through deleteOrReadSort.
 * The two comparers set the order: newest first, and after a full rebuild, read mail with
 * attachments comes ahead of other read mail. arrSortAll must run before any other MailDataCenter
 * method, because it creates the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
public class MailCommand : SimpleCommand
{
	private MailProxy proxy;
	public override void Execute(INotification notification)
	{
		object data=notification.Body;
		string name=notification.Name;
		// Looked up once and cached for later Execute calls on this instance.
		if(proxy==null)proxy=Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;
		switch(name)
		{
			case "sMailList":
				proxy.sMailList();
				break;
			case "sMailDetailInfo":
				// The body is unboxed, so it must be a boxed long; a boxed int would throw
				// InvalidCastException.
				proxy.sMailDetailInfo((long)data);
				break;
			case "sSubmitAllAttachment":
				proxy.sSubmitAllAttachment();
				break;
			case "sSubmitAttachment":
				proxy.sSubmitAttachment((long)data);
				break;
			case "sDeleteMail":
				// An 'as' cast yields null when the body is of another type.
				proxy.sDeleteMail(data as deleteMailVO);
				break;
			case "sSendMail":
				proxy.sSendMail(data as MailInfoVO);
				break;
		}
	}
}

public class MailDataCenter {

	//个人邮件和系统邮件的类型
	public const int PRIVATEMAIL		=	301;
	public const int SYSTEMMAIL			=	302;
	private static MailDataCenter instance;
	//所有邮件总和
	public static List<ProtoMailInfo> allMail;
	//未读邮件
	public static List<ProtoMailInfo> noRead;
	//已读邮件
	public static List<ProtoMailInfo> haveRead;
	/// <summary>
	/// Guards the one-time creation of the three lists; later calls only clear them.
	/// </summary>
	private static bool isInit=false;
	//记录当前所在的tab
	public static string currentTabName;
	//将所有的mail进行排序
	public static void arrSortAll(List<ProtoMailInfo> mailList)
	{
		if(!isInit){
			allMail=new List<ProtoMailInfo>();
			noRead=new List<ProtoMailInfo>();
			haveRead=new List<ProtoMailInfo>();
			isInit=true;
		}
		haveRead.Clear();
		noRead.Clear();
		allMail.Clear();
		int havelength=mailList.Count;
		// The sort works in place, so it also reorders the list the caller passed in.
		mailList.Sort(new defaultSort());
		for(int i=0;i<havelength;i++){
			if(mailList[i].has_read==1){
				haveRead.Add(mailList[i]);
			}else{
				noRead.Add(mailList[i]);
			}
		}
		// allMail ends up as all unread mail, newest first, followed by the read mail.
		allMail.AddRange(noRead);
		haveRead.Sort(new defaultSortHaveRead());
		allMail.AddRange(haveRead);
		
	}
	//判断已读列表里面是否有附件的存在
	public static bool isReadHaveFJ(int type){
		// Type 1 searches only read mail; any other value searches every mail.
		if(type==1){//判断已读
			int datalength=haveRead.Count;
			for(int i=0;i<datalength;i++){
				if(haveRead[i].has_attach==1)
					return true;
			}
		}else{
			int datalength=allMail.Count;
			for(int i=0;i<datalength;i++){
				if(allMail[i].has_attach==1)
					return true;
			}
		}
		return false;
	}
	//判断单个邮件是否有附件的存在
	public static bool isOneHaveFJ(long mailID){
		int datalength=allMail.Count;
		for(int i=0;i<datalength;i++){
			if(allMail[i].mail_id==mailID){
				return allMail[i].has_attach==1;
			}
		}
		return false;
	}
	//读取到单个邮件
	public static void readOneMail(long mailID){
		int datalength=allMail.Count;
		for(int i=0;i<datalength;i++){
			if(allMail[i].mail_id==mailID){
				allMail[i].has_read=1;
				break;
			}
		}
		deleteOrReadSort();
	}
	//提取当个附件
	public static void extractOneMail(long mailID){
		int datalength=allMail.Count;
		for(int i=0;i<datalength;i++){
			if(allMail[i].mail_id==mailID){
				allMail[i].has_attach=0;
				allMail[i].has_read=1;
				break;
			}
		}
		deleteOrReadSort();
	}
	//读取邮件
	public static void readMail(long mailID, int leftTimes){
		int datalength=allMail.Count;
		// Walks backwards so RemoveAt does not shift entries that have not been visited yet; a
		// leftTimes of 0 drops the mail.
		for(int i=datalength-1;i>=0;i--){
			if(allMail[i].mail_id==mailID){
				allMail[i].has_read=1;
				allMail[i].left_minute=leftTimes;
				if(leftTimes==0){
					allMail.RemoveAt(i);
				}
			}
		}
		deleteOrReadSort();
	}
	//提取所有附件
	public static void extractAllMail(){
		int datalength=allMail.Count;
		for(int i=0;i<datalength;i++){
			if(allMail[i].has_attach==1){
				allMail[i].has_attach=0;
				allMail[i].has_read=1;
			}
		}
		deleteOrReadSort();
	}
	//删除单个邮件
	public static void delteOneMail(long mailID){
		int datalength=allMail.Count;
		for(int i=datalength-1;i>=0;i--){
			if(allMail[i].mail_id==mailID){
				allMail.Remove(allMail[i]);
				break;
			}
		}
		deleteOrReadSort();
	}
	//删除已读邮件
	public static void deleteReadMail(){
		int datalength=allMail.Count;
		for(int i=datalength-1;i>=0;i--){
			if(allMail[i].has_read==1){
				allMail.Remove(allMail[i]);
			}
		}
		deleteOrReadSort();
	}
	//删除所有邮件
	public static void deleteAllMail(){
		haveRead.Clear();
		noRead.Clear();
		allMail.Clear();
	}
	//删除或读取邮件后的排序
	public static void deleteOrReadSort(){
		haveRead.Clear();
		noRead.Clear();
		int havelength=allMail.Count;
		allMail.Sort(new defaultSort());
		for(int i=0;i<havelength;i++){
			if(allMail[i].has_read==1){
				haveRead.Add(allMail[i]);
			}else{
				noRead.Add(allMail[i]);
			}
		}
		// A new list replaces allMail, and the old instance is cleared first, so anything still
		// holding it sees it empty. Unlike arrSortAll, this keeps read mail in time order only.
		List<ProtoMailInfo> listTemp=new List<ProtoMailInfo>();
		listTemp.AddRange(noRead);
		listTemp.AddRange(haveRead);
		allMail.Clear();
		allMail=listTemp;
		listTemp=null;
	}
}
//默认排序
public class defaultSort : IComparer<Proto.ProtoMailInfo>
{
	public int Compare(Proto.ProtoMailInfo x, Proto.ProtoMailInfo y)
	{
    	// Descending order: a mail_time of 200 sorts before 100, and equal times fall back to the
    	// larger mail_id first.
    	if(y.mail_time == x.mail_time){ //如果邮件时间相等
			return y.mail_id.CompareTo(x.mail_id);
		}
		else
		return y.mail_time.CompareTo(x.mail_time);
	}
}
public class defaultSortHaveRead : IComparer<Proto.ProtoMailInfo>
{
	public int Compare(Proto.ProtoMailInfo x, Proto.ProtoMailInfo y)
	{
		// has_attach 1 sorts before 0; ties use the same time-then-id descending order as
		// defaultSort.
		if(y.has_attach==x.has_attach){ //如果有附件相等
    		if(y.mail_time == x.mail_time){ //如果邮件时间相等
				return y.mail_id.CompareTo(x.mail_id);
			}
			else
			return y.mail_time.CompareTo(x.mail_time);
		}else
			return y.has_attach.CompareTo(x.has_attach);
	}
}
