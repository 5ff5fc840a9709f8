/*
 * Represents one thing in the scene, such as an NPC, monster, pet or player. It keeps an empty
 * root object on the map and loads a model into it asynchronously. Assigning data places and turns
 * the root. Entering view calls loadBody, and the load ends in loadBodyComplete, or in loadError,
 * which loads a fallback model that also finishes there. Completion builds the model, title,
 * collider, animator, effect and buffs. A per-frame callback is added and removed through play and
 * stop. The selection is shared across instances through the static lastSelected and
 * ThingUtil.selectEntity, and dispose tears everything down.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
		public class ThingPlayer
		{
				/// <summary>
				/// avatar returns the root container, while self returns the instantiated model
				/// beneath it.
				/// </summary>
				public GameObject avatar {get {return root;}}
				public GameObject self {get{return _avatar;}}
				/// <summary>
				/// Shared by every instance; the selected setter uses it to deselect the previously
				/// chosen thing.
				/// </summary>
				public static ThingPlayer lastSelected = null;
				/// <summary>
				/// Created once in loadBody, moved by setTitlePoint, turned by direction, and
				/// destroyed in dispose.
				/// </summary>
				protected GameObject root = null;
				/// <summary>
				/// Null until loadBodyComplete instantiates the prefab, and null again after
				/// dispose, so most display methods check it first.
				/// </summary>
				protected GameObject _avatar = null;
				protected AnimatorControl _animationControl;
				
				public VoidCallback callBack;
				
				public TextTweenEffect textEffect;
				public BaseEffect attackEffect;
				public PlayerBuff playerBuff;

				public bool inView; 
				protected ThingData _data;
				public Vector2 _currentPoint;
				protected bool _isAlpha;
				protected bool _selected;
				protected int _currDir;
				protected AnimationListener animationListener;
				public bool isInitComplete = false;
				public bool isToMemory = false;
				protected BoxCollider boxCollider;
				protected UILabel titleText;
				protected ProgressBar bar;
				/// <summary>
				/// Set by loadBody and cleared on completion or dispose; loadBodyComplete ignores
				/// any result that arrives while it is false.
				/// </summary>
				protected bool isLoading = false;
				protected LoadParam loadParam;
				/// <summary>
				/// Asset name inside the loaded bundle, chosen by initModelSrc; setAlpha compares
				/// it with defaultCid to recognise a fallback model.
				/// </summary>
				protected string model_src;
				private bool _isInteractive = true;
				public List<PlayerBuffData> buffDataList = new List<PlayerBuffData> ();
				public int performancePriority=0;
				public ThingPlayer ()
				{
						// Registers frameScript with the frame timer as soon as the object is
						// constructed.
						play ();
				}
				
				public virtual void loadBody ()
				{
						isLoading = true;
						// Clears any earlier fallback so initModelSrc goes back to the real model
						// name.
						data.defaultCid = null;
					
						if (root == null) {
								root = UICreate.createGameObject (DataUtils.getThingGo, 0, 0, 0);
								root.name = data.roleId.ToString ();
								if (this is AnimalPlayer) {
										AnimationListener listener = root.AddComponent<AnimationListener> ();
										listener.player = this as AnimalPlayer;
								}
						}
						LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (data.srcCid, data.category), loadBodyComplete, null, loadError);
				}
				
				/// <summary>
				/// Picks a fallback model by kind and records its name in defaultCid, so that
				/// initModelSrc loads that asset from the fallback bundle. Users and players fall
				/// back to the first two characters of srcCid. Any other kind only logs the URL.
				/// </summary>
				public virtual void loadError (LoadRequest request)
				{
						if (data.kind == AnKind.NPC) {
								data.defaultCid = "npc_shaderdow";
								LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("npc_shaderdow", "npc"), loadBodyComplete);
						} else if (data.kind == AnKind.MONSTER) {
								data.defaultCid = "moster_sharedow";
								LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("moster_sharedow", "monster"), loadBodyComplete);
						} else if (data.kind == AnKind.USER || data.kind == AnKind.PLAYER) {
								data.defaultCid = data.srcCid.Substring (0, 2);
								LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (data.defaultCid, data.category), loadBodyComplete);
						} else {
								Debug.Log ("load_error_url=>" + request.requestURl);
						}
				}

				/// <summary>
				/// Several checks can drop the loaded bundle before anything is built. A monster is
				/// dropped when its scene_id differs from the current scene, and its model resource
				/// is released. A monster, pet or user is dropped when both space ids are zero or
				/// more and differ, for example player space 2 against thing space 5. A space id of
				/// -1 on either side skips that check.
				/// </summary>
				public virtual void loadBodyComplete (LoadParam param)
				{
						if (data.kind == AnKind.MONSTER) {
								if (MapUtil.mapData != null && data.scene_id.ToString () != MapConfig.currSceneId) {
										LoadManager.getInstance ().removeResource (UrlManager.ModelPath (data.srcCid, data.category));
										return;
								}
								if (GlobalVar.gameWorld != null) {
										GlobalVar.gameWorld.enterMonsterModelPath (UrlManager.ModelPath (data.srcCid, data.category));
								}
						}
						
						if (data.kind == AnKind.MONSTER
						|| data.kind == AnKind.PET
						|| data.kind == AnKind.USER) {
								if (PlayerData.getInstance ().data.space_id >= 0 && data.space_id >= 0 && PlayerData.getInstance ().data.space_id != data.space_id) {
										return;
								}
						}
						// Stale completions are discarded here, for example a load that finishes
						// after dispose has cleared isLoading.
						if (!isLoading)
								return;
						isLoading = false;
						loadParam = param;
						initModelSrc ();
						GameObject prefab = param.assetbundle.Load (model_src, typeof(GameObject)) as GameObject;
						if (prefab == null) {
								DebugManager.LogError (param.url + " doesn't exsit " + model_src + " GameObject!!!");
								return;
						}
					
						// The model sits at the root's origin with no local rotation, scaled by
						// data.scale, so all positioning is done on root.
						_avatar = Object.Instantiate (prefab) as GameObject;
						_avatar.transform.parent = root.transform;
						_avatar.transform.localScale = data.scale;
						_avatar.transform.localPosition = Vector3.zero;
						_avatar.transform.localEulerAngles = Vector3.zero;
						_avatar.name = data.roleId.ToString ();

						EffectUitl.resetShader (_avatar.transform);
						
						//modify material 
						if (data.material != null) {
								// Replaces the first child's main texture with the texture that
								// data.material names in the same bundle.
								_avatar.transform.GetChild (0).renderer.material.mainTexture = param.assetbundle.Load (data.material, typeof(Texture)) as Texture;
						}

						if (FuBenUtil.isFengYing () && _selected)
								AppFacade.getInstance ().SendNotification ("showNpcHead", _data);
						AddAnimationListener ();
					
						//add special effect
						if (data.effect != null) {
								LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (data.effect, "effects/modelEffect"), LoadEffectComplete);
						}
						textEffect = new TextTweenEffect ();
						initBoxCollider ();
						
						// forceUpdate and actionState do nothing until this animator control
						// exists.
						_animationControl = new AnimatorControl (_avatar);
						
						if (NewBieUtil.isIngoreName == false)
								initTitle ();
						isInitComplete = true;
						// Running the data setter again re-applies the direction and position now
						// that the model and title exist, so setAlpha and the title rotation can
						// take effect.
						data = _data;
						initBody ();
						// The countdown label is used only for monsters in scene 30001; scene
						// 50001 turns every thing to direction -175.
						if (PlayerData.getInstance ().data.sceneId == 30001 && data.kind == AnKind.MONSTER) {
								showLeftTime ();
						} else if (PlayerData.getInstance ().data.sceneId == 50001) {
								this.direction = -175;
						}

						// Buffs gathered in buffDataList before loading finished are played now
						// that there is a model to attach them to.
						initBuff ();
				}

				protected void LoadEffectComplete (LoadParam param)
				{
						// The world is told about the effect path even if the model has since been
						// disposed.
						if (GlobalVar.gameWorld != null) {
								GlobalVar.gameWorld.enterMonsterEffect (UrlManager.ModelPath (data.effect, "effects/modelEffect"));
						}
						if (_avatar == null)
								return;
						GameObject effect = Object.Instantiate (param.assetbundle.Load (data.effect, typeof(GameObject))) as GameObject;
						// These two effect names are attached to a bone path when the model has
						// it; otherwise, like every other effect, they go under the model's
						// transform.
						if (data.effect == "503040102_effect" || data.effect == "503040103_effect") {
								Transform Bone0002 = _avatar.transform.FindChild ("root/root_renwu/Bone001/Bone002");
								if (Bone0002 != null) {
										effect.transform.parent = Bone0002;
								} else {
										effect.transform.parent = _avatar.transform;
								}
								effect.transform.localScale = Vector3.one;
						} else {
								effect.transform.parent = _avatar.transform;
								effect.transform.localScale = Vector3.one;
						}
						effect.transform.localEulerAngles = Vector3.zero;
						effect.transform.localPosition = Vector3.zero;
						EffectUitl.resetShader (effect.transform);
				}
				  
				protected void initBuff ()
				{
						for (int i = 0; i < buffDataList.Count; i++) {
								EffectManager.getInstance ().playPlayerBuff (this, buffDataList [i]);
						}
				}
				private UILabel leftTimeLabel;
				
				/// <summary>
				/// Creates the countdown label only once, under the model's "root/name" node, then
				/// records the thing as a guard monster. It sets the starting count and registers
				/// onLeftTimeFrame with TimeManager.
				/// </summary>
				private void showLeftTime ()
				{
						if (leftTimeLabel == null) {
								leftTimeLabel = NGUITools.AddWidget<UILabel> (_avatar);
								leftTimeLabel.font = MyUISettings.font;
								leftTimeLabel.transform.parent = _avatar.transform.Find ("root/name");
								leftTimeLabel.transform.localScale = new Vector3 (0.015f, 0.015f, 1);
								leftTimeLabel.transform.localPosition = new Vector3 (0, 0, -0.4f);
								leftTimeLabel.transform.rotation = Direction2D.BACK;
						}
						FactionUtil.addGuardMonster (this);
						refreshTime ();
						TimeManager.add (onLeftTimeFrame);
				}

				public void refreshTime ()
				{
						// The remaining count is deadTime minus the current tick, cast to int; for
						// example 1000 − 940 gives 60.
						leftTime = (int)((data as AnData).deadTime - GlobalVar.cur_tick);
				}

				int leftTime = 0;
				
				/// <summary>
				/// Each TimeManager callback takes one off the count. At zero or below, the label
				/// is removed; otherwise it shows the count formatted by transSeconds5.
				/// </summary>
				private void onLeftTimeFrame ()
				{
						leftTime--;
						if (leftTime <= 0 && leftTimeLabel != null) {
								clearLefetimeLabel ();
						} else {
								leftTimeLabel.text = TimeTransform.getInstance ().transSeconds5 (leftTime);
						}
				}
				
				private void clearLefetimeLabel ()
				{
						if (leftTimeLabel != null) {
								// The callback is removed first so the countdown stops ticking
								// once the label is gone.
								TimeManager.remove (onLeftTimeFrame);
								leftTimeLabel.gameObject.SetActive (false);
								GameObject.Destroy (leftTimeLabel.gameObject);
								leftTimeLabel = null;
						}
				}
				
				/// <summary>
				/// Order of preference: the fallback name from loadError, then modelSrc, then
				/// srcCid.
				/// </summary>
				protected virtual void initModelSrc ()
				{
						if (data.defaultCid != null)
								model_src = data.defaultCid;
						else
								model_src = data.modelSrc == null ? data.srcCid : data.modelSrc;
				}
				
				protected virtual void initBoxCollider ()
				{
						boxCollider = root.AddComponent<BoxCollider> ();
						// ThingUtil's bodily centre and size are multiplied by 100 for the
						// collider on root.
						boxCollider.center = ThingUtil.getBodilyCenter (data.srcCid) * 100;
						boxCollider.size = ThingUtil.getBodilySize (data.srcCid) * 100;
				}
				
				public virtual void initBody ()
				{
						
				}
				public virtual void InitIntensifyRing ()
				{
				}
		  
				/// <summary>
				/// Adds an NGUI label to the model and parents it under the name node. The node
				/// path is "root/root_zhixing/name" for the "roles" category and "root/name"
				/// otherwise. If that node is missing, the label keeps no parent and no colour is
				/// applied.
				/// </summary>
				public virtual void initTitle ()
				{
						if (_avatar == null)
								return;
						//create title
						titleText = NGUITools.AddWidget<UILabel> (_avatar);
						titleText.fontSize = 20;
						titleText.bitmapFont = MyUISettings.font;
						titleText.overflowMethod = UILabel.Overflow.ResizeFreely;
						titleText.maxLineCount = 2;
						titleText.text = "New Label";
						// Role players draw their title at depth 2, every other thing at -1.
						if (this is RolePlayer)
								titleText.depth = 2;
						else
								titleText.depth = -1;
						titleText.applyGradient = true;
						titleText.effectStyle = UILabel.Effect.Outline;
						titleText.effectDistance = new Vector2 (1f, 1f);
						titleText.effectColor = new Color (0.15294118f, 0.15294118f, 0.15294118f, 1f);
						if (data.category == "roles") {
								titleText.transform.parent = _avatar.transform.Find ("root/root_zhixing/name");
						} else if (_avatar != null) {
								titleText.transform.parent = _avatar.transform.Find ("root/name");
						}
					
						if (titleText.transform.parent == null)
								return;
						// The name node's scale undoes the model scale; for example data.scale.x
						// of 2 gives a node scale of 0.5.
						titleText.transform.parent.localScale = Vector3.one / data.scale.x;
						titleText.transform.localPosition = new Vector3 (0, 0, 0);
						titleText.transform.rotation = Direction2D.TITLE_RATATION;

						resetTitleColor ();
				}

				/// <summary>
				/// Sets a gradient from white at the top to the given colour at the bottom. Players
				/// and users instead get the plain colour with the gradient turned off.
				/// </summary>
				public void changeTitleColor (Color color, bool ShowOtherColor = true)
				{
						if (titleText != null) {
								titleText.applyGradient = ShowOtherColor;
								titleText.gradientTop = new Color (1, 1, 1);
								titleText.gradientBottom = color;
						} else {
								return;
						}
						if (data.kind == AnKind.PLAYER || data.kind == AnKind.USER) {
								if (titleText == null)
										return;
								titleText.color = color;
								titleText.applyGradient = false;
						}
				}
				
				/// <summary>
				/// Checks run in order and the first match wins. Role players are coloured by
				/// gender, NPCs orange, and cids starting with "505" green. Everything else is
				/// plain white with no gradient.
				/// </summary>
				public void resetTitleColor ()
				{
						if (data == null)
								return;
						
						if (this is RolePlayer) {
								if (data.gender == 1) {
										changeTitleColor (new Color (0, 216.0f / 255f, 1f, 1f), true);
								} else {
										changeTitleColor (new Color (253.0f / 255f, 118f / 255f, 232f / 255f, 1f), true);
								}
								return;
						}
						
						if (data.kind == AnKind.NPC) {
								changeTitleColor (new Color (250.0f / 255f, 153f / 255f, 0f / 255f, 1f), true);
								return;
						}
						if (data.cid != null && data.cid.ToString ().Substring (0, 3) == "505") {
								changeTitleColor (new Color (0f / 255f, 255f / 255f, 12f / 255f, 1f), true);
								return;
						}
			
						changeTitleColor (Color.white, false);
				}
				
				protected void initHpBar ()
				{
						bar = UICreate.createProgressBar (_avatar);
						bar.setSize (100, 20);
						bar.setText ("");
						bar.transform.parent = _avatar.transform.Find ("root").Find ("haemal");
						bar.setLocation (0, 0);
						bar.setScale (new Vector3 (0.01f, 0.01f, 0.01f));
				}
				
				/// <summary>
				/// Stores the map point in both _currentPoint and data. It places root at (px, 0,
				/// py), so map y becomes world z. Map cell values 6 and 3 make the model
				/// translucent.
				/// </summary>
				public virtual void setTitlePoint (int px, int py)
				{
						_currentPoint.x = px;
						_currentPoint.y = py;
						data.px = px;
						data.py = py;

						if (root != null)
								root.transform.localPosition = new Vector3 (px, 0, py);
						bool isAlpha = false;
						Vector2 cellPoint = MapUtil.getCellPoint (px, py);
						int value = MapUtil.getPointValue ((int)cellPoint.x, (int)cellPoint.y);
						if (value == 6 || value == 3) {
								isAlpha = true;
						}
						
						if (_avatar != null) {
								setAlpha (isAlpha);
						}
			
				}
	
				/// <summary>
				/// Monsters whose scene_id differs from the loaded map always count as out of view.
				/// Nothing happens unless the in-view state actually changes. On leaving view,
				/// action 2 is reset to 0, and the thing is removed only when FuBenUtil allows it.
				/// </summary>
				public void updateInView ()
				{
						bool isView = SceneRange.isInView (_currentPoint.x, _currentPoint.y);
						if (data.kind == AnKind.MONSTER && MapUtil.mapData != null && data.scene_id != MapUtil.mapData.mapId) {
								isView = false;
						} 

						if (isView != inView) {
								
								inView = isView;
								if (inView) {
										isToMemory = false;
										onEnterView ();
								} else {
										if (actionState == 2) {
												forceUpdate (0, 1, false);
										}
										if (FuBenUtil.canRemoveThing (this)) {
												removeFromStage ();
										}
								}
						}
				}
				
				/// <summary>
				/// The root is only hidden, so it can be shown again, except for effects and NPCs,
				/// which are disposed entirely.
				/// </summary>
				public void removeFromStage ()
				{
						if (root != null)
								root.SetActive (false);

						if (data.category == "sceneEffect" || data.category == "effects" || data.kind == AnKind.NPC) {
								dispose ();
						}
			
				}
				/// <summary>
				/// With no model and no load in progress, the frame callback is re-registered and a
				/// new load begins. Otherwise a hidden root is shown again. If that thing has zero
				/// hp out of a nonzero maximum, action 4 is forced.
				/// </summary>
				protected virtual void onEnterView ()
				{
						if (_avatar == null && !isLoading) {
								stop ();
								play ();
								loadBody ();
						} else if (root != null && !root.activeSelf) {
								root.SetActive (true);
								if ((data as AnData).hp == 0 && (data as AnData).maxHp != 0)
										forceUpdate (4, 1, true);
						}
				}
				
				/// <summary>
				/// For things whose boss value is 2, action 1 is remapped. In fight it uses step 1,
				/// unless the current action is 2, in which case nothing is set. Out of fight it
				/// uses step 2. Every other case passes straight to the animator.
				/// </summary>
				public void forceUpdate (int action, int step = 1, bool isForce = false)
				{
						if (_animationControl != null) {
								if ((data as AnData).boss == 2 && action == 1) {
										if ((data as AnData).fight_state != 0 && _animationControl.CurAction != 2)
												_animationControl.SetAction (1, 1, false);
										else if ((data as AnData).fight_state == 0)
												_animationControl.SetAction (1, 2, false);
								} else
										_animationControl.SetAction (action, step, isForce);
						}
				}
				
				protected void setTitleStyle ()
				{
				}

				/// <summary>
				/// Assigning data goes through initData, which also applies direction and position.
				/// </summary>
				public virtual ThingData data {
						get {return _data;}
						set{   
								initData (value);
						}
				}
				
				private void initData (ThingData thing_data)
				{
						if (isToMemory) {
								isToMemory = false;
						}
						_data = thing_data;
						direction = thing_data.dir;
						
						setTitlePoint (thing_data.px, thing_data.py);
						setTitleStyle ();
				}
				//使用data数据初始化
				public void initThingData (ThingData thing_data)
				{
						initData (thing_data);
				}
				
				public Vector2 currentPoint {
						get{return _currentPoint;}
				}
			
				/// <summary>
				/// Built from the type number of the kind and the roleId.
				/// </summary>
				public string id {
						get{
								int type = AnKind.getType (_data.kind);
								return AnUtil.getThingId (type, _data.roleId);
	                    
						}
				}
				
				/// <summary>
				/// Turns root about the vertical axis by −value from Direction2D.RIGHT. If root
				/// does not exist yet, nothing changes, including _currDir. After turning the body,
				/// the title, countdown label and this thing's fight numbers are reset to their
				/// fixed rotations so they keep facing the camera.
				/// </summary>
				public virtual int direction {
						get{return _currDir;}
						set{
								if (root) {
										Quaternion qEuler = Quaternion.Euler (new Vector3 (0, -value, 0)) * Direction2D.RIGHT;
										root.transform.rotation = Direction2D.ZERO;
										root.transform.rotation = qEuler;
										
										_currDir = value;
										if (titleText != null) {
												titleText.transform.rotation = Direction2D.TITLE_RATATION;
								
										}
										if (leftTimeLabel != null) {
												leftTimeLabel.transform.rotation = Direction2D.BACK;
										}
										if (textEffect != null) {
												List<HeadTextStruct> list = textEffect.proList;
												FightNumberEffect number;
												int len = list.Count;
												HeadTextStruct nvo;
												long thisRoleId = data.roleId;
												// Walks the text list from its end, touching only
												// initialised entries whose id matches this thing's
												// roleId.
												while (len > 0) {
														nvo = list [len - 1];
														number = nvo.numberEff;
														if (nvo.isInit && nvo.id == thisRoleId && number != null && number.gameObject != null) {
																number.transform.rotation = Direction2D.TITLE_RATATION;
														}
														len--;
												}
										}
					
								}
						}
				}
				
				public AnimatorControl animationControl {get{return _animationControl;}}
				
				public void play ()
				{
						// Adds frameScript to the "default" frame timer; stop removes the same
						// delegate.
						FrameTimerManager.getInstance ("default").add (1, 0, frameScript);
				}
				
				public void stop ()
				{
						FrameTimerManager.getInstance ("default").remove (frameScript);
				}
				
				public virtual void frameScript ()
				{
						subFrameScript ();
				}
				
				protected virtual void subFrameScript ()
				{
						
				}
				
				/// <summary>
				/// Stops the countdown and the frame callback and destroys the floating texts.
				/// Clearing isLoading makes any pending load completion be ignored. Destroying root
				/// also destroys the model beneath it.
				/// </summary>
				public virtual void dispose ()
				{
						clearLefetimeLabel ();
						
						stop ();
						if (textEffect != null) {
								textEffect.destroy ();
						}
						isLoading = false;
						GameObject.Destroy (root);
						root = null;
						_avatar = null;
				}
				
				
				/// <summary>
				/// Skips the work when the state is unchanged or a fallback model is showing.
				/// Otherwise it multiplies white by 0.4, giving (0.4, 0.4, 0.4, 0.4), or by 1. This
				/// reaches only the renderers on the model's direct children.
				/// </summary>
				public virtual void setAlpha (bool isAlpha)
				{
						if (_isAlpha == isAlpha)
								return;
						if (_avatar == null || _avatar.transform == null || model_src == data.defaultCid) {

								return;
						}
						_isAlpha = isAlpha;
						Color color = Color.white * (isAlpha ? 0.4f : 1f);
						for (int i = 0; i < _avatar.transform.childCount; i++) {
								Transform tran = _avatar.transform.GetChild (i);
								if (tran != null && tran.renderer != null && tran.renderer.material != null) {
										tran.renderer.material.color = color;
								}
						}
				}
				
			
				public bool isInteractive {
						get {
								return _isInteractive;
						}
						set {
								_isInteractive = value;
						}
				}
				
				/// <summary>
				/// Selecting a thing deselects both the current ThingUtil.selectEntity and
				/// lastSelected, then records itself in both. Those nested setters only deselect,
				/// so the recursion ends. Deselecting clears FightConfig.selectedId only when it
				/// still holds this roleId.
				/// </summary>
				public virtual bool selected {
						get {
								return _selected;
						}
						set {
								if (_selected == value) {
										return;
								}
								_selected = value;

								if (_selected) {
										if (ThingUtil.selectEntity != null) {
												ThingUtil.selectEntity.selected = false;
										}
										ThingUtil.selectEntity = this;
										if (data != null) {
												FightConfig.selectedId = data.roleId;
										}
										if (lastSelected != null && lastSelected != this)
												lastSelected.selected = false;
										lastSelected = this;
								} else {
										if (FightConfig.selectedId == data.roleId)
												FightConfig.selectedId = 0;
										ThingUtil.selectEntity = null;
								}
						}
				}
				
				public int actionState {
						get {
								// Reads 0 until the animator exists; writing goes through
								// forceUpdate with step 1.
								return animationControl == null ? 0 : animationControl.CurAction;
						}
						set {
								forceUpdate (value, 1, false);
						}
				}
				
				public void updateLife (int value, int maxValue = -1)
				{
						// Only has an effect once initHpBar has created the bar.
						if (bar != null) {
									bar.setMax (maxValue);
									bar.setValue (value);
						}
				}
				
				/// <summary>
				/// For cids 503040101 to 503040103, the league name is prefixed in NGUI colour
				/// markup. It is green, and recorded in FECarData, when it matches the player's
				/// faction, and red otherwise. Cids 503040104 to 503040106 always get a green
				/// prefix.
				/// </summary>
				public virtual void updateDisplayName (string value)
				{
						if (value != null) {
								if (titleText != null) {
										titleText.text = value;
										if (data.cid == "503040101" || data.cid == "503040102" || data.cid == "503040103") {
												if (data.league_name == PlayerData.getInstance().data.factionVo.name) {
														titleText.text = "[00ff00]" + data.league_name + "[-] " + value;
														FECarData.FECar = data.roleId;
												} else {
														titleText.text = "[ff0000]" + data.league_name + "[-] " + value;
												}
										} else if (data.cid == "503040104" || data.cid == "503040105" || data.cid == "503040106") {
												titleText.text = "[00ff00]" + data.league_name + "[-] " + value;
										}
										titleText.MakePixelPerfect ();
								}
						}
				}
				
				public void addFightText (int type, int num, long attackId = 0)
				{
						if (_avatar == null || _avatar.transform == null)
								return;
	
						Transform title = _avatar.transform.Find ("root");
						if (title == null || textEffect == null) {
								return;
						}
						// Types 3 and 8 are shown even when num is 0; other types are skipped for
						// a zero amount.
						if(type == 3 || type == 8 ||  num != 0){
							textEffect.beginTween (_avatar, title, data.roleId, _currentPoint, type, num, null, attackId);
						}
				}
				
				public virtual void setPerformanceVisible (int visible)
				{
						
				}
				
				public virtual void shieldWing(bool isVisible){
					
				}
				public virtual void shieldRoleTitle(bool isVisible){
					
				}
				
				public virtual void shieldMonsterName(bool isVisible){
					
				}
				public virtual void shieldTalisman(bool isVisible){
					
				}
				
				public virtual void shieldIntensifyRing(bool isVisible){
					
				}
				
				/// <summary>
				/// Hides root while ThingUtil.isWatchStatue is set, then forces the current action
				/// to replay.
				/// </summary>
				public virtual void SetWatchingStatue()
				{
						root.SetActive(!ThingUtil.isWatchStatue);
						forceUpdate(actionState, 1, true);	
				}
				
				/// <summary>
				/// loadBodyComplete calls this after placing the model; the base version only logs
				/// an error.
				/// </summary>
				protected virtual void AddAnimationListener(){
					Debug.LogError("ThingPlayer.AddAnimationListener");
				}
		}
}
