using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Player jobs driven as the player does: the window opened through "menuOpen", the request its
// proxy sends answered on the loopback link, and what the window then shows.
public class JobTests1
{
	// J4: the mail window asks for the mail list and shows the mails the server lists.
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

	// J3: the daily task window asks for the day's tasks and lists the task states the server pushes.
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
}
