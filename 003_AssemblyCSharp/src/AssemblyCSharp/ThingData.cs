/*
 * Describes a scene character or object: ids, model resource ids, position, scale, rotation and
 * display flags. srcCid and category are worked out lazily from cid, so cid should be set before
 * they are read. MountsData adds a level and a speed ratio for mounts.
 */
using UnityEngine;


namespace AssemblyCSharp
{
	public class ThingData
	{
		/**角色的惟一ID*/
		public long roleId;
		/**类型，该类型对应于IType定义的常量*/
		public int kind;

		/**资源所属的类别
		 * 有人物、npc、武将、怪物、玩偶等几类
		 * */
		
		public string _category;
		/**
		 *根据类别还有cid而得到的实际的模型资源ID 
		 * */
		private string _srcCid;
		/**
		 * 默认Cid用于3D缩略图
		 * */
		public string defaultCid;
		/** 角色的CID,类别中的id */
		public string cid;
		/** 角色的所使用的材质表ID*/
		public string material;
		/** 模型的资源srcCid,使用这个来读取资源 */
		public string modelSrc;
		/**头像资源ID*/
		public string headSrc;
		/**角色的名称 */
		private string _nickname;

		public int gender;
		/**平台坐标*/
		public int px;
		public int py;
		/**角色的缩放比例*/
		public Vector3 scale = Vector3.one; 
		/**角色的三维坐标旋转*/
		public Vector3 rotation = Vector3.zero;
		public string effect;
		public bool canSelect = true;
		/**是否使用默认模型*/
		public bool useDefault = false;

		/**是否创建模型*/
		public bool isModel = false;
		/**战斗方位*/
		public int pz = 0;
		/**角色的朝向*/
		public int dir = 5;
		/**用户基础数据*/
		public long flag = -1;
		public int space_id = -1;

		public int scene_id;
		
		public string league_name;

		public string srcCid {
			get {
				if (_srcCid == null) {
					// The model id is looked up under the "robot" config at key cid + ".jid"; when
					// it is absent, cid itself is used.
					_srcCid = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), cid + ".jid");
					if (_srcCid == null)_srcCid = cid;
				}
				// useDefault overwrites the cached value on every read, and that value stays
				// cached even if useDefault is later cleared.
				if (useDefault)_srcCid = "600000101";
				return _srcCid;
			}
			set{ _srcCid = value;} 
		}

		public string category {

			get{ 
				// The category is cached from srcCid's first character: "8" gives npc, "6" or "7"
				// gives mounts, anything else gives monster; for example, "812…" gives npc.
				if (_category == null) {
					if (srcCid.Substring (0, 1) == "8")
						_category = "npc";
					else if(srcCid.Substring (0, 1) == "6" || srcCid.Substring (0, 1) == "7")
						_category = "mounts";
					else
						_category = "monster";
				}
				return _category;
			}
			set{ _category = value;} 
		}

		public string nickname {
			get{ return _nickname; }
			set{ _nickname = value;}
		}

	}
}

namespace AssemblyCSharp
{
	public class MountsData : ThingData
	{
		public int lvl;
		/**良驹速度比*/
		public float speed=1;
	}
}
