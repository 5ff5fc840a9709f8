using AssemblyCSharp;

/// <summary>
/// Shows the QQ number the server gives to extreme-VIP players; qq stays -1 until then.
/// </summary>
public class ExtremeVIPWindow : Window
{
	public static long qq = -1L;

	protected override void OnStart()
	{
		setSize(500, 300);
		UILabel qqLabel = UICreate.createLabel(content, qq == -1L ? "" : "QQ: " + qq, 40, -60, 420, 30, 24);
		qqLabel.name = "qqLabel";
	}
}
