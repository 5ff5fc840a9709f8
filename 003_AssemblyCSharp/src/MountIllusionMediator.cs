/*
 * Mediator for MountIllusionWindow. It subscribes to four notifications and forwards each body,
 * cast to the expected type, to the matching window method.
 */
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class MountIllusionMediator : Mediator
{
	public new const string NAME = "MountIllusionMediator";
	public MountIllusionMediator(object viewComponent):base(NAME,viewComponent)
	{
	}

	public MountIllusionWindow view
	{
		get
		{
			return ViewComponent as MountIllusionWindow;
		}
	}

	/// <summary>
	/// Each name listed here must also have a case in HandleNotification, or the notification is
	/// received and ignored.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rGetMounIllusion");
		list.Add("LookMountIllusionInfo");
		list.Add("rSelectMountIllusion");
		list.Add("refreshMountIllusiondata");
		return list;
	}

	//收到消息后做的事情
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch (name)
		{
		case "rGetMounIllusion":		// 返回当前拥有的幻化坐骑
			view.setData(body as Proto51400406);
			break;
		case "LookMountIllusionInfo":			// 点击查看坐骑信息
			// The body is the mount id sent by MountIllusionItem.onAllClick. An unboxing cast
			// fails if the body is not an int.
			view.setMountModel((int) body);
			break;
		case "rSelectMountIllusion":			// 返回激活幻化坐骑的结果
			view.setButton((int) body);
			break;
		case "refreshMountIllusiondata":			// 幻化坐骑推送
			view.refreshMountIllusionData(body as Proto80400604);
			break;
		}
	}
}
