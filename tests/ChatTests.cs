using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Chat as the player sees it: the chat server's pushes in the main view's chat.
public class ChatTests
{
	// J1: a world message the chat server pushes shows in the main view's chat line.
	[Fact]
	public void TheMainViewsChatShowsAWorldMessage()
	{
		LanUtil.setData("110239=Horn,World,Team,Faction");
		using (ConnectionTests.Link link = Start())
		{
			// The chat server, at the chat scene's address of the login's scene list; with the role
			// there, the chat proxy connects to it as at the game's start.
			TcpListener chat = new TcpListener(IPAddress.Loopback, 0);
			chat.Start();
			ProtoSceneAddress scene = new ProtoSceneAddress();
			scene.scene_id = PlayerData.getInstance().data.chatScene;
			scene.address = "127.0.0.1";
			scene.port = ((IPEndPoint)chat.LocalEndpoint).Port;
			(ConnectionManager.getConnection("default") as IMainConnection).addScene(scene);
			AppFacade.getInstance().RegisterProxy(new ChatProxy());
			using (Socket server = chat.AcceptSocket())
			{
				GameObject main = new GameObject("topMiddle");
				ChatUtil.initChatPrefab(main.transform);
				PlayerLoop.RunFrames(2);
				ProtoChatInfo info = new ProtoChatInfo();
				info.channel = 1;
				info.name = "Ann";
				info.content = "hello all";
				Proto80200001 push = new Proto80200001();
				push.content = new List<ProtoChatInfo> { info };
				byte[] body = ProtobufNet.Serialize(push);
				server.Send(new[] { 8 + body.Length, 80200001, 0 }.SelectMany(System.BitConverter.GetBytes).Concat(body).ToArray());
				MiniChat mini = main.GetComponentInChildren<MiniChat>();
				link.PollUntil(() => Shows(mini, "[World]Ann:hello all"));
			}
			chat.Stop();
			FrameTimerManager.clear(); // the chat link's timers
		}
	}
}
