/*
 * Friend-list data types and static helpers that act on the lists kept in PlayerData. FriendList
 * holds five categories as untyped object lists, and FriendVO is one player entry. FriendUtil
 * finds and removes entries by id, and it applies queued batch deletions from delFriendList,
 * delBlacklist and delStrangerlist, sending one notification after each non-empty batch. It adds
 * entries to a category chosen by a type code and owns a single highlight sprite, lightBg, that is
 * re-parented onto whichever item is selected. It also keeps shared UI state, such as the current
 * tab index and the menu depth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

namespace AssemblyCSharp
{
/// <summary>
/// Entries are stored as object, so every helper casts with as FriendVO and skips entries that are
/// not one.
/// </summary>
public class FriendList
{
		public List<object> friendList=new List<object>();
		public List<object> blackList=new List<object>();
		public List<object> nearList=new List<object>();
		public List<object> strangerList=new List<object>();
		public List<object> foesList=new List<object>();
	}
	public class FriendVO
	{
		public long id;
		public string name;
		public int gender;
		public int career;
		public long factionId;
		public string factionName;
		//等级
		public int lvl;
		//VIP等级
		public int vipLv;
		//名次
		public int place;
		//阵营
		public int camp;
		//战力
		public int fighting;
		//离线时间
		public long lastTime;
		//优先级
		public int priority;
		//玩家所在场景
		public int sceneId;
		//玩家的x坐标
		public int posX;
		//玩家的y坐标
		public int posY;
		//是否在线
		public bool isOnline;
		public int teamSign;
		//亲密度
		public int intimacy;
		//距离
		public int distance;
		//玩家角色名字颜色
		public int name_color;
	}
public class FriendUtil
{
		public static  List<long> delFriendList;
		public static  List<long> delBlacklist;
		public static  List<long> delStrangerlist;
		/// <summary>
		/// Category codes checked by addToList; they are separate from the window indices below.
		/// </summary>
		public static int TYPE_GOODFRIEND=1;
		public static int TYPE_BLACK=3;
		public static int TYPE_NEAR=6;

		public static   int TYPE_FOES=5;
		public static   int delType=0;

		/// <summary>
		/// Tab indices stored in currentWinIndex; for example, NearPlayerPlayer.init sets
		/// TYPE_NEAR_WINDOW.
		/// </summary>
		public static int TYPE_GOODFRIEND_WINDOW=0;
		public static int TYPE_NEAR_WINDOW=1;
		public static int TYPE_BLACK_WINDOW=2;
		public static int TYPE_FOES_WINDOW=3;
		public static int TYPE_FIND_FRIEND_WINDOW=4;
		public static int TYPE_FRIEND_MANAGE_WINDOW=5;
		public static int currentWinIndex=0;
		public static FriendVO currentFriendPushInfo;
		public static bool reqFriendInfoToAddFriend=false;
		public static long nearId=0;
		/// <summary>
		/// One highlight shared by every list; FriendPopup.destroy sets it back to null.
		/// </summary>
		public static UISprite lightBg;
		public static int friendMenuDepth;
		/// <summary>
		/// Scans the whole list without stopping early and returns true if any entry has the id; a
		/// null list gives false.
		/// </summary>
		public static bool isFriend(long id){
		bool found = false;
		List<object> li = PlayerData.getInstance ().data.friendList. friendList;

			if (li != null) {
				int n = li.Count;
				FriendVO j;
			
				for (int i = 0; i < n; i++) {
					j=li[i] as FriendVO;
					if (j != null && j.id == id) {
						found = true;
					}
				
				}
			}
		return found;
	}



	/// <summary>
	/// Removes and returns the first entry with the id, or returns null when none matches or the
	/// list is null.
	/// </summary>
	public static FriendVO delFriendById(long id){
		FriendVO fvo = null;
		List<object> li = PlayerData.getInstance ().data.friendList. friendList;
			if (li != null) {
				int n = li.Count;
					FriendVO j;
				for (int i = 0; i < n; i++) {
						j = li[i] as FriendVO;
						if (j != null && j.id == id) {
							fvo=j;
							li.Remove(j);
							// Stopping here is required because Remove shrinks the list while n
							// stays cached, so further indexing could go past the end.
							break;
						}
					}
			}
		return fvo;
	}

	/// <summary>
	/// Same steps as delFriendById, applied to blackList.
	/// </summary>
	public static FriendVO delBlackById(long id){
		FriendVO fvo = null;
		List<object> li = PlayerData.getInstance ().data.friendList. blackList;
		if (li != null) {
			int n = li.Count;
			FriendVO j;
			for (int i = 0; i < n; i++) {
				j = li[i] as FriendVO;
				if (j != null&&j.id==id) {
					fvo=j;
					li.Remove(j);
					break;
				}
			}
		}
		return fvo;
	}

	/// <summary>
	/// Same steps as delFriendById, applied to strangerList.
	/// </summary>
	public static FriendVO delStrangerById(long id){
		FriendVO fvo = null;
		List<object> li = PlayerData.getInstance ().data.friendList. strangerList;
		if (li != null) {
			int n = li.Count;
			FriendVO j;
			for (int i = 0; i < n; i++) {
				j = li[i] as FriendVO;
				if (j != null&&j.id==id) {
					fvo=j;
					li.Remove(j);
					break;
				}
			}
		}
		return fvo;
	}

	public static bool isBlack(long id){
		bool found = false;
		List<object> li = PlayerData.getInstance ().data.friendList. blackList;
		if (li != null) {
			int n = li.Count;
			FriendVO j;
			for (int i = 0; i < n; i++) {
				j = li[i] as FriendVO;
				if (j != null && j.id == id) {
					found = true;
				}
				
			}
		}
		return found;
	}

	/// <summary>
	/// Removes every id queued in delFriendList and returns one slot per id, with null where the id
	/// was not found. For example, a queue of 5 and 9 where only 5 exists gives vo5 and null. The
	/// queue is then cleared and "rDelFriendInfo" is sent. A null or empty queue returns an empty
	/// list and sends nothing.
	/// </summary>
	public static List<object> delGoodFriend ()
	{ FriendVO fvo = null;
		List<object> li = new List<object> ();
		if (delFriendList != null && delFriendList.Count > 0) {
			long k;
			int n = delFriendList.Count;
			for (int i = 0; i < n; i++) {
				k = delFriendList [i];
				fvo = delFriendById (k);
				li.Add (fvo);
			}
			delFriendList.Clear();
			AppFacade.getInstance().SendNotification("rDelFriendInfo");
		}
		return li;
	}

	/// <summary>
	/// Same batch steps as delGoodFriend, using delBlacklist and sending "rDelBlackInfo".
	/// </summary>
	public static List<object> delBlack ()
	{
		FriendVO fvo = null;
		List<object> li = new List<object> ();
		if (delBlacklist != null && delBlacklist.Count > 0) {
			long k;
			int n = delBlacklist.Count;
			for (int i = 0; i < n; i++) {
				k = delBlacklist [i];
				fvo = delBlackById (k);
				li.Add (fvo);
			}
			delBlacklist.Clear();
			AppFacade.getInstance().SendNotification("rDelBlackInfo");
		}
		return li;
	}
	/// <summary>
	/// Same batch steps as delGoodFriend, using delStrangerlist and sending "rStrangerInfo".
	/// </summary>
	public static List<object> delStranger ()
	{
		FriendVO fvo = null;
		List<object> li = new List<object> ();
		if (delStrangerlist != null && delStrangerlist.Count > 0) {
			long k;
			int n = delStrangerlist.Count;
			for (int i = 0; i < n; i++) {
				k = delStrangerlist [i];
				fvo = delStrangerById (k);
				li.Add (fvo);
			}
			delStrangerlist.Clear();
			AppFacade.getInstance().SendNotification("rStrangerInfo");
		}
		return li;
	}

	/// <summary>
	/// Appends each FriendVO to the category chosen by type, with no duplicate check. The
	/// notification is sent once per added entry, so three friends send "rGoodFriendInfo" three
	/// times. Type codes other than 1, 3 and 5, including TYPE_NEAR, add nothing.
	/// </summary>
	public static void addToList(List<object> list,int type){
		if (list != null && list.Count > 0) {
			
				FriendVO fvo;
				int n = list.Count;
				for (int i=0; i < n; i++) {

				fvo=list[i] as FriendVO;
				if(fvo!=null)
				{
					if (type == TYPE_GOODFRIEND) {
						PlayerData.getInstance ().data.friendList.friendList.Add (fvo);
						AppFacade.getInstance().SendNotification("rGoodFriendInfo");

					} else if (type == TYPE_BLACK) {
						PlayerData.getInstance ().data.friendList.blackList.Add (fvo);
						AppFacade.getInstance().SendNotification("rBlackInfo");



					} else if (type == TYPE_FOES) {
						PlayerData.getInstance ().data.friendList.foesList.Add (fvo);
						AppFacade.getInstance().SendNotification("rFoesInfo");

					}
				}
					
				}
			
		}
		}



	/// <summary>
	/// Adds vo only when no friend already has its id. reqFriendInfoToAddFriend is cleared in every
	/// case, even when vo is null.
	/// </summary>
	public static void addFriendByVo(FriendVO vo)
	{
		if (vo != null) {
						if (!isFriend (vo.id)) {
								PlayerData.getInstance ().data.friendList.friendList.Add (vo);
								AppFacade.getInstance ().SendNotification ("rGoodFriendInfo");
			
						}
					}
		reqFriendInfoToAddFriend = false;
		}

	/// <summary>
	/// 发光框  ListSelected_cyan
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="w">W.</param>
	/// <param name="h">H.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="depth">Depth.</param>
	public static void showLightBg(GameObject parent,bool isShow,int z=0,int w=357,int x=147,int h=97,int y=0,int depth=0)
	{
		// The sprite is created once, under the parent given on the first call, and is reused
		// afterwards.
		if(lightBg==null)
		{
			lightBg=UICreate.createUISprite(parent,"ListSelected_cyan",0,0,null,null);
		}
		// Each call moves the single highlight under the new parent, so only one item looks
		// selected at a time.
		lightBg.gameObject.transform.parent=null;
			lightBg.gameObject.transform.parent=parent.transform;
		lightBg.gameObject.SetActive(isShow);
		lightBg.transform.localPosition=new Vector3(x,y,z);
		lightBg.SetDimensions(w,h);
		lightBg.depth=depth;
		// Unity keeps the world scale when the parent changes, so local scale is reset to one
		// after re-parenting.
		lightBg.transform.localScale=Vector3.one;
	}
	/// <summary>
	/// Wraps the single id in a list under "list", puts the category under "type", and sends both
	/// as "sAddFriendToList".
	/// </summary>
	public static void addTo(long id,int type){
			Hashtable ht=new Hashtable();
			List<long> list=new List<long>();
			list.Add(id);
			ht.Add("list",list);
			ht.Add("type",type);
			AppFacade.getInstance().SendNotification("sAddFriendToList",ht);
	}
}
}
