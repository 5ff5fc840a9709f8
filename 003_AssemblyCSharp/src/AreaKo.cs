using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// End-of-duel popup in the fight scene: "K.O." for a win or "you lose" for two seconds, then the
/// result popup from the values AreaUtil holds for the current scene (50001 arena, 30102 faction
/// fighting). A couple PK has no result data, so it shows only this popup.
/// </summary>
public class AreaKo : Popup
{
	private static AreaKo instance;

	private SimpleBg resultBg;

	private bool isWin;

	private void Start()
	{
		this.w = 394;
		this.h = 240;
		base.gameObject.name = "AreaKo";
		base.gameObject.transform.localScale = Vector3.one;
		this.resultBg = UICreate.createSimpleBg(base.gameObject, UrlManager.GetImagesPath(this.isWin ? "area/ko.png" : "area/youLose.png"), 197, -120, 394, 240, 0f);
		this.resultBg.setLocation(197f, -120f, 0f);
		this.resultBg.depth = 2;
		this.OnLaterStart();
		base.Invoke("clean", 2f);
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		base.gameObject.transform.localPosition = new Vector3(-this.w / 2, this.h / 2, 0f);
	}

	public void showWindow(bool win)
	{
		this.isWin = win;
		this.show();
	}

	private void clean()
	{
		bool showResult = !FuBenUtil.isCouple_PK;
		this.destroy();
		if (showResult)
		{
			AreaResult.getInstance().showWindow(AreaUtil.isWin, AreaUtil.addnima, AreaUtil.addExp, AreaUtil.resultRank, AreaUtil.rankChange, AreaUtil.rankDiff, PlayerData.getInstance().data.sceneId);
		}
	}

	public override void destroy()
	{
		base.CancelInvoke("clean");
		if (this.resultBg != null)
		{
			this.resultBg.Unload();
			this.resultBg = null;
		}
		AreaKo.instance = null;
		base.destroy();
	}

	public static AreaKo getInstance()
	{
		if (AreaKo.instance == null)
		{
			GameObject gameObject = new GameObject();
			AreaKo.instance = gameObject.AddComponent<AreaKo>();
			gameObject.name = "AreaKo";
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
		}
		return AreaKo.instance;
	}
}
