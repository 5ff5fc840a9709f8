using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests4
{
	// The friends tab asks for the friend list and shows the names the server sends.
	[Fact]
	public void TheFriendWindowShowsTheFriendListReply()
	{
		// ButtonList keys its tab groups by their texts, so they must differ.
		string keys = "100000 100200 100351 100380 100501 100502 100520 100547 100901 100903 100904 100913 100918 100931 101207 102802 102805 105003 105004 105005 105478 105605 106500 106700 106706"
			+ " 106709 106770 107400 107501 107550 107650 107670 107700 107903 108400 108401 110200 110201 110202 110203 110204 110205 110206 110207 110208 110209 110210 110700 110750 110900";
		LanUtil.setData(string.Join("\n", System.Array.ConvertAll(keys.Split(' '), k => k + "=" + k)));
		using (ConnectionTests.Link link = Start())
		{
			FriendWindow.friendIndex = 0;
			TipsIconVo.tipsStatue = new Dictionary<int, int>(); // the world's tip push: none lit
			TipsIconVo.moduleIdDic = new Dictionary<int, string>(); // as read from an empty sysTips config
			Open("friend");
			PlayerLoop.RunFrames(3);
			Proto10100150 ask = MsgUtil.unSerialize(link.Read(10100150).body, typeof(Proto10100150)) as Proto10100150;
			Assert.Equal(FriendUtil.TYPE_GOODFRIEND, ask.friend_type);

			Proto50100150 reply = new Proto50100150();
			reply.friend_type = FriendUtil.TYPE_GOODFRIEND;
			reply.friend_list = new List<ProtoFriendInfo>();
			ProtoFriendInfo f = new ProtoFriendInfo();
			f.role_id = 42;
			f.name = "Lily";
			f.level = 40;
			f.career = 1;
			f.is_online = 1;
			f.intimacy = 12;
			reply.friend_list.Add(f);
			link.Write(50100150, 0, reply);
			Popup w = ModuleConfig.getInstance().getModule("friend", false);
			link.PollUntil(() => Shows(w, "Lily") && Shows(w, "12"));

			// Lily's line opens the friend menu; a press on its delete button leaves it open, so the click deletes her.
			Click(w.GetComponentsInChildren<FriendItem>(true).First(c => c.data is FriendVO v && v.name == "Lily").gameObject);
			FriendMenu menu = w.GetComponentsInChildren<FriendMenu>(true).First();
			Transform del = null;
			link.PollUntil(() => { Frame(); return menu.gameObject.activeSelf && (del = menu.transform.Find("delFriendBtn")) != null && del.collider != null; });
			GameObject camera = new GameObject("Camera", typeof(Camera), typeof(UICamera)); // the scene's UI camera, which the menu casts the press through
			Input.mousePosition = UICamera.mainCamera.WorldToScreenPoint(del.collider.bounds.center);
			Input.mouseButtons[0] = true;
			Frame();
			Input.mouseButtons[0] = false;
			Object.Destroy(camera);
			Assert.True(menu.gameObject.activeSelf);
			Click(del.gameObject);
			Assert.Equal(new List<long> { 42 }, (MsgUtil.unSerialize(Sent(link, 10100152), typeof(Proto10100152)) as Proto10100152).role_id);
		}
	}
}
