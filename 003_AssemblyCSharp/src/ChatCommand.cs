/*
 * Dispatches chat notifications by name to ChatProxy. Each body is converted to the type the
 * matching proxy method takes; "sVoiceMsg" passes its body on unchanged, and a name with no case
 * does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes chat, horn, flaunt and voice notifications to ChatProxy.
/// </summary>
public class ChatCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		ChatProxy proxy = Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		switch (notification.Name)
		{
			case "sSendMsgPublic":
				proxy.sendChatMsg(data as ChatSendVO);
				break;
			case "sSendMsgPrivate":
				proxy.sendPrivateMsg(data as ChatSendVO);
				break;
			// Convert.ToInt32 accepts a boxed number or numeric text. A null body becomes 0, and
			// non-numeric text throws FormatException.
			case "sUnifHsitoryMsg":
				proxy.getUnifHistoryMsg(Convert.ToInt32(data));
				break;
			case "sPrivHsitoryMsg":
				proxy.getPriHistoryMsg(data as VoiceMsgVO);
				break;
			case "sSendFlaunt":
				proxy.sendFlauntInfo(data as FlauntSendVO);
				break;
			case "sGetFlauntInfo":
				proxy.getFlauntInfo(Convert.ToInt64(data));
				break;
			case "sSendHorn":
				proxy.sendHornMsg(data as string);
				break;
			case "sBuyHorn":
				// BuyHornWidnow sends the typed text of its number input.
				proxy.sBuyHorn(Convert.ToInt32(data));
				break;
			case "sVoiceMsg":
				proxy.getVoiceMsg(data);
				break;
		}
	}
}
