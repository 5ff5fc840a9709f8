// Written from its caller (FactionSiegeStoreProxy: the title of an alert). The texts are not in the code; these are chosen.
/// <summary>Short texts shared by alerts: ok, cancel, close, back, buy, tip.</summary>
public class US
{
	public static string[] commonStrings = { "确定", "取消", "关闭", "返回", "购买", "提示" };
}
