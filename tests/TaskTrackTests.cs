using System.Collections.Generic;
using System.Linq;
using Proto;
using Xunit;
using static Jobs;

// The main window's task tracking, in the world scene of WindowTests.
public partial class WindowTests
{
	// A task under way, as the task list reply gives it, is tracked on the main window with its progress; its award
	// keeps the normal award's goods.
	[Fact]
	public void TheMainWindowTracksATaskUnderWayWithItsProgress()
	{
		using (Push push = new Push())
		{
			Config("truck", "30002", new Dictionary<string, object> { { "task_name", "Wolves" }, { "task_type", 1L },
				{ "after_accept", new Dictionary<string, object> { { "desc", "Kill wolves " } } }, { "exec", new Dictionary<string, object> {
					{ "condition", new List<object> { new Dictionary<string, object> { { "type", "kill" }, { "value", 10L } } } } } },
				{ "award", new Dictionary<string, object> { { "normal", new Dictionary<string, object> { { "exp", new List<object> { 100L } },
					{ "goods", new List<object> { new List<object> { new List<object> { 2010001L, 3L, 1L } } } } } } } } });
			Proto51400325 r = new Proto51400325();
			r.task_list = new List<ProtoTaskInfo> { new ProtoTaskInfo { task_id = 30002, status = TaskConfig.ACCEPTED,
				cond_list = new List<ProtoTaskCond> { new ProtoTaskCond { index = 0, value = 2, final_value = 10 } } } };
			push.link.Write(51400325, 0, r);
			until(() => TaskPanel.instance.GetComponentsInChildren<UILabel>(true).Any(l => l.text == "Kill wolves [ff0000]2/10[-]"));
			Assert.Equal(2010001, TaskControl.getInstance().getTaskVO(30002).award.goods.Single().cid);
		}
	}
}
