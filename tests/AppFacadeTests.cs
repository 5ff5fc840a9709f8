using System.Collections;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

// PureMVC as the game joins it through AppFacade: startUp registers the proxies, a notification
// reaches the command registered for it, and a window's mediator hears its proxy's notifications.
public class AppFacadeTests
{
	static ConnectionTests.Link Start()
	{
		AppFacade.reset();
		ConnectionTests.Link link = new ConnectionTests.Link();
		link.Read(); // the login request
		PlayerData.getInstance().data = null; // no role entered yet (another test's world may have left one)
		AppFacade.getInstance().startUp();
		// What LoadResource leaves behind: the three icon atlases the windows draw from.
		MyUISettings.atlas = new GameObject("iconantlas1").AddComponent<UIAtlas>();
		MyUISettings.atlas2 = new GameObject("iconantlas2").AddComponent<UIAtlas>();
		MyUISettings.atlas3 = new GameObject("iconantlas3").AddComponent<UIAtlas>();
		return link;
	}

	[Fact]
	public void ANameRegisteredTwiceReachesTheLaterCommand()
	{
		// "sGetActivityAward" is in WelfareCommand's block and again in ServingActivityCommand's.
		using (ConnectionTests.Link link = Start())
		{
			Hashtable body = new Hashtable();
			body["act_index"] = 4;
			body["reward_index"] = 2;
			AppFacade.getInstance().SendNotification("sGetActivityAward", body);

			var (_, type, bytes) = link.Read();
			Assert.Equal(11400008, type);
			Proto11400008 sent = MsgUtil.unSerialize(bytes, typeof(Proto11400008)) as Proto11400008;
			Assert.Equal(4, sent.act_index);
			Assert.Equal(2, sent.reward_index);
		}
	}

	// The trial task window: it registers ChooseTaskMediator and asks for its data ("sTrialTaskInfo"
	// -> TaskCommand -> TaskProxy -> 11400347); the reply comes back as "rTrialTaskInfo" to the
	// mediator, which fills the window.
	static ChooseTaskWindow Open(ConnectionTests.Link link)
	{
		GameObject layer = new GameObject("window");
		layer.AddComponent<UIPanel>();
		ChooseTaskWindow w = UICreate.create<ChooseTaskWindow>(layer);
		PlayerLoop.RunFrame();
		Assert.Equal(11400347, link.Read().type);
		return w;
	}

	// lblLeft, the first label the window makes in its content
	static UILabel LeftLabel(ChooseTaskWindow w)
	{
		return w.GetComponentsInChildren<UILabel>(true)[0];
	}

	static void Reply(ConnectionTests.Link link, int left)
	{
		Proto51400347 r = new Proto51400347();
		r.left_times = left;
		r.total_times = 5;
		r.task_list = new System.Collections.Generic.List<ProtoTrialTask>();
		link.Write(51400347, 0, r);
	}

	[Fact]
	public void AWindowsMediatorHearsItsProxysReply()
	{
		LanUtil.setData("110375=left {0}");
		using (ConnectionTests.Link link = Start())
		{
			ChooseTaskWindow w = Open(link);
			UILabel left = LeftLabel(w);
			Reply(link, 2);
			link.PollUntil(() => left.text == "left 2");
			Assert.True(w.btnFast.enable);
		}
	}

	[Fact]
	public void ASecondWindowReplacesTheFirstsMediator()
	{
		LanUtil.setData("110375=left {0}");
		using (ConnectionTests.Link link = Start())
		{
			ChooseTaskWindow first = Open(link);
			string before = LeftLabel(first).text;
			ChooseTaskWindow second = Open(link);

			Reply(link, 0);
			link.PollUntil(() => LeftLabel(second).text == "left 0");
			Assert.Equal(before, LeftLabel(first).text);
			Assert.False(second.btnFast.enable);
		}
	}

	// No game mediator has work to do on removal; this one counts it.
	class Probe : PureMVC.Patterns.Mediator
	{
		public int removed;
		public Probe() : base("probe", null) { }
		public override void OnRemove() { removed++; }
	}

	[Fact]
	public void AReplacedMediatorGetsItsOnRemove()
	{
		AppFacade.reset();
		Probe first = new Probe(), second = new Probe();
		AppFacade.getInstance().RegisterMediator(first);
		AppFacade.getInstance().RegisterMediator(second);
		Assert.Equal(1, first.removed);
		Assert.Equal(0, second.removed);
	}
}
