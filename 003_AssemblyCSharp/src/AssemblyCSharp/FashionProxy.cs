/*
 * Sends fashion and title requests over the "default" connection and handles the server replies
 * that the constructor binds to message ids. Each send method fills one request proto and sends
 * it. Each reply handler checks for error code zero and unpacks the body. It then updates the
 * static caches in FashionUtil (fashionDic, titleDic, fashionPro, titleProp) and the player's
 * fashionList and titleList, and notifies the UI through AppFacade. Some handlers send follow-up
 * requests: rChangeToForever asks again for fashion info, and the title handlers ask again for
 * title info. Price, time, save and forever replies only change entries that rFashionInfo has
 * already put in fashionDic.
 */
using System;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
	internal class FashionProxy : Proxy
	{
		/// <summary>
		/// Connection fetched once in the constructor; every send method in this class goes through
		/// it.
		/// </summary>
		private IConnection con;

		public FashionProxy() : base(NAME)
		{
			//定义事件对应处理方法
			con = ConnectionManager.getConnection("default");
			// Handlers are bound by message id string, and each one unpacks the proto with the
			// same number, e.g. "51400651" is read as Proto51400651.
			MsgUtil.addEventListener("51400651", rFashionInfo);
			MsgUtil.addEventListener("51400652", rChangeToForever);
			MsgUtil.addEventListener("51400653", rSaveFashion);
			MsgUtil.addEventListener("81400602", rUpdateFashionTime);
			MsgUtil.addEventListener("51400701", rTitleInfo);
			MsgUtil.addEventListener("51400702", rChooseTitle);
			MsgUtil.addEventListener("81400701", rExpiredTitle);
			MsgUtil.addEventListener("51400703", rDropTitle);
			MsgUtil.addEventListener("51400704", rGetOneTitle);
			MsgUtil.addEventListener("51400655", rDressOffFashion);
			MsgUtil.addEventListener("81400603", rDeleteFashion);
			MsgUtil.addEventListener("51400656", rGetFashionPrice);
			MsgUtil.addEventListener("81400604", rGetFashionPro);
		}

		//==============================================================
		// 
		// 时装相关
		//
		//==============================================================
		public static string NAME = "FashionProxy";

		/// <summary>
		/// The reply comes back in rGetFashionPrice, which writes price and shop type into the
		/// cached fashionDic entry.
		/// </summary>
		public void sGetFashionPrice(int fashionId)
		{
			Proto11400656 pto = new Proto11400656();
			pto.fashion_id = fashionId;
			con.sendMsg(pto);
		}
		
		/**
		 * 时装信息 
		 * @param type
		 * 
		 */
		public void sGetFashionInfo(int type)
		{
			Proto11400651 pto = new Proto11400651();
			pto.fashion_part = type;
			con.sendMsg(pto);
		}
		
		/**
		 * 设定为永久时装 
		 * @param vo
		 * 
		 */
		public void sChangeFashionToForever(ToolVO vo)
		{
			Proto11400652 pto = new Proto11400652();
			pto.pkg_type = vo.packType;
			// vo.id is parsed with int.Parse, so a non-numeric id throws FormatException before
			// anything is sent.
			pto.fashion_id = int.Parse(vo.id);
			con.sendMsg(pto);
		}
		
		/**
		 *保存时装 
		 * @param vo
		 * 
		 */
		public void sSaveFashion(ToolVO vo)
		{
			Proto11400653 pto = new Proto11400653();
			pto.pkg_type = vo.packType;
			pto.pkg_index = vo.index;
			con.sendMsg(pto);
		}
		
		/**
		 * 得到时装售价 
		 * @param bc
		 * 
		 */
		public void rGetFashionPrice(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				int fashionId;
				PackUpdateVO vo;
				Proto51400656 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400656)) as Proto51400656;
				fashionId = pro.fashion_id;
				// A fashion id with no fashionDic entry is ignored, so the price only lands on
				// fashions already listed by rFashionInfo.
				if (FashionUtil.fashionDic.TryGetValue(fashionId.ToString(), out vo)) {
					vo.equipData.fashionVo.price = pro.mall_gold_price;
					vo.equipData.fashionVo.shop_type = pro.fashion_mall_type;
					FashionUtil.fashionDic[fashionId.ToString()] = vo;
				}
			}
		}
		
		/**
		 * 时装属性 
		 * @param bc
		 * 
		 */
		public void rGetFashionPro(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
			{
				Proto81400604 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81400604)) as Proto81400604;
				// The map is cleared before it is refilled, so each reply replaces every attribute
				// rather than merging; an empty prop_map leaves it empty.
				FashionUtil.fashionPro.Clear();
				ProtoPairObj vo;
				int n = pto.prop_map.Count;
				for (int i = 0; i < n; i++)
				{
					vo = pto.prop_map[i];
					FashionUtil.fashionPro[vo.obj_id] = vo.obj_value;
				}
			}
		}
		
		/**
		 * 时装列表反馈 
		 * @param	bc
		 */
		private void rFashionInfo(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) 
			{
			}
			else
			{
				// The display list is built in three passes: plain show entries, vip show entries,
				// then owned items that replace matching entries.
				Proto51400651 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400651)) as Proto51400651;
				List<object> targetList = new List<object>();
				int type = pto.fashion_part;
				int len = pto.show_fashion_list.Count;
				int i = 0;
				PackUpdateVO vo;
				FashionVo fashionVo;
				PackEquipUpdateVO equipVo;
				ProtoItem item;
				// Each id in show_fashion_list becomes an entry with show true, fashionVo.type 3
				// and no pack position.
				for (; i < len; i++) {
					vo = new PackUpdateVO(0, 0, null, 0, 0);
					vo.id = pto.show_fashion_list[i].ToString();
					fashionVo = new FashionVo();
					fashionVo.show = true;
					fashionVo.type = 3;
					fashionVo.part = type;
					equipVo = new PackEquipUpdateVO();
					equipVo.intensity_level = 0;
					equipVo.fashionVo = fashionVo;
					vo.equipData = equipVo;
					targetList.Add(vo);
					FashionUtil.fashionDic[vo.id] = vo;
				}
				
				len = pto.show_vip_fashion_list.Count;
				// Same as the pass above for show_vip_fashion_list, with fashionVo.type 6.
				for (i = 0; i < len; i++) {
					vo = new PackUpdateVO(0, 0, null, 0, 0);
					vo.id = pto.show_vip_fashion_list[i].ToString();
					fashionVo = new FashionVo();
					fashionVo.show = true;
					fashionVo.type = 6;
					fashionVo.part = type;
					equipVo = new PackEquipUpdateVO();
					equipVo.intensity_level = 0;
					equipVo.fashionVo = fashionVo;
					vo.equipData = equipVo;
					targetList.Add(vo);
					FashionUtil.fashionDic[vo.id] = vo;
				}
				
				//正在穿戴时装
				int currentShowFashionId = pto.in_use_id;
				int currentShowFashionIndex = pto.pkg_index;
				List<ProtoItem> fList = pto.fashion_list;
				
				Hashtable obj = new Hashtable();
				obj["type"] = type;
				obj["currentShowFashionId"] = currentShowFashionId;
				obj["currentShowFashionIndex"] = currentShowFashionIndex;
				
				// Owned items get pack type, index, amount, bind and fashion data from the
				// equipment record, including use_type and left seconds.
				for (i = 0; i < fList.Count; i++) 
				{
					item = fList[i];
					vo = new PackUpdateVO(0, 0, null, 0, 0);
					vo.packType = PackCategory.FASHION_PACK;
					vo.index = item.index;
					vo.id = item.id.ToString();
					vo.count = item.amount;
					vo.bind = item.bind;
					if (null != item.equipment)
					{
						equipVo = new PackEquipUpdateVO();
						equipVo.intensity_level = item.equipment.refine_level;
						fashionVo = new FashionVo();
						fashionVo.type = item.equipment.fashion_info.use_type;
						fashionVo.part = type;
						fashionVo.serverLeftTime = item.equipment.fashion_info.left_sec;
						equipVo.fashionVo = fashionVo;
						vo.equipData = equipVo;
					}
					else 
					{
						// An item without equipment data keeps equipData null.
						vo.equipData = null;
					}
					int k = 0;
					// The loop does not stop at the first match. Every shown entry with the same
					// id or the same getSrcId result is swapped for the owned item, which keeps
					// its position in list order. An owned item that matches nothing is stored in
					// fashionDic but never added to the list.
					for (; k < targetList.Count; k++) {
						if ((targetList[k] as PackUpdateVO).id == vo.id || ToolUtil.getSrcId((targetList[k] as PackUpdateVO).id) == ToolUtil.getSrcId(vo.id)) {
							targetList[k] = vo;
						}
					}
					// Same id means same key, so the owned entry overwrites its placeholder. If
					// only the getSrcId values match, both keys stay in fashionDic.
					FashionUtil.fashionDic[vo.id] = vo;
				}
				
				obj["list"] = targetList;
				// Payload keys are type, currentShowFashionId, currentShowFashionIndex and list.
				AppFacade.getInstance().SendNotification("sFashionInfo", obj);
			}
		}
		
		/**
		 * 改为永久 
		 * @param bc
		 * 
		 */
		private void rChangeToForever(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) 
			{}
			else {
				Proto51400652 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400652)) as Proto51400652;
				int pkgType = pto.pkg_type;
				int pkgIndex = pto.pkg_index;
				int fashionId = pto.old_fashion_id;
				
				PackUpdateVO vo;
				// The lookup key is old_fashion_id. The cached type is set to 4 and the whole part
				// is requested again, so the list is rebuilt from the server's reply.
				if (FashionUtil.fashionDic.TryGetValue(fashionId.ToString(), out vo)) {
					vo.equipData.fashionVo.type = 4;
					sGetFashionInfo(vo.equipData.fashionVo.part);
				}
			}
		}
		
		private void rSaveFashion(object bc) {
			if ((bc as ByteCode).getErrorCode() != 0) 
			{}
			else {
				Proto51400653 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400653)) as Proto51400653;
				int pkgType = pto.pkg_type;
				int pkgIndex = pto.pkg_index;
				int fashionId = pto.fashion_id;
				
				PackUpdateVO vo;
				if (FashionUtil.fashionDic.TryGetValue(fashionId.ToString(), out vo)) {
					// Copies the cached entry into the player's fashionList through PackListUtil.
					// "getFashionDress" is sent even when the id is not cached.
					FashionUtil.updateSingleFashionVo(vo);
					SendNotification("refreshFashionItem", 0);
				}
				SendNotification("getFashionDress", pto.fashion_id);
			}	
		}
		
		/**
		 *更新时装 
		 * @param bc
		 * 
		 */
		private void rUpdateFashionTime(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) 
			{}
			else {
				Proto81400602 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81400602)) as Proto81400602;
				int pkgType = pto.pkg_type;
				int pkgIndex = pto.pkg_index;
				int timeLeft = pto.left_sec;
				int fashionId = pto.fashion_id;
				
				PackUpdateVO vo;
				if (FashionUtil.fashionDic.TryGetValue(fashionId.ToString(), out vo)) {
					// Stores the remaining seconds on the cached entry and tells the UI to redraw
					// that single item.
					vo.equipData.fashionVo.serverLeftTime = timeLeft;
					FashionUtil.fashionDic[fashionId.ToString()] = vo;
					AppFacade.getInstance().SendNotification("updateSingleItem", fashionId.ToString());
					// At zero seconds, the fashion is removed from the cloth and weapon slots it
					// occupies, with one "rFashionInfo" notification per cleared part.
					if (timeLeft == 0) {
						EquipVO equip;
						if (PlayerData.getInstance().data.fashionList.TryGetValue(ToolUtil.PART_CLOTH, out equip))
						{
							if (equip.id == fashionId.ToString()) {
								PlayerData.getInstance().data.fashionList.Remove(ToolUtil.PART_CLOTH);
								AppFacade.getInstance().SendNotification("rFashionInfo", ToolUtil.PART_CLOTH);
							}
						}
						if (PlayerData.getInstance().data.fashionList.TryGetValue(ToolUtil.PART_WEAPON, out equip))
						{
							if (equip.id == fashionId.ToString()) {
								PlayerData.getInstance().data.fashionList.Remove(ToolUtil.PART_WEAPON);
								AppFacade.getInstance().SendNotification("rFashionInfo", ToolUtil.PART_WEAPON);
							}
						}
					}
					// The key is built from the id, e.g. fashion 1234 reads "1234.can_convert". An
					// expired fashion whose value is 0 opens the "fashionauto" menu and hands the
					// entry to AutoWindow.
					if (JsonUtil.getInt(PackConfig.getConfig(), fashionId + ".can_convert") == 0) {
						if (timeLeft == 0) {
							AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashionauto", 0, 1, null));
							AutoWindow.getInstance().setVo(vo);
						}
					}
				}
			}
		}
		
		//==============================================================
		// 
		// 头衔相关
		//
		//==============================================================
		
		public void sGetTitleInfo()
		{
			// A bare command with no body; the reply is rTitleInfo.
			BaseCmd pto = new BaseCmd(11400701);
			con.sendMsg(pto);
		}
		
		public void sGetOneTitle(int titleId) {
			Proto11400704 pto = new Proto11400704();
			pto.label_id = titleId;
			con.sendMsg(pto);
		}
		
		public void sDropTitle(TitleVo vo)
		{
			Proto11400703 pto = new Proto11400703();
			pto.label_id = vo.id;
			con.sendMsg(pto);
		}
		
		public void sChooseTitle(TitleVo vo)
		{
			Proto11400702 pto = new Proto11400702();
			pto.label_id = vo.id;
			con.sendMsg(pto);
		}
		
		public void sDressOffFashion(ToolVO vo)
		{
			Proto11400655 pto = new Proto11400655();
			pto.pkg_index = vo.index;
			pto.pkg_type = vo.packType;
			con.sendMsg(pto);
		}
		
		private void rDressOffFashion(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
				Proto51400655 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400655)) as Proto51400655;
				PlayerData.getInstance().data.fashionList.Remove(pto.equip_part);
				AppFacade.getInstance().SendNotification("refreshFashionItem", 101011);
			}	
		}
		private void rTitleInfo(object bc)
		{
			// titleDic is cleared and re-seeded with the player's current title before the error
			// check, so an error reply leaves only that title in it.
			FashionUtil.titleDic.Clear();
			TitleVo myVo;
			if (PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE, out myVo))
			{
				myVo.is_current = 1;
				FashionUtil.titleDic[myVo.id.ToString()] = myVo;
			}
			List<object> targetList = new List<object>();
			Hashtable obj = new Hashtable();
			Dictionary<string, object> dict = FashionUtil.titleConfig;
			if ((bc as ByteCode).getErrorCode() != 0) 
			{}
			else {
				Proto51400701 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400701)) as Proto51400701;
				int currentTitleId = pto.cur_label_id;
				List<int> permanentTitleIds = pto.permant_label_list;
				List<ProtoLimitTimeLabel> timeLimitedTitles = pto.limit_time_label_list;
				TitleVo vo = null;
				// A current label id of 0 skips this block. Otherwise the current title is stored
				// with is_current 1, and it goes into titleList only if no current title is set
				// there yet.
				if (pto.cur_label_id != 0) {
					vo = new TitleVo();
					vo = FashionUtil.getTitleInfo(pto.cur_label_id);
					if (null == vo) {
						DebugManager.Log("头衔配置中 无此头衔");
						// Any id missing from the title config ends the handler here, so no list
						// or prop notification is sent. The same holds for every lookup below.
						return;
					}
					vo.type = 1;
					vo.is_current = 1;
					FashionUtil.titleDic[vo.id.ToString()] = vo;
					if (!PlayerData.getInstance().data.titleList.ContainsKey(ToolUtil.PART_TITLE)) {
						PlayerData.getInstance().data.titleList[ToolUtil.PART_TITLE] = vo;
					}
					AppFacade.getInstance().SendNotification("setCurrentTitle", vo);
					AppFacade.getInstance().SendNotification("setCurrentTitleImage", vo);	
				}
				TitleVo currentVo;
				int timeTitleCount = timeLimitedTitles.Count;
				int j = 0;
				// Time-limited titles skip id 0 and get type 1, permant 0 and the server's
				// remaining time. A title whose id equals the current title's is marked
				// is_current.
				for (j = 0; j < timeTitleCount; j++)
				{
					ProtoLimitTimeLabel proVo = timeLimitedTitles[j];
					if (proVo.label_id == 0) {
						continue;
					}
					vo = new TitleVo();
					vo.id = proVo.label_id;
					vo = FashionUtil.getTitleInfo(proVo.label_id);
					if (null == vo) {
						DebugManager.Log("头衔配置中 无此头衔");
						return;
					}
					vo.serverLeftTime = proVo.left_time;
					vo.type = 1;
					vo.permant = 0;
					if (PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE, out currentVo)) {
						if (vo.id == currentVo.id) {
							vo.is_current = 1;
						}
					}
					FashionUtil.titleDic[proVo.label_id.ToString()] = vo;
				}

				timeTitleCount = permanentTitleIds.Count;
				// Permanent titles are handled the same way but with permant 1 and no time.
				for (j = 0; j < timeTitleCount; j++)
				{
					int proId = permanentTitleIds[j];
					if (proId == 0) continue;
					vo = new TitleVo();
					vo.id = proId;
					vo = FashionUtil.getTitleInfo(proId);
					if (null == vo)
					{
						DebugManager.Log("头衔配置中 无此头衔");
						return;
					}
					vo.type = 1;
					vo.permant = 1;
					if (PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE, out currentVo))
					{
						if (vo.id == currentVo.id)
						{
							vo.is_current = 1;
						}
					}
					FashionUtil.titleDic[vo.id.ToString()] = vo;
				}

				// Every config id not already owned is added with type 0. Add is safe here because
				// ContainsKey was checked first.
				List<object> arr = JsonUtil.getMiniObject(dict, "id") as List<object>;
				int i = 0;
				
				for (i = 0; i < arr.Count; i++) 
				{
					vo = new TitleVo();
					if (!FashionUtil.titleDic.ContainsKey(arr[i].ToString())) {
						vo.id = System.Convert.ToInt32(arr[i]);
						vo = FashionUtil.getTitleInfo(vo.id);
						if (null == vo) {
							DebugManager.Log("头衔配置中 无此头衔");
							return;
						}
						vo.type = 0;
						FashionUtil.titleDic.Add(vo.id.ToString(), vo);
					}
				}
				// Ids in unshown_list are removed last, so they drop out whether they were owned
				// or only came from config.
				int titleCount = pto.unshown_list.Count;
				for (i = 0; i < titleCount; i++)
				{
					string removeKey = (pto.unshown_list[i]).ToString();
					if (FashionUtil.titleDic.ContainsKey(removeKey))
					{
						FashionUtil.titleDic.Remove(removeKey);
					}
				} 
				
				bool isHighLight = false;
				
				// Banned ids are left out of the list but stay in titleDic. The first other entry
				// the enumeration yields gets highlight 1, fresh desc, name and output from
				// config, and is shown in TitlePanel.
				foreach (KeyValuePair<string, TitleVo> item in FashionUtil.titleDic)
				{
					if (FashionUtil.banTitles.Contains(item.Value.id)) continue;
					if (!isHighLight) {
						vo = FashionUtil.getTitleInfo(item.Value.id);
						if (null == vo) {
							DebugManager.Log("头衔配置中 无此头衔");
							return;
						}
						item.Value.highlight = 1;
						item.Value.desc = vo.desc;
						item.Value.name = vo.name;
						item.Value.output = vo.output;
						TitlePanel.setTitleInfo(item.Value);
						isHighLight = true;
					}
					targetList.Add(item.Value);
				}
				
				obj["list"] = targetList;
				obj["type"] = 22;
				int len = pto.prop_list.Count;
				// titleProp is written key by key and never cleared, so keys missing from this
				// reply keep their old values.
				for (i = 0; i < len; i++) {
					ProtoPairObj propVo = pto.prop_list[i];
					FashionUtil.titleProp[propVo.obj_id] = propVo.obj_value;
				}
				AppFacade.getInstance().SendNotification("updateTitleProp", FashionUtil.titleProp);
				AppFacade.getInstance().SendNotification("refreshTitleList", obj);
			}
		}
		
		private void rChooseTitle(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
				Proto51400702 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400702)) as Proto51400702;
				TitleVo vo = new TitleVo();
				vo.id = pto.label_id;
				// Shows the localized text with key 101025.
				OperateAlert.getInstance().show(LanUtil.getValue(101025));
				AppFacade.getInstance().SendNotification("refreshFashionItem", 101011);
				AppFacade.getInstance().SendNotification("setCurrentTitleImage", vo);
				// REFRESH is a one-shot flag: one follow-up title request, then it is cleared.
				if (FashionUtil.REFRESH) {
					sGetTitleInfo();
					FashionUtil.REFRESH = false;
				}
			}	
		}
		
		private void rDropTitle(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
				Proto51400703 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400703)) as Proto51400703;
				TitleVo vo = new TitleVo();
				vo.id = pto.label_id;
				AppFacade.getInstance().SendNotification("refreshFashionItem", 101011);
				// Clears the current title; act 1 on the notified vo marks it as dropped for the
				// image listener.
				PlayerData.getInstance().data.titleList.Remove(ToolUtil.PART_TITLE);
				vo.act = 1;
				AppFacade.getInstance().SendNotification("setCurrentTitleImage", vo);
				if (FashionUtil.REFRESH) {
					sGetTitleInfo();
					FashionUtil.REFRESH = false;
				}
			}	
		}
		
		private void rGetOneTitle(object bc) {
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
				Proto51400704 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400704)) as Proto51400704;
				TitleVo vo = new TitleVo();
				vo.id = pto.label_id;
				// The title comes from config, so name and desc are filled; only the remaining
				// time comes from the reply.
				vo = FashionUtil.getTitleInfo(pto.label_id);
				if (null == vo) {
					DebugManager.Log("头衔配置中 无此头衔");
					return;
				}
				vo.serverLeftTime = pto.left_time;
				TitlePanel.setTitleInfo(vo);
			}	
		}
		private void rExpiredTitle(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
				Proto81400701 pto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81400701)) as Proto81400701;
				TitleVo vo = new TitleVo();
				TitleVo myVo;
				// operate 1 adds a time-limited owned title. Any other value turns the title into
				// an unowned type 0 entry, and if it was current, clears it and notifies with act
				// 1.
				if (pto.operate == 1) {
					vo.id = pto.label_id;
					vo = FashionUtil.getTitleInfo(pto.label_id);
					if (null == vo) {
						DebugManager.Log("头衔配置中 无此头衔");
						return;
					}
					vo.serverLeftTime = pto.left_time;
					vo.permant = 0;
					vo.type = 1;
				} else {
					vo.id = pto.label_id;
					vo = FashionUtil.getTitleInfo(pto.label_id);
					if (null == vo) {
						DebugManager.Log("头衔配置中 无此头衔");
						return;
					}
					vo.type = 0;
					vo.serverLeftTime = pto.left_time;
					if (PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE, out myVo))
					{
						if (myVo.id == vo.id) {
							PlayerData.getInstance().data.titleList.Remove(ToolUtil.PART_TITLE);
							vo.act = 1;
							AppFacade.getInstance().SendNotification("setCurrentTitleImage", vo);
						}
					}
				}
				TitleWindow.addData(vo);
				TitleWindow.vo = vo;
				
				// Title info is always requested again after an expiry change.
				sGetTitleInfo();
				// isShowing lets only the first event schedule the window; later events only add
				// data until the flag is cleared elsewhere.
				if (!TitleWindow.isShowing)
				{
					TitleWindow.isShowing = true;
					FrameTimerManager.getInstance("default").add(3, 0, delayShowTitle, null, -1);
				}
			} else {
				// On error the numeric error code is shown as the alert text.
				OperateAlert.getInstance().show(((bc as ByteCode).getErrorCode()).ToString());
			}
		}
		
		private void delayShowTitle()
		{
			// Removes itself first so the timer runs it once, then schedules showTitleWindow with
			// a first argument of 525 instead of 0 when MarryUtil.selfData is set.
			FrameTimerManager.getInstance("default").remove(delayShowTitle);
			
			FrameTimerManager.getInstance("default").add(MarryUtil.selfData == null ? 0 : 525, 0, showTitleWindow, null, -1);
		}
		
		private void showTitleWindow()
		{
			// Also removes itself before opening "titleauto", so the window opens once per
			// schedule.
			FrameTimerManager.getInstance("default").remove(showTitleWindow);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("titleauto", 0, 0, null));
		}
		
		/**
		 * 删除时装(过期删除) 
		 * @param bc
		 * 
		 */
		public void rDeleteFashion(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0) 
			{
			}
		}
	}
}
