/// <summary>
/// A prompt icon of the main panel's icon bar: type names the icon (team, trade, wedding ...),
/// data is what a click needs, isRemove drops the icon once clicked.
/// </summary>
public class IconVo
{
	public string type;
	public object data;
	public bool isRemove;
}
