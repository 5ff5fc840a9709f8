// Server stand-in (not the game's servers): one loopback process with the web side (Web.cs) and the three
// sockets of the client: validation gateway, game gate ("default" connection) and chat, in the frame format
// of AssemblyCSharp.Connection. It keeps the role created during the run and no other game rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Proto;

namespace GameServer
{
	public class StandInServer
	{
		/// <summary>The shipped data folder, copied beside the program (and beside any project that references it).</summary>
		public static string DefaultDataDir
		{
			get { return Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
		}

		public string DataDir { get; private set; }
		public int WebPort { get; private set; }
		public int GatewayPort { get; private set; }
		public int GatePort { get; private set; }
		public int ChatPort { get; private set; }
		/// <summary>Where each handled request is reported (null: silent).</summary>
		public Action<string> Log;

		readonly Messages messages;
		readonly Web web;
		TcpListener gateway, gate, chat;
		readonly List<Socket> clients = new List<Socket>();
		volatile bool running;

		// The role created by 10600102, kept for the rest of the run.
		readonly object roleLock = new object();
		bool hasRole;
		string roleName;
		int roleSex, roleCareer;
		long roleCreateTime;

		static readonly string[] Surnames = { "Li", "Wang", "Zhang", "Liu", "Chen", "Yang", "Zhao", "Huang" };
		static readonly string[] MaleNames = { "Feng", "Yun", "Tian", "Long", "Hao", "Jian" };
		static readonly string[] FemaleNames = { "Xue", "Lan", "Yue", "Ling", "Mei", "Qing" };
		readonly Random random = new Random();

		/// <summary>Port 0 takes a free port; the chosen ports are in the properties after Start.</summary>
		public StandInServer(string dataDir, int webPort = 0, int gatewayPort = 0, int gatePort = 0, int chatPort = 0)
		{
			DataDir = Path.GetFullPath(dataDir);
			WebPort = webPort;
			GatewayPort = gatewayPort;
			GatePort = gatePort;
			ChatPort = chatPort;
			messages = new Messages(DataDir);
			web = new Web(this);
		}

		public void Start()
		{
			running = true;
			gateway = Listen(GatewayPort);
			gate = Listen(GatePort);
			chat = Listen(ChatPort);
			GatewayPort = ((IPEndPoint)gateway.LocalEndpoint).Port;
			GatePort = ((IPEndPoint)gate.LocalEndpoint).Port;
			ChatPort = ((IPEndPoint)chat.LocalEndpoint).Port;
			WebPort = web.Start(WebPort);
			Accept(gateway, "gateway");
			Accept(gate, "gate");
			Accept(chat, "chat");
		}

		public void Stop()
		{
			running = false;
			web.Stop();
			foreach (TcpListener l in new TcpListener[] { gateway, gate, chat })
			{
				if (l != null) l.Stop();
			}
			lock (clients)
			{
				foreach (Socket s in clients)
				{
					s.Close();
				}
				clients.Clear();
			}
		}

		static TcpListener Listen(int port)
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			l.Start();
			return l;
		}

		internal void Report(string line)
		{
			Action<string> log = Log;
			if (log != null) log(line);
		}

		void Accept(TcpListener listener, string kind)
		{
			Thread t = new Thread(() =>
			{
				while (running)
				{
					Socket s;
					try
					{
						s = listener.AcceptSocket();
					}
					catch (Exception)
					{
						return;
					}
					lock (clients) clients.Add(s);
					Thread c = new Thread(() => Serve(s, kind));
					c.IsBackground = true;
					c.Start();
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// Client to server: length (counting the 12 header bytes after it and the body), sequence, type id,
		/// 0, body. Server to client: length (counting the 8 header bytes after it and the body), type id,
		/// error code, body. All little-endian (BitConverter on the client).
		/// </summary>
		void Serve(Socket s, string kind)
		{
			try
			{
				using (NetworkStream ns = new NetworkStream(s, true))
				{
					byte[] head = new byte[4];
					while (running && ReadFull(ns, head, 4))
					{
						int length = BitConverter.ToInt32(head, 0);
						if (length < 12) break;
						byte[] frame = new byte[length];
						if (!ReadFull(ns, frame, length)) break;
						int typeId = BitConverter.ToInt32(frame, 4);
						byte[] body = new byte[length - 12];
						Array.Copy(frame, 12, body, 0, body.Length);
						bool quiet = typeId == 10999999;
						if (!quiet) Report(kind + " <- " + typeId + " (" + body.Length + " bytes)");
						foreach (object[] reply in Answer(kind, typeId, body))
						{
							int id = (int)reply[0];
							int code = (int)reply[1];
							byte[] b = (byte[])reply[2];
							byte[] outFrame = new byte[12 + b.Length];
							BitConverter.GetBytes(8 + b.Length).CopyTo(outFrame, 0);
							BitConverter.GetBytes(id).CopyTo(outFrame, 4);
							BitConverter.GetBytes(code).CopyTo(outFrame, 8);
							b.CopyTo(outFrame, 12);
							ns.Write(outFrame, 0, outFrame.Length);
							if (!quiet) Report(kind + " -> " + id + " code " + code + " (" + b.Length + " bytes)");
						}
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + kind + ": " + e);
			}
			finally
			{
				lock (clients) clients.Remove(s);
			}
		}

		static bool ReadFull(Stream st, byte[] buf, int count)
		{
			int got = 0;
			while (got < count)
			{
				int n = st.Read(buf, got, count - got);
				if (n <= 0) return false;
				got += n;
			}
			return true;
		}

		/// <summary>The frames (type id, error code, body) sent back for one request, replies before pushes.</summary>
		List<object[]> Answer(string kind, int typeId, byte[] body)
		{
			List<object[]> frames = new List<object[]>();
			if (typeId / 10000000 != 1)
			{
				return frames;
			}
			int replyId = typeId + 40000000;
			ProtoMessage reply = messages.Build(replyId);
			int code = 0;
			switch (typeId)
			{
				case 10999999:
					// Heartbeat: the error code carries the server time in seconds, msec its milliseconds.
					DateTimeOffset now = DateTimeOffset.UtcNow;
					code = (int)now.ToUnixTimeSeconds();
					if (reply != null) Messages.Set(reply, "msec", now.Millisecond);
					break;
				case 10700101:
					// Validation gateway: where the game gate listens.
					if (reply != null)
					{
						Messages.Set(reply, "gate_ip", "127.0.0.1");
						Messages.Set(reply, "gate_port", GatePort);
						Messages.Set(reply, "domain", "");
					}
					break;
				case 10600101:
					if (reply != null) FillGateAddress(reply);
					break;
				case 11400101:
					// Bag contents: the reply is for the pack the request names, from msg/51400101_<pack type>.json
					// when there is one.
					int pack = ToInt(Messages.Decode(typeId, body), "pack_type");
					reply = messages.Build(replyId, replyId + "_" + pack);
					if (reply != null) Messages.Set(reply, "pack_type", pack);
					break;
				case 10600105:
					if (reply != null) Messages.Set(reply, "name", RandomName(ToInt(Messages.Decode(typeId, body), "sex")));
					break;
				case 10600102:
					ProtoMessage create = Messages.Decode(typeId, body);
					lock (roleLock)
					{
						hasRole = true;
						roleName = Convert.ToString(Messages.Get(create, "name"));
						roleSex = ToInt(create, "sex");
						roleCareer = ToInt(create, "career");
						roleCreateTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					}
					Report("role created: " + roleName + " sex " + roleSex + " career " + roleCareer);
					break;
			}
			frames.Add(new object[] { replyId, code, Messages.Encode(reply) });
			foreach (int pushId in messages.PushesAfter(typeId))
			{
				ProtoMessage push = messages.Build(pushId);
				if (push != null && pushId == 80400101) FillRole(push);
				frames.Add(new object[] { pushId, 0, Messages.Encode(push) });
			}
			return frames;
		}

		static int ToInt(object msg, string field)
		{
			object v = msg == null ? null : Messages.Get(msg, field);
			return v == null ? 0 : Convert.ToInt32(v);
		}

		string RandomName(int sex)
		{
			string[] given = sex == 2 ? FemaleNames : MaleNames;
			lock (random)
			{
				return Surnames[random.Next(Surnames.Length)] + given[random.Next(given.Length)];
			}
		}

		/// <summary>The role data file with the created role's name, sex, career and id.</summary>
		void FillRole(ProtoMessage role)
		{
			lock (roleLock)
			{
				if (!hasRole) return;
				Messages.Set(role, "name", roleName);
				Messages.Set(role, "sex", roleSex);
				Messages.Set(role, "career", roleCareer);
			}
			Messages.Set(role, "role_id", RoleId(role));
		}

		/// <summary>role_id of the role data file, 1 when it gives none.</summary>
		static long RoleId(ProtoMessage role)
		{
			object id = role == null ? null : Messages.Get(role, "role_id");
			long v = id == null ? 0 : Convert.ToInt64(id);
			return v == 0 ? 1 : v;
		}

		/// <summary>
		/// 50600101: role_id 0 until a role is created, and the scene addresses: the chat scene of the role
		/// data file on the chat port, the role's scene on the gate port.
		/// </summary>
		void FillGateAddress(ProtoMessage reply)
		{
			ProtoMessage role = messages.Build(80400101);
			bool created;
			lock (roleLock) created = hasRole;
			Messages.Set(reply, "role_id", created ? RoleId(role) : 0);
			System.Reflection.FieldInfo f = reply.GetType().GetField("scene_addrs");
			if (f == null) return;
			IList list = (IList)Activator.CreateInstance(f.FieldType);
			Type item = f.FieldType.GetGenericArguments()[0];
			list.Add(SceneAddress(item, ToInt(role, "chat_scene"), ChatPort));
			if (ToInt(role, "scene_id") != ToInt(role, "chat_scene"))
			{
				list.Add(SceneAddress(item, ToInt(role, "scene_id"), GatePort));
			}
			f.SetValue(reply, list);
		}

		static object SceneAddress(Type type, int sceneId, int port)
		{
			object a = Activator.CreateInstance(type);
			Messages.Set(a, "scene_id", sceneId);
			Messages.Set(a, "address", "127.0.0.1");
			Messages.Set(a, "port", port);
			Messages.Set(a, "domain", "");
			return a;
		}

		/// <summary>Creation time of the held role in seconds (api.php?r=Rolecreatetime), 0 before one is created.</summary>
		internal long RoleCreateTime
		{
			get { lock (roleLock) return roleCreateTime; }
		}
	}
}
