using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes cornucopia notifications to CornucopiaProxy; entering the game asks for its progress.
	/// </summary>
	public class CornucopiaCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
			CornucopiaProxy proxy = Facade.RetrieveProxy(CornucopiaProxy.NAME) as CornucopiaProxy;
			switch (notification.Name)
			{
				case "sChooseCor":
					proxy.sChooseCor(Convert.ToInt32(data));
					break;
				case "sBeginGameCor":
					proxy.sBeginGameCor();
					break;
				case "sCorResult":
					proxy.sCorResult(data as CorVo);
					break;
				case "sEnterGameCor":
					proxy.sGamePro();
					break;
				case "sRewardCor":
					// 0 on a normal end, 1 when the player leaves early.
					proxy.sRewardCor(Convert.ToInt32(data));
					break;
				case "sCorRank":
					proxy.sCorRank();
					break;
			}
		}
	}
}
