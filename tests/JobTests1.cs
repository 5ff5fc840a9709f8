using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Player jobs driven as the player does: the window opened through "menuOpen", the request its
// proxy sends answered on the loopback link, and what the window then shows.
public class JobTests1
{
	// The mail window asks for the mail list and shows the mails the server lists.
	[Fact]
	public void TheMailWindowShowsTheMailListReply()
	{
		LanUtil.setData("100062=Title:");
		using (ConnectionTests.Link link = Start())
		{
			Open("mail");
			Assert.Equal(11400301, link.Read().type);
			Proto51400301 r = new Proto51400301();
			r.mail_list = new List<ProtoMailInfo>();
			ProtoMailInfo m = new ProtoMailInfo();
			m.mail_id = 7;
			m.mail_title = "welcome";
			m.role_name = "Ann";
			m.left_minute = 60;
			r.mail_list.Add(m);
			link.Write(51400301, 0, r);
			MailWindow w = MailWindow.instance;
			link.PollUntil(() => Shows(w, "Title:welcome"));
			Assert.True(Shows(w, "Ann"));
		}
	}

	// The daily task window asks for the day's tasks and lists the task states the server pushes.
	[Fact]
	public void TheDailyTaskWindowListsThePushedTasks()
	{
		// The task table as the server stand-in ships it (the world, built first, reads it once).
		Dictionary<string, object> task = new Dictionary<string, object> { { "id", 1L }, { "type", 1L }, { "src", "task1" }, { "title", "task 1" }, { "des", "task 1" },
			{ "rewards", new Dictionary<string, object>() } };
		Config("dailyTask", "tasks", new List<object> { task });
		LanUtil.setData("110205=110205\n110206=110206\n110207=110207\n110208=110208"); // the four tabs, keyed by their texts
		using (ConnectionTests.Link link = Start())
		{
			Open("DailyTaskWindow");
			link.Read(11401460);
			Proto81401407 push = new Proto81401407();
			ProtoDailyRecord r = new ProtoDailyRecord();
			r.id = 1;
			r.value = 3;
			push.record_list.Add(r);
			link.Write(81401407, 0, push);
			Popup w = ModuleConfig.getInstance().getModule("DailyTaskWindow", false);
			link.PollUntil(() => Shows(w, "task 1"));
		}
	}

	// A task of the table without rewards does not end the table: it and the tasks after it are listed.
	[Fact]
	public void TheDailyTaskWindowListsTheTasksAfterOneWithoutRewards()
	{
		Dictionary<string, object> table = ConfigManager.getInstance().getMiniJson("dailyTask") as Dictionary<string, object>;
		object tasks = table != null && table.ContainsKey("tasks") ? table["tasks"] : null;
		FieldInfo parsed = typeof(DailyTaskUtil).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
		object util = parsed.GetValue(null);
		Config("dailyTask", "tasks", new List<object> {
			new Dictionary<string, object> { { "id", 1L }, { "type", 1L }, { "src", "task1" }, { "title", "task 1" }, { "des", "task 1" } },
			new Dictionary<string, object> { { "id", 2L }, { "type", 1L }, { "src", "task2" }, { "title", "task 2" }, { "des", "task 2" }, { "rewards", new Dictionary<string, object>() } } });
		parsed.SetValue(null, null); // the table is read again
		LanUtil.setData("110205=110205\n110206=110206\n110207=110207\n110208=110208");
		try
		{
			using (ConnectionTests.Link link = Start())
			{
				Open("DailyTaskWindow");
				link.Read(11401460);
				Proto81401407 push = new Proto81401407();
				push.record_list.Add(new ProtoDailyRecord { id = 1, value = 3 });
				push.record_list.Add(new ProtoDailyRecord { id = 2, value = 3 });
				link.Write(81401407, 0, push);
				Popup w = ModuleConfig.getInstance().getModule("DailyTaskWindow", false);
				link.PollUntil(() => Shows(w, "task 1") && Shows(w, "task 2"));
			}
		}
		finally
		{
			if (tasks != null)
				Config("dailyTask", "tasks", tasks);
			parsed.SetValue(null, util);
		}
	}
}
