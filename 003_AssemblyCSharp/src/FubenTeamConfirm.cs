/*
 * Modal prompt that asks a team member to accept or decline a team dungeon and reports the answer
 * with the sFubenResponseTeam notification, 1 for accept and 0 for decline. show starts a
 * frame-timer countdown from 30 whose tick rewrites the decline button's label and declines by
 * itself at zero. Either button removes that tick before destroying the window, and destroy clears
 * the static instance so getInstance builds a fresh one next time.
 */
using UnityEngine;
using AssemblyCSharp;

public class FubenTeamConfirm : Window
{
	public static FubenTeamConfirm instance;
	private string desStr = LanUtil.getValue("102356");
	private UILabel desLabel;
	private int leftCount = 0;
	/// <summary>
	/// Keeps the last answer, 1 or 0, after the window is gone.
	/// </summary>
	public static int choose = 0;
	private UISprite loadBg;
	private Button btnExit;
	private Button btnSubmit;

	protected override void OnStart ()
	{
		initUI ();
		isDispose = true;
		setBGStyle("cellbg1");
		btnClose.gameObject.SetActive (false);
	}

	private void initUI ()
	{
		setSize (300, 200);
		desLabel = UICreate.createLabel (content, desStr, 46, -30, 100, 30, 20);
		desLabel.name = "desLabel";
		desLabel.pivot = UIWidget.Pivot.Left;
		desLabel.SetDimensions (300, 30);
		btnSubmit = UICreate.createButton (content, "button", 0, 0, 125, 60, 16);
		btnSubmit.setText (LanUtil.getValue("102357"));
		btnSubmit.setLocation (80, -105, -10);
		btnSubmit.setSize (100, 40);
		btnSubmit.onClick = onSubmit;
		btnSubmit.isClickSound = false;
		btnSubmit.setDepth (2);
		btnExit = UICreate.createButton (content, "button", 0, 0, 125, 60, 16);
		btnExit.setText (string.Format (LanUtil.getValue("102358"), 30));
		btnExit.setLocation (215, -105, -10);
		btnExit.setSize (120, 40);
		btnExit.onClick = onExit;
		btnExit.isClickSound = false;
		btnExit.setDepth (2);

		// A 1500 by 1000 collider on the content takes clicks outside the dialog so the UI behind
		// it cannot be reached.
		BoxCollider bc = NGUITools.AddWidgetCollider (content);
		bc.center = new Vector3 (0, 0, this.transform.localPosition.z + 1);
		bc.size = new Vector3 (1500, 1000, 0);
	}

	public override void show(){
		base.show ();
		leftCount = 30;
		FrameTimerManager.getTimer("default").add (1, leftCount, onFresh);
	}

	private void onExit(GameObject g){
		choose = 0;
		AppFacade.getInstance().SendNotification ("sFubenResponseTeam", 0);
		FrameTimerManager.getTimer("default").remove (onFresh);
		destroy ();
	}

	private void onSubmit(GameObject g){
		choose = 1;
		AppFacade.getInstance().SendNotification ("sFubenResponseTeam", 1);
		FrameTimerManager.getTimer("default").remove (onFresh);
		destroy ();
	}

	public override void destroy ()
	{
		base.destroy ();
		instance = null;
	}

	private void onFresh(){
		leftCount--;
		if (btnExit != null)
			btnExit.setText(string.Format(LanUtil.getValue("102358"),leftCount));
		// Calling onExit with a null sender is the timeout path and sends the same decline as the
		// button.
		if (leftCount <= 0)
			onExit(null);
	}

    public static FubenTeamConfirm getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            instance = obj.AddComponent<FubenTeamConfirm>();
            obj.name = "fubenFail";
        }
        return instance;
    }

}
