using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The loading overlay over frames of the player loop: its Invoke timers (at least 1 s shown,
// at most 13 s) and its InvokeRepeating fade (0.2 of alpha every 0.1 s).
public class LoadingScreenTests
{
	static LoadingScreen Show()
	{
		new GameObject("Anchor");
		LoadingScreen.getInstance().dispose(); // one left by the world scene of another test
		PlayerLoop.Reset();
		FrameTimerManager.clear();
		LoadingScreen.isShow = false;
		new GameObject("Anchor");
		LoadingScreen screen = LoadingScreen.getInstance();
		PlayerLoop.RunFrame(); // Start builds the overlay
		screen.show(LoadingScreen.ENTER_LOAD, 0);
		return screen;
	}

	static void RunSeconds(float s)
	{
		PlayerLoop.RunFrames(Mathf.CeilToInt(s / PlayerLoop.frameTime));
	}

	[Fact]
	public void AnEarlyHideWaitsForTheMinimumTimeThenFadesOut()
	{
		LoadingScreen screen = Show();
		screen.hide();
		RunSeconds(0.9f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.True(LoadingScreen.isShow);

		RunSeconds(0.3f); // canHideFunc at 1 s runs the hide asked for
		Assert.False(LoadingScreen.isShow);
		Assert.True(screen.gameObject.activeSelf); // fading
		RunSeconds(0.6f);
		Assert.False(screen.gameObject.activeSelf);
		screen.dispose();
	}

	[Fact]
	public void AnEnterLoadHidesItselfAfterThirteenSeconds()
	{
		LoadingScreen screen = Show();
		RunSeconds(12.8f);
		Assert.True(LoadingScreen.isShow);
		RunSeconds(1f);
		Assert.False(LoadingScreen.isShow);
		RunSeconds(1f);
		Assert.False(screen.gameObject.activeSelf);
		screen.dispose();
	}
}
