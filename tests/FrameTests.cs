using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The game runs on one thread around static state (the player loop, the bus, the facade): so do the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What runs over frames of the player loop: the named frame timers and a first-commit control pressed through NGUI.
public class FrameTests
{
	[Fact]
	public void AFrameTimerFiresOnItsFrameAndEndsAfterItsCount()
	{
		PlayerLoop.Reset();
		FrameTimerManager.clear();
		List<int> ticks = new List<int>();
		int ended = 0;
		FrameTimerManager.getInstance("test").add(3, 2, delegate { ticks.Add(Time.frameCount); }, delegate { ended++; });
		// getTimer's entries count seconds (FrameTimer.DEFAULT_FRAME_RATE frames), getInstance's frames.
		int seconds = 0, frames = 0;
		FrameTimerManager.getTimer("test").add(1, 0, delegate { seconds++; });
		FrameTimerManager.getInstance("test").add(1, 0, delegate { frames++; });
		int start = Time.frameCount;
		for (int i = 0; i < 60; i++)
		{
			PlayerLoop.RunFrame();
			FrameTimerManager.frameHandle();
			FrameTimerManager.frameHandle(); // a second script pumping in the same frame changes nothing
		}
		Assert.Equal(new[] { start + 3, start + 6 }, ticks);
		Assert.Equal(1, ended);
		Assert.Equal(new[] { 2, 60 }, new[] { seconds, frames });
	}

	[Fact]
	public void AnImageButtonShowsThePressedSpriteWhilePressed()
	{
		PlayerLoop.Reset();
		GameObject go = new GameObject("button");
		GameObject child = new GameObject("bg");
		child.transform.parent = go.transform;
		UISprite sprite = child.AddComponent<UISprite>();
		ImageButtonTest b = go.AddComponent<ImageButtonTest>();
		b.normalSprite = "btn_up";
		b.pressedSprite = "btn_down";
		PlayerLoop.RunFrame(); // Start finds the sprite among the children

		UICamera.Notify(go, "OnPress", true);
		Assert.Equal("btn_down", sprite.spriteName);
		UICamera.Notify(go, "OnPress", false);
		Assert.Equal("btn_up", sprite.spriteName);
	}
}
