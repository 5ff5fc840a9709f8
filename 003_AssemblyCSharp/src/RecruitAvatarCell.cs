/*
 * A list row for one recruitable role, showing name, level, career and force, with a highlight
 * background and a check box that follow the row's selection state. Half a second after creation,
 * `check` turns off the check box collider, so only `selected` changes the box.
 */
using UnityEngine;

public class RecruitAvatarCell : ListCell
{
	private UISprite bg;
	private UISprite lineBg;
	private UILabel lblName;
	private UILabel lblLvl;
	private UILabel lblBattle;
	private CheckBox box;
	private UILabel lblcareer;

	protected override void createChildren ()
	{
		lblName = UICreate.createLabel(gameObject,LanUtil.getValue("101411"),26,-25,100,30,20);
		lblName.effectStyle = UILabel.Effect.None;
		lblLvl = UICreate.createLabel(gameObject,LanUtil.getValue("102601"),268,-25,100,30,20);
		lblLvl.effectStyle = UILabel.Effect.None;
		lblLvl.pivot = UIWidget.Pivot.Center;
		lblLvl.transform.localPosition = new Vector3(268,-25,0);
		lblcareer = UICreate.createLabel(gameObject,"",161,-25,100,30,20);
		lblcareer.effectStyle = UILabel.Effect.None;
		lblcareer.pivot = UIWidget.Pivot.Center;
		lblcareer.transform.localPosition = new Vector3(161,-25,0);
		lblBattle = UICreate.createLabel(gameObject,LanUtil.getValue("102602"),0,0,100,30,20);
		lblBattle.pivot = UIWidget.Pivot.Center;
		lblBattle.effectStyle = UILabel.Effect.None;
		lblBattle.transform.localPosition = new Vector3(381,-25,0);
		
		bg = UICreate.createUISprite(gameObject,"defaultBaseboard6",0,0,null,null);
		bg.SetDimensions(432,45,1);
		bg.transform.localPosition = new Vector3(225,-25,0.5f);
		bg.gameObject.SetActive(false);
		bg.depth = -1;
		
		box = UICreate.createCheckBox(gameObject,"",466,-25);
		// Delayed so the check box exists with its collider before that collider is turned off.
		Invoke("check",0.5f);
	}

	private void check()
	{
		box.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Careers 1 to 3 map to localized names; any other value gives an empty string.
	/// </summary>
	private string ShowCareer(int a)
	{
		string careername="";
		switch (a)
		{
			case 1:
				careername=LanUtil.getValue (110310);
				break;
			case 2:
				careername=LanUtil.getValue (110311);
				break;
			case 3:
				careername=LanUtil.getValue (110312);
				break;
		}

		return careername;
	}

	/// <summary>
	/// Expects a `ProtoRpmRoleInfo` row.
	/// </summary>
	protected override void setData(object data)
	{
        Proto.ProtoRpmRoleInfo vo = data as 	Proto.ProtoRpmRoleInfo;
		lblName.text = vo.role_name;
		lblLvl.text = Show(vo.level);
		lblcareer.text = ShowCareer(vo.career);
		lblBattle.text = vo.force.ToString();
	}

	public string Show(int lvl)
	{
		// Splits the level at 1000. For example, 1023 gives m=1 and n=23 and uses format 110215,
		// while 85 gives m=0 and uses format 110216 with 85.
		int m = lvl / 1000;
		int n = lvl % 1000;
		if(m > 0)
			return string.Format(LanUtil.getValue(110215),m,n);
		else
			return string.Format(LanUtil.getValue(110216),n);
	}

	public bool isChecked()
	{
		return box.Selected;
	}
	
	/// <summary>
	/// Selection drives both the highlight background and the check box, which `isChecked` then
	/// reports.
	/// </summary>
	public override void selected (bool b)
	{
	
		bg.gameObject.SetActive(b);
		box.Selected = b;
	}
	
	public void SetEnable(bool isEnable)
	{
		box.bg.color = isEnable ? Color.white : Color.grey;
	}
}
