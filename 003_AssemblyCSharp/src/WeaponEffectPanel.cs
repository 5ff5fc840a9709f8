/*
 * Plays a scripted effect sequence around the player, then uses an item. Start loads three effect
 * bundles, lays a half-transparent mask over the player, stops movement and hides the main panels.
 * Once the clothing effect loads, it is shown on the player, and 6 s later generateEffect starts
 * running every 0.5 s. The first tick takes the clothing off, and seven ticks each place one ball
 * effect from pointList. The eighth tick stops the repeat and schedules showEffect and then
 * onOver, which restores movement and panels, destroys the scene objects, puts the clothing back
 * and uses data through PackUtil.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class WeaponEffectPanel : MonoBehaviour
{
	private UISprite bg;
	private UISprite mask;
	public ToolVO data;
	private GameObject container;
	private Object power;
	private Object ballAni;
	private Object cloth;
	private GameObject effect;
	/// <summary>
	/// Each entry is an x,y,z position followed by an x,y,z rotation for one ball effect, in tick
	/// order; positions are offset by the player's position minus (2104, 1703, 200).
	/// </summary>
	private List<string> pointList = new List<string>(){
		"1329,2585,200,-1,8,-36",
		"3216,1119,200,-1,2,167",
		"952,1166,237,0,0,35",
		"1639,495,237,0,0,80",
		"1745,2702,200,-5,45,-51",
		"2389,2809,200,-1,4,-90",
		"2020,335,200,2,-11,100"
	};

	/// <summary>
	/// Ticks of generateEffect so far.
	/// </summary>
	private int count = 0;
	private EquipVO clothVO;
	private EquipVO weaponVO;
	/// <summary>
	/// False until changeCloth has removed the clothing; its second call puts it back.
	/// </summary>
	private bool isChange = false;

	void Start()
	{
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("bodyPower", "effects"), loadBodyComplete);
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("dragonBallAni", "effects"), loadBodyComplete);
		if (PlayerData.getInstance ().data.gender == 1)
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nan_YF_HD", "effects"), loadBodyComplete);
		else
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nv_YF_HD", "effects"), loadBodyComplete);

		// A 2000 by 2000 black sprite at half alpha, centred on the player and given its own
		// UIPanel.
		mask = UICreate.createUISprite (DataUtils.getThingGo, "black_bg");
		mask.gameObject.AddComponent<UIPanel> ();
		mask.transform.localPosition = GlobalVar.player.avatar.transform.localPosition;
		mask.SetDimensions (2000, 2000);
		mask.alpha = 0.5f;

		container = UICreate.createGameObject (DataUtils.getThingGo);
		DramaControl.getInstance ().canMove = false;
		AppFacade.getInstance ().SendNotification ("hideAllMainPanel", 2);
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("LoginGiftWindow", -1, 0));
		// filterList holds only the player's roleId until onOver sets it to null.
		ThingUtil.filterList = new ArrayList ();
		ThingUtil.filterList.Add (GlobalVar.player.data.roleId);
	}

	private void loadBodyComplete (LoadParam param)
	{
		// All three loads share this callback, so the bundle is told apart by its url; only the
		// clothing bundle, whose url contains "YF", starts the sequence and is released here.
		if (param.url.IndexOf ("bodyPower") > 0) {
			power = param.assetbundle.Load ("bodyPower", typeof(GameObject));
		} else if (param.url.IndexOf ("dragonBallAni") > 0) {
			ballAni = param.assetbundle.Load ("dragonBallAni", typeof(GameObject));
		} else {
			if (param.url.IndexOf ("nan_YF_HD") > 0) {
				cloth = param.assetbundle.Load ("nan_YF_HD", typeof(GameObject));
			}
			if (param.url.IndexOf ("nv_YF_HD") > 0) {
				cloth = param.assetbundle.Load ("nv_YF_HD", typeof(GameObject));
			}
			if (param.url.IndexOf ("YF") > 0) {
				effect = Object.Instantiate (cloth) as GameObject;
				effect.transform.parent = container.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.Rotate (new Vector3 (0, 0, 180));
				effect.transform.localPosition = GlobalVar.player.avatar.transform.localPosition;
				EffectUitl.resetShader (effect.transform);
				// ballAni and power must have finished loading by the time generateEffect and
				// showEffect instantiate them.
				InvokeRepeating ("generateEffect", 6f, 0.5f);
			}
			LoadManager.getInstance().removeResource (param.url);
		}
	}

	//放置气功
	private void generateEffect ()
	{
		count++;
		// Tick 1 replaces the clothing effect: it is destroyed, the container is moved to z 500
		// and the clothing is taken off.
		if (count == 1) {
			Destroy (effect);
			container.transform.localPosition = new Vector3 (0, 0, 500);
			changeCloth ();
		}
		// Ticks 1 to 7 each use pointList[count - 1]; tick 8 cancels all repeats and shows the
		// final effect 3 s later.
		if (count > 7) {
			CancelInvoke ();
			Invoke ("showEffect", 3f);
		} else {
			Vector3 pos = GlobalVar.player.avatar.transform.localPosition - new Vector3 (2104, 1703, 200);
			string[] arr = pointList [count - 1].Split (',');
			effect = Object.Instantiate (ballAni) as GameObject;
			effect.transform.parent = container.transform;
			effect.transform.localScale = Vector3.one;
			effect.transform.eulerAngles = Vector3.zero;
			effect.transform.Rotate (new Vector3 (int.Parse (arr [3]), int.Parse (arr [4]), int.Parse (arr [5])));
			effect.transform.localPosition = new Vector3 (int.Parse (arr [0]), int.Parse (arr [1]), int.Parse (arr [2])) + pos;
			EffectUitl.resetShader (effect.transform);
		}
	}

	private void showEffect ()
	{
		effect = Object.Instantiate (power) as GameObject;
		effect.transform.parent = container.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.eulerAngles = Vector3.zero;
		effect.transform.rotation = GlobalVar.player.avatar.transform.rotation;
		effect.transform.localPosition = GlobalVar.player.avatar.transform.localPosition;
		EffectUitl.resetShader (effect.transform);
		Invoke ("onOver", 1.5f);
	}

	private void onOver ()
	{
		DramaControl.getInstance ().canMove = true;
		AppFacade.getInstance ().SendNotification ("hideAllMainPanel", 1);
		ThingUtil.filterList = null;

		Object.Destroy (mask);
		Object.Destroy (container);

		// This second call of changeCloth puts the saved clothing back into equipList, or removes
		// the slot if none was worn.
		changeCloth ();

		PackUtil.getInstance ().useThing (data);
	}

	//换装备
	private void changeCloth(){
		// The first call records the id worn in the item's part in NewBieUtil.equipOffId, then
		// removes and stores the worn clothing and refreshes the player's body.
		if (!isChange) {
			int part = ToolUtil.getEquipsPart (data.id);
			if (PlayerData.getInstance ().data.equipList.ContainsKey (part)) {
				NewBieUtil.equipOffId = PlayerData.getInstance ().data.equipList [part].id;
			}
			if (PlayerData.getInstance ().data.equipList.ContainsKey (ToolUtil.PART_CLOTH)) {
				clothVO = PlayerData.getInstance ().data.equipList [ToolUtil.PART_CLOTH];
				PlayerData.getInstance ().data.equipList.Remove (ToolUtil.PART_CLOTH);
				GlobalVar.player.changeBody ();
			}
			isChange = true;
		} else {
			if (clothVO == null)
				PlayerData.getInstance ().data.equipList.Remove (ToolUtil.PART_CLOTH);
			else
				PlayerData.getInstance ().data.equipList [ToolUtil.PART_CLOTH] = clothVO;
		}
	}
}
