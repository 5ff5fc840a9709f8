/*
 * The static instance points at the live panel from Awake until OnDestroy. setData restarts a
 * countdown through TimeManager; the two update methods rewrite single labels from pushed
 * messages.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// Experience dungeon info: time left, monsters left and the kill streak with its bonus rate.
/// </summary>
public class ExpInfoPanel : MonoBehaviour
{
	public static ExpInfoPanel instance;

	private UILabel lblLeftTime;
	private UILabel lblMonster;
	private UILabel lblLianZhan;
	private int leftCount;

	void Awake()
	{
		instance = this;
		lblLeftTime = UICreate.createLabel(gameObject, LanUtil.getValue("102303"), -81, 79, 200, 30, 20);
		lblMonster = UICreate.createLabel(gameObject, LanUtil.getValue("102304"), -81, 51, 200, 30, 20);
		lblLianZhan = UICreate.createLabel(gameObject, "", -81, 23, 200, 30, 20);
	}

	public void setData(Proto50400903 data)
	{
		leftCount = data.left_sec;
		// Removing first stops an earlier setData's countdown before a new one starts.
		TimeManager.remove(onFresh);
		if (leftCount > 0) TimeManager.add(onFresh);
		lblMonster.text = LanUtil.getValue("102304") + data.left_monster;
		onFresh();
	}

	public void updateLianZhan(Proto80400901 data)
	{
		// The bonus rate is capped at 100 for display, e.g. 130 shows "+100%".
		lblLianZhan.text = data.even_cut + "  +" + Mathf.Min(data.prop_rate, 100) + "%";
	}

	public void updateMonster(Proto80400902 data)
	{
		lblMonster.text = LanUtil.getValue("102304") + data.left_monster;
	}

	private void onFresh()
	{
		// Seconds are shown as mm:ss, e.g. 125 reads 02:05. The count drops after it is displayed,
		// so 00:00 is shown once before onFresh stops.
		lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0:D2}:{1:D2}", leftCount / 60, leftCount % 60);
		if (--leftCount < 0) TimeManager.remove(onFresh);
	}

	void OnDestroy()
	{
		TimeManager.remove(onFresh);
		if (instance == this) instance = null;
	}
}
