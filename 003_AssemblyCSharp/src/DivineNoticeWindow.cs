/*
 * Builds one label from DivineUtil.messageListDic at start, one line per record: role name, the
 * item name from MoreUtil.PackVo (blank when it returns null), then "*" and the amount. The label
 * is not refreshed later.
 */
using AssemblyCSharp;

/// <summary>
/// Shows who drew what (DivineUtil.messageListDic, the 4 latest records).
/// </summary>
public class DivineNoticeWindow : Window
{
	protected override void OnStart()
	{
		setSize(500, 300);
		string text = "";
		for (int i = 0; i < DivineUtil.messageListDic.Count; i++)
		{
			ToolVO vo = MoreUtil.PackVo(DivineUtil.messageListDic[i].item_id.ToString());
			text += DivineUtil.messageListDic[i].role_name + " " + (vo != null ? vo.name : "") + "*" + DivineUtil.messageListDic[i].item_amount + "\n";
		}
		UILabel noticeLabel = UICreate.createLabel(content, text, 30, -10, 440, 200, 20);
		noticeLabel.name = "noticeLabel";
		noticeLabel.pivot = UIWidget.Pivot.TopLeft;
	}
}
