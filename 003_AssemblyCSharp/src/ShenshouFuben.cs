/*
 * Two scene helpers for an instanced dungeon. SpiritBeastInfoPanel shows the dungeon's countdown
 * and the current beast's timer. It moves wave by wave: each server wave swaps the scene effect
 * and can send an auto-playing player to a fixed point. Once a second, onFresh ticks the countdown
 * and makes the beast say a random line about every 15 seconds. TaiXuFubenEffect plays a cutscene
 * with main UI and map hidden, run by frame timers and chained asset loads. dispose undoes every
 * change, and so do the skip button, the end of the second drama and any load error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SpiritBeastInfoPanel : MonoBehaviour
{
	public static SpiritBeastInfoPanel instance;
	private UILabel lblName;
	private UILabel lblLeftTime;
	private UILabel lblLeftTime2;
	int lastBo=-1;
	/// <summary>
	/// Random lines for the beast's speech bubble, split on commas from one localized string.
	/// </summary>
	private string[] speaks;
	private GameObject speakObj;
	int beastLeftTime = 0;
	int lastSpeak = 0;
	/// <summary>
	/// Runs when Unity creates the component, so the static instance is set before Start builds the
	/// widgets.
	/// </summary>
	public SpiritBeastInfoPanel()
	{
		speaks = LanUtil.getValue ("102644").Split(new char[]{','});
		instance = this;
	}

	int index;
	ThingPlayer currentBeast;
	/// <summary>
	/// Destinations used by go, indexed by wave minus 2: wave 2 uses the first point and wave 5 the
	/// last.
	/// </summary>
	List<Vector2> hookPoint = new List<Vector2>(new Vector2[]{new Vector2(5380,2202),new Vector2(3528,1091),new Vector2(5730,547) ,new Vector2(7410,547)});
	void Start ()
	{
		UISprite bg = UICreate.createUISprite(this.gameObject,"task_bg", -6 ,48 ,null,null,0);
		bg.SetDimensions(200f,276f,1f);
		bg.depth = -1;
		UISprite bg2 = UICreate.createUISprite(this.gameObject,"titleBg2", -1 ,158 ,null,null,0);
		bg2.SetDimensions(216,31);
		lblName = UICreate.createLabel(this.gameObject,"", 0, 0, 100, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3(0, 158, 0);
		lblName.text =JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), PlayerData.getInstance ().data.sceneId+".name");
		lblLeftTime = UICreate.createLabel(this.gameObject, LanUtil.getValue("102303"), -81, 80, 100, 30, 20);
		lblLeftTime.color = new Color(49.0f/255.0f, 221.0f/255.0f, 101.0f/255.0f);
		lblLeftTime2 = UICreate.createLabel(this.gameObject, "", -81, 35, 100, 30, 20);
		UICreate.createLabel(this.gameObject, LanUtil.getValue("102642"), -81, -18, 100, 30, 20).color = new Color(49.0f/255.0f, 221.0f/255.0f, 101.0f/255.0f);
	}
	int leftCount;
	/// <summary>
	/// Starts the countdown from the server's seconds left and applies the current wave. The timer
	/// is registered only when time remains, so a zero value never ticks into negatives.
	/// </summary>
	public void setData(Proto50400903 data)
	{
		leftCount = data.left_sec;
		lastSpeak = leftCount;
		if (leftCount>0)
			TimeManager.add(onFresh);
		OperateAlert.getInstance().show(LanUtil.getValue("102643"));
		updateBo(data.current_wave);
	}

	/// <summary>
	/// Does nothing until beastCount has found a beast with a live body. The bubble is built once
	/// under the beast's name label. Later calls change only the label's text, which sits at child
	/// index 1 because the sprite was added first. speakOver removes the bubble after 3 seconds, so
	/// the next call builds it again.
	/// </summary>
	void speak()
	{
		if(currentBeast==null||currentBeast.self==null)
			return;
		lastSpeak = leftCount;
		if(speakObj == null){
			speakObj = UICreate.createGameObject(currentBeast.self.transform.Find("root/name/Label").gameObject, 50, -222, 0);
			speakObj.AddComponent<UIPanel>().depth = 2;
			UISprite mUI = UICreate.createUISprite(speakObj ,"chat_roleFunc_bg", 50, 280,null,null,0);
			mUI.transform.localScale=new Vector3(1,-1,1);
			mUI.SetDimensions(260, 75);
			UILabel lblName = UICreate.createNormalLabel(speakObj,string.Format("[000000]{0}[-]", speaks[UnityEngine.Random.Range(0,speaks.Length)]), -70, 295, 250, 50, 20, (int)UILabel.Alignment.Left);
			lblName.depth = 3;
		}else{
			speakObj.transform.GetChild(1).GetComponent<UILabel>().text = string.Format("[000000]{0}[-]", speaks[UnityEngine.Random.Range(0,speaks.Length)]);
		}
		Invoke("speakOver",3);
	}
	
	void speakOver()
	{
		if(speakObj!=null)
			Destroy(speakObj);
	}

	/// <summary>
	/// Formats left as minutes and zero-padded seconds, so 125 becomes "2:05". That text goes on
	/// the side label and in red under the beast's own name. At zero an alert names the beast's
	/// config entry.
	/// </summary>
	public void beastCount(long id,int cid,int left) //剩余时间	
	{
		beastLeftTime = left;
		string s=(left/60)+":"+((left%60) > 9 ? (left%60)+"":"0"+(left%60));
		if(lblLeftTime2!=null)
			lblLeftTime2.text = string.Format(LanUtil.getValue("102645"), JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), cid+".name"),s);
		if(left==0)
			OperateAlert.getInstance().show(string.Format(LanUtil.getValue("102646"), JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), cid+".name")));
		currentBeast = ThingUtil.getThingById (id);
		if(currentBeast!=null)
			currentBeast.updateDisplayName (currentBeast.data.nickname+"\n[ff0000]"+s+"[-]");
	}

	/// <summary>
	/// Wave 0 is ignored. Only a wave higher than any seen so far resets the speech clock and
	/// switches the map data. If a beast timer was still running, it is cleared and its end is
	/// announced.
	/// </summary>
	public void updateBo(int wave)
	{
		if(wave==0)
			return;
		if(wave > lastBo)
		{
			lastSpeak = leftCount;
			lastBo = wave;
			FuBenUtil.getInstance().changeMpt(PlayerData.getInstance ().data.sceneId, wave);
			if(beastLeftTime>0)
			{
				beastLeftTime = 0;
				if(this.currentBeast!=null)
					OperateAlert.getInstance().show(string.Format(LanUtil.getValue("102647"), this.currentBeast.data.nickname));
			}
		}
		List<object> effects = MapUtil.getEffects (PlayerData.getInstance ().data.sceneId) as List<object>;	
		// Worked example: wave 3 gives index 1, so go heads to (3528,1091). Wave 1 gives -1, which
		// go rejects.
		index = wave - 2;
		if(GlobalVar.hooking)
			Invoke("go",5);
		// Past the last configured effect, the only step is to remove the previous wave's effect
		// object.
		if(wave > effects.Count)
		{
			ThingUtil.removeThing (100 + wave-2);
			return;
		}
		// Effect ids are 100 plus the zero-based wave index, so wave 2 reads effects[1] and
		// creates id 101.
		Dictionary<string, object> effectdata = effects[wave-1] as Dictionary<string, object>;
		ScData data = new ScData ();
		data.roleId = wave-1+100;
		data.kind = AnKind.EFFECT;
		data.category = "sceneEffect";
		data.srcCid = effectdata["src"].ToString();
		data.px = int.Parse(effectdata["px"].ToString());
		data.py = int.Parse(effectdata["py"].ToString());
		data.scale = new Vector3(1,1,float.Parse(effectdata["scale"].ToString()));
		string[] rotationList = effectdata["rotation"].ToString().Split(new char[]{','});
		data.rotation = new Vector3(int.Parse(rotationList[0]),int.Parse(rotationList[1]),int.Parse(rotationList[2]));
		ThingUtil.addEffect (data);
		// Removes id 100+lastBo-2, the effect from the wave before lastBo, both now and again
		// after 2 seconds.
		removeEffect();
		Invoke("removeEffect",2);
	}
	void removeEffect()
	{
		ThingPlayer hook = ThingUtil.getThingById (100+lastBo-2);
		if(hook!=null)
			ThingUtil.removeThing(hook.data.roleId);
	}
	void go()
	{
		if (index < hookPoint.Count && index>=0)
			GlobalVar.player.moveToObject(hookPoint[index],RolePlayer.SCENE);
	}
	/// <summary>
	/// startTimer and stopTimer pause and resume the countdown without changing leftCount.
	/// </summary>
	public void stopTimer()
	{
		TimeManager.remove(onFresh);
	}
	
	public void startTimer()
	{
		if(leftCount>0)
			TimeManager.add(onFresh);
	}
	
	/// <summary>
	/// Runs once per TimeManager tick. Seconds under 10 get a leading zero, so 65 shows as "1:05".
	/// A speech fires once more than 15 ticks pass since lastSpeak, and speak, setData and new
	/// waves each reset that mark.
	/// </summary>
	void onFresh()
	{
		leftCount--;
		if(lblLeftTime==null)
			return;
		if(leftCount%60<10)
			lblLeftTime.text =LanUtil.getValue("102303") +  string.Format("{0}:{1}",leftCount/60 , "0" + leftCount%60);
		else
			lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0}:{1}",leftCount/60 , leftCount%60);
		if(leftCount<=0)
			TimeManager.remove(onFresh);
		if(lastSpeak - leftCount > 15 )
			speak();
	}
	
	/// <summary>
	/// Unregisters the tick so TimeManager never calls into a destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		instance = null;
		TimeManager.remove(onFresh);
	}
}
public class TaiXuFubenEffect
{
	/// <summary>
	/// Stands for the four monster slots. loadCompleted3 reads its count to choose a slot, then
	/// shrinks it to no fewer than one entry.
	/// </summary>
	List<string> list =new List<string>{"500000011","500000011","500000011","500000011"};
	List<GameObject> monsterList = new List<GameObject>();
	List<GameObject> roleList = new List<GameObject>();
	ModelPlayer model;
	GameObject effect;
	GameObject ui;
	GameObject map;
	Button overBtn;
	string currentName;
	Dictionary<int, TitleVo> titleList;
	bool isMusic;
	bool isDispose = false;
	
	/// <summary>
	/// Saves the title list, hides the main UI and map, then starts two frame pollers that each
	/// remove themselves once their condition holds.
	/// </summary>
	public void start()
	{
		titleList = PlayerData.getInstance().data.titleList;
		ui = DataUtils.getMainUIGo;
		ui.SetActive (false);
		map = DataUtils.getMapGo;
		map.gameObject.SetActive (false);
		FrameTimerManager.getInstance ().add(2,0,check);
		FrameTimerManager.getInstance ().add(10,0,check2);
		
	}

	/// <summary>
	/// Loads the cutscene bundle only after the loading screen has closed.
	/// </summary>
	void check()
	{
		if(!LoadingScreen.isShow)
		{
			FrameTimerManager.getInstance ().remove(check);
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("SHTX","effects"),loadCompleted2, null,onError);
		}
	}

	/// <summary>
	/// Waits until the cutscene music is actually playing before lowering its volume.
	/// </summary>
	void check2()
	{
		if(AudioManager.isPlaying("yindao_swtx"))
		{
			FrameTimerManager.getInstance ().remove(check2);
			AudioManager.GetAudioItem("yindao_swtx").volume = 0.2f;
		}
	}
	
	/// <summary>
	/// Chained loader. The NPC model loads first, is put in its idle action, then requests the
	/// scene effect into this same callback. That second object is scaled by 100. If the cutscene
	/// was already disposed, the bundle is only released.
	/// </summary>
	void loadCompleted1(LoadParam param)
	{
		if(isDispose){LoadManager.getInstance ().removeResource(param.url);return;}
				GameObject model =GameObject.Instantiate(param.assetbundle.Load(currentName,typeof(GameObject))) as GameObject;
				model.transform.parent = effect.transform.Find("camMotionGRP/chaGRP01");
				model.transform.localScale = Vector3.one;
				model.transform.localPosition = Vector3.zero;
				model.transform.localRotation = new Quaternion(0,0,0,0);
		LoadManager.getInstance ().removeResource(param.url);
		if(currentName=="801010010")
		{

			model.GetComponent<Animator> ().SetInteger ("action", 0);
			currentName = "502050022";
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (currentName, "sceneEffect"),loadCompleted1,null,onError);
		}
		else
		{
			model.transform.localScale = Vector3.one * 100;
			currentName = list[0];
		}

	}

	void loadCompleted2(LoadParam param)
	{
		effect = GameObject.Instantiate(param.assetbundle.Load("SHTX")) as GameObject;
		effect.name = "dramaEffect";
		effect.transform.parent = null;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0f,0f,0f);
		EffectUitl.resetShader(effect.transform);
		LoadManager.getInstance ().removeResource(param.url);
		// Strips the AudioListener from the cutscene's own camera, since Unity expects only one
		// active listener in a scene.
		AudioListener audio =effect.transform.FindChild("cam/camera1/Main Camera").GetComponent<AudioListener>();
		if(audio != null)
		{
			UnityEngine.Object.Destroy(audio);
		}
		
		GameObject root =   DataUtils.getUIRootCamera.transform.Find("Anchor").gameObject;
		Vector3 pos = MainPanel.topRight.transform.localPosition;
		
		// The skip button stays hidden until delayShow runs 100 frames later.
		overBtn = UICreate.createButton(root.transform.parent.gameObject,"",(int)pos.x - 100,(int)pos.y - 100, 125, 60, 24);
		overBtn.name = "over";
		overBtn.setDepth (5);
		overBtn.onClick = dispose;			
		overBtn.atlas = MyUISettings.atlas2;
		overBtn.styleName = "skipButton";
		overBtn.setSize(72,72);
		overBtn.gameObject.SetActive(false);

		currentName = "801010010";
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (currentName, "npc"),loadCompleted1,null,onError);

		// Frame schedule from this point: monsters start loading at 105 and switch to action 1 at
		// 200. The two players load at 288 and 300 and are animated at 360.
		FrameTimerManager.getInstance ().add (105, 1, loadMonster0);
		FrameTimerManager.getInstance ().add (200, 1, monsterAction);
		FrameTimerManager.getInstance ().add (288, 1, LoadPlayer1);
		FrameTimerManager.getInstance ().add (300, 1, LoadPlayer2);
		FrameTimerManager.getInstance ().add (360, 1, roleAction);

		// Music is turned off for the cutscene, and dispose later restores the saved value.
		isMusic = SettingData.getInstance().VoData.IsMusic;
		SettingData.getInstance().VoData.IsMusic = false;
		SettingUtil.rSetting();
		AudioManager.playBeginMusic ("yindao_swtx",AudioUtil.LEVEL_EVENT);
		DramaPopup.play ("10003");
		DramaPopup.instance.onPlayEnd = onPlayEnd;
		FrameTimerManager.getInstance().add (100, 1, delayShow );
	}

	void delayShow()
	{
		overBtn.gameObject.SetActive(true);
	}

	void loadCompleted3(LoadParam param)
	{
		if(isDispose)return;
		GameObject model =GameObject.Instantiate(param.assetbundle.Load("500000011",typeof(GameObject))) as GameObject;
		// Slot path comes from the list count at completion time. With 4 entries the model goes to
		// chaGRP02/chaIN01, then chaGRP03/chaIN02, chaGRP04/chaIN03, and chaGRP05/chaIN04 once the
		// count stays at 1.
		model.transform.parent = effect.transform.Find("camMotionGRP/chaGRP0"+(6 - list.Count)+"/chaIN0"+(5 - list.Count));
		model.transform.localScale = Vector3.one;
		model.transform.localPosition = Vector3.zero;
		model.transform.eulerAngles = Vector3.zero;
		model.transform.localRotation = new Quaternion(0,0,0,0);
		model.GetComponent<Animator> ().SetInteger ("action", 0);
		if(list.Count>1)
		{
			list.RemoveAt(0);
		}
		monsterList.Add(model);

	}

	void loadMonster0()
	{
		// Integer division gives a 12-frame interval, repeated 4 times, one load per monster slot.
		FrameTimerManager.getInstance ().add (200/16, 4, loadMonster);
	}

	void loadMonster()
	{
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("500000011", "monster"),loadCompleted3,null,onError);
	}

	void roleAction()
	{
		// Player bodies that finish loading after frame 360 are not told to run action 1.
		if (roleList.Count == 0)
			return;
		roleList [0].transform.GetChild(0).GetComponent<Animator> ().SetInteger ("action", 1);
		if (roleList.Count > 1)
						roleList [1].transform.GetChild(0).GetComponent<Animator> ().SetInteger ("action", 1);
	}

	/// <summary>
	/// Only monsters already loaded at this point get action 1. Clearing the list means later
	/// arrivals are not touched by this method.
	/// </summary>
	void monsterAction()
	{
		for(int i=0;i<monsterList.Count;i++)
		monsterList [i].GetComponent<Animator> ().SetInteger ("action", 1);
		monsterList.Clear ();
	}

	void LoadPlayer1()
	{	
		UsData data = new UsData ();
		data.career = 1;
		data.srcCid = "u1";
		data.category = "roles";
		NewBieUtil.isIngoreName = true;
		model = new ModelPlayer ();
		if(data.career == 1)
			model.init (effect.transform.Find("camMotionGRP/chaGRP01/character01/chaIN_nan").gameObject, Vector3.zero, Vector3.zero, data,() => loadBodyComplete(model),1.5f);
		else
			model.init (effect.transform.Find("camMotionGRP/chaGRP01/character02/chaIN_nv").gameObject, Vector3.zero, Vector3.zero, data,() => loadBodyComplete(model),1.5f);
		// Replaces the empty end handler from loadCompleted2, so finishing this second drama
		// disposes the whole cutscene.
		DramaPopup.play ("10004");
		DramaPopup.instance.onPlayEnd = dispose;
	}

	void onPlayEnd(GameObject g)
	{

	}

	void LoadPlayer2()
	{	
		UsData data = new UsData ();
		data.career = 3;
		data.srcCid = "u3";
		data.category = "roles";
		NewBieUtil.isIngoreName = true;
		ModelPlayer model2 = new ModelPlayer ();
		data.titleList = new Dictionary<int, TitleVo>();
		if(data.career == 1)
			model2.init (effect.transform.Find("camMotionGRP/chaGRP01/character01/chaIN_nan").gameObject, Vector3.zero, Vector3.zero, data,() => loadBodyComplete(model2),1.5f);
		else
			model2.init (effect.transform.Find("camMotionGRP/chaGRP01/character02/chaIN_nv").gameObject, Vector3.zero, Vector3.zero, data,() => loadBodyComplete(model2),1.5f);
	}

	void loadBodyComplete(ModelPlayer m)
	{
		m.setAction (0);
		m.Avatar.transform.localRotation = new Quaternion(0, 0, 0, 0);
		roleList.Add (m.Avatar);
		// This restores the player's title list saved in start().
		PlayerData.getInstance().data.titleList = titleList;
	}

	/// <summary>
	/// Any failed load ends the cutscene through the same cleanup as the skip button.
	/// </summary>
	void onError(LoadRequest request)
	{
		dispose(null);
	}

	/// <summary>
	/// The isDispose flag makes repeat calls harmless and also stops later load callbacks from
	/// building models. Besides restoring UI, map, music and movement, it notifies that the dungeon
	/// should start. It also cancels every pending scheduled step so none runs on the destroyed
	/// effect.
	/// </summary>
	public void dispose(GameObject g)
	{
		if(isDispose)return;
		isDispose = true;
		if(overBtn!=null)
			UnityEngine.Object.Destroy(overBtn.gameObject);
		if(effect != null)
		{
			UnityEngine.Object.Destroy(effect);
		}

		AudioManager.stop ("yindao_swtx");
		ui.SetActive (true);
		map.gameObject.SetActive (true);
		NewBieUtil.isIngoreName = false;
		FuBenUtil.dramaEffect = null;
		DramaControl.instance.canMove = true;
		SettingData.getInstance().VoData.IsMusic = isMusic;
		SettingUtil.rSetting();
		if(NpcTalkPopup.instance!=null)
			NpcTalkPopup.instance.destroy ();
		AppFacade.getInstance ().SendNotification ("sStartFuben");
		FrameTimerManager.getInstance ().remove (loadMonster0);
		FrameTimerManager.getInstance ().remove (monsterAction);
		FrameTimerManager.getInstance ().remove (LoadPlayer1);
		FrameTimerManager.getInstance ().remove (LoadPlayer2);
		FrameTimerManager.getInstance ().remove (roleAction);
		FrameTimerManager.getInstance ().remove (loadMonster);
		FrameTimerManager.getInstance ().remove (delayShow);



	}
}
