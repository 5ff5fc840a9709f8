/*
 * Shows the model for the selected ranking entry: either a player character with an optional
 * strengthening ring effect, or a mount or pet loaded from an asset bundle. For a mount or pet,
 * setMountOrPetModel clears what is shown, works out the model id and starts an async load.
 * loadMountComplete then creates and places the model and asks loadEffect to load each effect
 * attached to it. loadEffectComplete parents each loaded effect to a named bone. The request and
 * its callbacks share currentModelCid, so a newer request overwrites the id that pending callbacks
 * read. The static instance is set in Awake and lets list cells hide the model.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
/// <summary>
/// 排行榜模型展示
/// </summary>
public class RankModelPanel : MonoBehaviour {
	private UsData modelData;
	private GameObject mountOrPetGo;
	private GameObject content;
	private UIEffect intensifyRing;
	/// <summary>
	/// Set in Awake and used by RankingListCell to hide the model when another player's info window
	/// opens.
	/// </summary>
	public static RankModelPanel instance;
	private bool IsPet;
	/// <summary>
	/// Attachment entries read from config; each is a list of the form [pointName, effectId].
	/// </summary>
	private List<object> mountEffect;
	private RotationPlayer playerModel = null;
	/// <summary>
	/// Model id shared between the load request and its callbacks; it names both the bundle asset
	/// and the config keys.
	/// </summary>
	private string currentModelCid = "";
	public RankModelPanel () {
	}
	private void Awake(){
		instance = this;
	}
	/// <summary>
	/// Clears everything shown, then builds the character from showData and, when its total
	/// strengthening level is above zero, the matching ring effect.
	/// </summary>
	public void setPeopleModel(UsData showData){
		disposeAll();
		content = UICreate.createGameObject(base.gameObject ,0 ,0 ,0);
		content.name = "guys";
		content.transform.localPosition = new Vector3 (196 ,-270 ,0);
		modelData = showData;
		modelData.IsUI = true;
		playerModel = new RotationPlayer(base.gameObject ,"" ,modelData ,null ,null);
		// Career 3 sits 10 units lower (y -452 instead of -442).
		playerModel.setLocation(256 ,modelData.career == 3 ? -452 : -442 ,-250);
		if(intensifyRing != null){
			Destroy(intensifyRing.gameObject);
			intensifyRing = null;
		}
		// For example, a level of 3 gives "GUI_guanghuan3"; the ring is skipped when a child with
		// that name already exists under "root/".
		string ringName = "GUI_guanghuan" + modelData.allIntensifyLvl;
		if(modelData.allIntensifyLvl > 0 && base.transform.FindChild("root/" + ringName) == null){
			intensifyRing = UICreate.createEffect(base.gameObject ,UrlManager.ModelPath(ringName ,"effects") ,255 ,-440 ,-200 ,null);
		}
	}
	public void setMountOrPetModel(string type ,string cid){
		// The visibility call comes before disposal, so an empty request shows and a non-empty one
		// hides whatever disposeAll leaves.
		bool isEmpty = string.IsNullOrEmpty(type) || string.IsNullOrEmpty(cid);
		SetModelVisible(isEmpty);
		disposeAll();
		if(isEmpty)return;
		string modelCid = cid;
		// Ids starting with "7" are mapped to a model id through the pet config's modelID entry;
		// other ids are used as they are.
		if(cid.StartsWith("7"))
			modelCid = JsonUtil.getString(MountEvolutionConfig.getPetConfig() ,cid + ".modelID");
		currentModelCid = modelCid;
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(modelCid ,type) ,loadMountComplete ,null ,null ,null ,2);
	}
	/// <summary>
	/// Runs when the bundle has loaded; creates the asset named by currentModelCid, replacing any
	/// earlier instance, and shows an alert if it cannot be created.
	/// </summary>
	private void loadMountComplete(LoadParam param){
		UnityEngine.Object asset = param.assetbundle.Load(currentModelCid ,typeof(GameObject));
		if(mountOrPetGo != null)
			Destroy(mountOrPetGo);
		mountOrPetGo = Instantiate(asset) as GameObject;
		if(mountOrPetGo == null){
			OperateAlert.getInstance().show(LanUtil.getValue("100386"));
			return;
		}
		mountOrPetGo.transform.parent = base.gameObject.transform;
		float angleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".angleX");
		float angleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".angleY");
		float angleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".angleZ");
		float scaleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".scaleX");
		float scaleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".scaleY");
		float scaleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig() ,currentModelCid + ".scaleZ");
		IsPet = false;
		// All three config scales being zero marks a pet; pets get fixed transforms per id, and an
		// id not in the switch keeps its default transform apart from its parent.
		if(scaleX == 0 && scaleY == 0 && scaleZ == 0){
			//宠物
			IsPet = true;
			switch(currentModelCid){
				case "70000003":
					mountOrPetGo.transform.localScale = new Vector3 (1.3f ,1.3f ,1.3f);
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.eulerAngles = new Vector3 (0 ,-180 ,0);
					break;
				case "70000005":
					mountOrPetGo.transform.localScale = new Vector3 (1.2f ,1.2f ,1.2f);
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.eulerAngles = new Vector3 (0 ,180 ,0);
					break;
				case "70000004":
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.localEulerAngles = new Vector3 (0 ,-180 ,0);
					mountOrPetGo.transform.localScale = new Vector3 (1.2f ,1.2f ,1.2f);
					break;
				case "70000002":
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.localScale = new Vector3 (1.6f ,1.6f ,1.6f);
					mountOrPetGo.transform.eulerAngles = new Vector3 (0 ,150 ,0);
					break;
				case "70000001":
					mountOrPetGo.transform.localScale = new Vector3 (1.5f ,1.5f ,1.5f);
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.eulerAngles = new Vector3 (0 ,120 ,0);
					break;
				case "70000006":
					mountOrPetGo.transform.localScale = new Vector3 (1.5f ,1.5f ,1.5f);
					mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
					mountOrPetGo.transform.eulerAngles = new Vector3 (10 ,180 ,0);
					break;
			}
		}else{
			//坐骑
			mountOrPetGo.transform.localScale = new Vector3 (scaleX ,scaleY ,scaleZ);
			mountOrPetGo.transform.localPosition = new Vector3 (260 ,-445 ,-500);
			mountOrPetGo.transform.eulerAngles = new Vector3 (angleX ,angleY ,angleZ);
		}
		EffectUitl.resetShader(mountOrPetGo.transform);
		// The bundle is removed once the instance exists; loaded effects come from separate
		// bundles.
		LoadManager.getInstance().removeResource(param.url);
		// Pets read attachment points from the pet config and mounts from the mount config, both
		// keyed by the model id.
		if(IsPet){
			mountEffect = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig() ,currentModelCid + ".petPoint") as List<object>;
		}else{
			mountEffect = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig() ,currentModelCid + ".mountPoint") as List<object>;
		}
		loadEffect(IsPet);
	}
	/// <summary>
	/// Requests one bundle per attachment entry whose effect id is not empty. A pet id "12" gives
	/// "GUI_12" and a mount id gives "GUI_ZQ_12". The name and point travel as customParam to
	/// loadEffectComplete.
	/// </summary>
	private void loadEffect(bool pet){
		if(mountEffect == null)return;
		int count = mountEffect.Count;
		for(int i = 0 ; i < count ; i++){
			List<object> pointInfo = mountEffect[i] as List<object>;
			string effectId = pointInfo[1].ToString();
			if(effectId != ""){
				Dictionary<string ,string> effectParam = new Dictionary<string ,string>();
				if(pet)
					effectParam["effectName"] = "GUI_" + effectId;
				else
					effectParam["effectName"] = string.Format("GUI_ZQ_{0}" ,effectId);
				effectParam["effectPoint"] = pointInfo[0].ToString();
				string url = UrlManager.ModelPath(effectParam["effectName"] ,"mounts/effects");
				LoadManager.getInstance().LoadSceneUnity3d(url ,loadEffectComplete ,effectParam ,null ,null ,2);
			}
		}
	}
	private void loadEffectComplete(LoadParam param){
		Dictionary<string ,string> effectParam = param.customParam as Dictionary<string ,string>;
		string effectPoint = effectParam["effectPoint"];
		string effectName = effectParam["effectName"];
		// The model may have been destroyed or replaced while the effect was loading.
		if(mountOrPetGo == null)return;
		// Pets keep bones under "root/root_renwu/" and mounts under "root_renwu/". The point name
		// "rootLayer" overrides this and attaches to "root/". Effects whose point is not found are
		// dropped.
		Transform parentPoint = IsPet ? mountOrPetGo.transform.FindChild("root/root_renwu/" + effectPoint) : mountOrPetGo.transform.FindChild("root_renwu/" + effectPoint);
		if(effectPoint == "rootLayer"){
			parentPoint = mountOrPetGo.transform.FindChild("root/");
		}
		if(parentPoint == null)return;
		GameObject effect = Instantiate(param.assetbundle.Load(effectName ,typeof(GameObject))) as GameObject;
		effect.transform.parent = parentPoint;
		// The effect is reset to its parent's origin with no rotation and unit scale, so it
		// follows the bone exactly.
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localEulerAngles = Vector3.zero;
		effect.transform.localScale = Vector3.one;
		EffectUitl.resetShader(effect.transform);
	}
	/// <summary>
	/// Moves only the depth of the mount or pet, keeps x and y, and sets the animator's "action"
	/// parameter to 0 when an Animator exists.
	/// </summary>
	public void SetModelPos_Z(int z){
		if(mountOrPetGo != null){
			mountOrPetGo.transform.localPosition = new Vector3 (mountOrPetGo.transform.localPosition.x ,mountOrPetGo.transform.localPosition.y ,z);
			if(mountOrPetGo.GetComponent<Animator>() != null)
				mountOrPetGo.GetComponent<Animator>().SetInteger("action" ,0);
		}
	}
	public void SetModelVisible(bool visible){
		if(playerModel != null && playerModel.avatar != null)
			playerModel.content.SetActive(visible);
		if(mountOrPetGo != null)
			mountOrPetGo.gameObject.SetActive(visible);
		if(intensifyRing != null)
			intensifyRing.gameObject.SetActive(visible);
	}
	/// <summary>
	/// Destroys the mount or pet, the character container, the player model and the ring; fields
	/// already null are skipped.
	/// </summary>
	public void disposeAll(){
		if(mountOrPetGo != null){
			Destroy(mountOrPetGo);
			mountOrPetGo = null;
		}
		if(content != null){
			Destroy(content);
			content = null;
		}
		if(playerModel != null){
			playerModel.destroy();
		}
		if(intensifyRing != null){
			Destroy(intensifyRing.gameObject);
			intensifyRing = null;
		}
	}
}
