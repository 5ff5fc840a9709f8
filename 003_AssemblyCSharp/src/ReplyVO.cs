/// <summary>
/// Plain data holder that pairs a long id with an int score.
/// </summary>
public class ReplyVO{
	public long id;
	public int score;
}
