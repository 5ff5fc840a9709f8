using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using GameServer;
using UnityEngine;

/// <summary>
/// The client's HTTP goes through the standard http_proxy setting to the server stand-in's web port, as the start
/// does; HttpClient reads that setting once per process, so it is set when this assembly loads. Tests that talk to
/// a server stand-in of their own by 127.0.0.1 reach it directly (no_proxy). The stand-in behind the proxy starts on
/// first use, over a copy of its data that tests may add files to; the copy and the players' folders are deleted
/// when the process ends.
/// </summary>
static class StandInWeb
{
	static int port;
	static StandInServer server;
	static string temp = Path.Combine(Path.GetTempPath(), "client-tests-" + Environment.ProcessId);
	static int players;

	[ModuleInitializer]
	internal static void init()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
	}

	public static StandInServer Server
	{
		get
		{
			if (server == null)
			{
				// the folders of earlier runs whose process has gone (an ended test host may skip ProcessExit)
				foreach (string old in Directory.GetDirectories(Path.GetTempPath(), "client-tests-*"))
				{
					int pid;
					if (int.TryParse(Path.GetFileName(old).Substring(13), out pid) && !running(pid))
					{
						try
						{
							Directory.Delete(old, true);
						}
						catch (IOException)
						{
							// another test process is deleting it
						}
					}
				}
				copy(StandInServer.DefaultDataDir, Path.Combine(temp, "server"));
				server = new StandInServer(Path.Combine(temp, "server"), port);
				server.Start();
				AppDomain.CurrentDomain.ProcessExit += delegate
				{
					server.Stop();
					try
					{
						Directory.Delete(temp, true);
					}
					catch (IOException)
					{
					}
				};
			}
			return server;
		}
	}

	static bool running(int pid)
	{
		try
		{
			System.Diagnostics.Process.GetProcessById(pid).Dispose();
			return true;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}

	static void copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from))
			File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
		foreach (string d in Directory.GetDirectories(from))
			copy(d, Path.Combine(to, Path.GetFileName(d)));
	}

	/// <summary>A new empty folder for a new player's files (PlayerLoop.dataPath and what lies around it).</summary>
	public static string NewPlayer()
	{
		string dir = Path.Combine(temp, "player" + ++players);
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>Runs frames until done, at most 3000 frames or 30 s; the message names the step and the server's log.</summary>
	public static void until(string what, Func<bool> done, System.Collections.Generic.List<string> log)
	{
		DateTime end = DateTime.Now.AddSeconds(30);
		for (int frames = 0; !done(); frames++)
		{
			if (DateTime.Now > end || frames >= 3000)
				lock (log)
					Xunit.Assert.Fail("not reached: " + what + "\n" + string.Join("\n", log));
			PlayerLoop.RunFrame();
			System.Threading.Thread.Sleep(2);
		}
	}
}
