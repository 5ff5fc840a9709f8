// Written from its only caller (module "GiftBagDial" in ModuleConfig; nothing sends it data): an empty plain window.
public class GiftBagDialWindow : Window
{
	protected override void OnStart()
	{
		setSize(500, 300);
	}
}
