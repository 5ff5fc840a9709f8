/*
 * Drives the main-screen task tracker, a single cell showing the current goal text, a type label,
 * a countdown sprite and either an atlas icon or an NPC model rendered live into a texture.
 * setData reacts to new task data, LoadObjectsByTaskType chooses icon or model, and CreateModelObj
 * starts an asset-bundle load whose callback places the model under a private orthographic camera.
 * ShowNpcModel reuses that camera and model to present an NPC under another parent, and
 * DestoryNpcModel returns them to the tracker. A static instance means only the first cell builds
 * its widgets.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class TaskCell : ListCell
{
		/// <summary>
		/// Config table holding per-model scale, offset, facing and talk-position settings, keyed
		/// by srcCid.
		/// </summary>
		private const string configName = "taskModel";

		public TaskCell ()
		{
		}

	/// <summary>
	/// First cell whose createChildren ran; later cells skip building widgets, and FinishAllTask
	/// does nothing while this is null.
	/// </summary>
	static TaskCell instance;
	//单例静态变量，保证全局只初始化一次
	private int lastTaskID = -1;
	//上一个TaskCell数据的 ID
	public int nextTaskID = -1;
	private UISprite taskTrackingBG;
	//任务背景
	private UISprite taskObjNameBG;
	//任务目标名称背景
	private UISprite taskTypeSprite;
	//任务类型图标
	private UIAtlasSimpleBg taskObjIcon;
	//任务目标图标
	private UISprite numberSprite;
	//任务数字进度条
	private UILabel taskLabel;
	//任务目标Label
	private UITexture texture;
	//NPC 头像
	private RenderTexture renderTexture;
	//NPC 头像贴图
	private string fileNamePrefix;
	//任务进度条文件名前缀

	private Transform thingTran;
	private Camera taskModelCamera;
	//NPC头像相机
	private GameObject taskModel;
	//NPC头像 模型
	private ThingData thingData;
	private Button[] btn;
	/// <summary>
	/// Starts true to match numberSprite being visible when created, so the first ShowNumber(false)
	/// really hides it.
	/// </summary>
	private bool isShowNumber = true;
	//是否显示进度条
	private int number = -1;
	//进度条的数字
	public int currentTaskState = -1;
	//当前任务状态
	private GameObject npcModel;
	//主界面NPC模型
	protected override void createChildren ()
	{
		// Only the first cell builds widgets; any later cell is left with all widget fields null.
		if (instance == null) {
			instance = this;
			//任务背景
			taskTrackingBG = UICreate.createUISprite (gameObject, "taskTrackingBG", 0, 0, onClick, null);
			taskTrackingBG.depth = 0;
			// Darkens the background while it is pressed, giving click feedback.
			UIButtonColor tbc = taskTrackingBG.gameObject.AddComponent <UIButtonColor>();
			tbc.pressed = new Color (0.78431374f, 0.78431374f, 0.78431374f, 1);
			tbc.hover = Color.white;

			//目标名称背景
			taskObjNameBG = UICreate.createUISprite (gameObject, "taskObjNameBg", 0, -53);
			taskObjNameBG.depth = 1;
			//目标图标
			taskObjIcon = UICreate.createUIAtlasSimpleBg (gameObject, "", 0, -42, 1, 1, 0);
			taskObjIcon.setPivot (UIWidget.Pivot.Bottom);
			taskObjIcon.setDepth (1);
			//类型图标
			taskTypeSprite = UICreate.createUISprite (gameObject, "task_label_talk", -65, -15);
			taskTypeSprite.depth = 2;
			//任务目标文本
			taskLabel = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
			taskLabel.pivot = UIWidget.Pivot.Center;
			taskLabel.depth = 2;
			//目标名称Y轴坐标
			taskLabel.transform.localPosition = new Vector3 (0, -54, 0);
			taskLabel.effectStyle = UILabel.Effect.Outline;
			taskLabel.text = "No Task";
			numberSprite = UICreate.createUISprite (gameObject, "lifeBarNum1", 65, -30, null, MyUISettings.atlas);
			numberSprite.depth = 3;

			// Prefix for countdown sprite names; LoadObjectsByTaskType switches it to "e" or "c"
			// and setData appends the digit, e.g. "c3".
			fileNamePrefix = "lifeBarNumX";
			//创建用于存储NPC头像的贴图
			renderTexture = new RenderTexture (150, 150, 16);
			if (!renderTexture.Create ()) {
				DebugManager.LogError ("renderTexture create fail!");
			}
			//创建一个相机用于获取NPC头像
			GameObject camObj = new GameObject ("tackModelCamera");
			taskModelCamera = camObj.AddComponent<Camera> ();
			camObj.AddComponent<UIPanel> ();

			thingTran = DataUtils.getThingGo.transform;

			camObj.transform.parent = thingTran;
			// Parked far from the scene so the camera sees only the model parented under it.
			camObj.transform.position = new Vector3 (1000, 1000, 1000);
			camObj.transform.eulerAngles = Vector3.zero;
			camObj.transform.localScale = Vector3.one;
			taskModelCamera.depth = 1000;
			// Clearing to transparent leaves only the model's pixels visible in the texture.
			taskModelCamera.clearFlags = CameraClearFlags.SolidColor;
			taskModelCamera.backgroundColor = Color.clear;
			// With an orthographic camera a negative near plane is allowed, so models up to 200
			// units on either side of the camera are drawn.
			taskModelCamera.nearClipPlane = -200;
			taskModelCamera.farClipPlane = 200;
			taskModelCamera.orthographicSize = 80;
			taskModelCamera.orthographic = true;
			taskModelCamera.targetTexture = renderTexture;
			taskModelCamera.rect = new Rect (0, 0, 1, 1);

			//NPC头像贴图
			texture = UICreate.create<UITexture> (gameObject, 0, -25, 0);
			texture.name = "texture";
			texture.mainTexture = renderTexture;
			texture.pivot = UIWidget.Pivot.Bottom;
			texture.SetDimensions (150, 150);
			texture.depth = 1;
			// Masking material loaded from Resources; it is null if the asset is missing.
			texture.material = Resources.Load ("shader/ModelMask") as Material;
			// Starts in the all-done display until task data arrives.
			FinishAllTask ();
		}

	}

	//点击任务列表根据当前任务状态进行相应操作
	private bool CheckState ()
	{
		// -1 is the initial value and the value FinishAllTask sets, so a click with no tracked
		// task opens the AllTaskDone module and returns true.
		if (currentTaskState == -1) {
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("AllTaskDone", 0, 0));
			return true;
		} else
			return false;
	}

	private void ShowFubenWindow ()
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("fuBenList", 0, 0));
	}

	private void ShowDailyWindow ()
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("DailyTaskWindow", 0, 0));
	}

	public void onClick (GameObject g)
	{
		//点击声音
		AudioUtil.playClickBtnSound ();

		Debug.Log (GlobalVar.cur_tick);
		TaskTrackVO ttVO;
		ThingPlayer player;
	}

	protected override void setData (object data)
	{
		// Icons are reloaded only when the task id or state changes; progress-only updates go
		// straight to the label and counter. After FinishAllTask the state is -1, so the next data
		// always reloads.
		if (currentTaskState != value.state || lastTaskID != value.id) {
			lastTaskID = value.id;
			currentTaskState = value.state;
			switch (currentTaskState) {
			case TaskConfig.ACCEPT: //可接
			case TaskConfig.DELIVER:
					//可提交，
				{
					LoadObjectsByTaskType ("talk");
					break;
				}
			case TaskConfig.ACCEPTED:
				{
					// Kept so FinishAllTask can show the level required by the follow-up task.
					nextTaskID = value.postcondition;
					// The first child task's type picks the icon, so childList must have at least
					// one entry.
					LoadObjectsByTaskType ((value.childList [0] as ChildTaskVO).type);
					break;
				}
			// Unknown states log and return before the label, counter, hook and skill steps below.
			default:
					DebugManager.LogError ("TaskCell.setData——未处理的状态类型: "	+ currentTaskState);
					return;
			}
		}

		// Takes the text between the first ']' and the last '['; e.g. "[ff0000]Kill wolves[-]"
		// gives index 8 and lastIndex 19, so "Kill wolves". trackText must contain a ']' before
		// its last '[' or Substring throws.
		int index = value.trackText.IndexOf ("]") + 1;
		int lastIndex = value.trackText.LastIndexOf ("[");
		string s = value.trackText.Substring (index, lastIndex - index);
		taskLabel.text = s;
		//进度
		int n = (value.childList [0] as ChildTaskVO).value - (value.childList [0] as ChildTaskVO).progress;

		// n is the remaining count, child value minus progress; e.g. value 5 and progress 2 give
		// 3. It updates only while a counter is active (number not -1) and n changed: 1 to 9 picks
		// sprite prefix+n with a pop-in tween, anything else sets number to -1, which stops
		// updates until the next reload.
		if (number != -1 && number != n) {
			// Resets the scale so the ScaleFrom tween from 5x always ends at normal size.
			numberSprite.transform.localScale = Vector3.one;
			if (n < 10 && n > 0) {
				number = n;
				numberSprite.spriteName = fileNamePrefix + n;
			iTween.ScaleFrom (numberSprite.gameObject, Vector3.one * 5, 0.5f);
			} else {
				number = -1;
				DebugManager.Log ("TaskCell.setData————数据溢出: " + n);
			}
		}
		//若任务完成且最后任务类型为收集
		if (value.state == TaskConfig.DELIVER && (value.childList[0] as ChildTaskVO).type == "collect") {
			//停止挂机
			HookControl.Instance.Stop();
		}
		//停止技能准备动作
		SkillPrepare.getInstance ().stop (false, false);
	}

	/// <summary>
	/// The cell's data field cast to TaskVO; null when the data is of another type.
	/// </summary>
	public TaskVO value {
		get{ return data as TaskVO;}
	}

	/// <summary>
	/// Sets the type label, counter and goal visual for a task type. thingSrc names an atlas
	/// sprite; left null it means the NPC model is rendered instead. number is reset to -1 and set
	/// to 0 only for counted types, which makes ShowNumber show the counter.
	/// </summary>
	private void LoadObjectsByTaskType (string taskType)
	{
		//需要显示的图标名称，若为null则显示NPC模型
		string thingSrc = null;
		// e.g. "kill" gives the sprite task_label_kill.
		string typename = "task_label_" + taskType;
		number = -1;

		switch (taskType) {
		case "scene":
			{
				thingSrc = "task_icon_activity";
				break;
			}
		case "talk":
			{
				// A model id of 0 means no NPC to render, so a fixed icon is used; otherwise
				// thingSrc stays null and the model is shown.
				if (GetModelID () == 0)
					thingSrc = "task_icon_xuanwu";
				break;
			}
		case "collect":
			{

				fileNamePrefix = "e";
				number = 0;
				// Collect goals show an atlas icon named after the model id.
				thingSrc = GetModelID () + "";
				break;
			}
		case "level":
			{
				number = 0;
				fileNamePrefix = "c";
				thingSrc = "task_icon_" + taskType;
				break;
			}
		case "kill":
			{
				// Kill keeps thingSrc null, so the target model is rendered.
				number = 0;
				fileNamePrefix = "c";
				break;
			}
		case "activity":
		case "patrol":
		case "package":
			// This one id keeps the talk label and sets no icon, so it shows the model unless a
			// dungeon or child logo applies.
			if (value.id == 100100001)
				typename = "task_label_talk";
			else
				thingSrc = "task_icon_" + taskType;

			//判断副本任务
			if (value.isFuben) {
				// Groups dungeon ids by id/100; e.g. fubenID 20512 gives 205 and icon
				// fuben_icon_20500, 206xx also maps to 20500, and ids outside the listed groups
				// keep the earlier icon.
				switch (value.fubenID / 100) {
				case 201:
				case 202:
				case 203:
					thingSrc = "fuben_icon_" + (value.fubenID / 100) + "00";	
					break;
				case 205:
				case 206:
					thingSrc = "fuben_icon_" + 205 + "00";	
					break;
				case 207:
				case 208:
					thingSrc = "fuben_icon_" + 207 + "00";	
					break;
				}
			}
			break;
		default:
			{
				DebugManager.LogError ("Untreated task types:" + taskType);
				return;
			}
		}

		// A child-provided logo overrides every choice above.
		if (value.childList [0].logoSrc != null)
			thingSrc = value.childList [0].logoSrc;

		// The previous tracker model is dropped before the new icon or model is chosen.
		if (taskModel != null) {
			GameObject.Destroy (taskModel);
			taskModel = null;
		}
		//判断该显示图片还是模型
		if (thingSrc == null) {
			taskObjIcon.gameObject.SetActive (false);
			texture.gameObject.SetActive (true);
			CreateModelObj ();
		} else {
			// Clearing thingData makes a model load still in flight return without instantiating.
			thingData = null;
			texture.gameObject.SetActive (false);
			taskObjIcon.gameObject.SetActive (true);
			taskObjIcon.Url = UrlManager.ModuleAtlasPath ("taskTrackingAtlas", thingSrc, "uiatlas");
		}

		if (!taskTypeSprite.gameObject.activeSelf)
			taskTypeSprite.gameObject.SetActive (true);
		taskTypeSprite.spriteName = typename;
		// The counter shows only when number is 0, which is the case for collect, level and kill.
		ShowNumber (number != 0 ? false : true);
	}

	/// <summary>
	/// Returns -1 without data; otherwise the thingId on the route for the current state: the
	/// accept track while acceptable, the accepted track while in progress, and the completion
	/// track for any other state.
	/// </summary>
	public int GetModelID ()
	{
		if (value == null)
			return -1;
		TaskTrackVO tVO;

		
		if (value.state == TaskConfig.ACCEPT) {
			tVO = value.track_accept;
		} else if (value.state == TaskConfig.ACCEPTED) {
			tVO = value.track_accepted;
		} else {
			tVO = value.track_comp;
		}

		return tVO.routeVO.thingId;
	}
	/// <summary>
	/// 创建NPC模型，id为空时取当前任务的模型ID
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void CreateModelObj (string id = null)
	{

		// Reads optional material and model_src entries from the robot config under the id, with
		// model_src falling back to srcCid. The load callback reads the thingData field, so a
		// later call retargets any pending load.
		if (id == null)
			id = GetModelID () + "";
		thingData = new ThingData ();
		thingData.cid = id;

		object o = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("robot"), thingData.cid + ".material");
		if (o != null)
			thingData.material = o.ToString ();
		o = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("robot"), thingData.cid + ".model_src");
		thingData.modelSrc = o != null ? o.ToString () : thingData.srcCid;
		
		
		// Loads asynchronously; OnFinishCreateModelObj does the instantiation and placement.
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (thingData.srcCid, thingData.category), OnFinishCreateModelObj, null, null, null, LoadType.ASSETBUNDLE);
	}

	/// <summary>
	/// Raises the finish create model obj event.
	/// </summary>
	/// <param name="param">Parameter.</param>
	private void OnFinishCreateModelObj (LoadParam param)
	{
		// thingData is cleared when an icon replaces the model, so a late load is discarded.
		if (thingData == null)
			return;
		GameObject obj = Instantiate (param.assetbundle.Load (thingData.modelSrc, typeof(GameObject))) as GameObject;
		if (thingData.material != null) {
			// Only the first child's renderer receives the configured texture.
			obj.transform.GetChild (0).renderer.material.mainTexture = param.assetbundle.Load (thingData.material, typeof(Texture)) as Texture;
		}
		obj.name = "taskModelObj";
		obj.transform.parent = taskModelCamera.transform;
		int offsetX = 0;
		int offsetY = 0;
		int scale = 0;
		// Config values of 0 count as unset: with no entry the offset is (0, -75) and the scale 80
		// for a srcCid starting with '5', otherwise 100.
		Dictionary<string, object> jsonObject = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson (configName), thingData.srcCid) as Dictionary<string, object>;
		if (jsonObject != null) {
			scale = JsonUtil.getInt (jsonObject, "scale");
			offsetX = JsonUtil.getInt (jsonObject, "offset.0");
			offsetY = JsonUtil.getInt (jsonObject, "offset.1");
		}
		if (offsetY == 0)
			offsetY = -75;
		if (scale == 0)
			scale = thingData.srcCid [0] == '5' ? 80 : 100;
		obj.transform.localScale = new Vector3 (scale, scale, scale);
		obj.transform.localEulerAngles = new Vector3 (15, 180, 0);
		obj.transform.localPosition = new Vector3 (offsetX, offsetY, 0);
		obj.animation.Play ("wait");
		SetSpecialNpcTransform (obj.transform, thingData.modelSrc);
		// The first model becomes the tracker model; a model loaded while one already exists is
		// kept as the NPC model used by ShowNpcModel.
		if (taskModel == null)
			taskModel = obj;
		else
			npcModel = obj;
		if (thingData.effect != null)
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (thingData.effect, "effects/modelEffect"), LoadEffectComplete, null, null, null, LoadType.ASSETBUNDLE);
	}

	/// <summary>
	/// Attaches the effect to npcModel at 0.005 scale, resets its shaders, then releases the loaded
	/// resource by its url.
	/// </summary>
	private void LoadEffectComplete (LoadParam param)
	{
		GameObject obj = Instantiate (param.assetbundle.Load (thingData.effect, typeof(GameObject))) as GameObject;
		obj.transform.parent = npcModel.transform;
		obj.transform.localScale = Vector3.one * 0.005f;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (obj.transform);
		LoadManager.getInstance ().removeResource (param.url);
	}

	/// <summary>
	/// Sets the special npc transform.
	/// </summary>
	/// <param name="t">The transform.</param>
	/// <param name="npcID">Npc identifier.</param>
	private void SetSpecialNpcTransform (Transform t, string npcID)
	{
		// Per-model facing override applied after the default rotation; models not listed keep it.
		switch (npcID) {
		case "801080023":
			t.localEulerAngles = new Vector3 (0, 130, 0);
			break;
		}
	}


	/// <summary>
	/// 显示或隐藏进度条
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void ShowNumber (bool isShow)
	{
		// Acts only on a change; when showing, the sprite moves to the next main-panel depth so it
		// draws above the other widgets.
		if (isShow != isShowNumber && numberSprite != null) {
			isShowNumber = isShow;
			numberSprite.gameObject.SetActive (isShow);
			if (isShow) {
				numberSprite.depth = MainWinUtil.getMainPanelNextDepth();
			}
		}
	}

	/// <summary>
	/// 全部任务都完成后显示
	/// </summary>
	public void FinishAllTask ()
	{
		// Needs the built instance, since every step below touches its widgets.
		if (instance == null)
			return;
		if (nextTaskID > 0) {
			object next_t_Data = TaskConfig.getObject (nextTaskID.ToString ());
			// Level requirement of the follow-up task, formatted into the localized text.
			int t_level = JsonUtil.getInt (next_t_Data, "before_accept.level.1");
			taskLabel.text = string.Format (LanUtil.getValue ("100107"), t_level);
		} else {
			taskLabel.text = LanUtil.getValue ("100108");
		}
		// -1 marks the all-done display; CheckState and the next setData rely on it.
		currentTaskState = -1;
		taskTypeSprite.gameObject.SetActive (false);
		ShowNumber (false);
		texture.gameObject.SetActive (false);
		taskObjIcon.gameObject.SetActive (true);
		taskObjIcon.Url = UrlManager.ModuleAtlasPath ("taskTrackingAtlas", "task_icon_no_task", "uiatlas");
		if (taskModel != null) {
			GameObject.Destroy (taskModel);
			taskModel = null;
		}
	}

	/// <summary>
	/// 不需要再显示该列表或隐藏该列表前调用，做清理工作
	/// </summary>
	public override void clean ()
	{
		// Releases the icon; the field is null afterwards.
		if (taskObjIcon != null) {
			taskObjIcon.Clean ();
			taskObjIcon = null;
		}
	}

	/// <summary>
	/// 单例静态变量
	/// </summary>
	/// <value>The instance.</value>
	public static TaskCell Instance {
		// Returns the first built cell, or constructs a new one that has no widgets.
		get{ if (instance == null) instance = new TaskCell (); 
			return instance;}
	}

	/// <summary>
	/// 返回主界面NPC模型
	/// </summary>
	/// <value>主界面NPC模型.</value>
	public GameObject NpcModel {
		get {
			// Falls back to the tracker model when no separate NPC model exists.
			return npcModel == null ? taskModel : npcModel;
		}
	}

	/// <summary>
	/// An empty modelID means the current task's model. If the request differs or no tracker model
	/// exists, a model is loaded (it goes to taskModel when none exists, otherwise to npcModel) and
	/// the tracker model is hidden while the tracker texture shows it; otherwise the tracker model
	/// itself is reactivated. The shared camera then moves under parent at double scale, at the
	/// talk offset (default -300, 120, with 0 meaning default) and turned by the face settings.
	/// </summary>
	public void ShowNpcModel (Transform parent, string modelID)
	{
		if (modelID == "")
			modelID = GetModelID () + "";
		if (npcModel != null) {
			GameObject.Destroy (npcModel);
			npcModel = null;
		}

		if (GetModelID () + "" != modelID || taskModel == null) {
			CreateModelObj (modelID);
			if (taskModel != null && texture.gameObject.activeSelf)
				taskModel.SetActive (false);
		} else {
			thingData = new ThingData ();
			thingData.cid = modelID;
			
			taskModel.SetActive (true);
			taskModel.animation.Play ("wait");
		}
		//在这里检查是否有显示该NPC模型的配置
		int face = 0;
		int faceX = 0;
		int talkOffX = -300;
		int talkOffY = 120;
		// srcCid comes from the thingData just set by either branch above.
		Dictionary<string, object> jsonObject = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson (configName), thingData.srcCid) as Dictionary<string, object>;
		if (jsonObject != null) {
			face = JsonUtil.getInt (jsonObject, "face");
			faceX = JsonUtil.getInt (jsonObject, "faceX");
			talkOffX = JsonUtil.getInt (jsonObject, "talkOffset");
			talkOffY = JsonUtil.getInt (jsonObject, "talkOffsetY");
			if (talkOffX == 0)
				talkOffX = -300;
			if (talkOffY == 0)
				talkOffY = 120;
		}
		Transform transform = taskModelCamera.transform;
		transform.parent = parent;
		transform.localScale = Vector3.one * 2;
		transform.localPosition = new Vector3 (talkOffX, talkOffY, -100);
		transform.localEulerAngles = new Vector3 (faceX, face, 0);
	}

	/// <summary>
	/// Undoes ShowNpcModel: destroys the NPC model, restores the tracker model if the texture shows
	/// it or destroys a model made only for the NPC view, then parks the camera back at its
	/// off-screen spot.
	/// </summary>
	public void DestoryNpcModel ()
	{
		if (npcModel != null) {
			GameObject.Destroy (npcModel);
			npcModel = null;
		}

		if (texture.gameObject.activeSelf) {
			if (taskModel != null) {
				taskModel.SetActive (true);
				taskModel.animation.Play ("wait");
			}
		} else {
			if (taskModel != null) {
				GameObject.Destroy (taskModel);
				taskModel = null;
			}
		}
		taskModelCamera.transform.parent = thingTran;
		taskModelCamera.transform.position = new Vector3 (1000, 1000, 1000);
		taskModelCamera.transform.localScale = Vector3.one;
		taskModelCamera.transform.localEulerAngles = Vector3.zero;
	}
}
