using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// The boot scene as the start makes it (Camera with its Anchor, the launcher CodeUpdateC on "codeUpdate"): the
// launcher choosing its path by the platform. The desktop player hands on at once; the branch of Android and the
// editor compares the code versions, downloads the two code bundles from the CDN when the server's is newer and
// loads them (served here as the message and game assemblies this run is built from). The editor plays that
// branch: Android reads the package's files through jar: URLs, which the engine stand-in's WWW does not read.
public class LauncherTests : IDisposable
{
	List<string> heard = new List<string>();
	string resources; // UrlManagerC.ResourcesRootPath on the editor: two folders above dataPath
	string dataPath = PlayerLoop.dataPath;
	string cdn = Path.Combine(StandInWeb.Server.DataDir, "cdn", "blcsResources") + "/";
	string version;
	bool serverRes = UrlManager.serverRes;

	/// <summary>The code version of the server's version file (its third line) and, if given, the bundles in a folder.</summary>
	void serve(int code, string bundles)
	{
		version = File.ReadAllText(cdn + "version_android.txt");
		File.WriteAllText(cdn + "version_android.txt", "resource=1\nprogram=201504130000\ncode=" + code + "\n");
		if (bundles == null)
			return;
		File.WriteAllBytes(bundles + "message_protobuf.unity3d", File.ReadAllBytes(typeof(Proto.ProtoFactory).Assembly.Location));
		File.WriteAllBytes(bundles + "work.unity3d", File.ReadAllBytes(typeof(CodeUpdateC).Assembly.Location));
	}

	void boot(RuntimePlatform platform, int inlayCode)
	{
		StandInServer server = StandInWeb.Server;
		PlayerLoop.Reset();
		string root = StandInWeb.NewPlayer();
		PlayerLoop.dataPath = root + "/game/Data";
		resources = root + "/blcsResources";
		string streaming = PlayerLoop.dataPath + "/StreamingAssets/";
		Directory.CreateDirectory(streaming + "blcsResources/uiatlas");
		File.WriteAllText(streaming + "blcsResources/uiatlas/autoUpdate.ab", "atlas");
		File.WriteAllText(streaming + "unPackageVersion.txt", "resource=0\ncode=" + inlayCode + "\n");
		PlayerLoop.platform = platform;
		UrlManagerC.serverRes = false;
		SceneData.protoBuff3 = null;
		SceneData.assembly = null;
		server.Log = delegate (string line) { lock (heard) heard.Add(line); };
		PlayerLoop.scenes["AutoUpdate"] = delegate { new GameObject("AutoUpdate"); };

		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		new GameObject("Anchor").transform.parent = camera.transform;
		new GameObject("codeUpdate").AddComponent<CodeUpdateC>();
	}

	void until(string what, Func<bool> done)
	{
		StandInWeb.until(what, done, heard);
	}

	static bool handedOn()
	{
		GameObject boot = GameObject.Find("codeUpdate");
		return boot != null && boot.GetComponent<SDKLogoDLL>() != null;
	}

	List<string> web()
	{
		List<string> got = new List<string>();
		lock (heard)
			foreach (string l in heard)
				if (l.StartsWith("web GET http://cdn.game.example/blcsResources/"))
				{
					string file = l.Substring(46, l.IndexOfAny(new[] { '?', ' ' }, 46) - 46);
					if (file.EndsWith(".txt") || file.EndsWith(".unity3d")) got.Add(file); // not the atlases
				}
		return got;
	}

	[Fact]
	public void TheDesktopPlayerSkipsTheCodeBundlesAndShowsTheLogoBeforeAutoUpdate()
	{
		boot(RuntimePlatform.WindowsPlayer, 0);
		until("SDKLogoDLL", handedOn);
		Assert.Equal(new[] { "res_path.txt" }, web());
		Assert.Null(SceneData.assembly);
		PlayerLoop.RunFrame(); // SDKLogoDLL adds the game's SDKLogo
		Assert.NotNull(GameObject.Find("codeUpdate").GetComponent<SDKLogo>());
		PlayerLoop.RunFrames(60);
		Assert.Equal("", Application.loadedLevelName); // the logo stays 3 s
		until("the AutoUpdate scene", delegate { return Application.loadedLevelName == "AutoUpdate"; });
	}

	[Fact]
	public void ANewerServerCodeVersionDownloadsTheBundlesThenLoadsThem()
	{
		boot(RuntimePlatform.WindowsEditor, 5);
		serve(7, cdn);
		until("SDKLogoDLL", handedOn);
		Assert.Equal(new[] { "res_path.txt", "version_android.txt", "message_protobuf.unity3d", "work.unity3d" }, web());
		Assert.Equal("7", File.ReadAllText(resources + "/codeVersion.txt"));
		Assert.Equal(new FileInfo(cdn + "work.unity3d").Length, new FileInfo(resources + "/work.unity3d").Length);
		Assert.Equal("message_protobuf", SceneData.protoBuff3.GetName().Name);
		Assert.Equal(typeof(CodeUpdateC).Assembly.GetName().Name, SceneData.assembly.GetName().Name);
	}

	[Fact]
	public void AnOlderServerCodeVersionLoadsTheBundlesThePackageShips()
	{
		boot(RuntimePlatform.WindowsEditor, 3);
		serve(2, PlayerLoop.dataPath + "/StreamingAssets/blcsResources/");
		until("SDKLogoDLL", handedOn);
		Assert.Equal(new[] { "res_path.txt", "version_android.txt" }, web());
		Assert.Equal("3", File.ReadAllText(resources + "/codeVersion.txt"));
		Assert.False(File.Exists(resources + "/work.unity3d"));
		Assert.Equal("message_protobuf", SceneData.protoBuff3.GetName().Name);
		Assert.Equal(typeof(CodeUpdateC).Assembly.GetName().Name, SceneData.assembly.GetName().Name);
	}

	// The AutoUpdate scene after the logo, as the start builds it: a downloaded file that cannot be written (a folder
	// stands in its place) is not listed as saved and the resource version stays unsaved, so the next start fetches
	// it again.
	[Fact]
	public void AnUpdatedFileThatCannotBeWrittenIsNotCountedAsSaved()
	{
		boot(RuntimePlatform.WindowsPlayer, 0);
		PlayerLoop.scenes["AutoUpdate"] = delegate { new GameObject("AutoUpdate").AddComponent<autoUpdateDll>(); };
		PlayerLoop.scenes["GameLogin"] = delegate { new GameObject("GameLogin"); };
		UrlManager.serverRes = false; // the game's files from the download folder, as the start reads them
		File.WriteAllText(PlayerLoop.dataPath + "/StreamingAssets/update.txt", ""); // the package's file list
		Directory.CreateDirectory(resources + "/audio/btn_1.os");
		until("the download dialog", delegate { return GameObject.Find("Button1") != null; });
		Jobs.Click(GameObject.Find("Button1"));
		until("the GameLogin scene", delegate { return Application.loadedLevelName == "GameLogin"; });
		Assert.DoesNotContain("/audio/btn_1.os,", File.ReadAllText(resources + "/update.txt"));
		Assert.Equal("0", File.ReadAllText(resources + "/version.txt"));
	}

	public void Dispose()
	{
		StandInWeb.Server.Log = null;
		PlayerLoop.Reset();
		if (version != null)
			File.WriteAllText(cdn + "version_android.txt", version);
		File.Delete(cdn + "message_protobuf.unity3d");
		File.Delete(cdn + "work.unity3d");
		PlayerLoop.platform = RuntimePlatform.WindowsPlayer;
		PlayerLoop.dataPath = dataPath;
		UrlManager.serverRes = serverRes;
	}
}
