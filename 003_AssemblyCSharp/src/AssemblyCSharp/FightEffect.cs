// Written from its only caller (FactionUtil adds one per faction-fight exit point to the scene through ThingUtil.add), after its sibling ActivityEffect.
namespace AssemblyCSharp
{
	/// <summary>
	/// Scene effect thing of a faction fight (its data carries the effect cid and position). Like
	/// ActivityEffect it loads no body and takes no clicks.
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
