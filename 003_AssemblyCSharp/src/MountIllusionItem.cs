/*
 * Shows one mount-illusion cell: name, remaining-time text, a head icon that turns gray while
 * locked, and an overdue badge for expired timed illusions. setData fills the data and builds the
 * time text. Start then builds the widgets from those values, so setData has to run before Start.
 * Later setData calls update the widgets directly. Clicking a cell moves one selection frame that
 * all cells share, and asks the window to show that mount.
 */
using AssemblyCSharp;
using UnityEngine;

public class MountIllusionItem : MonoBehaviour
{
	private UILabel lblMountName;
	private UILabel lblLeftTime;
	private UIAtlasSimpleBg headIcon;
	private UIAtlasSimpleBg overdue;
	/// <summary>
	/// Set only by setData. Start and onAllClick both read it, so it must be assigned before either
	/// runs.
	/// </summary>
	private Proto.ProtoAIllusion data;

	void Start()
	{
		// The display name is looked up in the evolution config under the key "<id>.name".
		lblMountName = UICreate.createLabel(gameObject, JsonUtil.getString(MountEvolutionConfig.getConfig(),data.id+".name"), 0, 0, 100, 30, 20);
		lblMountName.effectStyle = UILabel.Effect.None;
		lblMountName.depth = 2;
		lblMountName.name = "lblMountName";
		lblMountName.pivot = UIWidget.Pivot.Center;
		lblMountName.transform.localPosition = new Vector3(2, 72);
		// Uses the timeStr that setData built earlier, because Start runs after the first setData
		// call.
		lblLeftTime = UICreate.createLabel(gameObject,timeStr, 0, 0, 100, 30, 20);
		lblLeftTime.effectStyle = UILabel.Effect.None;
		lblLeftTime.pivot = UIWidget.Pivot.Center;
		lblLeftTime.overflowMethod = UILabel.Overflow.ClampContent;
		lblLeftTime.SetDimensions (118, 48);
		lblLeftTime.transform.localPosition = new Vector3(2, -61);
		lblLeftTime.depth = 2;
		lblLeftTime.name = "lblLeftTime";
		UISprite baseB = UICreate.createUISprite(gameObject,"defaultBaseboard3",0,0,null,null,0);
		baseB.SetDimensions(146,195);
		baseB.depth = 1;
		UISprite baseBg = UICreate.createUISprite(gameObject,"single_grid",0,13f,null,null,0);
		baseBg.depth = 2;
		// Locked illusions load the "<id>_gray" atlas image in place of "<id>".
		string iconUrl = UrlManager.ModuleAtlasPath("mountIllusion",data.id+(data.unlock?"":"_gray"),"uiatlas");
		headIcon = UICreate.createUIAtlasSimpleBg(baseBg.gameObject,iconUrl,0,0,1,1,0);
		headIcon.depth = 3;
		overdue = UICreate.createUIAtlasSimpleBg(baseBg.gameObject,UrlManager.ModuleAtlasPath("mountIllusion","overdue","uiatlas"),0,0,1,1,0);
		overdue.depth = 4;
		// The badge shows only for an unlocked type 1 illusion whose seconds have run out. setData
		// applies the same test.
		overdue.gameObject.SetActive (data.unlock && data.last_sec==0 && data.type==1);
		// The collider matches the 146x195 baseboard, so the whole cell receives the click.
		BoxCollider collider = gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (146,195);
		UIEventListener.Get(gameObject).onClick  = onAllClick;
	}

	/// <summary>
	/// Static, so one frame is shared by every cell. Selecting a cell reparents that frame rather
	/// than creating another.
	/// </summary>
	static UISprite selectFrame;
	private string timeStr = "";
	bool isFirstSetData = true;
	/// <summary>
	/// The first call only creates the frame, with no notification. Each later call sends
	/// LookMountIllusionInfo with this cell's id, then moves the frame onto this cell. go is not
	/// used, so setData can call this with null.
	/// </summary>
	void onAllClick(GameObject go)
	{
		if (selectFrame != null)
			AppFacade.getInstance().SendNotification("LookMountIllusionInfo",data.id);
		if (selectFrame == null)
		{
			selectFrame = UICreate.createUISprite(gameObject,"cellSelect",0,0,null,null,0);
			selectFrame.SetDimensions(153,202);
			selectFrame.depth = 3;
		}
		selectFrame.transform.parent = transform;
		selectFrame.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Builds the NGUI colour-tagged time text from the state. A timed, unlocked illusion with
	/// seconds left gets a green day/hour/minute countdown. An unlocked type 0 illusion gets an
	/// orange label. A locked one gets a plain locked text. Expired ones get an empty string.
	/// </summary>
	public void setData(Proto.ProtoAIllusion data)
	{
		this.data = data;
		if (data.last_sec != 0 && data.type==1 && data.unlock)
		{
			// Example: last_sec 90061 gives day 1, hours 90061/3600=25, 25%24=1, and minutes
			// 1501%60=1.
			int day = data.last_sec/(3600*24);
			int house = data.last_sec/(3600)%24;
			int minute = data.last_sec/(60)%60;
			timeStr = string.Format(LanUtil.getValue(110752),day,house,minute);
			timeStr = "[00ff00]" + timeStr + "[-]" ;
		}
		else if (data.type==0 && data.unlock)
		{
			timeStr = "[ff8844]" + LanUtil.getValue(101006) + "[-]";
		}
		else if (!data.unlock)
			timeStr = LanUtil.getValue (110766);
		else if (data.last_sec == 0)
			timeStr = "";
		// overdue exists only after Start. Before that, Start itself reads data and timeStr.
		if (overdue!=null)
		{
            overdue.gameObject.SetActive(data.unlock && data.last_sec == 0 && data.type == 1);
			lblLeftTime.text = timeStr;
			headIcon.Url = UrlManager.ModuleAtlasPath("mountIllusion",data.id+(data.unlock?"":"_gray"),"uiatlas");
		}
		// && binds tighter than ||, so this auto-selects the equipped mount. When nothing is
		// equipped (currEquipId 0), it selects the shown mount if no frame exists yet. The
		// selection happens only on the first setData.
		if (isFirstSetData && (data.id == MountIllusionWindow.currEquipId || MountIllusionWindow.currEquipId==0 && MountIllusionWindow.currShowId == data.id && selectFrame == null))
		{
			onAllClick (null);
			isFirstSetData = false;
		}
	}

	void OnDestroy()
	{
		if (headIcon != null)
		{
			headIcon.Clean();
			headIcon = null;
		}
		if (overdue != null)
		{
			overdue.Clean();
			overdue = null;
		}
	}
}
