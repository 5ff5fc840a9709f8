/*
 * Shows a transfer popup for a newbie map that runs a five-second countdown on its button and then
 * transfers the player on its own. The player can also press the button early. One shared instance
 * comes from getInstance, and destroy clears it, so the next call builds a fresh popup. showWindow
 * stores the map data and refreshes the labels. When the button exists, the refresh also restarts
 * the countdown. Either the click or the countdown ends in onBtnClick, which sends the transfer
 * notification and destroys the popup.
 */
using UnityEngine;
using AssemblyCSharp;

public class NewBieTransfer : Popup
{
	private UISlicedSprite bg;

	private UILabel titlelabel;

	private UILabel desclabel;

	private UILabel mapNamelabel;

	private string titleStr;

	/// <summary>
	/// Cleared in destroy, so getInstance never returns a destroyed popup.
	/// </summary>
	private static NewBieTransfer instance;

	private NewBieMapVo mapVo;

	private UISprite mapBg;

	private Button btn;

	/// <summary>
	/// Countdown length in seconds. It is shown on the button and copied into currentCount each
	/// time updateUI restarts the countdown.
	/// </summary>
	private int totalCounts = 5;

	private int currentCount = 0;

	public NewBieTransfer()
	{
	}

	/// <summary>
	/// Sets the size before initUI, because the background and OnLaterStart's centring both read w
	/// and h.
	/// </summary>
	private void Start()
	{
		this.w = 350;
		this.h = 290;
		this.initUI();
		this.OnLaterStart();
	}

	private void initUI()
	{
		this.gameObject.name = "NewBieTransfer";
		this.gameObject.transform.localScale = Vector3.one;
		UISprite uISprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard7", 175f, -145f, null, null, 0);
		uISprite.depth = -1;
		uISprite.SetDimensions(this.w, this.h);
		uISprite = UICreate.createUISprite(this.gameObject, "titleBg2", 172.5f + 0.5f, -44f, null, null, 0);
		uISprite.depth = 1;
		uISprite.SetDimensions(333, 35);
		uISprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 174f, -116f, null, null, 0);
		uISprite.SetDimensions(320, 192);
		uISprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard6", 175f, -140f, null, null, 0);
		uISprite.SetDimensions(225, 62);
		this.titlelabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
		this.titlelabel.name = "Titlelabel";
		this.titlelabel.text = this.titleStr;
		this.titlelabel.pivot = UIWidget.Pivot.Center;
		this.titlelabel.depth = 2;
		this.titlelabel.transform.localPosition = new Vector3(172f, -45f, 0f);
		this.desclabel = UICreate.createNormalLabel(this.gameObject, "", 25, 33, 200, 30, 20, 1);
		this.desclabel.name = "desclabel";
		this.desclabel.color = new Color32(27, 36, 27, 255);
		this.desclabel.text = LanUtil.getValue("106007");
		this.desclabel.pivot = UIWidget.Pivot.Center;
		this.desclabel.depth = 1;
		this.desclabel.transform.localPosition = new Vector3(165f, -87f, 0f);
		this.mapNamelabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
		this.mapNamelabel.name = "mapNamelabel";
		this.mapNamelabel.text = "";
		this.mapNamelabel.pivot = UIWidget.Pivot.Center;
		this.mapNamelabel.depth = 2;
		this.mapNamelabel.transform.localPosition = new Vector3(172f, -142f, 0f);

		this.btn = UICreate.createButton(this.gameObject, "button", 0, 0, 125, 60, 24);
		this.btn.setText(LanUtil.getValue("100407"));
		this.btn.setLocation(173, -247, -10);
		this.btn.setSize(125, 60);
		this.btn.isClickSound = false;
		this.btn.setDepth(1);
		this.btn.onClick = new UIEventListener.VoidDelegate(onBtnClick);

		this.updateUI();
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		// Moves the popup left by half its width and up by half its height. With 350×290, integer
		// division gives (-175, 145), which puts the panel's centre on the parent's origin.
		this.gameObject.transform.localPosition = new Vector3(-this.w / 2, this.h / 2, 0);
	}

	public void showWindow(NewBieMapVo vo)
	{
		this.show();
		this.titleStr = LanUtil.getValue("100407");
		this.mapVo = vo;
		this.updateUI();
	}

    /// <summary>
    /// Called from initUI and from showWindow. Before initUI runs, btn is null, so no countdown
    /// starts until the widgets exist.
    /// </summary>
    private void updateUI()
    {
        if (titlelabel != null)
        {
            titlelabel.text = titleStr;
        }

        if (mapNamelabel != null)
        {
            mapNamelabel.text = mapVo != null ? mapVo.mapName : "";
        }

        if (btn != null)
        {
            currentCount = totalCounts;
            btn.setText(LanUtil.getValue("100407") + "(" + currentCount + ")");
            // The first tick comes one second after this call, then one more each second. So the
            // button reads (5), (4) … (0) across five seconds.
            InvokeRepeating("count", 1, 1);
        }
    }

    /// <summary>
    /// On the fifth tick the counter reaches 0. The repeat is then cancelled and the click handler
    /// runs with a null sender, so the transfer goes ahead without input.
    /// </summary>
    private void count()
    {
        currentCount--;

        btn.setText(LanUtil.getValue("100407") + "(" + currentCount + ")");

        if (currentCount <= 0)
        {
            currentCount = 0;
            CancelInvoke("count");
            
            onBtnClick(null);
        }
    }

	/// <summary>
	/// Stops the player walking first, then sends the target scene and position. With no map data,
	/// only the stop and the close happen.
	/// </summary>
	private void onBtnClick(GameObject gameObject)
	{
		GlobalVar.player.stopWalking();
		if (this.mapVo != null)
		{
			BaseVo vo = new BaseVo();
			vo.posX = this.mapVo.x;
			vo.posY = this.mapVo.y;
			vo.sceneId = this.mapVo.mapId;
			AppFacade.getInstance().SendNotification("sTransferNewBie", vo);
		}
		this.destroy();
	}

	public override void destroy()
	{
		// Cancels the countdown so count does not tick again after the popup is destroyed.
		this.CancelInvoke("count");
		base.destroy();
		NewBieTransfer.instance = null;
	}

	public static NewBieTransfer getInstance()
	{
		if (instance == null)
		{
			GameObject gameObject = new GameObject();
			instance = gameObject.AddComponent<NewBieTransfer>();
			gameObject.name = "NewBieTransfer";
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
		}
		return instance;
	}
}
