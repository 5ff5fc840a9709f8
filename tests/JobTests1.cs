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

	// J3: the daily task window asks for the day's tasks.
	[Fact]
	public void TheDailyTaskWindowAsksForTheDailyTasks()
	{
		using (ConnectionTests.Link link = Start())
		{
			Open("DailyTaskWindow");
			Assert.Equal(11401460, link.Read().type);
		}
	}
}
