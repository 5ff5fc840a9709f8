using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Welcome-back window. instance is set in Awake, because WelcomeProxy calls SetTime right after
/// menuOpen adds the component, before Start; last is shown as days, hours and minutes.
/// </summary>
public class WelcomeWindow : Window
{
	public static WelcomeWindow instance;

	private int last;
	private UILabel timeLabel;

	void Awake()
	{
		instance = this;
	}

	protected override void OnStart()
	{
		setSize(500, 300);
		timeLabel = UICreate.createLabel(content, "", 40, -60, 420, 30, 24);
		timeLabel.name = "timeLabel";
		AppFacade.getInstance().RegisterMediator(new WelcomeMediator(this));
		showTime();
	}

	public void SetTime(int last)
	{
		this.last = last;
		showTime();
	}

	private void showTime()
	{
		if (timeLabel == null) return;
		timeLabel.text = string.Format("{0}d {1}h {2}m", last / 86400, last / 3600 % 24, last / 60 % 60);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(WelcomeMediator.NAME);
		base.destroy();
		instance = null;
	}
}
