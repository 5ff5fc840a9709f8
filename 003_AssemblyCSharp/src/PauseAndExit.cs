using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Pause/resume and exit buttons of a dungeon. State 1 is paused (the button resumes with
/// "sFubenStart"), state 2 running (it pauses with "sFubenPause"); other states hide it. Exit runs
/// onclick when FuBenProxy set one, else sends "sFubenExit".
/// </summary>
public class PauseAndExit : MonoBehaviour
{
	public static PauseAndExit instance;

	public Action onclick;

	private Button btnPause;
	private Button btnExit;
	private int state;

	void Awake()
	{
		instance = this;
		btnPause = UICreate.createButton(gameObject, "", -60, 0, 60, 60, 20);
		btnPause.name = "btnPause";
		btnPause.onClick = onPause;
		btnExit = UICreate.createButton(gameObject, "", 0, 0, 60, 60, 20);
		btnExit.name = "btnExit";
		btnExit.onClick = onExit;
		setState(2);
	}

	public void setLocation(float x, float y, int z)
	{
		transform.localPosition = new Vector3(x, y, z);
	}

	public void setState(int state)
	{
		this.state = state;
		btnPause.gameObject.SetActive(state == 1 || state == 2);
	}

	public void ShowNewbie()
	{
		NewBieUtil.ShowGuiding(btnExit, null, 0, MainWinUtil.flashShowTime);
	}

	private void onPause(GameObject go)
	{
		AppFacade.getInstance().SendNotification(state == 1 ? "sFubenStart" : "sFubenPause");
	}

	private void onExit(GameObject go)
	{
		if (onclick != null) onclick();
		else AppFacade.getInstance().SendNotification("sFubenExit");
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}
}
