/// <summary>
/// Holds an onOver callback and nothing else; there is no start method.
/// </summary>
public class DramaExeTalk
{
	public UIEventListener.VoidDelegate onOver;
		
	public DramaExeTalk ()
	{
	}
}
