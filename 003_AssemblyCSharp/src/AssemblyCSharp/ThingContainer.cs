/*
 * Rebuilds a scene's static contents from config for the player's current sceneId each time
 * sceneChanged runs: exits first, then NPCs, background sound and, unless canShowSceneEffect says
 * no, scene effects. Exits and the effects of types 2 and 3 are also kept in the public exitData
 * and effectData lists, which are cleared at each rebuild. NPCs, exits and the other effects are
 * handed to ThingUtil, and dispose calls ThingUtil.removeAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ThingContainer
	{
		/// <summary>
		/// Taken once at construction; each rebuild reads whatever sceneId this object holds at
		/// that time.
		/// </summary>
		private UsData userData = PlayerData.getInstance().data;

		public ArrayList effectData = new ArrayList();

		public ArrayList exitData = new ArrayList();

		public ThingContainer()
		{
		}

		public void sceneChanged()
		{
			this.genrateExit();
			this.genrateNpc();
			this.genrateSound();
			if (this.canShowSceneEffect())
			{
				this.genrateEffect();
			}
			if (GlobalVar.player != null)
			{
				GlobalVar.player.changeTitleColor();
			}

			// Career 1 also gets the fight effects asset loaded on every scene change.
			if(PlayerData.getInstance().data.career == 1)
			{
				LoadManager.Instance.Load(LoadFileType.UNITY3D, UrlManager.ModelPath("411110003", "effects/fight"), null, null, true, null, null, 2);
			}
		}

		private void genrateSound()
		{
			// Music starts only once the first-entry flag is off, keyed by the current scene id,
			// with isStop cleared first.
			if (!AudioUtil.isFirstEnterGame)
			{
				AudioUtil.isStop = false;
				AudioManager.play(MapConfig.currSceneId .ToString(), true);
			}
		}

		private bool canShowSceneEffect()
		{
			// Scene 30201, world boss dungeons, the BeiJi check and the beast island each suppress
			// scene effects.
			if (this.userData.sceneId == 30201)
			{
				return false;
			}
			
			if(FuBenUtil.isWorldBossFuBen(this.userData.sceneId))
			{
				return false;
			}
			
			if (FuBenUtil.isBeiJiFuBen(0))
			{
				return false;
			}
			
			if (FuBenUtil.isBeastIsland())
				return false;
			
			return true;
		}

		private void genrateNpc()
		{
			// Each key is an NPC id and must parse as an int; its entry must hold posX, posY and
			// dir, or the lookup throws KeyNotFoundException.
			Dictionary<string, object> dictionary = MapUtil.getNpcs(this.userData.sceneId) as Dictionary<string, object>;
			if (null == dictionary)
			{
				return;
			}
			foreach (string current in dictionary.Keys)
			{
				Dictionary<string, object> dictionary2 = dictionary[current] as Dictionary<string, object>;
				AnData anData = new AnData();
				anData.roleId = int.Parse(current);
				anData.kind = AnKind.NPC;
				anData.cid = current;
				anData.nickname = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".name");
				anData.headSrc = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".head_src");
				// Without a head_src entry the head falls back to srcCid.
				if (null == anData.headSrc)
				{
					anData.headSrc = anData.srcCid;
				}
				anData.scale = Vector3.one * JsonUtil.getFloat(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".scale");
				// A zero scale reading falls back to unit scale so the model isn't drawn at zero
				// size.
				if (anData.scale == Vector3.zero)
				{
					anData.scale = Vector3.one;
				}
				anData.material = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".material");
				anData.modelSrc = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".model_src");
				anData.effect = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), anData.srcCid + ".effect");
				// NPCs get 1 hp out of 1.
				anData.hp = (anData.maxHp = 1);
				anData.lvl = JsonUtil.getInt(ConfigManager.getInstance().getMiniJson("robot"), anData.cid + ".lvl");
				anData.px = int.Parse(dictionary2["posX"].ToString());
				anData.py = int.Parse(dictionary2["posY"].ToString());
				anData.dir = int.Parse(dictionary2["dir"].ToString());
				ThingUtil.addNpc(anData);
			}
		}

		public void genrateEffect()
		{
			this.effectData.Clear();
			List<object> list = MapUtil.getEffects(this.userData.sceneId) as List<object>;
			if (null == list)
			{
				return;
			}
			// num stays 0, so effect ids are i + 100: the third entry gets 102.
			int num = 0;
			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> dictionary = list[i] as Dictionary<string, object>;
				// type chooses the handling: 1 is a jump effect, 2 and 3 are stored in effectData,
				// anything else is a plain effect through ThingUtil.
				int @int = JsonUtil.getInt(dictionary, "type");
				ScData scData = new ScData();
				scData.roleId = num + (i + 100);
				scData.kind = AnKind.EFFECT;
				scData.category = "sceneEffect";
				scData.srcCid = dictionary["src"].ToString();
				scData.px = int.Parse(dictionary["px"].ToString());
				scData.py = int.Parse(dictionary["py"].ToString());
				// Default facing; type 2 then sets dir to 0 and type 3 sets it to 1.
				scData.dir = 180;
				if (dictionary.ContainsKey("pz"))
				{
					scData.pz = int.Parse(dictionary["pz"].ToString());
				}
				if (dictionary.ContainsKey("scale"))
				{
					scData.scale = Vector3.one * float.Parse(dictionary["scale"].ToString());
				}
				if (dictionary.ContainsKey("isModel"))
				{
					scData.isModel = (int.Parse(dictionary["isModel"].ToString()) == 1);
				}
				if (dictionary.ContainsKey("dir"))
				{
					scData.dir = int.Parse(dictionary["dir"].ToString());
				}
				if (dictionary.ContainsKey("rotation"))
				{
					// rotation is three comma-separated integers, for example "0,90,0".
					string[] array = dictionary["rotation"].ToString().Split(new char[]
					{
						','
					});
					scData.rotation = new Vector3(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]));
				}
				if (@int == 1)
				{
					scData.endX = int.Parse(dictionary["endX"].ToString());
					scData.endY = int.Parse(dictionary["endY"].ToString());
					scData.category = "effects";
                    // An existing thing with this id has its avatar reactivated before
                    // addJumpEffect is called.
                    ThingPlayer thingById=ThingUtil.getThingById(scData.roleId);
					if (thingById != null && thingById.avatar != null)
					{
						thingById.avatar.SetActive(true);
					}
					ThingUtil.addJumpEffect(scData);
				}
				else if (@int == 2)
				{
					scData.dir = 0;
					scData.endX = int.Parse(dictionary["endX"].ToString());
					scData.endY = int.Parse(dictionary["endY"].ToString());
					this.effectData.Add(scData);
				}
				else if (@int == 3)
				{
					scData.dir = 1;
					scData.radius = int.Parse(dictionary["radius"].ToString());
					this.effectData.Add(scData);
				}
				else
				{
					ThingUtil.addEffect(scData);
				}
			}
		}

		private void genrateExit()
		{
			this.exitData.Clear();
			Dictionary<string, object> dictionary = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>;
			// Exits come from the scene config under "<sceneId>.exits"; each needs id, posX and
			// posY.
			List<object> list = JsonUtil.getMiniObject(dictionary, this.userData.sceneId+".exits") as List<object>;
			if (null == list)
			{
				return;
			}
			// Exit ids start at 50, so the second exit is 51.
			int num = 50;
			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> dictionary2 = list[i] as Dictionary<string, object>;
				ExitData exitData = new ExitData();
				exitData.roleId = num + i;
				exitData.sceneId = int.Parse(dictionary2["id"].ToString());
				exitData.kind = AnKind.EXIT;
				exitData.category = "sceneEffect";
				exitData.srcCid = "chuansong";
				exitData.px = int.Parse(dictionary2["posX"].ToString());
				exitData.py = int.Parse(dictionary2["posY"].ToString());
			
				ThingUtil.addExitEffect(exitData);
				this.exitData.Add(exitData);
			}
		}
		/// <summary>
		/// Places the shumu sprite sequence at three fixed map points with ids 0 to 2, each laid
		/// out as 3 rows by 4 columns.
		/// </summary>
		private void genrateSequenceEffect()
		{
			List<Vector2> list = new List<Vector2>();
			list.Add(new Vector2(2295f, 615f));
			list.Add(new Vector2(2115f, 705f));
			list.Add(new Vector2(1925f, 826f));
			for (int i = 0; i < list.Count; i++)
			{
				SquenceData soureceData = new SquenceData();
				soureceData.roleId = i;
				soureceData.srcCid = "shumu";
				soureceData.px = (int)list[i].x;
				soureceData.py = (int)list[i].y;
				soureceData.row = 3;
				soureceData.col = 4;
				ThingUtil.addSquenceEffect(soureceData);
			}
		}

		public void dispose()
		{
			ThingUtil.removeAll();
		}
	}
}
