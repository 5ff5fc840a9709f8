using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The trial task screen: the task's name and goal, a button that rolls the dice
/// (TrialsDicePanel) or, once the task is finished, delivers it, a preview of the wish reward
/// (DragonPanel in preview mode, which hides this panel until it goes back) and a close button.
/// </summary>
public class TrialsInfoPanel : MonoBehaviour
{
	/// <summary>Set when the task is complete (state 4): the main button delivers it.</summary>
	public bool isFinish = false;
	private UIPanel panel;

	void Start()
	{
		name = "trialsInfo";
		panel = gameObject.AddComponent<UIPanel>();
		panel.depth = 4;
		TaskVO task = TaskCell.Instance.value;
		UISprite bg = UICreate.createUISprite(gameObject, "black_bg", 0, 0, null, null, 0);
		bg.depth = -1;
		bg.alpha = 0.5f;
		bg.SetDimensions(Screen.width / GlobalVar.scaleRatio + 200, Screen.height / GlobalVar.scaleRatio + 200, 1);
		UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "title_bg3", "uiatlas"), 0, 246);
		UILabel title = UICreate.createLabel(gameObject, task == null ? "" : task.name, 0, 160, 400, 30, 26);
		title.pivot = UIWidget.Pivot.Center;
		UILabel desc = UICreate.createLabel(gameObject, task == null || task.traceVO == null ? "" : task.trackText, 0, 100, 500, 30, 20);
		desc.pivot = UIWidget.Pivot.Center;
		Button main = UICreate.createButton(gameObject, isFinish ? MyAlert.OK_STR : LanUtil.getValue("100113"), -200, -180, 125, 60, 24);
		main.onClick = isFinish ? new UIEventListener.VoidDelegate(onDeliver) : new UIEventListener.VoidDelegate(onRoll);
		Button wish = UICreate.createButton(gameObject, LanUtil.getValue("100119"), 75, -180, 125, 60, 24);
		wish.onClick = onPreview;
		UICreate.createUISprite(gameObject, "close_up", 420, 260, onClose);
	}

	/// <summary>The dice screen closes its parent when done, so it gets a holder of its own.</summary>
	private void onRoll(GameObject go)
	{
		UICreate.create<TrialsDicePanel>(UICreate.createGameObject(DataUtils.getMainUIGo));
		Destroy(gameObject);
	}

	private void onDeliver(GameObject go)
	{
		if (TaskCell.Instance.value != null)
			AppFacade.getInstance().SendNotification("sDeliverTask", TaskCell.Instance.value.id);
		Destroy(gameObject);
	}

	private void onPreview(GameObject go)
	{
		panel.alpha = 0;
		UICreate.create<DragonPanel>(DataUtils.getMainUIGo).isPreview = true;
	}

	private void onClose(GameObject go)
	{
		Destroy(gameObject);
	}
}
