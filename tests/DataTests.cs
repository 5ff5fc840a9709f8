using System.Collections.Generic;
using AssemblyCSharp;
using Xunit;
using static Jobs;

// Art on the desktop player's path, where the game reads what the launcher downloaded.
public class DataTests
{
	// On a desktop run, the dungeon list's atlas was never downloaded (the server stand-in's CDN does not hold it),
	// so it is a blank placeholder; the list is asked for once the atlas is in.
	[Fact]
	public void TheDungeonListBuildsOnAnAtlasNotDownloaded()
	{
		Cdn();
		UrlManager.serverRes = false; // the desktop player: files from the launcher's download folder
		try
		{
			using (ConnectionTests.Link link = Start())
			{
				Open("fuBenList");
				Sent(link, 10400918);
			}
		}
		finally
		{
			UrlManager.serverRes = true;
		}
	}

	// A load whose error handler asks again for the same file (MountPanel falls back to the base mount) ends with
	// the failed request instead of throwing on every frame.
	[Fact]
	public void AFailedLoadAskedForAgainByItsErrorHandlerEnds()
	{
		string url = "file:///no/such/mount.ab";
		int errors = 0;
		LoadManager.getInstance().LoadSceneUnity3d(url, delegate { }, null, delegate
		{
			errors++;
			LoadManager.getInstance().LoadSceneUnity3d(url, delegate { }, null, null, null, 2);
		}, null, 2);
		for (int i = 0; i < 200 && errors == 0; i++)
		{
			LoadManager.getInstance().OnFrame();
			System.Threading.Thread.Sleep(5);
		}
		for (int i = 0; i < 10; i++)
			LoadManager.getInstance().OnFrame();
		Assert.Equal(1, errors);
	}

	// A window closed on its running loads cancels them; the load waiting for their slots starts at once.
	[Fact]
	public void ALoadWaitingForASlotStartsWhenTheRunningLoadsAreCancelled()
	{
		LoadManager m = LoadManager.getInstance();
		LoadRequest.DownCompleteDelegate done = delegate { };
		List<LoadRequest> running = new List<LoadRequest>();
		LoadRequest waiting;
		for (int i = 0; (waiting = m.Load(LoadFileType.UNITY3D, "file:///no/such/slot" + i + ".ab", done, null, true, null, null, 3)).wwwObj != null; i++)
			running.Add(waiting);
		Assert.NotEmpty(running);
		foreach (LoadRequest r in running)
			m.RemoveResource(r.requestURl, done);
		Assert.NotNull(waiting.wwwObj);
	}
}
