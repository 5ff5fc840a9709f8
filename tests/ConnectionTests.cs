using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

// The game's main link as Net builds it, against a socket of the test on loopback: what Connection
// sends (length, sequence, type id, zero, body) and what it makes of the server's frames
// (length, type id, error code, body) when GameLoader polls it each frame.
public class ConnectionTests
{
	// A server socket of the test and the game's Net connected to it, registered as the game does.
	internal class Link : IDisposable
	{
		public TcpListener listener;
		public Socket server;
		public Net net;

		public Link() : this(fresh())
		{
		}

		// A link for a Net already set up (the world scene's), its main connection moved to the test socket.
		public Link(Net net)
		{
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			this.net = net;
			net.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			server = listener.AcceptSocket();
			server.ReceiveTimeout = 5000;
		}

		static Net fresh()
		{
			PlayerLoop.Reset(); // takes down a world scene of another test
			MsgUtil.removeAllEventListener();
			Net net = new Net();
			ConnectionManager.setManager(net);
			return net;
		}

		// One client frame: returns sequence, type id and body.
		public (int seq, int type, byte[] body) Read()
		{
			int len = BitConverter.ToInt32(ReadBytes(4), 0);
			byte[] rest = ReadBytes(len);
			Assert.Equal(0, BitConverter.ToInt32(rest, 8));
			return (BitConverter.ToInt32(rest, 0), BitConverter.ToInt32(rest, 4), rest[12..]);
		}

		// The next frame of the given type, past requests that other windows' timers send meanwhile.
		public (int seq, int type, byte[] body) Read(int type)
		{
			for (;;)
			{
				var frame = Read();
				if (frame.type == type)
					return frame;
			}
		}

		byte[] ReadBytes(int n)
		{
			byte[] b = new byte[n];
			for (int got = 0; got < n; )
				got += server.Receive(b, got, n - got, SocketFlags.None);
			return b;
		}

		public void Write(int type, int error, ProtoMessage msg)
		{
			byte[] body = msg == null ? new byte[0] : ProtobufNet.Serialize(msg);
			List<byte> b = new List<byte>();
			b.AddRange(BitConverter.GetBytes(8 + body.Length));
			b.AddRange(BitConverter.GetBytes(type));
			b.AddRange(BitConverter.GetBytes(error));
			b.AddRange(body);
			server.Send(b.ToArray());
		}

		// Polls the main link frame by frame, as GameLoader.Update does, until done says so.
		public void PollUntil(Func<bool> done)
		{
			for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && !done(); )
			{
				net.getMainConnection().onBagTimer();
				if (!done()) Thread.Sleep(5);
			}
			Assert.True(done());
		}

		public void Dispose()
		{
			net.getMainConnection().close();
			server.Close();
			listener.Stop();
			MsgUtil.removeAllEventListener();
		}
	}

	[Fact]
	public void TheLoginRequestIsSentOnConnectInTheClientFormat()
	{
		ServerConfig.userID = "tester";
		using (Link link = new Link())
		{
			var (seq, type, body) = link.Read();
			Assert.Equal(0, seq);
			Assert.Equal(10600101, type); // from the class name Proto10600101
			Proto10600101 login = MsgUtil.unSerialize(body, typeof(Proto10600101)) as Proto10600101;
			Assert.Equal("tester", login.account);

			link.net.getMainConnection().sendMsg(new BaseCmd(10999999));
			(seq, type, body) = link.Read();
			Assert.Equal(1, seq);
			Assert.Equal(10999999, type);
			Assert.Empty(body);
		}
	}

	[Fact]
	public void TheSceneAddressReplyIsDecodedByNet()
	{
		using (Link link = new Link())
		{
			link.Read();
			bool needRole = false;
			MsgUtil.addEventListener("needToCreateRole", delegate { needRole = true; });
			Proto50600101 reply = new Proto50600101();
			reply.role_id = 0;
			reply.scene_addrs = new List<ProtoSceneAddress>();
			ProtoSceneAddress a = new ProtoSceneAddress();
			a.scene_id = 10100;
			a.address = "127.0.0.1";
			a.port = 8123;
			reply.scene_addrs.Add(a);
			link.Write(50600101, 0, reply);

			link.PollUntil(() => link.net.isAddress());
			Assert.True(needRole);
			ProtoSceneAddress got = (link.net.getMainConnection() as MainConnection).getSceneVO(10100);
			Assert.Equal("127.0.0.1", got.address);
			Assert.Equal(8123, got.port);
		}
	}

	[Fact]
	public void AnErrorCodeOnTheSceneAddressReplyRaisesConnectError()
	{
		using (Link link = new Link())
		{
			link.Read();
			object code = null;
			MsgUtil.addEventListener("connectError", delegate (object c) { code = c; });
			link.Write(50600101, 3, null);
			link.PollUntil(() => code != null);
			Assert.Equal(3, code);
			Assert.False(link.net.isAddress());
		}
	}

	[Fact]
	public void ANegativeErrorCodeIsShownFromTheErrorTableUnlessFiltered()
	{
		FrameTimerManager.clear();
		ErrorUtil.setData("-1401=bag full\n-1002=no role");
		using (Link link = new Link())
		{
			GameObject top = new GameObject("TopCamera");
			link.Read();
			List<int> heard = new List<int>();
			MsgUtil.addEventListener("51400999", delegate (object bc) { heard.Add((bc as ByteCode).getErrorCode()); });
			link.Write(51400999, -1002, null); // filtered: no alert
			link.Write(51400999, -1401, null);
			link.PollUntil(() => heard.Count == 2);
			UILabel[] shown = top.GetComponentsInChildren<UILabel>(true);
			Assert.Single(shown);
			Assert.Equal("[ffee02]bag full[-]", shown[0].text);
		}
	}

	[Fact]
	public void APollDispatchesAtMostBagMaxFramesInArrivalOrder()
	{
		using (Link link = new Link())
		{
			link.Read();
			List<int> heard = new List<int>();
			MsgUtil.addEventListener("51400999", delegate (object bc) { heard.Add((bc as ByteCode).getErrorCode()); });
			List<byte> frames = new List<byte>();
			for (int i = 1; i <= 35; i++)
			{
				frames.AddRange(BitConverter.GetBytes(8));
				frames.AddRange(BitConverter.GetBytes(51400999));
				frames.AddRange(BitConverter.GetBytes(i));
			}
			link.server.Send(frames.ToArray()); // 420 bytes: one read
			link.PollUntil(() => heard.Count > 0);
			Assert.Equal(30, heard.Count);
			link.net.getMainConnection().onBagTimer();
			Assert.Equal(35, heard.Count);
			for (int i = 0; i < 35; i++) Assert.Equal(i + 1, heard[i]);
		}
	}
}
