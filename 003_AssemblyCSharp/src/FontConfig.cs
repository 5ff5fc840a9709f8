/*
 * Shared text styling values: label size, colours and stroke offsets, plus helpers that wrap text
 * in colour markup and size a label's collider.
 */
using UnityEngine;

public class FontConfig
{
	public static Vector3 normal_size=new Vector3(20f,20f,1f);

	//物品名颜色
	public static Color32 itemnameColor = new Color32(6,50,33,255);
	public static Color32 moneyColor = new Color32(255, 241, 144, 255);
	public static Vector2 stroke_0=new Vector2(0.8f,0.8f);
	public static Vector2 stroke_1=new Vector2(1f,1f);
	public static Vector2 stroke_2=new Vector2(2.5f,2.5f);

	public static string makeColorStr(string str, string color = "FFFFFF")
	{
		// The format comes from LanUtil key "100222", with {0} taking the colour and {1} the text.
		return string.Format(LanUtil.getValue("100222"), color, str);
	}

	public static void fixedColliderSize(string str, UILabel label)
	{
		if(str == null || label == null) return;
		BoxCollider bc = NGUITools.AddWidgetCollider(label.gameObject);
		Vector2 widthHeight = label.printedSize;
		bc.size = new Vector3(widthHeight.x, widthHeight.y, 0);
		// The collider's centre moves right by half the printed width; for example, a 120×24 label
		// gets centre (60, 0, 0).
		bc.center = new Vector3(widthHeight.x/2, 0, 0);
	}

}
