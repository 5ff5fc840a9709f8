/*
 * Static helpers for world-map travel, built on the "scene" config table, which maps each scene id
 * to its size, name and exits. They convert scene positions to minimap positions and choose the
 * exit toward another scene with a breadth-first search over exits. They also walk or teleport the
 * player. moveTo records the final target in the shared endVo. setEndVo, getSpecialExitPoint and
 * transferPlayer all read that field, so their result depends on whatever moveTo or setEndVo
 * stored last.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class WorldMapUtil
	{
		/// <summary>
		/// Shared destination. moveTo sets it to null once the target is in the current scene, and
		/// after that setEndVo does nothing.
		/// </summary>
		public static BaseVo endVo = new BaseVo();
		public static int action = 0;
		/// <summary>
		/// Minimap size that scene coordinates are scaled into.
		/// </summary>
		public static Vector2 miniMap = new Vector2(620, 440);
		public static List<int> sceneList = new List<int>();
		public static int mainCityId = 10500;
		public static bool MAPINSTANCE = false;
		/// <summary>
		/// Loaded when the type is first used. findMapPath reloads it on every call.
		/// </summary>
		public static Dictionary<string,object> config = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>;
		public static AutoRouteVO endPoint;
		public static int crossMapId = 0;

		static FrameTimeItem.OnTick0 it;
		public WorldMapUtil() {
		}

		/** 转换坐标（世界坐标到小地图坐标） */
		public static Vector2 getSmallMapPointByWorldPoint(object point,Vector2 origin,int sceneId) {
			// Scales by minimap size over scene size. For example, a 2000x1000 scene gives ratios
			// 0.31 and 0.44. Point (1000,500) with origin (10,400) then maps to x = 310+10 = 320
			// and y = -(220-400) = 180, so scene y grows in the opposite direction to minimap y.
			Dictionary<string, object> sceneConfig = config[sceneId.ToString()] as Dictionary<string, object>;
			float width = Convert.ToInt32(JsonUtil.getString(sceneConfig, "size.width"));
			float height = Convert.ToInt32(JsonUtil.getString(sceneConfig, "size.height"));
			float mapWidth = miniMap.x;
			float mapHeight = miniMap.y;
			float wRadio = mapWidth / width;
			float hRadio = mapHeight / height;
			int mapX = (int)(wRadio * ((Vector2)point).x + origin.x);
			int mapY = (int)(-(hRadio * ((Vector2)point).y - origin.y));
			return new Vector2(mapX, mapY);
		}

		/** 设置特殊目的地 */
		public static void move(BaseVo endVo) {
			// In another scene, the player only walks to the exit toward the next scene on the
			// route.
			if (PlayerData.getInstance().data.sceneId == endVo.sceneId) {  //在同一地图上
				GlobalVar.gameWorld.moveToForMiniMap(new Vector2(endVo.posX,endVo.posY));
			} else {
				ArrayList path;
				BaseVo nextVo = findMapPath(PlayerData.getInstance().data.sceneId,endVo.sceneId);
				if (nextVo == null) return;
				path = MoveUtil.gotoPoint(RolePlayer.getInstance().targetTilePoint, new Vector2(nextVo.posX, nextVo.posY));
				GlobalVar.gameWorld.moveToForMiniMap(new Vector2(nextVo.posX, nextVo.posY));
			}
		}

		/** 飞鞋到指定地图指定位置 */
		public static void moveTo(AutoRouteVO vo) {
			endVo = new BaseVo();
			endVo.posX = (int)vo.absolute.x;
			endVo.posY = (int)vo.absolute.y;
			endVo.sceneId = vo.sceneId;
			if (PlayerData.getInstance().data.sceneId == endVo.sceneId) { // 在同一地图
				GlobalVar.player.moveToObject(vo,vo.action);
				endVo = null;
			} else {
				// Only the first hop is started here. The final target stays in endVo.
				BaseVo nextVo = findMapPath(PlayerData.getInstance().data.sceneId,endVo.sceneId); // 下一地点的传送点
				if(nextVo != null) GlobalVar.player.moveToObject(new Vector2(nextVo.posX,nextVo.posY),RolePlayer.SCENE);
			}
		}

		/** 获取出口（临近地图）地点 */
		static BaseVo getExitPoint(int sceneId) {
			BaseVo vo = new BaseVo();
			// Searches the exits of MapConfig.currSceneId, not of the argument. If no exit id
			// matches, the returned BaseVo keeps its default fields.
			List<object> list = JsonUtil.getMiniObject(config,MapConfig.currSceneId + ".exits") as List<object>;
			for(int i =0;i<list.Count;i++) {
				if (sceneId == JsonUtil.getInt(list[i],"id")) {
					vo.sceneId = sceneId;
					vo.posX = JsonUtil.getInt(list[i],"posX");
					vo.posY = JsonUtil.getInt(list[i],"posY");
					break;
				}
			}
			return vo;
		}
		
		/** 获取两点间路径 */
		public static BaseVo findMapPath(int start,int end) {
			// Each queue entry is a list of scene ids from start to the scene being expanded. A
			// scene is skipped only if it is already on that same list, not if it was visited on
			// another one. After more than 1000 dequeues the search gives up.
			int count = 0;
			config = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string,object>;
			List<object> nextMap = new List<object>();
			List<int> startVo = new List<int>();
			startVo.Add(start);
			nextMap.Add(startVo);
			while (nextMap.Count > 0) {
				if(count++>1000) {
					break;
				}
				List<int> lc = nextMap[0] as List<int>;
				nextMap.RemoveAt(0);
				List<object> l = JsonUtil.getMiniObject(config,lc[lc.Count-1] + ".exits") as List<object>;
				// A scene with no exits list ends the whole search with null, even if other paths
				// are still queued.
				if(l==null) return null;
				foreach (object o in l) {
					int id = JsonUtil.getInt(o,"id");
					if (id == end) {
						// Dropping the start scene makes lc[0] the first hop. For example,
						// [10100,10200] reaching 10300 becomes [10200,10300], and the exit toward
						// 10200 is returned. If end is a direct neighbour, [start] becomes [end].
						lc.RemoveAt(0);
						lc.Add(id);
						return getExitPoint(lc[0]);
					}
					if (lc.IndexOf(id) == -1) {
						List<int> currMap = new List<int>();
						for (int i =0;i<lc.Count;i++) {
							currMap.Add(lc[i]);
						}
						currMap.Add(id);
						nextMap.Add(currMap);
					}
				}
			}
			return null;
		}

		/** 获取特殊出口 */
		public static BaseVo getSpecialExitPoint(int sceneId) {
			BaseVo vo = new BaseVo();
			Dictionary<string,object> currMap = config[sceneId.ToString()] as Dictionary<string,object>;
			List<object> arr = JsonUtil.getMiniObject(currMap,"exits") as List<object>;
			for (int i = 0;i<arr.Count;i++) {
				Dictionary<string, object> exitMap = arr[i] as Dictionary<string, object>;
				// Relies on numeric order of scene ids. It takes the first exit above the current
				// scene when the destination id is higher, else the first exit below it.
				if (sceneId < endVo.sceneId) {
					if (Convert.ToInt32(exitMap["id"]) > sceneId) {
						vo.posX = Convert.ToInt32(exitMap["posX"]);
						vo.posY = Convert.ToInt32(exitMap["posY"]);
						break;
					}
				} else {
					if (Convert.ToInt32(exitMap["id"]) < sceneId) {
						vo.posX = Convert.ToInt32(exitMap["posX"]);
						vo.posY = Convert.ToInt32(exitMap["posY"]);
						break;
					}
				}
			}
			vo.sceneId = sceneId;
			return vo;
		}

		/** 获取当前场景名称 */
		public static string getCurrentMapName(int sceneid) {
			return JsonUtil.getString(config,sceneid + ".name");
		}

		/** 设置目的点 */
		public static void setEndVo(BaseVo vo) {
			if (endVo != null) {
				endVo.posX = vo.posX;
				endVo.posY = vo.posY;
				endVo.sceneId = vo.sceneId;
			}
		}

		/** 传送玩家 */
		public static void transferPlayer() {
			BaseVo vo = randomPoint(endVo);
			// Integer division groups ids by their ten-thousands digit, so 40103 / 10000 = 4.
			// Entering that group from outside redirects to a fixed point in scene 10400. The
			// scene change is deferred by a frame timer unless the player is already in 10400.
			if (PlayerData.getInstance().data.sceneId / 10000 != 4 && vo.sceneId / 10000 == 4) {
				vo.sceneId = 10400;
				vo.posX = 9000;
				vo.posY = 4268;
				AppFacade.getInstance().SendNotification("sTransferToSpecialPosition",vo);
				if (PlayerData.getInstance().data.sceneId != 10400) FrameTimerManager.getInstance("default").add(10,1,delegate{
					AppFacade.getInstance().SendNotification("sSceneChange",40103);
				});else AppFacade.getInstance().SendNotification("sSceneChange",40103);
			} else {
				AppFacade.getInstance().SendNotification("sTransferToSpecialPosition",vo);
				AppFacade.getInstance().SendNotification("closeMiniMap");
			}
		}

		/** 随机传送目的点 */
		public static BaseVo randomPoint(BaseVo vo) {
			BaseVo newVo=new BaseVo();
			newVo.posX=vo.posX;
			newVo.posY=vo.posY;
			newVo.sceneId=vo.sceneId;
			Dictionary<string,object> map = MapUtil.getNpcs(vo.sceneId) as Dictionary<string, object>;
			// The copy is returned unchanged when endPoint is unset or the scene has no NPC table.
			if (endPoint == null || map == null) return newVo;
			int dir = -1;
			int offset = 80;
			foreach (string key in map.Keys) {
				Dictionary<string, object> item = map[key] as Dictionary<string, object>;
				AnData anData = new AnData();
				anData.px = int.Parse(item["posX"].ToString());
				anData.py = int.Parse(item["posY"].ToString());
				if(newVo.posX==anData.px && newVo.posY==anData.py) {
					dir = int.Parse(item["dir"].ToString());
					break;
				}
			}
			// The point is shifted only when an NPC stands exactly on it.
			if (dir == -1) return newVo;
			// The shift is 80 along the NPC's dir. dir 45 gives x+80, y+80. dir -90 gives y-80
			// only. dir 180 gives x-80 only. dir 135 gives x-80, y+80.
			if (dir == 0 || Mathf.Abs(dir) == 45) newVo.posX += offset; //右
			else if (Mathf.Abs(dir) == 90) newVo.posX = newVo.posX;
			else newVo.posX -= offset; // 左
			
			if (dir == 180 || dir == 0) newVo.posY = newVo.posY; 
			else if (dir > 0) newVo.posY += offset; // 下
			else newVo.posY -=offset; // 上
			
			return newVo;
		}

		/// <summary>
		/// Collects every config scene id in the inclusive range between srcId and descId. Every
		/// config key must parse as an integer for Convert.ToInt32 to succeed.
		/// </summary>
		public static void scenePath(int srcId,int descId) {
			sceneList.Clear();
			foreach (string k in config.Keys) {
				if (srcId > descId) {
					if (Convert.ToInt32(k) <= srcId && Convert.ToInt32(k) >= descId) {
						sceneList.Add(Convert.ToInt32(k));
					}
				} else {
					if (Convert.ToInt32(k) >= srcId && Convert.ToInt32(k) <= descId) {
						sceneList.Add(Convert.ToInt32(k));
					}
				}
			}
			// Only a descending range is sorted, for example 10300 to 10100 gives
			// [10300,10200,10100]. Ascending results keep dictionary enumeration order.
			if (srcId > descId) {
				sceneList.Sort(compare);
			}
		}

		/// <summary>
		/// Descending comparer: it returns -1 when a is larger, so larger ids come first.
		/// </summary>
		public static int compare(int a,int b) {
			return a > b ? -1 : (a < b ? 1 : 0);
		}
	}
}
