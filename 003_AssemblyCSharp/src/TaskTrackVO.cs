/// <summary>
/// Turns task tracking text into display text. Each "(name,a,b,c,d)" group that matches reg becomes
/// the name in a green color tag, and its four numbers fill routeVO as scene id, x, y and thing id.
/// With several groups routeVO keeps the last one's values, null input leaves trackText null, and
/// the parameterless constructor leaves routeVO null.
/// </summary>
public class TaskTrackVO
{
	public string openStr;
	public string trackText;

	public AutoRouteVO routeVO;
	
	private string reg = @"\(([^\)^(]*),([0-9]+),([0-9]+),([0-9]+),([0-9]+)\)";

	public TaskTrackVO()
	{

	}

	public TaskTrackVO(string str)
	{
		routeVO = new AutoRouteVO();
		if( str != null ) trackText = System.Text.RegularExpressions.Regex.Replace(str, reg, matchReg);
	}
	
	private string matchReg(System.Text.RegularExpressions.Match match)
	{
		System.Collections.IEnumerator e = match.Groups.GetEnumerator();
		e.MoveNext();
		e.MoveNext();
		string name = e.Current.ToString();
		e.MoveNext();
		routeVO.sceneId = int.Parse(e.Current.ToString());
		e.MoveNext();
		routeVO.absolute.x = int.Parse(e.Current.ToString());
		e.MoveNext();
		routeVO.absolute.y = int.Parse(e.Current.ToString());
		e.MoveNext();
		routeVO.thingId = int.Parse(e.Current.ToString());
		
		return "[00ff00]" + name + "[-]";
	}
}
