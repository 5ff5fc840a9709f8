/*
 * Builds NGUI label markup for colored and bold text from format templates passed to
 * LanUtil.formateStr, and holds shared text colors.
 */
using UnityEngine;

public class HtmlUtil
{
    private static string colorStr = "[{1}]{2}[-]";
    private static string blodStr = "[b]{1}[b]";

    /// <summary>
    /// Same RGB as fontDefaultBlack and the hex string black: 4, 77, 131.
    /// </summary>
    public static Color fontBule = new Color(4/255.0f, 77 / 255.0f, 131 / 255.0f, 1);
    public static Color32 fontDefaultBlack = new Color32(4, 77, 131, 255);
    
    public static string black = "044d83";
    public static string blue = "044dff";
    public static string gray = "7D7D7D";
    public const string tipProNameColor = "00ff00";
    public const string tipProValueColor = "609bfd";
    public static string Color(string str,string color)
    {
        return LanUtil.formateStr(colorStr,color,str);
    }
    public static string blod(string str)
    {
        return LanUtil.formateStr(blodStr, str);
    }

    public static void addBuleColor(UILabel label)
    {
        label.color = fontBule;
    }
}
