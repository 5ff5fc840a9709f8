/*
 * Draws one row of the wish list: a faint divider plus the wisher's name, level and wish text.
 * Rows whose role_id equals the local player's role id are colored with my_color.
 */
using UnityEngine;
using AssemblyCSharp;

public class WishInfoCell : DragListCell
{
	private UILabel lbl_name;
	private UILabel lbl_level;
	private UILabel lbl_word;

	long my_id;
	private Color my_color;

	/// <summary>
	/// Must run before setData, which writes to these labels and compares against my_id.
	/// </summary>
	protected override void createChildren()
	{
		base.createChildren();
		UISprite lineBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line","uiatlas"),28,60,1,1);
		lineBg.alpha = 0.5f;
		lineBg.SetDimensions(688,2);

		lbl_name = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20, 1);
		lbl_name.name = "lbl_name";
		lbl_name.pivot = UIWidget.Pivot.Center;
		lbl_name.transform.localPosition = new Vector3(-260, 74, 0);
		lbl_name.fontSize = 18;

		lbl_level = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20,1);
		lbl_level.name = "lbl_level";
		lbl_level.pivot = UIWidget.Pivot.Center;
		lbl_level.transform.localPosition = new Vector3(-106, 74, 0);
		lbl_level.fontSize = 18;

		lbl_word = UICreate.createNormalLabel(gameObject, "", 51, 8, 400, 30, 20,1);
		lbl_word.name = "lbl_word";
		lbl_word.overflowMethod = UILabel.Overflow.ClampContent;
		lbl_word.pivot = UIWidget.Pivot.Center;
		lbl_word.fontSize = 18;
		lbl_word.transform.localPosition = new Vector3(170, 74, 0);

		my_id = PlayerData.getInstance().data.roleId;
		my_color = new Color(0, 255, 0, 255);
	}

	protected override void setData(object obj)
	{
		WishVO vo = obj as WishVO;
		lbl_name.text = vo.name;
		lbl_level.text = NumToLv(vo.level);
		lbl_word.text = vo.wish;
		if(my_id == vo.role_id) 
		{
			lbl_name.color = my_color;
			lbl_level.color = my_color;
			lbl_word.color = my_color;
		}
	}

	/// <summary>
	/// Levels of 1000 or more are split for text 110215, so 2035 passes 2 and 35; smaller levels go
	/// whole into text 110216.
	/// </summary>
	private string NumToLv(int num)
	{
		if(num >= 1000)
		{
			return string.Format(LanUtil.getValue(110215), num / 1000, num % 1000);
		}
		return string.Format(LanUtil.getValue(110216), num);
	}
}
