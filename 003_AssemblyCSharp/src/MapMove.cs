/*
 * Singleton that drives the map's parent transform: start records its position and schedules check
 * on the default frame timer, and stop cancels the tween and every scheduled callback. check
 * watches target: when it is zero, changes, or the player moves, it cancels any sway and tweens
 * the map to a point derived from the player avatar, and the tween's finish calls check2. When
 * target is steady and the player idle, move starts the onMove1 sway around the recorded position.
 * isMove is static, so repeated start or stop calls do nothing.
 */
using UnityEngine;
using AssemblyCSharp;

public class MapMove
{
	public static bool isMove = false;
	private static MapMove instance;
	private int x = 0;
	private int y = 0;
	/// <summary>
	/// Sway offset on the circle's vertical axis; starting at -300 puts the first tick at the
	/// bottom of the circle.
	/// </summary>
	private float b = -300f;
	private float a = 0f;
	/// <summary>
	/// Sign picks the side of the circle: -1 sweeps b upward on the left half, 1 back down on the
	/// right.
	/// </summary>
	private int flag = -1;
	private const int r = 300;
	private const int l = 250;
	private Vector3 loc;
	public Vector3 target = Vector3.zero;
	private bool isMove2 = false;
	private Vector3 target2 = Vector3.zero;
	private TweenPosition tween;

	public void start()
	{
		if(isMove)
		{
			return;
		}
		isMove = true;
		this.loc = GlobalVar.map.parent.transform.localPosition;
		FrameTimerManager.getInstance("default").add(20, 0, new FrameTimeItem.OnTick0(this.check), null, -1);
	}

	private void check2()
	{
		this.tween = null;
		if(!GlobalVar.player.isMove() && !this.isMove2)
		{
			this.move();
		}
	}

	private void move()
	{
		this.isMove2 = true;
		// Re-reads the position so the sway centres on where the tween left the map.
		this.loc = GlobalVar.map.parent.transform.localPosition * 1f;
		FrameTimerManager.getInstance("default").add(2, 0, new FrameTimeItem.OnTick0(this.onMove1), null, -1);
	}

	private void check()
	{
		if(this.target != Vector3.zero && !GlobalVar.player.isMove() && this.target == this.target2)
		{
			if(!this.isMove2 && null == this.tween)
			{
				this.move();
			}
		}
		else
		{
			this.isMove2 = false;
			FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove1));
			FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove2));
			FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove3));
				
			this.target2 = this.target;
			Vector3 vector = this.target;
			Vector3 vector2 = GlobalVar.player.avatar.transform.localPosition - new Vector3(2350f, 1747f, 200f);
			// Tween time is distance / 50 seconds with a 1 second floor: 500 units take 10
			// seconds.
			float num = Mathf.Max(Vector2.Distance((Vector2)GlobalVar.map.parent.transform.localPosition, (Vector2)vector2), 50f);
			this.tween = TweenPosition.Begin(GlobalVar.map.parent, num / 50f, vector2);
			this.tween.AddOnFinished(new EventDelegate.Callback(this.check2));
		}
	}

	private void onMove1()
	{
		// With x and y at 0 this is sqrt(300² - b²), so the offset (a × flag, b) traces a circle
		// of radius 300; at b = 0 it sits 300 to one side.
		this.a = Mathf.Sqrt(90000f - (float)(this.y - this.b) * (float)(this.y - this.b)) - this.x;
		GlobalVar.map.parent.transform.localPosition = this.loc + new Vector3(this.a * this.flag, this.b, 0f);
		// Steps shrink to 0.2 near the ends to ease the turn.
		if(DataUtils.absFloat(this.b) > 295f)
		{
			this.b -= this.flag * 0.2f;
		}
		else
		{
			this.b -= this.flag;
		}
		if(this.flag == 1)
		{
			if(this.b <= -300f)
			{
				// Clamping just inside ±300 keeps 90000 - b² from going negative, where Sqrt would
				// give NaN.
				this.b = -299.999f;
				this.flag = -1;
			}
		}
		else
		{
			if(this.b >= 300f)
			{
				this.b = 299.999f;
				this.flag = 1;
			}
		}
	}

	private void onMove2()
	{
		this.a = Mathf.Sqrt(90000f - (float)(this.x - this.b) * (float)(this.x - this.b)) - this.y;
		GlobalVar.map.parent.transform.localPosition = this.loc + new Vector3(this.b, this.a * this.flag, 0f);
		if(DataUtils.absFloat(this.b) > 295f)
		{
			this.b -= this.flag * 0.2f;
		}
		else
		{
			this.b -= this.flag;
		}
		if(this.flag == 1)
		{
			if(this.b <= -300f)
			{
				this.flag = -1;
			}
		}
		else
		{
			if(this.b >= 300f)
			{
				this.b = 300f;
				this.flag = 1;
			}
		}
	}

	private void onMove3()
	{
		// Walks a 250-unit square one unit per tick: b down to -250, a down to -250, b back to 0,
		// a back to 0.
		if(this.flag == 1)
		{
			this.b -= 1f;
			if(this.b <= -250f)
			{
				this.flag = 2;
			}
		}
		if(this.flag == 2)
		{
			this.a -= 1f;
			if(this.a <= -250f)
			{
				this.flag = 3;
			}
		}
		if(this.flag == 3)
		{
			this.b += 1f;
			if(this.b >= 0f)
			{
				this.flag = 4;
			}
		}
		if(this.flag == 4)
		{
			this.a += 1f;
			if(this.a >= 0f)
			{
				this.flag = 1;
			}
		}
		GlobalVar.map.parent.transform.localPosition = this.loc + new Vector3(this.x + this.a, this.y + this.b + 300f, 0f);
	}

	public void stop()
	{
		if(!isMove)
		{
			return;
		}
		isMove = false;
		if(null != this.tween)
		{
			this.tween.enabled = false;
		}
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.check));
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove1));
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove2));
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onMove3));
	}

	public static MapMove getInstance()
	{
		if(MapMove.instance == null)
		{
			MapMove.instance = new MapMove();
		}
		return MapMove.instance;
	}
}
