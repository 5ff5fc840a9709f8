/*
 * Checks the message layer the game relies on: a reply written by ProtobufNet and read back
 * through MsgUtil.unSerialize keeps its fields, nested list included; the factory builds and finds
 * registered messages by name; and a listener that removes its event's listeners while handling it
 * stops every later delivery.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using Xunit;

// The message assembly as the game uses it: ProtobufNet writes a body, MsgUtil reads it back.
public class MessageTests
{
	[Fact]
	public void AReplyWithANestedListRoundTrips()
	{
		Proto50600101 sent = new Proto50600101();
		// Beyond 32 bits, so a truncated role id would fail the check.
		sent.role_id = 1234567890123L;
		sent.left_ban_sec = -1031;
		sent.scene_addrs = new List<ProtoSceneAddress>();
		foreach (int id in new[] { 1, 10100 })
		{
			ProtoSceneAddress a = new ProtoSceneAddress();
			a.scene_id = id;
			a.address = "127.0.0.1";
			// For id 10100 this gives 18100, the port checked below.
			a.port = 8000 + id;
			sent.scene_addrs.Add(a);
		}

		byte[] body = ProtobufNet.Serialize(sent);
		Proto50600101 got = MsgUtil.unSerialize(body, typeof(Proto50600101)) as Proto50600101;

		Assert.Equal(1234567890123L, got.role_id);
		Assert.Equal(-1031, got.left_ban_sec);
		Assert.Equal(2, got.scene_addrs.Count);
		Assert.Equal(10100, got.scene_addrs[1].scene_id);
		Assert.Equal("127.0.0.1", got.scene_addrs[1].address);
		Assert.Equal(18100, got.scene_addrs[1].port);
	}

	[Fact]
	public void TheFactoryKnowsEveryRegisteredMessage()
	{
		ProtoFactory f = ProtoFactory.Instance();
		Assert.IsType<Proto80400101>(f.create_instance("Proto80400101"));
		Assert.True(f.find_key_index("Proto10600101") >= 0);
		Assert.Equal("Proto.Proto10600101", new Proto10600101().ToString());
	}

	[Fact]
	public void ListenersOfAnEventGetItsDataAndCanRemoveThemselves()
	{
		List<object> got = new List<object>();
		MsgUtil.funcDelegate first = null;
		first = delegate (object d) { got.Add("first:" + d); MsgUtil.removeEventListener("test.bus"); };
		MsgUtil.addEventListener("test.bus", first);
		MsgUtil.addEventListener("test.bus", delegate (object d) { got.Add("second:" + d); });
		MsgUtil.callFunc("test.bus", 7);
		MsgUtil.callFunc("test.bus", 8);
		// Removing the listeners inside the first one stops the second listener at once for 7, and
		// nothing hears 8.
		Assert.Equal(new object[] { "first:7" }, got);
	}
}
