/*
 * Links TalismanSoulWindow to five notifications. The mediator registers interest in them and
 * forwards each body to the matching window method, cast to the type that method takes. The `as`
 * casts pass null when the body has another type. "rChangeTalisman" unboxes to bool and throws on
 * anything else. The view getter also yields null when the view component is not a
 * TalismanSoulWindow.
 */
using System.Collections.Generic;

public class TalismanSoulMediator : PureMVC.Patterns.Mediator {
	 
	public new const string NAME = "TalismanSoulMediator";


	// Constructors
	public TalismanSoulMediator(object viewComponent)
		: base(NAME, viewComponent) {
	}

	public TalismanSoulWindow view
	{
		get
		{
			return (ViewComponent as TalismanSoulWindow);
		}
	}


	// Handle Notifications
	public override IList<string> ListNotificationInterests()
	{
		List<string> outArr = new List<string>();
		outArr.Add ("ClickTalisman");							//点击法宝
		outArr.Add ("rGetTalismanSoulInfo");					//获取封印之魂界面信息
		outArr.Add ("rActivityTalismanSoul");					//激活
		outArr.Add ("rSoulTalisman");							//点击升级，进阶
		outArr.Add ("rChangeTalisman");							//穿卸法宝
		return outArr;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		string name = notification.Name;
		object obj = notification.Body;
		switch (name)
		{
		case "ClickTalisman":
			view.SetData(obj as TalismanVo);
			break;
		case "rActivityTalismanSoul":
			view.ActivityTalisman(obj as TalismanVo);
			break;
		case "rGetTalismanSoulInfo":
			view.SetListData(obj as List<object>);
			break;
		case "rSoulTalisman":
			view.UpdateData(obj);
			break;
		case "rChangeTalisman":
			view.ChangeBtnState((bool)obj);
			break;
		}
	}
}
