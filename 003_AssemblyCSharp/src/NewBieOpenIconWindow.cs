using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// "New function opened" overlay for NewBieUtil.curGuideFun: its icon (images/newbie/ICON.png, as
/// FunctionNotice) and name from the moduleName config. A tap closes it and goes on with the guide
/// (NewBieUtil.callBack, or GuideOver when none is set).
/// </summary>
public class NewBieOpenIconWindow : MonoBehaviour
{
	private static NewBieOpenIconWindow instance;
	public static bool isShow = false;

	private Image icon;
	private UILabel nameLabel;

	public static NewBieOpenIconWindow getInstance()
	{
		if (instance == null)
		{
			GameObject root = DataUtils.getAnchorUIGo;
			GameObject go = UICreate.createGameObject(root, 0, 0, -300);
			go.name = "NewBieOpenIconWindow";
			instance = go.AddComponent<NewBieOpenIconWindow>();
			instance.icon = UICreate.createImage(go, "", -50, 50, 100, 100);
			instance.icon.name = "functionIcon";
			instance.icon.onClick = instance.onClick;
			instance.icon.enable = true;
			instance.nameLabel = UICreate.createLabel(go, "", -100, -70, 200, 30, 24);
			instance.nameLabel.name = "nameLabel";
			instance.nameLabel.pivot = UIWidget.Pivot.Center;
		}
		return instance;
	}

	public void show()
	{
		isShow = true;
		gameObject.SetActive(true);
		string fun = NewBieUtil.curGuideFun;
		string iconName = fun == null ? null : NewBieUtil.GetIconName(fun);
		if (iconName != null && iconName.IndexOf('_') != -1) iconName = iconName.Substring(0, iconName.IndexOf('_'));
		icon.Url = iconName == null ? "" : UrlManager.GetImagesPath("newbie/" + iconName + ".png");
		nameLabel.text = fun == null ? "" : JsonUtil.getString(MainWinUtil.GetModuleConfig(), fun + ".0");
	}

	private void onClick(GameObject go)
	{
		isShow = false;
		gameObject.SetActive(false);
		if (NewBieUtil.callBack != null) NewBieUtil.callBack();
		else NewBieUtil.GuideOver();
	}
}
