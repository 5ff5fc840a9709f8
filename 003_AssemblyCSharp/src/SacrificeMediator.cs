/*
 * Connects three notifications to SacrificeWindow. The ball-info reply refreshes the info panel,
 * and a sacrifice result makes the window request ball info again. The effect notification plays
 * the effect named by its body.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SacrificeMediator : Mediator
{
	public SacrificeMediator(object viewComponent) : base("SacrificeMediator", viewComponent)
	{
	}

	public SacrificeWindow GetView()
	{
		return base.ViewComponent as SacrificeWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>
		{
			"rSacrificeBallInfo",
			"rSacrificeResultInfo",
			"lSacrificeShowUIEffect"
		};
	}

	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		if (name != null)
		{
			if (!(name == "rSacrificeBallInfo"))
			{
				if (!(name == "rSacrificeResultInfo"))
				{
					if (name == "lSacrificeShowUIEffect")
					{
						// The body is the effect key string, such as "baoji", "normal" or
						// "advance" sent by the proxy.
						this.GetView().PlayEffectWithName(body.ToString());
					}
				}
				else
				{
					this.GetView().RequesetBallInfo();
				}
			}
			else
			{
				this.GetView().UpdateInfoPanel();
			}
		}
	}

	public const string NAME = "SacrificeMediator";
}
