/*
 * A scene activity thing with empty load, collider and click hooks; its constructor takes its
 * frameScript off the default frame timer.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	//场景活动效果
	public class ActivityEffect:ThingPlayer
	{
		public ActivityEffect ()
		{
			FrameTimerManager.getInstance ("default").remove (frameScript);
		}
		
		public override void loadBodyComplete(LoadParam param)
		{
			
		}

		protected override void initBoxCollider()
		{
			
		}

		public virtual void onClick()
		{
			
		}

		public ActivityData getData()
		{
			// The as cast gives null when data is not an ActivityData.
			return this.data as ActivityData;
		}
	}
}
