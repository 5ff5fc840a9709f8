/// <summary>Short texts shared by alerts: ok, cancel, close, back, buy, tip.</summary>
public class US
{
	public static string[] commonStrings = { "确定", "取消", "关闭", "返回", "购买", "提示" };
}
