/// <summary>
/// Window of the module "GiftBagDial"; nothing sends it data, so it stays an empty plain window.
/// </summary>
public class GiftBagDialWindow : Window
{
	protected override void OnStart()
	{
		setSize(500, 300);
	}
}
