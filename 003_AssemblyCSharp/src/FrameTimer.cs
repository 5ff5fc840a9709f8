/// <summary>
/// Frame rates the frame timers are counted in: the player runs at 30 frames a second
/// (AutoUpdate sets Application.targetFrameRate = 30), so 30 frames make one second.
/// </summary>
public class FrameTimer
{
	public const int DEFAULT_FRAME_RATE = 30;
	public const int STAGE_FRAME_RATE = 30;
}
