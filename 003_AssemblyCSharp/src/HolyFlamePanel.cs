/*
 * The last pushed data and the seconds left are kept in static fields, so Show works before the
 * panel starts and a panel created later still picks them up. The instance draws them as MM:SS,
 * and the once-a-second TimeManager tick counts them down until zero.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// Holy-flame info of the faction activity. Shows the seconds until the holy flame opens (push
/// 80400369), counted down once a second.
/// </summary>
public class HolyFlamePanel : MonoBehaviour
{
	private static HolyFlamePanel instance;
	private static Proto80400369 data;
	private static int leftTime;

	private UILabel label;

	void Start()
	{
		instance = this;
		label = UICreate.createLabel(gameObject, "", 0, 0, 200, 30, 20);
		label.name = "holyFlameLabel";
		label.pivot = UIWidget.Pivot.Left;
		TimeManager.add(onSec);
		refresh();
	}

	public static void Show(Proto80400369 pt)
	{
		data = pt;
		leftTime = pt.left_open_time;
		if (instance != null) instance.refresh();
	}

	public static void Destroy()
	{
		data = null;
		if (instance != null)
		{
			UnityEngine.Object.Destroy(instance.gameObject);
			instance = null;
		}
	}

	private void onSec()
	{
		// Stops at zero, so the label goes blank instead of counting below.
		if (leftTime <= 0) return;
		leftTime--;
		refresh();
	}

	private void refresh()
	{
		if (label == null) return;
		if (data == null)
		{
			label.text = "";
			return;
		}
		// Minutes are not capped at 60: 3725 seconds show as 62:05.
		label.text = leftTime > 0 ? string.Format("{0:D2}:{1:D2}", leftTime / 60, leftTime % 60) : "";
	}

	void OnDestroy()
	{
		TimeManager.remove(onSec);
		if (instance == this) instance = null;
	}
}
