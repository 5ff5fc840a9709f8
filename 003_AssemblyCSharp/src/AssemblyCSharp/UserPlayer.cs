using System;
using System.Collections;
using UnityEngine;
using static UnityEngine.Object;
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using System.Text.RegularExpressions;

namespace AssemblyCSharp {
    public class UserPlayer :AnimalPlayer {
        /// <summary>
        /// Invoked at the end of loadBodyComplete and updateBody, after every attachment has been
        /// requested; attachments whose loads have not finished yet are not guaranteed to exist at
        /// that moment.
        /// </summary>
        public LoadCallback loadCallback = null;
        /// <summary>
        /// Talisman placement list read from TalismanData config: entries "0".."2" are the local x,
        /// y, z and entry "3" is the z rotation.
        /// </summary>
        private List<object> location;
        /// <summary>
        /// Mount source ids for which SetLabelPosIsMouter puts the name label at world y -318
        /// instead of the default -250 while riding.
        /// </summary>
        private int[] specil_Mount=new int[]{600000901,600000902,600000903,600001001,600001002,600001003,600000001,600000002};

        /** 模型是否初始化好了 */
        public bool isPlayerInitComplete = false;

        public delegate void LoadCallback();
        /// <summary>
        /// Added to the mount by initMountsCollider, with its center and size taken from ThingUtil
        /// for the mount source id; it is switched on and off together with the mount renderers by
        /// performance priority.
        /// </summary>
        protected BoxCollider mountsCollider;
        /// <summary>
        /// Main weapon instance under _weapon_hand_p; weapon2 receives copies of the weapon
        /// effects, and setWeaponVisible shows weapon and weapon2_2 together while showing weapon2
        /// only when they are hidden.
        /// </summary>
        public GameObject weapon;
        public GameObject weapon2;
        public GameObject weapon2_2;
        public GameObject wingObj;
        /// <summary>
        /// Bone path under _avatar that the wing is parented to; LoadWingComplete also looks for a
        /// same-named child here to avoid attaching a second copy.
        /// </summary>
        public String _wing_path = "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1"; 
        /// <summary>
        /// Current weapon parent; it is switched between the _weapon_hand_path bone and the
        /// _weapon_hand_path_when_rideon bone depending on fight state and riding.
        /// </summary>
        public Transform _weapon_hand_p;

        public Transform _wing_parent;
        private GameObject wing05_Effect;
        /// <summary>
        /// Mount instance, parented under root; while it exists _avatar is a child of one of its
        /// mount points.
        /// </summary>
        protected GameObject mount;
        private Transform _mounts_p;		// 坐骑的挂点
        /// <summary>
        /// Backing field of isMount; rideOnMounts sets it before the mount bundle has loaded.
        /// </summary>
        protected Boolean _isMount = false;
        /** 宠物唯一id */
        public long callOut_pet_id = 0;


		//称号图片ID
		private UISprite LabelImage;
		//国家图片ID
		private UISprite factionImage;
		//vip图片ID
		private UISprite vipMark;
        //分区标记
        private UILabel factionLabel;
        
		/// <summary>
		/// Pet currently following this player; CallOutPet and callBackPet keep it in step with
		/// usData.petId.
		/// </summary>
		private Pet _pet;
        /// <summary>
        /// Label created by initTitle 25 units above the title text; updateDisplayName fills it
        /// with the faction name.
        /// </summary>
        protected UILabel factionName;
        /// <summary>
        /// Chooses between the sceneLocation and uiLocation talisman placements in
        /// LoadTalismanComplete.
        /// </summary>
        public bool isScene = true;
        /// <summary>
        /// Scratch arrays filled from WingTransformVO config in LoadWingComplete and turned into
        /// the wing's local position and Euler angles; each must hold exactly three values for
        /// GetVector3.
        /// </summary>
        private float[] pos = new float[3];
        private float[] RotationPlayer = new float[3];


        /// <summary>
        /// Indexed by usData.career - 1, so only careers 1 to 3 are valid; any other career throws
        /// an IndexOutOfRangeException here and in the _weapon_hand_path_when_rideon lookups.
        /// </summary>
        public string[] _weapon_hand_path = {
        "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bone_shou wuqi",
        "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bone001",
        "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bone_shou wuqi"
        };
        /// <summary>
        /// Back bones used by weaponOnBack and by the riding branches of initWeapon and
        /// loadMountsComplete; indexed the same way as _weapon_hand_path.
        /// </summary>
        public string[] _weapon_hand_path_when_rideon = {
            "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bone_bei wuqi",
        "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bone002",
            "root/root_zhixing/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bone_bei wuqi"
        };

        /// <summary>
        /// Talisman instance, always renamed "talismanObj" under the avatar "root" bone; its
        /// presence makes LoadTalismanComplete skip a second instantiate.
        /// </summary>
        public GameObject talismanObj;
        public bool isStone = false;

        /**强化光环*/
        private GameObject intensifyRing;

        /// <summary>
        /// Wing effect objects instantiated by loadWingEffect; the list is cleared before
        /// LoadWingComplete requests a new set of level effects.
        /// </summary>
        private List<GameObject> wingEffectList=new List<GameObject>();
        public static bool isShow = false;

        /// <summary>
        /// Holds the requested wing id while the fallback wing 1 is being loaded after a failure;
        /// -1 marks that a fallback load has run, which is the state reLoadWing waits for.
        /// </summary>
        private int wingId=0;
        /// <summary>
        /// Cloth fashion source ids that LoadWingComplete checks to shift the wing by an extra
        /// offset.
        /// </summary>
        private List<string> animalFashionCloths = new List<string> { "103021004","103022004","103023004" };

        /// <summary>
        /// Effect bundle paths requested for body, wing and weapon effects; clearWeaponEffect
        /// passes every entry to removeResource, and dispose sets the list to null.
        /// </summary>
        private List<string> weaponEffectUnloadList = new List<string>();
        /// <summary>
        /// Prefab name for the latest GetWeapon call; loadWeaponComplete reads this field when the
        /// bundle arrives, so a newer call replaces the name used by an earlier pending one.
        /// </summary>
        private string loadWeaponName;
        private GameObject talismanEffect;
        /// <summary>
        /// Original shaders of the avatar's direct child renderers saved while stoned; SetColor
        /// restores them in the same order.
        /// </summary>
        private List<Shader> shaderListAvatar; 

        /// <summary>
        /// Title parent local position and rotation captured in initTitle; SetLabelPosIsMouter
        /// writes them back to the name transform when the player is not riding.
        /// </summary>
        private Vector3 myPos;
        /// <summary>
        /// Cached "root/root_zhixing/name" transform, refreshed after body and mount loads and used
        /// as the x/z source when the label is moved for a mount.
        /// </summary>
        private Transform myTr;
        private Vector3 myRot;

        /// <summary>
        /// Mount effect bundle paths requested by loadMountsEffect; clearMountEffect passes them to
        /// removeResource.
        /// </summary>
        private List<string> mountUnloadList = new List<string>();

        /// <summary>
        /// Mount effect objects instantiated by loadMountEffect; loadMountsEffect destroys them
        /// before requesting a new set. The new modifier hides a base member of the same name.
        /// </summary>
        private new List<GameObject> effect = new List<GameObject>();

        /// <summary>
        /// Name of the rebuild method waiting for the body bundle: "updateBody", "changeBody" or
        /// empty for none; onComplete reads it.
        /// </summary>
        private string waitExe = "";
		/// <summary>
		/// Chooses model_src, then derives the body bundle id from the career id plus the letter
		/// suffix of model_src before base.loadBody loads it; for example a model_src ending in
		/// "_b" makes srcCid end in "_b", while one without a suffix leaves the career id
		/// unchanged.
		/// </summary>
		public override void loadBody () {
            initModelSrc();
            data.srcCid = AnUtil.getUserCId(usData.career, 1) + SuffixOfRes(model_src);
			base.loadBody ();
		}

        protected string SuffixOfRes(string prefabName)
        {
            // Matches an underscore followed by one lowercase letter at the very end;
            // "103021004_b" yields "_b", and a name without such an ending yields an empty string,
            // because a failed Match converts to String.Empty.
            Regex rx = new Regex(@"_[a-z]$");
            return rx.Match(prefabName).ToString();
        }
        
		public override void loadBodyComplete (LoadParam param) {
            // A body load that finishes after loading was switched off is ignored, so no
            // attachments are built on it.
            if (!isLoading) return;
            // base.loadBodyComplete must run first because every init step below looks up bones
            // under _avatar.
            base.loadBodyComplete(param);
			initBodyEffect ();
			initWeapon (param);
			InitWing (param); 
			InitTalisman ();
			initMounts (); 
			initLabel ();
			InitIntensifyRing ();
            // The VIP sprite is skipped while NewBieUtil.isIngoreName is set.
            if (!NewBieUtil.isIngoreName)
			InitVipMark ();
            if (FuBenUtil.canVisible()) setPerformanceVisible(performancePriority);

			// The title is placed from the data coordinates, then loadCallback runs after all
			// attachment requests have been issued.
			setTitlePoint (data.px, data.py);
			if (loadCallback != null)
				loadCallback ();
			// Caches the name transform for SetLabelPosIsMouter; it is null when the label has
			// been moved under a mount.
			if (_avatar.transform.Find ("root/root_zhixing/name") != null)
				myTr = _avatar.transform.Find ("root/root_zhixing/name").gameObject.transform;

			// Places the talisman and name label for the current riding state.
			SetLabelPosIsMouter ();
		}

		/// <summary>
		/// Reads the effects of the cloth fashion item; each key is an effect prefab name and its
		/// value is the bone path inside _avatar it is attached to, and every entry gets its own
		/// load request whose path is recorded for clearWeaponEffect.
		/// </summary>
		private void initBodyEffect () {
			EquipVO vo = null;
			if (usData.fashionList.ContainsKey (ToolUtil.PART_CLOTH))
				vo = usData.fashionList [ToolUtil.PART_CLOTH];
            
			if (vo == null || vo.efffects == null)
				return;

			// Nothing is loaded when no cloth fashion exists or it has no effects table.
			foreach (string name in vo.efffects.Keys) {
				Hashtable ht = new Hashtable ();
				ht ["name"] = name;
				ht ["point"] = vo.efffects [name];
				string path = UrlManager.ModelPath (name, "roles");
                weaponEffectUnloadList.Add(path);
				LoadManager.getInstance ().LoadSceneUnity3d (path, initBodyEffect, ht, null);
			}
		}

		/// <summary>
		/// Completion callback of the loads issued above; the Hashtable carries the prefab name and
		/// the bone path.
		/// </summary>
		private void initBodyEffect (LoadParam param) {
			Hashtable ht = param.customParam as Hashtable;
			string name = ht ["name"].ToString ();
			string point = ht ["point"].ToString ();
			Transform parent = _avatar.transform.Find (point);
            // Stops when the bone is missing from this body or an effect with the same name is
            // already attached, so a repeated load never doubles the effect.
            if (parent == null || parent.Find(name) != null)
                return;
			GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
			obj.name = name;
			obj.transform.parent = parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
			EffectUitl.resetShader (obj.transform);
			// The url is passed to removeResource once the prefab has been instantiated.
			LoadManager.getInstance ().removeResource (param.url);
		}
        //切换翅膀 仅在条件
        public void ChangeWing(int wingId,bool isShow)
        {
            // Stops movement first; the wing is only destroyed and reloaded when the id actually
            // changes, while the title and shadow visibility are applied either way.
            stopMove();
            if (usData.wingId != wingId)
            {
                usData.wingId =wingId;
                if (wingObj != null)
                    Destroy(wingObj);
                InitWing(loadParam);
            }
            // isShow false hides the title parent and moves the shadow's parent to z 8000; true
            // puts it back at z 0.
            titleText.transform.parent.gameObject.SetActive(isShow);
            shadow.transform.parent.localPosition = new Vector3(0, 0,isShow?0:8000);
        }

        //重新加载翅膀，加载失败时用于容错
        public void reLoadWing()
        {
            // Acts only after a fallback load has completed, when wingId is -1; any other value
            // means no failed load is pending a retry.
            if (wingId == -1) {//翅膀ID可能变更，故使用-1判断是否进入加载错误
                if (wingObj!=null)
                    Destroy(wingObj);
                InitWing(loadParam);
            }
        }
        protected void InitWing (LoadParam param) {
			// Wing id 0 means no wing; otherwise the prefab name comes from WingConfig under
			// "<wingId>.srcId" and is passed as the custom parameter so LoadWingComplete can load
			// it from the bundle.
			if (usData.wingId==0)
				return;
            
            string point =JsonUtil.getString( WingConfig.getConfig(), usData.wingId + ".srcId");
            string path = UrlManager.ModelPath (point, "roles");
            LoadManager.getInstance().LoadSceneUnity3d(path, LoadWingComplete, point, loadWingError); 
		}

        private void loadWingError(LoadRequest request)
        {
            // Runs when a wing bundle fails. First failure, with wingId 0 and requested wing 5:
            // wingId becomes 5, usData.wingId becomes 1 and wing 1 is requested. If wing 1 also
            // fails, usData.wingId is 1 and wingId is 5, so the requested id 5 is restored, wingId
            // becomes -1 and no further load is made; reLoadWing can then retry.
            if (usData.wingId == 1 && wingId > 0)
            {
                usData.wingId = wingId;
                wingId = -1;
                return;
            }
            // When the failing wing is already wing 1 on the first attempt, wingId becomes 1 and
            // wing 1 is requested once more; a second failure then reaches the branch above, which
            // marks wingId -1.
            wingId = usData.wingId;
            if (usData.wingId != 1)
            {
                usData.wingId = 1;//加载失败默认使用的翅膀
            }
            InitWing(loadParam);
        }


        private void LoadWingComplete(LoadParam param) {
            // Skips when the wing was removed meanwhile, the avatar is gone, or a wing with this
            // prefab name already hangs under _wing_path.
            if (usData.wingId==0 || _avatar == null || _avatar.transform == null || _avatar.transform.Find (_wing_path + "/" + param.customParam) != null) 
				return;

			_wing_parent = _avatar.transform.Find (_wing_path);
			wingObj = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
			wingObj.name = param.customParam.ToString ();
			wingObj.transform.parent = _wing_parent;
  			wingObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			wingObj.transform.localPosition =new Vector3(0,0,0);
            // Cloth fashions listed in animalFashionCloths shift the wing by (-20, -14, -2.6), and
            // the "chibang4" wing moves a further -8 on z.
            if (usData.fashionList.ContainsKey(ToolUtil.PART_CLOTH) && animalFashionCloths.Contains(usData.fashionList[ToolUtil.PART_CLOTH].srcCid)) {
                wingObj.transform.localPosition += new Vector3(-20f, -14f, -2.6f);
            }
            if (wingObj.name == "chibang4")
                wingObj.transform.localPosition+= new Vector3(0f, 0f, -8);
			wingObj.transform.localRotation = new Quaternion (0, 0, 0, 0);
            wingObj.transform.Rotate(-90f, 91.5f, 0f);
            string a, b;
            // Config keys use the career of the local player from PlayerData; for career 2 and
            // wing "chibang4" the position keys are "career_2.chibang4.pos.0" to "pos.2" and the
            // rotation keys "career_2.chibang4.rotation.0" to "rotation.2".
            a = "career_" + PlayerData.getInstance().data.career + "." + wingObj.name + ".pos.";
            b = "career_" + PlayerData.getInstance().data.career + "." + wingObj.name + ".rotation.";
            for (int i = 0; i < pos.Length;i++ )
            {
                pos [i] = JsonUtil.getFloat(WingTransformVO.getConfig(), a + i);
            }

            for (int i = 0; i < RotationPlayer.Length; i++)
            {
                RotationPlayer[i] = JsonUtil.getFloat(WingTransformVO.getConfig(),b+i);
            }
            // Position and rotation from WingTransformVO are assigned directly to the wing's local
            // transform.
            wingObj.transform.localPosition = GetVector3(pos);
            wingObj.transform.localEulerAngles = GetVector3(RotationPlayer);
			animationControl.SetWing (wingObj);
            EffectUitl.resetShader(wingObj.transform);

           
            // The wing is hidden when performance priority is zero, when it belongs to another
            // player and isShieldWing is set, or when it is the local player's and
            // isShieldSelfEffect is set.
            var show = wingObj == null || (performancePriority != SettingControl.ZERO_PRIORITY && (usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldWing) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect));
            if (show==false) shieldWing(false);

            // Wing 1001 stops here, so it gets no level effects, no fallback bookkeeping and no
            // removeResource call.
            if (usData.wingId == 1001) return;
            string point = "";

            // The level list supplies two thresholds at indexes 1 and 2. With thresholds 10 and
            // 20, level 5 hides the secondLvl children, level 15 hides a single tx child on
            // chibang5 or chibang6, and level 20 or higher loads the effectAndPoint effects.
            List<object> levelConfig = JsonUtil.getMiniObject(WingConfig.getConfig(), usData.wingId + ".level") as List<object>;
            // Convert.ToInt32 on a missing level list throws, so every wing other than 0 and 1001
            // needs a "level" entry with at least three elements.
            if (usData.wingLvl < Convert.ToInt32(levelConfig[1]))
            {
                List<object> secondLVObjNames = JsonUtil.getMiniObject(WingConfig.getConfig(), usData.wingId + ".secondLvl") as List<object>;
                if (secondLVObjNames != null)
                {
                    int num = secondLVObjNames.Count;
                    for (int i = 0; i < num; i++)
                    {
                        Transform secondObj = wingObj.transform.Find(secondLVObjNames[i].ToString());
                        // A missing secondLvl child returns from LoadWingComplete entirely, so the
                        // later steps of this method do not run for that load.
                        if (secondObj == null)
                            return;
                        secondObj.gameObject.SetActive(false);
                    }
                }

            }
            else if (usData.wingLvl < Convert.ToInt32(levelConfig[2]))
            {
                // Only the chibang5 and chibang6 prefabs have a child hidden in the middle level
                // band; other wings show every child.
                if (wingObj.name == "chibang5")
                {
                    GameObject fashionEffect = wingObj.transform.Find("tx03").gameObject;
                    fashionEffect.gameObject.SetActive(false);
                }
                else if (wingObj.name == "chibang6")
                {
                    GameObject fashionEffect = wingObj.transform.Find("tx01").gameObject;
                    fashionEffect.gameObject.SetActive(false);
                }

            }
            // Each effectAndPoint entry is a two-element list of effect prefab name and bone path
            // inside the wing; every entry is requested separately and its path recorded for
            // clearWeaponEffect.
            if (usData.wingLvl >= Convert.ToInt32(levelConfig[2]))
            {
                wingEffectList.Clear();
                List<object> pointConfig = JsonUtil.getMiniObject(WingConfig.getConfig(), usData.wingId + ".effectAndPoint") as List<object>;
                for (int i = 0; i < pointConfig.Count; i++)
                {
                    List<object> pointInfo = pointConfig[i] as List<object>;
                    point = pointInfo[0].ToString();
                    // UI models use the "GUI_" variant of each effect prefab.
                    if (usData.IsUI)
                        point = "GUI_" + point;
                    if (point!="")
                    {
                        Dictionary<string, string> ht = new Dictionary<string, string>();
                        ht["effectName"] = point;
                        ht["effectPoint"] = pointInfo[1].ToString();
                        string path = UrlManager.ModelPath(point, "effects/wingEffect");
                        weaponEffectUnloadList.Add(path);
                        LoadManager.getInstance().LoadSceneUnity3d(path, loadWingEffect, ht, null, null, 2);
                    }
                }
            }

            show = wingObj == null || (performancePriority != SettingControl.ZERO_PRIORITY && ((usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldWing) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect)));
            if (show == false) shieldWing(false);
            // wingId above zero means this completion is for the fallback wing 1: the requested id
            // is restored into usData and wingId becomes -1 so reLoadWing can retry the original
            // wing.
            if (wingId > 0) {
                usData.wingId = wingId;
                wingId = -1;
            }
            // The wing bundle url is passed to removeResource once the wing and its effect
            // requests are set up.
            LoadManager.getInstance().removeResource(param.url);

        }

      

        /// <summary>
        /// Reads exactly indexes 0 to 2; shorter arrays throw.
        /// </summary>
        private Vector3 GetVector3(float[] obj)
        {
            return new Vector3(obj[0], obj[1], obj[2]);
        }

        private void loadWingEffect (LoadParam param) {
            // Runs for each wing effect requested by LoadWingComplete; the dictionary carries the
            // effect name and its bone path inside the wing.
            if (_avatar==null || _avatar.transform==null)
                return;
            Dictionary<string,string> ht = param.customParam as Dictionary<string, string>;
            string point = ht["effectPoint"];
            string name = ht["effectName"];
			Transform parent = null;
			//名称中包含chiBang05_wingEf的为power3型翅膀特效，将绑定pand自身，其他翅膀挂接至翅膀的point
			if (name.IndexOf ("chiBang05_wingEf") >= 0)
				parent = _avatar.transform;
			else if (wingObj != null)
				parent = wingObj.transform.Find (point);
			else
				Debug.Log("wingObj is null");
			
			// Stops when the bone is missing, which includes the case where no wing instance
			// exists.
			if (parent == null) 
				return;

			// An effect that is already attached is only reactivated, so reloading a wing never
			// stacks duplicates; only a newly instantiated effect is added to wingEffectList and
			// rechecked against the wing shield rules.
			Transform child = parent.Find (name);
			if (child != null) {
				child.gameObject.SetActive(true);
			} else {
				GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
				obj.name = name;
				Debug.Log (obj.name);
				obj.transform.parent = parent;
				obj.gameObject.SetActive (true);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
				wingEffectList.Add (obj);
				EffectUitl.resetShader (obj.transform);
				LoadManager.getInstance ().removeResource (param.url);
                var show = wingObj == null || (performancePriority != SettingControl.ZERO_PRIORITY && ((usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldWing) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect)));
                if (show == false) shieldWing(false);
			}
		}



		protected void initWeapon (LoadParam param) {
		
            // Runs in two passes: called with the body bundle, it requests the weapon bundle if
            // the url does not match and is called again with that bundle.
            if (_avatar == null || _avatar.transform == null) return;

			// Adopts an object already under the hand bone as the weapon when none is tracked yet.
			_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path [usData.career - 1]);
			if (weapon == null && _weapon_hand_p != null && _weapon_hand_p.childCount > 0) { 
				weapon = _weapon_hand_p.GetChild (0).gameObject;
			} 
			
			EquipVO vo = null;
			// A fashion weapon takes priority over the equipped one; a slot key that maps to null
			// stops here before the title color is updated.
			if (usData.fashionList.ContainsKey (ToolUtil.PART_WEAPON)) {
				vo = usData.fashionList [ToolUtil.PART_WEAPON];
				if (vo == null) {
					return;
				}
			} else if (usData.equipList.ContainsKey (ToolUtil.PART_WEAPON)) {
				vo = usData.equipList [ToolUtil.PART_WEAPON];
				if (vo == null) {
					return;
				}
			}

			// The title color is refreshed on every pass that gets this far, including the case
			// with no weapon at all.
			changeTitleColor ();



			
			// Neither list has a weapon slot, so the tracked weapon reference is dropped and
			// nothing is loaded.
			if (vo == null) {
				weapon = null;
				return;
			}


            // The weapon bundle name is the career id plus the letter suffix of the weapon srcCid;
            // with career id A and a srcCid ending in "_b", the bundle must be A_b, and the file
            // name of param.url is compared with that.
            string weapon_model_src = AnUtil.getUserCId(usData.career, 1) + SuffixOfRes(vo.srcCid);
            if (Path.GetFileNameWithoutExtension(param.url) != weapon_model_src)
            {
                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(weapon_model_src, data.category), initWeapon);
                return;
            }

			// Without a hand bone the method logs an error and stops before instantiating
			// anything.
			if (_weapon_hand_p != null) {
				for (int i = 0; i < _weapon_hand_p.childCount; i++) {
					Destroy (_weapon_hand_p.GetChild (0).gameObject);
				} 
			} else {
				DebugManager.LogError ("_weapon_hand_p is null");
				return;
			}
			
			// The weapon prefab is loaded from the bundle by its srcCid, and an optional material
			// entry names a texture in the same bundle that replaces the main texture.
			weapon = Instantiate (param.assetbundle.Load (vo.srcCid, typeof(GameObject))) as GameObject;
			if (vo.material != null)
				weapon.renderer.material.mainTexture = param.assetbundle.Load (vo.material, typeof(Texture)) as Texture; 
			weapon.name = vo.srcCid;
			weapon.transform.parent = _weapon_hand_p;
			weapon.transform.localScale = Vector3.one;
			weapon.transform.localPosition = Vector3.zero;
			EffectUitl.resetShader (weapon.transform);
			// Effects are requested before the weapon is placed, then the weapon goes to the hand
			// in combat and to the back bone otherwise.
			changeWeaponEffect ();

			if (usData.fight_state > 0) weaponOnhand(); else weaponOnBack();
			// While riding the weapon is forced onto the back bone; weapon_103112003 gets its own
			// offsets, and its animators, together with weapon2's, are given action 2000.
			if (isMount) {
				if (_avatar != null && weapon != null) {
					_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path_when_rideon [usData.career - 1]);
					weapon.transform.parent = _weapon_hand_p;
					weapon.transform.localScale = Vector3.one;
					weapon.transform.localPosition = Vector3.zero;
					weapon.transform.localEulerAngles = Vector3.zero;

					if (weapon.name == "weapon_103112003") {
						weapon.transform.localPosition = new Vector3 (-24, 6, 2);
						weapon.transform.localEulerAngles = new Vector3 (-9, 16, 0);
						if (weapon2) {
							weapon2.transform.localPosition = new Vector3 (-24, 6, 2);
							weapon2.transform.localEulerAngles = new Vector3 (-17, 14, -42);
						}
						Animator animator = weapon.GetComponent<Animator> ();
						if (animator != null)
							animator.SetInteger ("action", 2000);
						if (weapon2)
							animator = weapon2.GetComponent<Animator> ();
						if (animator != null)
							animator.SetInteger ("action", 2000);
					}
				}
			}
		}

		/// <summary>
		/// Passes every recorded effect path to removeResource and empties the list; a null list,
		/// as after dispose, is left alone.
		/// </summary>
		private void clearWeaponEffect () {
			if (weaponEffectUnloadList == null)
				return;
            int a = weaponEffectUnloadList.Count;
            for (int i = 0; i < a; i++)
            { 
                LoadManager.getInstance().removeResource(weaponEffectUnloadList[i]);
            }
            weaponEffectUnloadList.Clear(); 
		}

		/// <summary>
		/// Picks the fashion weapon, else the equipped one; when both exist, the equipment's
		/// intensifyLevel is copied onto the fashion item, so fashion effects unlock at the
		/// equipment's level.
		/// </summary>
		public void changeWeaponEffect () {
			EquipVO vo = null;
            if (usData.fashionList.ContainsKey(ToolUtil.PART_WEAPON))
                vo = usData.fashionList[ToolUtil.PART_WEAPON];
            if (usData.equipList.ContainsKey(ToolUtil.PART_WEAPON))
            {
                if (vo == null)
                    vo = usData.equipList[ToolUtil.PART_WEAPON];
                else
                    vo.intensifyLevel = usData.equipList[ToolUtil.PART_WEAPON].intensifyLevel;
			}

			// 时装
			// 时装武器上挂载对象 or 时装武器上局部挂载挂对象
			if (vo == null || weapon == null)
				return;
			if (vo.efffects != null) {
                Dictionary<string, object> obj = JsonUtil.getMiniObject(vo.efffects, "path") as Dictionary<string, object>;
                // effectDic Key 强化级别
                foreach (string str in obj.Keys)
                {
					// Keys of the "path" table are intensify thresholds as strings; every
					// threshold at or below the current level is processed, and int.Parse throws
					// on a non-numeric key.
					if (vo.intensifyLevel >= int.Parse (str)) {
						// For fashion items only the first matching threshold in dictionary order
						// is handled, because this branch ends with a return.
						if (ToolUtil.isFashionOrNot (vo.id)) {
							
							Dictionary<string, object> effectDic = obj [str] as Dictionary<string, object>;
                            // A threshold whose value is not a name-to-bone dictionary falls back
                            // to treating each value of the whole table as a prefab name attached
                            // to the weapon root.
                            if (effectDic == null)
                            {
                                for(int i=0;i<obj.Keys.Count;i++)
                                {

                                    // The dictionary values are converted to an array on every
                                    // iteration and read by index.
                                    string name = System.Linq.Enumerable.ToArray(obj.Values)[i].ToString();
                                    if (weapon.transform.Find(name) == null)
                                    {
                                        weaponEffectUnloadList.Add(UrlManager.ModelPath(name, "effects/weaponEffect"));
                                        Hashtable ht = new Hashtable();
                                        ht["point"] = "";
                                        ht["name"] = (usData.IsUI ? "GUI_" : "") + name;
                                        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(ht["name"].ToString(), "effects/weaponEffect"),
                                            initFashionEffect, ht, null, null, 2);
                                    }
                                }
                            }
                            else
                            {
                                // Each key is an effect prefab name and its value is the bone path
                                // inside the weapon; effects already on the weapon are skipped.
                                for(int i=0;i<effectDic.Keys.Count;i++)
                                {
                                    string name = System.Linq.Enumerable.ToArray(effectDic.Keys)[i];
                                    if (weapon.transform.Find(name) == null)
                                    {
                                        weaponEffectUnloadList.Add(UrlManager.ModelPath(name, "effects/weaponEffect"));
                                        Hashtable ht = new Hashtable();
                                        ht["point"] = JsonUtil.getString(effectDic, name);
                                        ht["name"] = (usData.IsUI ? "GUI_" : "") + name;
                                        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(ht["name"].ToString(), "effects/weaponEffect"),
                                            initFashionEffect, ht, null, null, 2);
                                    }
                                }
                            }
							return;
						} 

                        // For non-fashion weapons each matching threshold holds a list of entries,
                        // each a list of prefab name and an optional bone path. With level 12 and
                        // thresholds "5", "10" and "15", the entries for 5 and 10 are both loaded.
                        List<object> effectObj2 = JsonUtil.getMiniObject(obj, str) as List<object>;
                        if (effectObj2 == null)
                            return;

                        for (int i = 0; i < effectObj2.Count; i++)
                        {
                            List<object> effectObj1 = JsonUtil.getMiniObject(effectObj2, i.ToString()) as List<object>;
							Hashtable ht = new Hashtable ();
							string name = JsonUtil.getString(effectObj1, "0");
							if (usData.IsUI) 
							    name = "GUI_" + JsonUtil.getString(effectObj1, "0");
                            ht.Add("name", name);
							// A one-element entry has no bone, so the effect is attached to the
							// weapon root.
							if (effectObj1.Count > 1) {
                                ht["point"]= JsonUtil.getString(effectObj1, "1");
							} else
								ht["point"] = "";
                            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(name, "effects/weaponEffect"), initWeaponEffect, ht, null, null, 2);
                            weaponEffectUnloadList.Add(UrlManager.ModelPath(name, "effects/weaponEffect"));

							// The same effect is requested a second time for weapon2 when it
							// exists, and that path is recorded as well.
							if (weapon2 != null) {
								LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (name, "effects/weaponEffect"), initWeaponEffect2, ht,null,null,2);
								weaponEffectUnloadList.Add(UrlManager.ModelPath (name, "effects/weaponEffect"));
							}
						}
					}
				}
			}


		}

		private void initFashionEffect (LoadParam param) {
			if (weapon == null)
				return;
			Hashtable ht = param.customParam as Hashtable;
			string name = ht ["name"].ToString ();
			string point = ht ["point"].ToString ();
			Transform parent;
			// An empty bone path means the weapon root; the effect is skipped if the bone is
			// missing or already holds a same-named child.
			if (point != "")
				parent = weapon.transform.Find (point);
			else
				parent = weapon.transform;
			if (parent == null || parent.Find (name) != null)
				return;
			GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
			obj.name = name;
			obj.transform.parent = parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
			EffectUitl.resetShader (obj.transform); 


			// With weapon2_2 present, a "CK_SZWP_FG_BODY" effect (with "GUI_" prefix for UI
			// effects) is created on both weapon and weapon2 instead of copying the loaded effect
			// to weapon2.
			if (weapon2_2 != null) {
				string isUI = name.IndexOf("GUI")>=0?"GUI_":"";
				UIEffect tempEffect = UICreate.createEffect(weapon, UrlManager.ModelPath(isUI + "CK_SZWP_FG_BODY", "effects/weaponEffect"), 0, 0, 0, null);
				tempEffect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				EffectUitl.resetShader(tempEffect.transform);
				tempEffect = UICreate.createEffect(weapon2, UrlManager.ModelPath(isUI + "CK_SZWP_FG_BODY", "effects/weaponEffect"), 0, 0, 0, null);
				tempEffect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				EffectUitl.resetShader(tempEffect.transform);
			} else {
				// Otherwise the loaded effect is copied onto weapon2 at the same bone path, unless
				// weapon2 already has it.
				if (weapon2 != null && weapon2.transform.Find (name) == null) {
					if (point != "")
						parent = weapon2.transform.Find (point);
					else
						parent = weapon2.transform;
					if (parent == null || parent.Find (name) != null)
						return;
					obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
					obj.name = name;
					obj.transform.parent = parent;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = new Quaternion (0, 0, 0, 0); 
					EffectUitl.resetShader (obj.transform);
				}
				LoadManager.getInstance ().removeResource (param.url);
			}
		}

		private void initWeaponEffect (LoadParam param) {
			if (weapon == null)
				return;
			Hashtable ht = param.customParam as Hashtable;
			string name = ht ["name"].ToString ();
			string point = ht ["point"].ToString ();
			Transform parent;
			// A null or empty bone path means the weapon root; the effect is skipped when the bone
			// is missing or already has a same-named child.
			if (string.IsNullOrEmpty(point))
                parent = weapon.transform;
			else 
                parent = weapon.transform.FindChild(point);
			if (parent == null || parent.FindChild (name) != null)
				return;
			GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
			obj.name = name;
			obj.transform.parent = parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
			EffectUitl.resetShader (obj.transform);
			LoadManager.getInstance ().removeResource (param.url);
		}
		
		private void initWeaponEffect2 (LoadParam param) {
			// Same as initWeaponEffect but attaches to weapon2, used for the second request made
			// in changeWeaponEffect.
			if (weapon2 == null)
				return;
			Hashtable ht = param.customParam as Hashtable;
			string name = ht ["name"].ToString ();
			string point = ht ["point"].ToString ();
			Transform parent;
            if (string.IsNullOrEmpty(point))
                parent = weapon2.transform;
            else
                parent = weapon2.transform.FindChild(point);
            if (parent == null || parent.FindChild(name) != null)
				return;
			GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
			obj.name = name;
			obj.transform.parent = parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
			EffectUitl.resetShader (obj.transform);
			LoadManager.getInstance ().removeResource (param.url);
		}

		public GameObject GetWeapon (string weaName, GameObject parent) {
			loadWeaponName = weaName;
			GameObject avatar = UICreate.createGameObject (parent, 0, 0, 0);
			// Returns an empty holder at once, scaled 100 times under the given parent; the weapon
			// prefab named by weaName appears under it only when the body bundle load completes.
			avatar.transform.localScale = Vector3.one * 100;
			// The weapon prefab is loaded from the player's body bundle, so weaName must exist
			// inside data.srcCid.
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (data.srcCid, data.category), loadWeaponComplete, avatar);

			return avatar;
		}

		private void loadWeaponComplete (LoadParam param) {
			// Skips when the holder has been destroyed before the load finished.
			if (param.customParam as GameObject == null || (param.customParam as GameObject).transform == null)
				return;
			GameObject obj = Instantiate (param.assetbundle.Load (loadWeaponName, typeof(GameObject))) as GameObject;
			obj.name = loadWeaponName;
			obj.transform.parent = (param.customParam as GameObject).transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
			EffectUitl.resetShader (obj.transform);
		}

		private void InitTalisman () {
			// Talisman id 0 means none; the prefab name comes from "<talismanId>.srcId.<grade>" in
			// TalismanData config.
			if (usData.talismanId==0)
				return;
            string point = JsonUtil.getString(TalismanData.getConfig(), usData.talismanId + ".srcId." + usData.talismanGrade);
			string path = UrlManager.ModelPath (point, "roles");
			LoadManager.getInstance ().LoadSceneUnity3d (path, LoadTalismanComplete, point);
		}

		private void LoadTalismanComplete (LoadParam param) {
            // Skips when the avatar is gone or a talisman is already attached.
            if (_avatar == null || _avatar.transform == null || _avatar.transform.FindChild("root/talismanObj") != null) return;

			talismanObj = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
			talismanObj.transform.parent = _avatar.transform.FindChild ("root");
			talismanObj.name = "talismanObj";

			// The location list is [x, y, z, zRotation]; with [10, 20, 0, 45] an unmounted
			// talisman sits at (10, 20, 0) rotated 45 on z.
			if (isScene)
                location = JsonUtil.getMiniObject(TalismanData.getConfig(), usData.talismanId + ".sceneLocation." + usData.talismanGrade) as List<object>;
			else
                location = JsonUtil.getMiniObject(TalismanData.getConfig(), usData.talismanId + ".uiLocation." + usData.talismanGrade) as List<object>;
			talismanObj.transform.localScale = Vector3.one;
			talismanObj.transform.localPosition = new Vector3 (JsonUtil.getInt (location, "0"), JsonUtil.getInt (location, "1"), JsonUtil.getInt (location, "2"));
			talismanObj.transform.localEulerAngles = new Vector3 (0, 0, JsonUtil.getInt (location, "3"));
			EffectUitl.resetShader (talismanObj.transform);

			// Riding adds 60 on x, so the same list gives (70, 20, 0) while mounted.
			if (isMount) 
				talismanObj.transform.localPosition = new Vector3 (JsonUtil.getInt (location, "0")+60, JsonUtil.getInt (location, "1"), JsonUtil.getInt (location, "2"));
			else 
				talismanObj.transform.localPosition = new Vector3 (JsonUtil.getInt (location, "0"), JsonUtil.getInt (location, "1"), JsonUtil.getInt (location, "2"));

            // 法宝特效
            string pointTalisman = JsonUtil.getString(TalismanData.getConfig(), usData.talismanId + ".effect." + usData.talismanGrade + ".1");
            // The effect prefab name is under ".effect.<grade>.1"; UI models use "GUI_<name>_S"
            // instead.
            if (usData.IsUI)
                pointTalisman = "GUI_" + pointTalisman + "_S";
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(pointTalisman, "effects/talismanEffect"), InitTalismanEffectComplete, pointTalisman);
			LoadManager.getInstance().removeResource (param.url);
            var show = talismanObj == null || (performancePriority != SettingControl.ZERO_PRIORITY && ((usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldTalisman) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect)));
            if (show == false) 
                shieldTalisman(false);
        }

        private void InitTalismanEffectComplete(LoadParam param)
        {
            if (talismanObj == null) 
                return;
            // The bone for the talisman effect is under ".effect.<grade>.0"; a same-named effect
            // already on that bone stops the callback.
            string point = JsonUtil.getString(TalismanData.getConfig(), usData.talismanId + ".effect." + usData.talismanGrade + ".0");
			if (talismanObj.transform.FindChild (point + "/" + param.customParam.ToString ()) != null)
				return;
			talismanEffect = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
            talismanEffect.transform.parent = talismanObj.transform.FindChild(point);
			talismanEffect.name = param.customParam.ToString ();
			talismanEffect.transform.localScale = Vector3.one;
			talismanEffect.transform.localEulerAngles = Vector3.zero;
			talismanEffect.transform.localPosition = Vector3.zero; 
			EffectUitl.resetShader (talismanEffect.transform);
			LoadManager.getInstance ().removeResource (param.url);
            // The talisman is hidden when priority is zero, when it belongs to another player and
            // isShieldTalisman is set, or when it is the local player's and isShieldSelfEffect is
            // set.
            var show = talismanObj == null || (performancePriority != SettingControl.ZERO_PRIORITY && (usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldTalisman) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect));
            if (show == false) shieldTalisman(false);
        }

		public override void InitIntensifyRing () {
			base.InitIntensifyRing ();

			// Any previous ring is destroyed first, so calling this again after a level change
			// leaves exactly one ring.
			if (intensifyRing != null) {
				GameObject.Destroy (intensifyRing.gameObject);
				intensifyRing = null;
			}

			// A total intensify level of 0 or below means no ring.
			if (usData.allIntensifyLvl <= 0)
				return;

			// The prefab name is "guanghuan" plus the level, e.g. level 3 loads "guanghuan3".
			string effectName = "guanghuan" + usData.allIntensifyLvl;

			// UI models never load a ring; in the scene the load is skipped if a ring with that
			// name is already under root.
			if (usData.IsUI == false) {
				if (_avatar.transform.FindChild ("root/" + effectName) != null)
					return;


				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (effectName, "effects"), InitRingEffectComplete, effectName);
			}
		}

		private void InitRingEffectComplete (LoadParam param) {
			// Skips when the same ring already exists under "root", so overlapping loads do not
			// attach two rings.
			if (_avatar.transform.FindChild ("root/" + param.customParam.ToString ()) != null)
				return;
			
			intensifyRing = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
			intensifyRing.name = param.customParam.ToString ();
			intensifyRing.transform.parent = _avatar.transform.FindChild ("root");
			intensifyRing.transform.localScale = Vector3.one;
			// Unmounted the ring sits at x -2 rotated 90 on z; riding moves it to x 230 for mounts
			// 600000009 and 600000010 and x 120 for any other mount, and jumpDownMounts moves it
			// back to -2.
			intensifyRing.transform.localPosition = new Vector3 (-2, 0, 0);
			intensifyRing.transform.localEulerAngles = new Vector3 (0, 0, 90);

			if (usData != null && usData.mountsData != null && mount != null) {
				if (usData.mountsData.srcCid == "600000009" || usData.mountsData.srcCid == "600000010") {
					intensifyRing.transform.localPosition = new Vector3 (230, 0, 0);
				} else
					intensifyRing.transform.localPosition = new Vector3 (120, 0, 0);
			}

            EffectUitl.resetShader (intensifyRing.transform);
			LoadManager.getInstance ().removeResource (param.url);

            // The ring is hidden when priority is zero, when it belongs to another player and
            // isShieldIntensifyRing is set, or when it is the local player's and
            // isShieldSelfEffect is set.
            var show = intensifyRing == null || (performancePriority != SettingControl.ZERO_PRIORITY && (usData.roleId == PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldIntensifyRing) && (usData.roleId != PlayerData.getInstance().data.roleId || !SettingData.getInstance().VoData.isShieldSelfEffect));
            if (show == false) shieldIntensifyRing(false);
        }

		public override void setAlpha (bool isAlpha) {
            // Players with enable_Alpha false never change transparency.
            if (!usData.enable_Alpha)
            {
                return;
            }

			base.setAlpha (isAlpha);

			// Multiplying Color.white scales every component, so isAlpha gives (0.3, 0.3, 0.3,
			// 0.3), darkening as well as fading; false restores plain white.
			Color temp = Color.white * (isAlpha ? 0.3f : 1);

			if (weapon != null && weapon.renderer != null && weapon.renderer.material != null)
				weapon.renderer.material.color = temp;
			// Only the direct children of the mount and the wing are tinted, not deeper
			// descendants.
			if (mount != null) {
				for (int i = 0; i < mount.transform.childCount; i++) {
					Transform child = mount.transform.GetChild (i);
					if (child != null && child.renderer != null && child.renderer.material != null) {
						child.renderer.material.color = temp;
					}
				}
			}
			if (wingObj != null) {
				for (int i = 0; i < wingObj.transform.childCount; i++) {
					Transform child = wingObj.transform.GetChild (i);
					if (child != null && child.renderer != null && child.renderer.material != null) {
						child.renderer.material.color = temp;
					}
				}
			}
		}

        
        private void DelayModel()
        {
            // Polled by the default frame timer after SetStone; it unregisters itself when there
            // is no animation control.
            if (animationControl == null)
            {
                FrameTimerManager.getTimer("default").remove(DelayModel);
            }
            else if (animationControl.CurAction == 0)
            {
                // Waits until the current action is 0, then unregisters, switches the animators to
                // match the stone state and swaps the shaders.
                FrameTimerManager.getTimer("default").remove(DelayModel);
                ControlAnimator(!isStone, this);
                SetColor();
            }
        }

		//  石化处理
        public void SetStone(bool _isStone){
            // The forced update is applied first, and DelayModel then waits for that action before
            // freezing the animators.
            isStone = _isStone;
            forceUpdate(0, 1, true);
            // The shader swap is deferred to DelayModel rather than done here.
            FrameTimerManager.getTimer("default").add(1, 10, DelayModel);
		}
		
        private void SetColor()
        {
			if(_avatar != null){
				// Stoning swaps each direct child's shader for "ty/Transparent Gray" and keeps the
				// originals in child order.
				if(isStone){
					Shader shader = Shader.Find ("ty/Transparent Gray");
					shaderListAvatar = new List<Shader> ();
					for (int i = 0; i < _avatar.transform.childCount; i++) {
						Transform child = _avatar.transform.GetChild (i);
						if (child != null && child.renderer != null && child.renderer.material != null) {
							shaderListAvatar.Add (child.renderer.material.shader);
							child.renderer.material.shader = shader;
						}
					}
				}
				else{
					// Restoring walks the same children in the same order, so it relies on a
					// previous stoning pass having filled shaderListAvatar for the same set of
					// children.
					int n = 0;
					for (int i = 0; i < _avatar.transform.childCount; i++) {
						Transform child = _avatar.transform.GetChild (i);
						if (child != null && child.renderer != null && child.renderer.material != null) {
							child.renderer.material.shader = shaderListAvatar[n++];
						}
					}
					shaderListAvatar = null;
				}
			}
		}


        /** 开启关闭动画 */
        private void ControlAnimator(bool isEnable, ThingPlayer thingPlayer)
        {
            // Toggles the player, mount and wing animators together; each is skipped when absent.
            if (animationControl == null)
                return;
            if (animationControl.GetPlayerAnimator() != null)
                animationControl.GetPlayerAnimator().enabled = isEnable;

            if (animationControl.GetMountAnimator() != null)
                animationControl.GetMountAnimator().enabled = isEnable;

            if (animationControl.GetWingAnimator() != null)
                animationControl.GetWingAnimator().enabled = isEnable;
        }
        /**改变玩家的称号颜色*/
        public void changeTitleColor () {
			// Branches are checked in order: scene 40003 with a camp, then the peak stages, then
			// scene 30201, then scene 30401, then a name color id, and otherwise the colors are
			// reset.
			if (PlayerData.getInstance ().data.sceneId == 40003 && usData.camp_id > 0) {
				if (_avatar.transform.Find ("root/root_zhixing/name") != null)
					factionImage = NGUITools.AddWidget<UISprite> (_avatar.transform.Find ("root/root_zhixing/name").gameObject);
				else
					factionImage = NGUITools.AddWidget<UISprite> (mount.transform.Find ("root_renwu/name").gameObject); 
				factionImage.name = "factionImage";
				factionImage.depth = 1;
				factionImage.atlas = MyUISettings.atlas;
				factionImage.transform.parent = titleText.transform;
				factionImage.transform.rotation = Direction2D.BACK;
				factionImage.transform.localScale = Vector3.one;
				factionImage.SetDimensions (30, 30);
				// The faction icon sits left of the title: at -width/2 - 18 without VIP, and at
				// -width/2 - 50 with VIP to leave room for the VIP mark; a title 100 wide with VIP
				// puts it at x -100.
				if (usData.vipType == 0)
					factionImage.transform.localPosition = new Vector3 (-titleText.width / 2 - 18, 0, 0);
				else
					factionImage.transform.localPosition = new Vector3 (-titleText.width / 2 - 50, 0, 0);

				// Players in the local player's camp get a green title, all others red.
				if (usData.camp_id == PlayerData.getInstance ().data.camp_id) {
					changeTitleColor (Color.green);				
				} else {
					changeTitleColor (Color.red); 
				}

				// Camp 1 shows the "sun" sprite and any other camp "moon".
				if (usData.camp_id == 1) {
					factionImage.spriteName = "sun";
				} else {
					factionImage.spriteName = "moon";
				}
			} else if (usData.camp_id != 0 && (FuBenUtil.isPeakPromot () || FuBenUtil.isPeakEliminate ())) {
			 
				// In the peak stages only the color changes, with the same green and red camp
				// rule.
				if (usData.camp_id == PlayerData.getInstance ().data.camp_id)
					changeTitleColor (Color.green);
				else
					changeTitleColor (Color.red);
			} else if (usData.sceneId == 30201) {
				// Scene 30201 takes its color from the faction index through HegemontUtil.
				changeTitleColor (HegemontUtil.getColorByFactionId(usData.factionVo.index));
			} else if (usData.sceneId == 30401) {
                // Scene 30401 creates the faction label once, 25 units above the title, and reuses
                // it on later calls.
                if (factionLabel == null)
                {
                    factionLabel = UICreate.createLabel(titleText.gameObject, "label", 0, 0, 100, 30, 20);
                    factionLabel.name = "FactionLabel";
                    factionLabel.pivot = UIWidget.Pivot.Center;
                    factionLabel.transform.parent = titleText.transform;
                    factionLabel.transform.rotation = Direction2D.BACK;
                    factionLabel.transform.localScale = Vector3.one;
                    factionLabel.transform.localPosition = new Vector3(0, 25, 0);
                    factionLabel.text = string.Format(LanUtil.getValue(107481), usData.factionVo.name);

                }
                factionLabel.gameObject.SetActive(true);
                // Titles of other players follow isShieldRoleTitle, and the local player's title
                // follows isShieldSelfEffect.
                if (usData.roleId != PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldRoleTitle || usData.roleId == PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldSelfEffect)
                {
                    shieldRoleTitle(false);
                }
			} else if (anData.colorId != 0) {
				// Color ids start at 98, so id 98 maps to nameColor[0] and id 100 to nameColor[2];
				// the faction icon is hidden in this case.
				changeTitleColor (ToolUtil.nameColor [anData.colorId - 98]);				
				if (factionImage != null) {
					factionImage.gameObject.SetActive (false);
				}
            }
            else
            {
                resetTitleColor();
            }
        }

        /**重置玩家的称号颜色*/
        public void resetTitleColor()
        {
            // The faction icon is always hidden, and the faction label stays visible only inside
            // the faction express.
            if (factionImage != null)
            {
                factionImage.gameObject.SetActive(false);
            }
            if (factionLabel != null)
            {
                factionLabel.gameObject.SetActive(FuBenUtil.isInFactionExpress());
            }
            // The title sprite is shown unless another player's titles are shielded by
            // isShieldRoleTitle or the local player's by isShieldSelfEffect.
            if (usData.roleId != PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldRoleTitle ||
                usData.roleId == PlayerData.getInstance().data.roleId && SettingData.getInstance().VoData.isShieldSelfEffect)
            {
                shieldRoleTitle(false);
            }
            else
            {
                shieldRoleTitle(true);
            }
            base.resetTitleColor();
        }

		protected override void initModelSrc () {
			base.initModelSrc ();
			// While riding, _avatar is parented under the mount, so destroying the mount also
			// destroys the avatar; otherwise the avatar itself is destroyed.
			if (mount != null) {
				Destroy (mount);
				mount = null;
			} else {
				Destroy (_avatar);
				_avatar = null;
			}
			// A set defaultCid forces the career default; otherwise the cloth fashion wins over
			// the cloth equipment, and with neither the default is used, e.g. career 2 gives
			// "20001".
			if (usData.defaultCid != null)
				model_src = usData.career + "0001";
			else if (usData.fashionList.ContainsKey (ToolUtil.PART_CLOTH))
				model_src = usData.fashionList [ToolUtil.PART_CLOTH].srcCid;
			else if (usData.equipList.ContainsKey (ToolUtil.PART_CLOTH))
				model_src = usData.equipList [ToolUtil.PART_CLOTH].srcCid;
			else
				model_src = usData.career + "0001";

		}

		private void SetLabelPosIsMouter () {
			// The talisman is placed from the scene location config, with the same +60 x offset
			// while riding as in LoadTalismanComplete.
			if (talismanObj != null) {
                    List<object> loc = JsonUtil.getMiniObject(TalismanData.getConfig(), usData.talismanId + ".sceneLocation." + usData.talismanGrade) as List<object>;
					if (isMount) 
						talismanObj.transform.localPosition = new Vector3 (JsonUtil.getInt (loc, "0") + 60, JsonUtil.getInt (loc, "1"), JsonUtil.getInt (loc, "2"));
					else 
						talismanObj.transform.localPosition = new Vector3 (JsonUtil.getInt (loc, "0"), JsonUtil.getInt (loc, "1"), JsonUtil.getInt (loc, "2"));
				}

			// Once the label has been moved under a mount, this lookup returns null and the label
			// is left where it is.
			if (_avatar.transform.Find ("root/root_zhixing/name") == null)
				return;
			
			// Riding places the name label by world y: -318 for mount 600000009 and the
			// specil_Mount ids, -400 for 600000010 and -250 for other mounts, keeping myTr's x and
			// z.
			if (isMount) {
                if (myTr != null)
                {
                    // For 600000009 and 600000010 the label is also reparented under the mount's
                    // root_renwu, which is why other methods fall back to "root_renwu/name" on the
                    // mount.
                    if (usData.mountsData != null && usData.mountsData.srcCid == "600000009")
                    {
                        _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.position = new Vector3(myTr.position.x, -318f, myTr.position.z);
                        if (mount != null)
                            _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.parent = mount.gameObject.transform.FindChild("root_renwu");
                    }
                    else if (usData.mountsData != null && usData.mountsData.srcCid == "600000010")
                    {
                        _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.position = new Vector3(myTr.position.x, -400f, myTr.position.z);
                        if (mount != null)
                            _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.parent = mount.gameObject.transform.FindChild("root_renwu");
                    }
                    else
                    {
                        // A match in specil_Mount returns at once after positioning.
                        for (int i = 0; i < specil_Mount.Length; i++)
                        {
                            if (usData.mountsData != null && usData.mountsData.srcCid == specil_Mount[i].ToString())
                            {
                                _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.position = new Vector3(myTr.position.x, -318f, myTr.position.z);
                                return;
                            }
                        }
                        _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.position = new Vector3(myTr.position.x, -250, myTr.position.z);
                    }
                }
			} else {
                // Unmounted, the label gets back the local position and rotation captured in
                // initTitle.
                if (myTr != null)
                {
                    _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.localPosition = myPos;
                    _avatar.transform.Find("root/root_zhixing/name").gameObject.transform.localEulerAngles = myRot;
                }
			}
		}

		private void ChangeLabelParent () {
			// Before dismounting from 600000009 or 600000010, the label is moved back under the
			// avatar's root_zhixing; this has to happen while the mount still exists.
			if (usData.mountsData != null && (usData.mountsData.srcCid == "600000009" || usData.mountsData.srcCid == "600000010")) {
                if (mount == null || mount.gameObject.transform.FindChild("root_renwu/name") == null) return;
				if (mount != null)
					mount.gameObject.transform.FindChild ("root_renwu/name").gameObject.transform.parent = _avatar.transform.Find ("root/root_zhixing");
			}
		}


        /**改变玩家的称号图片*/
        private void initLabel()
        {
			// Does nothing until the base initialisation has completed, and only acts when a title
			// is equipped.
			if (!isInitComplete)
                return;
			// The old title sprite is destroyed before a new one is created, so changing titles
			// never leaves two sprites.
			if (usData.titleList.ContainsKey (ToolUtil.PART_TITLE)) {
				if (LabelImage != null) {
					Destroy (LabelImage);
					LabelImage = null;
				}

				if (LabelImage == null) { 
					// Falls back to the mount's name node when the label has been moved under a
					// mount.
					if (_avatar.transform.Find("root/root_zhixing/name") != null)
						LabelImage = NGUITools.AddWidget<UISprite> (_avatar.transform.Find ("root/root_zhixing/name").gameObject);
					else
						LabelImage = NGUITools.AddWidget<UISprite> (mount.transform.Find ("root_renwu/name").gameObject); 
					LabelImage.name = "LabelImage";
					LabelImage.depth = 1;
					LabelImage.atlas = MyUISettings.atlas3;
					// The sprite name is the title id as a string, drawn from atlas3 at 169 by 47.
					LabelImage.spriteName = usData.titleList [ToolUtil.PART_TITLE].id.ToString ();
					LabelImage.transform.localPosition = new Vector3 (0, 0, 66);
					LabelImage.transform.rotation = Direction2D.TITLE_RATATION;
					LabelImage.SetDimensions (169, 47);
					UISpriteData data = LabelImage.GetAtlasSprite ();
					float scale = (float)data.height / data.width;
					LabelImage.transform.localScale = new Vector3 (1, 1, 1);

					if (usData.roleId != PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldRoleTitle || usData.roleId == PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldSelfEffect) {
						shieldRoleTitle(false);
					} else {
						shieldRoleTitle(true);
					}
				} 
			} 
		}

		public void InitVipMark () {
			// vipType 0 means no VIP; the mark is created only once and then reused.
			if (usData.vipType != 0) {
				if (vipMark == null)
					if(_avatar.transform.Find ("root/root_zhixing/name") != null)
					{
						vipMark = NGUITools.AddWidget <UISprite>(_avatar.transform.Find ("root/root_zhixing/name").gameObject);
					}
					else
					{
						vipMark = NGUITools.AddWidget <UISprite>(mount.transform.Find ("root_renwu/name").gameObject);
					}
				if (usData.vipType == 0)
					return;
				// The sprite index is the last two digits plus one, e.g. vipType 203 shows
				// "vip-4".
				int vipIndex = usData.vipType % 100 + 1;
				vipMark.name = "vipMark";
				vipMark.depth = 2;
				vipMark.atlas = MyUISettings.atlas2;
				vipMark.transform.parent = titleText.transform;
				vipMark.spriteName = "vip-" + vipIndex;
				vipMark.transform.rotation = Direction2D.TITLE_RATATION;
				vipMark.SetDimensions (38, 34);
				vipMark.transform.localScale = new Vector3 (1, 1, 1);
				vipMark.transform.localPosition = new Vector3 (-titleText.width / 2 - 18, 0, 0);
				// An active faction icon moves further left to -width/2 - 50 so it sits beside the
				// VIP mark.
				if (factionImage != null && factionImage.gameObject.activeSelf)
					factionImage.transform.localPosition = new Vector3 (-titleText.width / 2 - 50, 0, 0);
			} else {
				// Losing VIP destroys the mark and moves the faction icon back to -width/2 - 18.
				if (vipMark != null)
					Destroy (vipMark.gameObject);
				if (factionImage)
					factionImage.transform.localPosition = new Vector3 (-titleText.width / 2 - 18, 0, 0);
			}
		}


        public UsData usData {
            // Null when data is not a UsData; most members use it without checking.
            get { return data as UsData; }
        }
        public override ThingData data {
            set { 
                base.data = value;
                // Assigning data with hp at or below zero starts the death handling through
                // checkDead.
                if (anData.hp <= 0)
                {
                    checkDead();
                }
            }
            get { return base.data; }
		}

        public void SetDataByModelPlayer(ThingData thingData)
        {
            // Writes the backing field directly, bypassing the data setter, so no death check
            // runs.
            this._data = thingData;
        }
		public Pet pet {
			set { 
				_pet = value; 
			}
			get { return _pet; }
		}

		public virtual void CallOutPet (Pet newPet) {
			// Calling out the same pet id again only reattaches the owner without calling standBy.
			if (callOut_pet_id == newPet.data.roleId) {//伪召出
				newPet.owner = this;
			} else {
				callOut_pet_id = newPet.data.roleId;
				if (_pet != null) {
					// A new call-out message for the pet already following replaces its data in
					// place and keeps the instance.
					if (_pet.anData.roleId == newPet.anData.roleId) {//当前宠物
						_pet.data = newPet.data;
						usData.petId = newPet.anData.roleId;
						_pet.standBy ();
						return;
					} else {//非当前宠物，先移除旧宠物
						// A different pet first removes the old one from the followers and from
						// ThingUtil before the new one is adopted.
						removeFollower (_pet);
						ThingUtil.removeThing (_pet.anData.roleId);
					}
				}
                
				usData.petId = newPet.anData.roleId;
				_pet = newPet;
				_pet.owner = this;
				_pet.standBy ();
			}
		}

        public void callBackPet()
        {
            if (_pet != null)
            {
                if (_pet.owner != null)
                {
                    _pet.owner.removeFollower(_pet);
                }
                _pet.owner = null;
                usData.petId = 0;
                _pet.dispose();
                _pet = null;
            }
        }

		protected virtual void initMounts () {
            // Only USER kinds ride automatically, and only after initialisation while alive and
            // not already riding. isPlayerInitComplete is cleared before rideOnMounts and set true
            // again once that call returns, before the mount load finishes.
            if (usData != null && usData.mountsData != null && usData.kind == AnKind.USER && isInitComplete && !isMount && !isDead) {
				isPlayerInitComplete = false;
				rideOnMounts (usData.mountsData);
			}
			isPlayerInitComplete = true;
		}
		public void rideOnMounts (MountsData mountsData) {
            // Without animation control nothing is loaded and the riding state stays unchanged.
            if (animationControl == null) return;
			// isMount is set before the load so that initWeapon and loadMountsComplete treat the
			// player as riding.
			isMount = true;
            clearMountEffect();
			Hashtable ht = new Hashtable ();
			ht.Add ("src", mountsData.srcCid);
			// useDefault is cleared on each ride request; loadMountError sets it again when the
			// first load fails.
			mountsData.useDefault = false; //是否使用的默认坐骑资源 增加的加载了默认坐骑 则不重新加载
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (mountsData.srcCid, "mounts"), loadMountsComplete, ht,loadMountError);
		}

		private void clearMountEffect () {
			// Passes each recorded mount effect path to removeResource and empties the list; a
			// null list, as after dispose, is left alone.
			if (mountUnloadList == null)
				return;
            int a = mountUnloadList.Count;
            for (int i = 0; i < a; i++)
            {
                LoadManager.getInstance().removeResource(mountUnloadList[i]);
            }
            mountUnloadList.Clear();
		}

		public void loadMountsEffect (int lvl){
			if (usData.mountsData == null || mount == null)
				return;
			// Effect objects from the previous call are destroyed before new ones are requested.
			if (effect.Count!=0)
			{
				for(int i=0;i<effect.Count;i++)
					Destroy(effect[i]);
			}

			clearMountEffect();
			List<object> config;
            // The last digit of the numeric source id selects the evolution config: "600000902"
            // gives 2 and uses the mountPoint list. Convert.ToInt32 throws on a non-numeric id.
            int index=Convert.ToInt32(usData.mountsData.srcCid)%10;
            // Both branches hide the configured mount points and animators.
            if (index == 2 || index == 3)
            {
                config = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),usData.mountsData.srcCid+ ".mountPoint") as List<object>;
				HideMountPoint(false);
				HideAnimator(false);
            }
			else
			{
				config=null;
				HideMountPoint(false);
				HideAnimator(false);
			}


			// Illusion mounts always use their mountPoint list, whatever their last digit.
			if (MountEvolutionConfig.isIllusionMount(usData.mountsData.srcCid))
			{
                config = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), usData.mountsData.srcCid + ".mountPoint") as List<object>;  
			}

			if (config != null)
			{
				int num=config.Count;
				List<object> bodyPart;
                
                for (int i = 0; i < num; i++)
				{
					bodyPart=config[i] as List<object>;
					// Each config entry is [bone under root_renwu, effect suffix]; suffix "abc"
					// loads "ZQ_abc" from "mounts/effects", and an empty suffix is skipped.
					string point=bodyPart[1].ToString();
					if(point!=""){ 
						Dictionary<string, string> ht = new Dictionary<string, string>();
						ht["effectName"]=string.Format("ZQ_{0}", point);
                        ht["effectPoint"]= bodyPart[0].ToString();
						string path = UrlManager.ModelPath (string.Format("ZQ_{0}", point), "mounts/effects");
                        mountUnloadList.Add(path);
                        LoadManager.getInstance().LoadSceneUnity3d(path, loadMountEffect, ht);
					}
				}
			}
        }

        private void HideMountPoint(bool show)
        {
            // The config "point" entries are pairs of [position, child name]; each named child of
            // the mount is set active or inactive.
            if (JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), usData.mountsData.srcCid + ".point")!=null)
            {
                List<object> point = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), usData.mountsData.srcCid + ".point") as List<object>;
                for (int i=0;i<point.Count;i++)
                {
                    List<object> objs = point[i] as List<object>;
                    HidePoint((string)objs[0], (string)objs[1],show);
                }
            }
        }

		private void HidePoint(string pos, string name,bool show)
		{
            Transform obj;
			// The child is looked up by name under the mount root in either branch.
			if (pos == "")
			{
				obj = mount.transform.FindChild(name);
			}
			else 
			{
				obj = mount.transform.FindChild(name);
			}
			if (obj != null)
				obj.gameObject.SetActive (show);
		}

        private void HideAnimator(bool show)
        {
            // The config "animator" entries are pairs of [position, child name]; each named
            // child's Animator is enabled or disabled.
            if (JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), usData.mountsData.srcCid + ".animator")!=null)
            {
                List<object> point = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), usData.mountsData.srcCid + ".animator") as List<object>;
                for (int i=0;i<point.Count;i++)
                {
                    List<object> objs = point[i] as List<object>;
                    HideAnima((string)objs[0], (string)objs[1],show);
                }
            }
        }
        

        private void HideAnima(string point,string name,bool show)
        {
			Transform obj;
			if (point == "")
			{
				obj = mount.transform.FindChild(name);
			}
			else 
			{
				obj = mount.transform.FindChild(name);
			}
			// A found child without an Animator component throws here.
			if (obj != null)
				obj.gameObject.GetComponent<Animator>().enabled = show;
        }



        private void loadMountError(LoadRequest request)
        {
            // After a failed mount load, the same path is requested once more with useDefault set
            // and no error handler, so a second failure is not retried.
            usData.mountsData.useDefault = true;
			Hashtable ht = new Hashtable ();
			ht.Add ("src", usData.mountsData.srcCid);
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(usData.mountsData.srcCid, "mounts"), loadMountsComplete, ht, null,null,2);
        }

        /** 加载坐骑 */
        public virtual void loadMountsComplete (LoadParam param) {
            // Any previous mount is destroyed before the new one is built.
            if (mount != null)
                Destroy(mount);
            
            // Stops when the player dismounted while loading, the mount data was cleared or the
            // root no longer exists.
            if (!isMount || usData.mountsData == null || root == null)
                return;
			Hashtable ht = (Hashtable) param.customParam;
	        String src = (String) ht["src"];
	        mount = Instantiate (param.assetbundle.Load(src, typeof(GameObject))) as GameObject;
			mount.transform.parent = root.transform;
			mount.transform.localPosition = Vector3.zero;
			mount.transform.localEulerAngles = Vector3.zero;

			EffectUitl.resetShader (mount.transform);
			Transform points;
				// Mounts 600000009 and 600000010 seat the avatar on their own mount_point001
				// bones; others try root_renwu/mount_point001 and then root_renwu/mount_point. The
				// avatar is rotated 90 on z and zeroed on the point.
				if (usData.mountsData.srcCid == "600000009")
				{
					_avatar.transform.parent = mount.transform.FindChild("root_renwu/Dummy001/mount_point001");
					_avatar.transform.localEulerAngles = new Vector3(0, 0, 90);
					_avatar.transform.localPosition = Vector3.zero;
				}
				else if (usData.mountsData.srcCid == "600000010")
				{
					_avatar.transform.parent = mount.transform.FindChild("root_renwu/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/mount_point001");
					_avatar.transform.localEulerAngles = new Vector3(0, 0, 90);
					_avatar.transform.localPosition = Vector3.zero;
				}
				else
				{
					points = mount.transform.FindChild("root_renwu/mount_point001");
					if (points == null)
						points = mount.transform.FindChild("root_renwu/mount_point");
					_avatar.transform.parent = points;
					_avatar.transform.localEulerAngles = new Vector3(0, 0, 90);
					_avatar.transform.localPosition = Vector3.zero;
					_avatar.transform.localScale = Vector3.one;
				}

            // For the two special mounts the shadow is moved under the mount's root_renwu and
            // tilted -90 on x.
            if (usData.mountsData.srcCid == "600000009" || usData.mountsData.srcCid == "600000010")
            {
                Transform parent = _avatar.transform.Find("root/shadow");
                parent.parent = mount.transform.Find("root_renwu");
                parent.transform.localPosition = new Vector3(0, 0, 0);
                parent.transform.localEulerAngles = new Vector3(-90, 0, 0);
                parent.transform.localScale = Vector3.one;
            }
            else
            {
                // For other mounts the shadow is parented to the mount just long enough to zero
                // its position there, then returned to its original parent, so it ends up aligned
                // with the mount origin.
                Transform parent = _avatar.transform.Find("root/shadow");
                Transform temp = parent.parent;
                parent.parent = mount.transform;
                parent.transform.localPosition = Vector3.zero;
                parent.parent = temp;
            }
			isPlayerInitComplete = true;

            // Mount effects, animator, speed and collider are set up after the avatar has been
            // seated.
            loadMountsEffect(usData.mountsData.lvl);

			animationControl.SetMount (mount);
			// The second forceUpdate argument is 2 on the riding paths of this class and 1 on the
			// unmounted ones.
			forceUpdate (actionState, 2, true);
			animationControl.GetMountAnimator ().SetInteger ("action", actionState);
			_speed.updateSpeed ();

			initMountsCollider ();
			if (_avatar != null) {
				// Transparency follows the map value of the current cell: values 6 and 3 turn
				// alpha on, others off.
				Vector2 p = MapUtil.getCellPoint (currentPoint.x, currentPoint.y);
				int value = MapUtil.getPointValue ((int)p.x, (int)p.y);
				setAlpha (value == 6 || value == 3);
			}

			// While riding the weapon goes to the back bone, with weapon_103112003 getting its own
			// offsets and action 2000 on its animators and weapon2's.
			if (isMount) {
				if (_avatar != null && weapon != null) {
					_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path_when_rideon [usData.career - 1]);
					weapon.transform.parent = _weapon_hand_p;
					weapon.transform.localScale = Vector3.one;
					weapon.transform.localPosition = Vector3.zero;
					weapon.transform.localEulerAngles = Vector3.zero;
					
					if (weapon.name == "weapon_103112003") {
						weapon.transform.localPosition = new Vector3 (-24, 6, 2);
						weapon.transform.localEulerAngles = new Vector3 (-9, 16, 0);
						weapon2.transform.localPosition = new Vector3 (-24, 6, 2);
						weapon2.transform.localEulerAngles = new Vector3 (-17, 14, -42);
						Animator animator = weapon.GetComponent<Animator> ();
						if (animator != null)
							animator.SetInteger ("action", 2000);
						animator = weapon2.GetComponent<Animator> ();
						if (animator != null)
							animator.SetInteger ("action", 2000);
					}
				}
				// The ring uses the same riding offsets as InitRingEffectComplete: 230 for the two
				// special mounts, 120 otherwise.
				if (intensifyRing) {
					if (usData != null && usData.mountsData != null && mount != null) {
						if (usData.mountsData.srcCid == "600000009" || usData.mountsData.srcCid == "600000010") {
							intensifyRing.transform.localPosition = new Vector3 (230, 0, 0);
						} else
							intensifyRing.transform.localPosition = new Vector3 (120, 0, 0);
					}
				}

				weaponOnBack ();
			}
            // The name transform is re-cached before the label is placed for the mount.
            if (_avatar.transform.Find("root/root_zhixing/name") != null)
                myTr = _avatar.transform.Find("root/root_zhixing/name").gameObject.transform;

            SetLabelPosIsMouter();
		}

		public void SetWeaponIfOnMount () {
			if (isMount && usData.mountsData != null && weapon != null) {
				// Re-sends action 2000 to the animators of weapon_103112003 and weapon2 while
				// riding.
				if (weapon.name == "weapon_103112003") {
					Animator animator = weapon.GetComponent<Animator> ();
					if (animator != null)
						animator.SetInteger ("action", 2000);
					animator = weapon2.GetComponent<Animator> ();
					if (animator != null)
						animator.SetInteger ("action", 2000);
				}
			}
		}

		public void loadMountEffect (LoadParam param) {
			
			if (mount == null)
				return;
			Dictionary<string, string> ht = param.customParam as Dictionary<string, string>;
			string point=ht["effectPoint"];
			string name=ht["effectName"];
			Transform parent;
			// An empty bone attaches to the mount root, "rootLayer" to root_renwu, and any other
			// value to root_renwu/<bone>.
			if (point == "") 
            {
				parent = mount.transform; 
			} 
            else if (point=="rootLayer")
            {
                parent=mount.transform.Find("root_renwu/");
            }
            else {
                parent = mount.transform.Find("root_renwu/" + point);
			}
			if (parent == null) {
				Debug.Log ("找到不坐骑特效挂点：" + point);
				return;
			}
			// The effect is only instantiated while the avatar exists.
			if (_avatar != null) {
				GameObject obj = Instantiate (param.assetbundle.Load (name, typeof(GameObject))) as GameObject;
				obj.name = name;
				obj.transform.parent = parent;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = new Quaternion (0, 0, 0, 0);
				effect.Add (obj);
				EffectUitl.resetShader (obj.transform);
			}
			// At zero performance priority the mount renderers are hidden again after each effect,
			// since new effects would otherwise show.
			if (performancePriority == SettingControl.ZERO_PRIORITY) {
				SetRender (mount.transform, false);
			}
        
		}
     
		protected virtual void initMountsCollider () {
			if (mount == null)
				return;
			// Adds a BoxCollider sized for the mount id; at zero priority the mount is hidden and
			// the collider disabled right away.
			mountsCollider = mount.AddComponent<BoxCollider> ();
            mountsCollider.center = ThingUtil.getBodilyCenter(usData.mountsData.srcCid);
            mountsCollider.size = ThingUtil.getBodilySize(usData.mountsData.srcCid);
			if (performancePriority == SettingControl.ZERO_PRIORITY) {
				SetRender (mount.transform, false);
				if (mountsCollider != null)
					mountsCollider.enabled = false;
			}
		}

		public void jumpDownMounts () {
			// The label must be moved back before the mount is destroyed, since it may live under
			// the mount.
			ChangeLabelParent ();
            Transform childr;
			if (usData != null && usData.mountsData != null && mount!=null )
            {
                // For the two special mounts the shadow returns under the avatar's root rotated 90
                // on y; for other mounts it is only re-zeroed.
                if (usData.mountsData.srcCid ==  "600000009" || usData.mountsData.srcCid == "600000010")
                {
					childr = mount.transform.Find("root_renwu/shadow");
					if (childr) {
						childr.transform.parent = _avatar.transform.Find ("root");
						childr.transform.localPosition = Vector3.zero;
						childr.transform.localEulerAngles = new Vector3 (0, 90, 0);
					}
                }
                else
                {
                    childr = _avatar.transform.Find("root/shadow");
                    childr.transform.localPosition = Vector3.zero;
                }
            }

			// The mount data is cleared before isMount is reset, so later calls treat the player
			// as unmounted.
			if (usData != null && usData.mountsData != null) {
				usData.mountsData = null;
			}

			isMount = false;
            // Without a mount instance only the state above changes.
            if (mount == null)
                return;

            // The avatar is reparented to root before the mount is destroyed, so destroying the
            // mount no longer takes the avatar with it.
            _avatar.transform.parent = root.transform;
            _avatar.transform.localEulerAngles = Vector3.zero;
			_avatar.transform.localPosition = Vector3.zero;//切换坐骑后回到默认坐标

			clearMountEffect ();

			Destroy (mount);
			mount = null;
			animationControl.SetMount (null);
			// The weapon returns to the hand bone whatever the fight state.
			animationControl.SetAction (actionState, 1, false);
			_speed.updateSpeed ();
			if (weapon != null) {
				_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path [usData.career - 1]);
				weapon.transform.parent = _weapon_hand_p;
				weapon.transform.localScale = Vector3.one;
				weapon.transform.localPosition = Vector3.zero;
				weapon.transform.localEulerAngles = Vector3.zero;
			}
            SetLabelPosIsMouter();

			// The weapon slot checks only decide whether the ring reset below runs: a null fashion
			// or equipment entry, or no weapon instance, returns before it.
			EquipVO vo = null;
			if (usData.fashionList.ContainsKey (ToolUtil.PART_WEAPON)) {
				vo = usData.fashionList [ToolUtil.PART_WEAPON];
				if (vo == null) {
					return;
				}
			} else if (usData.equipList.ContainsKey (ToolUtil.PART_WEAPON)) {
				vo = usData.equipList [ToolUtil.PART_WEAPON];
				if (vo == null) {
					return;
				}
			}
			if (weapon == null)
				return;
			// The ring goes back to its unmounted x of -2.
			if (intensifyRing) {
				intensifyRing.transform.localPosition = new Vector3(-2, 0, 0);
			}
		}

		public Boolean isMount {
			set { _isMount = value; }
			get { return _isMount; }
		}

		/**更新角色模型*/
		public void updateBody () {
            // 先加载主资源，再加载资源
            if (loadParam == null || loadParam.assetbundle == null)
            {
                // First phase: without a loaded body bundle the method records itself in waitExe
                // and lets onComplete call it again.
                waitExe = "updateBody";
                loadSource();
                return;
            }

            // If the cached bundle is not the one matching the new model_src suffix, the matching
            // bundle is requested and this method waits again.
            initModelSrc();
            string avatar_model_src = AnUtil.getUserCId(usData.career, 1) + SuffixOfRes(model_src);
            if (Path.GetFileNameWithoutExtension(loadParam.url) != avatar_model_src)
            {
                waitExe = "updateBody";
                loadSource(avatar_model_src);
                return;
            }

            // The body prefab is loaded from the bundle by model_src; a cloth fashion material
            // replaces the main texture of the first child.
            _avatar = Instantiate(loadParam.assetbundle.Load(model_src, typeof(GameObject))) as GameObject;
            if ((data as UsData).fashionList.ContainsKey(ToolUtil.PART_CLOTH) && (data as UsData).fashionList[ToolUtil.PART_CLOTH].material != null)
                _avatar.transform.GetChild(0).renderer.material.mainTexture = loadParam.assetbundle.Load((data as UsData).fashionList[ToolUtil.PART_CLOTH].material, typeof(Texture)) as Texture;

            // Unlike changeBody, the existing animation control is reused and the title is not
            // rebuilt.
            animationControl.SetPlayer(_avatar);
			_avatar.transform.parent = root.transform;
			_avatar.name = "avatar";
			_avatar.transform.localScale = data.scale;
			_avatar.transform.localPosition = Vector3.zero;
			_avatar.transform.localEulerAngles = Vector3.zero;
			initWeapon (loadParam);
			InitWing (loadParam);
			InitTalisman ();
			initBodyEffect ();
			InitIntensifyRing ();
			// A rider is reseated through rideOnMounts, which rebuilds the mount; otherwise the
			// current action is reapplied.
			if (isMount && usData.mountsData != null) {
				rideOnMounts (usData.mountsData);
			} else
				forceUpdate (actionState, 1, true);
			initShadow ();
			if (_avatar != null) {
				Vector2 p = MapUtil.getCellPoint (_currentPoint.x, _currentPoint.y);
				int value = MapUtil.getPointValue ((int)p.x, (int)p.y);
				setAlpha (value == 6 || value == 3);
			}
			if (loadCallback != null)
				loadCallback();
		}

        /// <summary>
        /// 自身数据发生变更（资源卡死问题处理：分模型主资源加载、子资源加载）
        /// </summary>
        /// <param name="srcCid">子资源Cid</param>
        public void loadSource(string srcCid = null)
        {
            // A different srcCid calls RemoveResource on its path with onComplete and becomes
            // data.srcCid before the load; with no argument the current srcCid is loaded.
            if (srcCid != null && srcCid != data.srcCid)
            {
                LoadManager.Instance.RemoveResource(UrlManager.ModelPath(srcCid, data.category), onComplete);
                this.data.srcCid = srcCid;
            }

            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(this.data.srcCid, data.category), onComplete);
        }

        public void onComplete(LoadParam param)
        {
            // The completed load is cached in loadParam before the pending rebuild runs, since
            // both rebuild methods read it.
            this.loadParam = param;

            // waitExe stays set after the rebuild, so each later completion routed here runs the
            // same method again.
            if (waitExe == "updateBody")
                updateBody();

            if (waitExe == "changeBody")
                changeBody();
        }

		/**改变角色模型*/
		public virtual void changeBody () {
			// Creates the root object on first use, named by role id and given an
			// AnimationListener pointing back at this player.
			if (root == null) {
				root = UICreate.createGameObject (DataUtils.getThingGo, 0, 0, 0);
				root.name = data.roleId.ToString ();
				if (this != null) {
					root.AddComponent<AnimationListener> ().player = this;
				}
			}					

            // 先加载主资源，再加载资源
            if (loadParam == null || loadParam.assetbundle == null)
            {
                // Same two-phase wait as updateBody, recorded as "changeBody".
                waitExe = "changeBody";
                loadSource();
                return;
            }

           // Effect bundles of the previous model are handed to removeResource before the model is
           // replaced.
           clearWeaponEffect ();
		   initModelSrc();
            string avatar_model_src = AnUtil.getUserCId(usData.career, 1) + SuffixOfRes(model_src);
            if (Path.GetFileNameWithoutExtension(loadParam.url) != avatar_model_src)
            {
                waitExe = "changeBody";
                loadSource(avatar_model_src);
                return;
            }

            // The prefab comes from the bundle by model_src, and the avatar is named by role id
            // here instead of "avatar".
            _avatar = Instantiate(loadParam.assetbundle.Load(model_src, typeof(GameObject))) as GameObject;
            if ((data as UsData).fashionList.ContainsKey(ToolUtil.PART_CLOTH) && (data as UsData).fashionList[ToolUtil.PART_CLOTH].material != null)
                _avatar.transform.GetChild(0).renderer.material.mainTexture = loadParam.assetbundle.Load((data as UsData).fashionList[ToolUtil.PART_CLOTH].material, typeof(Texture)) as Texture;

            _avatar.transform.parent = root.transform;
            _avatar.name = data.roleId.ToString();
            _avatar.transform.localScale = data.scale;
			_avatar.transform.localPosition = Vector3.zero;
			_avatar.transform.localEulerAngles = Vector3.zero;
			// Animation control is created on the first build and retargeted to the new avatar
			// afterwards.
			if (_animationControl == null)
				_animationControl = new AnimatorControl (_avatar);
			else
				_animationControl.SetPlayer (_avatar);

			// The title must exist before initWeapon and the sprite methods, because they position
			// sprites against titleText.
			AddAnimationListener ();
            initTitle ();
            updateDisplayName(createDisplayName ());
			initWeapon (loadParam);
			initBodyEffect ();
			initLabel ();
			initBoxCollider ();
			initShadow ();
			InitVipMark ();
			InitWing (loadParam);
			InitTalisman ();
			InitIntensifyRing ();

			// A USER at zero priority has its wing, weapon, first avatar child and shadow hidden
			// right after the build.
			if (performancePriority == SettingControl.ZERO_PRIORITY && data.kind == AnKind.USER) {

				if (wingObj != null)
					wingObj.SetActive (false);
				if (weapon != null)
					weapon.SetActive (false);
				if (wing05_Effect != null)
					wing05_Effect.SetActive (false);
				if (_avatar.transform.GetChild (0) != null)
					_avatar.transform.GetChild (0).gameObject.SetActive (false);
				if (shadow != null)
					shadow.gameObject.SetActive (false);
			}

			if (_avatar != null) {
				Vector2 p = MapUtil.getCellPoint (_currentPoint.x, _currentPoint.y);
				int value = MapUtil.getPointValue ((int)p.x, (int)p.y);
				setAlpha (value == 6 || value == 3);
			}
			// Riding reloads the mount; otherwise the current action is reapplied with the
			// unmounted argument.
			if (isMount && usData.mountsData != null) {
				rideOnMounts (usData.mountsData);
			} else
				forceUpdate (actionState, 1, true);
		}

        /**改变玩家的称号资源*/
		public void changeLabel () {
			// Rebuilds the title sprite from the currently equipped title.
			initLabel ();
		}

		/**删除玩家的称号图片*/
		public void deleteLabel () {
			// Removes the title sprite created by initLabel.
			if (LabelImage != null)
				Destroy (LabelImage);
		}

		public override void initTitle () {
			base.initTitle ();
			// The faction label sits 25 units above the title text and starts empty.
			factionName = UICreate.createLabel (titleText.gameObject, "", 0, 0, 100, 30, 20);
			factionName.pivot = UIWidget.Pivot.Center;
			factionName.name = "factionName";
			factionName.transform.localPosition = new Vector3 (0, 25, 0);
			// These captured values are what SetLabelPosIsMouter restores after dismounting.
			myPos = titleText.transform.parent.transform.localPosition;
			myRot = titleText.transform.parent.transform.localEulerAngles;
		}

		public override void updateDisplayName (string value) {
			base.updateDisplayName (value);
			// Sprites are re-anchored from the new title width: the VIP mark at -width/2 - 18 and
			// an active faction icon at -width/2 - 50.
			if (vipMark != null)
				vipMark.transform.localPosition = new Vector3 (-titleText.width / 2 - 18, 0, 0);
			if (factionImage != null && factionImage.gameObject.activeSelf)
				factionImage.transform.localPosition = new Vector3 (-titleText.width / 2 - 50, 0, 0);

			// A faction with a non-zero index shows its name in green NGUI color markup, e.g.
			// "[00FF00]<Name>[-]".
			if (usData != null && usData.factionVo != null && usData.factionVo.index != 0 && factionName != null)
				factionName.text = "[00FF00]<" + usData.factionVo.name + ">[-]";
        }

        public override void moveAction()
        {
            // Changes the pose only when starting to move, and not during a spin started by skill
            // 411110001.
            if (actionState != ConstClass.ACTION_MOVE)
            {
                if(this._isXuanZhuan){
                    return;
                }
                // Players in combat run, others walk.
                if (usData.fight_state > 0) forceUpdate(ConstClass.ACTION_MOVE, ConstClass.ACTION_RUN, false); else forceUpdate(ConstClass.ACTION_MOVE, ConstClass.ACTION_WALK, false);
            }
        }

		override public int direction {
			set { 
				// After a direction change every title sprite gets a fixed rotation back, so it
				// keeps facing the camera the same way.
				base.direction = value;
				if (LabelImage != null) {
					LabelImage.transform.rotation = Direction2D.TITLE_RATATION;
				}
				if (vipMark != null) {
					vipMark.transform.rotation = Direction2D.BACK;
				}
				if (factionImage != null) {
					factionImage.transform.rotation = Direction2D.BACK;
				}
                if (factionLabel != null)
                {
                    factionLabel.transform.rotation = Direction2D.BACK;
                }
				if (titleText != null)
					titleText.transform.rotation = Direction2D.TITLE_RATATION;
			
			}
			get { return base.direction; }
		}
			
		public override void fightUpdate (Proto.ProtoFightInfo info) {
			base.fightUpdate (info);
			int value = info.value;
			// Type 5 stores an attack distance for the skill in the local PlayerData; type 4
			// toggles the weapon set, where value 1 shows weapon and weapon2_2.
			switch (info.type) {
			case 5:
				PlayerData.getInstance ().skill_attack_dis [info.skill_id] = value;
				break;
			case 4:
				bool show = value == 1;
				setWeaponVisible (show);
				break;
			}
		}

		private void setWeaponVisible (bool visible) {
			// Only acts when all three weapon objects exist; weapon2 is always shown opposite to
			// the other two.
			if (weapon == null || weapon2 == null || weapon2_2 == null)
				return;
			weapon.SetActive (visible);
			weapon2.SetActive (!visible);
			weapon2_2.SetActive (visible);
		}
		public override void setTitlePoint (int px, int py) {
			// Adds nothing to the base placement.
			base.setTitlePoint (px, py);
		}

		override public bool selected {
			set { 
                // In scene 30001, selection is ignored when this player and the local player both
                // wear title 1000060 or both wear 1000059.
                if( 30001 == usData.sceneId){
                    if (usData.titleList.ContainsKey(ToolUtil.PART_TITLE))
                    {
                        TitleVo titleVo = usData.titleList[ToolUtil.PART_TITLE];
                        if (PlayerData.getInstance().data.titleList.ContainsKey(ToolUtil.PART_TITLE))
                        {
                            if (titleVo.id == 1000060 && PlayerData.getInstance().data.titleList[ToolUtil.PART_TITLE].id == 1000060)
                                return;
                            else if (titleVo.id == 1000059 && PlayerData.getInstance().data.titleList[ToolUtil.PART_TITLE].id == 1000059)
                                return;
                        }

                    }
                }
				// In scenes 30501 and 30502, players of the local player's faction cannot be
				// selected.
				if (30501 == usData.sceneId || 30502 == usData.sceneId) {
					if (PlayerData.getInstance ().data.factionVo.index == usData.factionVo.index)
						return;
				}
				base.selected = value;
			}
			get { return base.selected; }
		}

		protected override void dead () {
			// Guarded by isDead so a second call has no effect.
			if (isDead)
				return;
			// Animators are re-enabled first, so a stoned player still plays its death action.
			ControlAnimator (true, this);
			TeachControl.Instance.RemoveEffect(anData.roleId);   //移除玩家身上指引特效

			// If this player was the selected target, the selection and the NPC head display are
			// cleared.
			if (data.roleId == FightConfig.selectedId) {
				FightConfig.selectedId = 0;
				AppFacade.getInstance ().SendNotification ("hideNpcHead");
			}
			if (attackEffect != null) {
				attackEffect.disposeObject ();
				attackEffect = null;
			}

			isDead = true;
			stopWalking ();
			SkillPrepare.getInstance ().stop (false, false);
			// Every follower is told about the death before the list is emptied.
			for (int i = 0; i < _followers.Count; i++) {
				IFollower follow = _followers [i] as IFollower;
				follow.onTargetDead (this);
			}
			_followers.Clear ();
			if (boxCollider)
				boxCollider.enabled = false;

			// Action 4 is forced and the dead buff display is hidden.
			forceUpdate (4, 1, false);
			EffectManager.getInstance ().hideDeadBuff (data.roleId);
		}

        public void modelRemoveAllTimeFrame() {
            // Unregisters frameScript from the default frame timer.
            FrameTimerManager.getInstance("default").remove(frameScript);
        }

		protected override void onEnterView () {
			base.onEnterView ();
			// A collecting player gets action 7 on entering view.
			if(usData.isCollecting && _animationControl!=null)
				_animationControl.SetAction (7, 1, false);
			// A pet id whose thing still exists is called out again; otherwise the id is cleared.
			if (usData.petId > 0) {
				Pet pet = ThingUtil.getThingById (usData.petId) as Pet;
				if (pet != null) {
					CallOutPet (pet);
				} else {
					usData.petId = 0;
				}
			}
		}

		override public void setPerformanceVisible (int visible) {
			// Skips the work when the priority is unchanged and non-zero and the collider is
			// already on.
			if (performancePriority == visible && 
				performancePriority != SettingControl.ZERO_PRIORITY &&
				boxCollider != null && boxCollider.enabled == true)
				return;
			base.setPerformanceVisible (visible);
			if (visible != SettingControl.ZERO_PRIORITY) {
				// Weapons named with "weapon_103112006" are not reactivated when visibility
				// returns.
				if (weapon != null&& weapon.name.IndexOf("weapon_103112006")<0) {
					weapon.SetActive(true);
				}
				if (weapon2 != null && weapon.name.IndexOf("weapon_103112006") < 0) {
					weapon2.SetActive(true);
				}
				if (mount != null) {
					SetRender (mount.transform, true);
					if (mountsCollider != null)
						mountsCollider.enabled = true;
				}
				
				if (boxCollider != null) {
					boxCollider.enabled = true;
				}
				// On becoming visible each part follows its global shield flag without the
				// own-player distinction used in the load callbacks.
				if (!SettingData.getInstance ().VoData.isShieldWing) {
					shieldWing (true);
				} else {
					shieldWing (false);
				}
				if (!SettingData.getInstance ().VoData.isShieldRoleTitle) {
					shieldRoleTitle (true);
				} else {
					shieldRoleTitle (false);
				}
				if (!SettingData.getInstance ().VoData.isShieldTalisman) {
					shieldTalisman (true);
				} else {
					shieldTalisman (false);
				}
				if (!SettingData.getInstance ().VoData.isShieldIntensifyRing) {
					shieldIntensifyRing (true);
				} else {
					shieldIntensifyRing (false);
				}

				// The current action is reapplied with the riding or unmounted argument.
				if (isMount)
					forceUpdate (actionState, 2, true);
				else
					forceUpdate (actionState, 1, true);
			} else {
				// Zero priority hides the wing, talisman, ring, weapons and mount renderers and
				// disables both colliders.
				shieldWing (false);

				shieldTalisman (false);

				shieldIntensifyRing (false);
				
				if (weapon != null) {
					weapon.SetActive(false);
				}
				if (weapon2 != null) {
					weapon2.SetActive(false);
				}
				if (mount != null) {
					SetRender (mount.transform, false);
					if (mountsCollider != null)
						mountsCollider.enabled = false;
				}
				
				if (boxCollider != null) {
					boxCollider.enabled = false;
				}
			}
		}   

		public override void shieldWing (bool isVisible) {
			if (usData.IsUI == true)
				return;
			// UI models are never toggled; the wing and wing05_Effect are only touched when their
			// state differs.
			if (wingObj != null && wingObj.gameObject.activeSelf != isVisible) {
				wingObj.SetActive (isVisible);
			}
			if (wing05_Effect != null && wing05_Effect.gameObject.activeSelf != isVisible) {
				wing05_Effect.SetActive (isVisible);
			}
		}

        public override void shieldRoleTitle(bool isVisible)
        {
            if (usData.IsUI == true)
                return;
            // Title sprites stay as they are inside the faction express.
            if (LabelImage != null && LabelImage.gameObject.activeSelf != isVisible && !FuBenUtil.isInFactionExpress())
            {
                LabelImage.gameObject.SetActive(isVisible);
            }
        }

		public override void shieldTalisman (bool isVisible) {
			if (usData.IsUI == true)
				return;
			// UI models are never toggled; the talisman and its effect follow isVisible.
			if (talismanObj != null && talismanObj.gameObject.activeSelf != isVisible) {
				talismanObj.SetActive (isVisible);
			}
			if (talismanEffect != null && talismanEffect.gameObject.activeSelf != isVisible) {
				talismanEffect.SetActive (isVisible);
			}
		}

		public override void shieldIntensifyRing (bool isVisible) {
			if (usData.IsUI == true)
				return;
			// UI models are never toggled.
			if (intensifyRing != null && intensifyRing.gameObject.activeSelf != isVisible) {
				intensifyRing.gameObject.SetActive (isVisible);
			}
		}

		override public void dispose () {
			// Clears the last attacker id if it points at this player.
			if (data.roleId == FightConfig.lastAttackerId)
				FightConfig.lastAttackerId = 0;
			base.dispose ();
			// Both unload lists are emptied and then set to null, so later clear calls return
			// early.
			clearMountEffect ();
			mountUnloadList = null;
			clearWeaponEffect ();
			weaponEffectUnloadList = null;
		}

		override public void attack (AttackVO vo) {
			// The attack is recorded first, then a rider is dismounted, because attacks are played
			// unmounted.
			anData.attacking = vo;
			if (_animationControl.IsRideOnMount ())
				jumpDownMounts ();

            // Skill 411110001 does not stop walking, so the player keeps moving while using it.
            if (vo.skillId != 411110001)
            {
                stopWalking();
            }
	

			if (CanAttack ()) {
				base.attack (vo);
			}
			// Skills 411310002 and 411300004 hide the weapon; OnExitAnimation shows it again.
			if (weapon != null && anData.attacking != null && (anData.attacking.skillId == 411310002 || anData.attacking.skillId == 411300004) && weapon != null) {
				weapon.SetActive (false);
			}
			FightControl.can_send_attack = true;
			// For skill 411110001, OnAttack runs at once when the attacker is a visible UserPlayer
			// and the frame rate is at least LESS_FPS.
			if (vo.skillId == 411110001 && (vo.attackPlayer.performancePriority != SettingControl.ZERO_PRIORITY && 
                vo.attackPlayer is UserPlayer && GlobalVar.fps >= GlobalVar.LESS_FPS))
            {
				OnAttack ();
			}
		}

		override public void stopMove () {
			// Clears the move flag and walking before the idle pose is chosen.
			_isMove = false;
			stopWalking (); //clear move mark 
			if (!_isXuanZhuan && animationControl != null ) {
				// Swimming swaps the water move effect for the wait effect at height 230; on land
				// both water effects are removed.
				if(isSwim){
					if(self.transform.Find("waterFace_move") != null)
						Destroy(self.transform.Find("waterFace_move").gameObject);
					if(self.transform.Find("waterFace_wait") == null)
						(UICreate.createEffect(self, UrlManager.ModelPath("waterFace_wait", "effects"), 0, 230, 0)).name = "waterFace_wait";
				}else{
					if(self.transform.Find("waterFace_wait") != null)
						Destroy(self.transform.Find("waterFace_wait").gameObject);
					if(self.transform.Find("waterFace_move") != null)
						Destroy(self.transform.Find("waterFace_move").gameObject);
				}
				// The idle pose is chosen only when alive, not attacking, and either a USER or the
				// joystick is not locating: swim, then mount, then run in combat, then walk.
				if (!isDead && !IsAttacking () && (data.kind == AnKind.USER || !Joystick.isLocation)) {
					if (isSwim)
						forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_SWIM, false);
					else if (isMount)
						forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_MOUNT, false);
					else if (usData.fight_state > 0)
						forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_RUN, false);
					else
						forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_WALK, false);
				}
			}
		}


		protected override void PlayAttackEffect (AttackVO vo) {

			// A moving player is stopped before an attack effect plays.
			if (_isMove == true) {
				stopMove ();
			}

			string action_effect = vo.action_effect;
			// Base attacks build the effect name from the step and career: "atk" with step 1 and
			// career 2 becomes "atk1_2".
			if (SkillUtil.isBase (vo.skillId)) {

				int attack_step = vo.attack_step;
				// For career 2, step 2 is named as step 1 and step 0 plays nothing.
				if (usData.career == 2) {
					switch (vo.attack_step) {
					case 2 :
						attack_step = 1;
						break;
					case 0 :
						return;
					}
					
					if (weapon != null) {
						if (vo.attackId == PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldSelfEffect || vo.attackId != PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldEffect) {
							return;
						}
						// The weapon motion delay is 20, 25 or 30 for steps 1 to 3 and uses the
						// raw step, so career 2 step 2 waits 25 while its name uses 1; step 4 is
						// outside the table and skips the motion.
						int[] time = new int[]{ 20, 25, 30 }; 
						if (vo.attack_step <= time.Length)
							EffectManager.getInstance ().playActionEffect (vo.attackPlayer, "attack01Motion", 0, time [vo.attack_step - 1], weapon);
					}
					
				}
				// The composed name is used by every later branch.
				action_effect += attack_step + "_" + usData.career;
			} else {
                // Skill 411110001 starts the spin state that moveAction and stopMove check.
                if (vo.skillId == 411110001)
                {
					this._isXuanZhuan = true;
                }
            }
			
			// Effects are skipped when the local player's own effects or other players' effects
			// are shielded.
			if (vo.attackId == PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldSelfEffect || vo.attackId != PlayerData.getInstance ().data.roleId && SettingData.getInstance ().VoData.isShieldEffect) {
				return;
			}

			// Extra effects are combined for career 2 step 4 or for any non-base skill.
			if (vo.action_effect_add_count > 0) {
				if (usData.career == 2 && vo.attack_step == 4 || !SkillUtil.isBase(vo.skillId)) {
					EffectManager.getInstance().playFSBaseCombineActionEffect (vo.attackPlayer, action_effect, 
                        vo.action_effect_add, vo.action_effect_add_count, vo.add_time);
					return;
				}
			}

			// Projectile skills fly an arrow effect to the target; others play in place.
			if (vo.isFire) {
				ArrowEffect arrowEffect = EffectManager.getInstance ().createArrowEffect (action_effect, vo.move_speed, vo);
				arrowEffect.play (vo.attackPlayer, vo.effect_scale, vo.targetPlayer, 0);
			} else
				EffectManager.getInstance ().playActionEffect (vo.attackPlayer, action_effect, vo.add_time);
		}

		override public void PlayRushing (Vector2 pos, int action = -1, string rushCallBackName = "OnCompleteRushing", float delay = 0.05f) {
			if (root == null)
				return;
			// With an action, a rush effect named "rush" plus the career plays, the action is set
			// and the delay becomes 0.25.
			if (action != -1) {
				EffectManager.getInstance ().playActionEffect (this, "rush" + usData.career);
				animationControl.SetAction (action, 1, false);
				delay = 0.25f;
                // RolePlayer uses the "RushToWait" callback and also schedules OnCompleteRushing
                // on the frame timer.
                if (this is RolePlayer)
                {
                    rushCallBackName = "RushToWait";
                    FrameTimerManager.getInstance("default").add(1, 1, OnCompleteRushing);
                }
			}

			base.PlayRushing (pos, action, rushCallBackName, delay);
		}

		override public void OnCompleteRushing () {
			// Only a rush state returns to wait; other states are left alone.
			if (actionState == ConstClass.ACTION_RUSH) actionState = ConstClass.ACTION_WAIT;
		}

		override public void OnAttack () {
			// Adds nothing to the base attack handling.
			base.OnAttack ();
		}

		override public void OnExitAnimation () {

			base.OnExitAnimation ();
			// Shows a weapon hidden by an attack skill once the animation ends.
			if (weapon != null && weapon.active!=true)
				weapon.SetActive (true);
		}

		override public void changeFightState () {
			// Idle players take the run pose in combat, the mount pose while riding, and walk
			// otherwise; moving players run or walk by fight state.
			if (actionState == ConstClass.ACTION_WAIT) {
				if (anData.fight_state>0) {
					forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_RUN,false);
				} else if (isMount) {
					forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_MOUNT,false);
				} else {
					forceUpdate (ConstClass.ACTION_WAIT, ConstClass.ACTION_WALK,false);
				}
			} else if (actionState == ConstClass.ACTION_MOVE) {
				if (usData.fight_state>0)
					forceUpdate (ConstClass.ACTION_MOVE, ConstClass.ACTION_RUN,false);
				else
					forceUpdate (ConstClass.ACTION_MOVE, ConstClass.ACTION_WALK,false);
			}
			// Then the weapon goes to the hand in combat or to the back bone otherwise.
			if (usData.fight_state>0) {
				weaponOnhand ();
			} else {
				weaponOnBack ();
			}
		}

		private void weaponOnhand(){
			if (weapon != null) {
				// Looks up the hand bone for the career each time, since riding and back placement
				// change _weapon_hand_p.
				_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path [usData.career - 1]);
				weapon.transform.parent = _weapon_hand_p;
				weapon.transform.localScale = Vector3.one;
				weapon.transform.localPosition = Vector3.zero;
				weapon.transform.localEulerAngles = Vector3.zero;
			}
		}

		private void weaponOnBack(){
			if (_avatar != null && weapon != null) {
				// Uses the back bone for the career; weapon_103111006_b is offset to (-154, 0, 7)
				// and turned 180 degrees on y.
				_weapon_hand_p = _avatar.transform.Find (_weapon_hand_path_when_rideon [usData.career - 1]);
				
				weapon.transform.parent = _weapon_hand_p;
				weapon.transform.localScale = Vector3.one;
				weapon.transform.localPosition = Vector3.zero;
				
				weapon.transform.localEulerAngles = Vector3.zero;
				if (weapon.name == "weapon_103111006_b") {
					weapon.transform.localPosition = new Vector3 (-154, 0, 7);
					weapon.transform.localEulerAngles = new Vector3 (0, -180, 0);
				}
			}
		}

	}
}
