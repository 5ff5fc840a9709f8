namespace AssemblyCSharp
{
	/// <summary>
	/// Scene effect thing of a faction fight, one per exit point (its data carries the effect cid
	/// and position). Like ActivityEffect it loads no body and takes no clicks.
	/// </summary>
	public class FightEffect : ThingPlayer
	{
		public FightEffect()
		{
			FrameTimerManager.getInstance("default").remove(frameScript);
		}

		public override void loadBodyComplete(LoadParam param)
		{
		}

		protected override void initBoxCollider()
		{
		}
	}
}
