// Server stand-in (not the game's servers): the exe. Settings from arguments (--web N --gateway N --gate N
// --chat N --data DIR) or the environment (GAMESERVER_WEB_PORT, GAMESERVER_GATEWAY_PORT, GAMESERVER_GATE_PORT,
// GAMESERVER_CHAT_PORT, GAMESERVER_DATA); port 0 takes a free port. Runs until Ctrl+C or a kill.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string data = Setting(args, "--data", "GAMESERVER_DATA", StandInServer.DefaultDataDir);
			StandInServer server = new StandInServer(data,
				int.Parse(Setting(args, "--web", "GAMESERVER_WEB_PORT", "8180")),
				int.Parse(Setting(args, "--gateway", "GAMESERVER_GATEWAY_PORT", "8181")),
				int.Parse(Setting(args, "--gate", "GAMESERVER_GATE_PORT", "8182")),
				int.Parse(Setting(args, "--chat", "GAMESERVER_CHAT_PORT", "8183")));
			server.Log = Console.WriteLine;
			server.Start();
			Console.WriteLine("web 127.0.0.1:" + server.WebPort + " (set http_proxy=http://127.0.0.1:" + server.WebPort + ")");
			Console.WriteLine("gateway 127.0.0.1:" + server.GatewayPort);
			Console.WriteLine("gate 127.0.0.1:" + server.GatePort);
			Console.WriteLine("chat 127.0.0.1:" + server.ChatPort);
			Console.WriteLine("data " + server.DataDir);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}

		static string Setting(string[] args, string name, string env, string fallback)
		{
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == name) return args[i + 1];
			}
			string v = Environment.GetEnvironmentVariable(env);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
	}
}
