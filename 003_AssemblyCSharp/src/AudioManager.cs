/*
 * Keeps a static registry of AudioItem components by key and routes all playback through it. The
 * keys are "chat", "sceneSound", a file id or URL, or a position-based name. play, playSceneSound
 * and playBeginMusic build an AudioVo and start a load; its onLoad callback finds or creates the
 * item, and readyToPlay sets the volume by priority level, fading lower-level items. init must run
 * first: it creates six level slots and starts a timer. On each tick the timer counts playing
 * items per level, clears a finished ordinary item and raises volumes again when no high-priority
 * sound plays. A private chat clip mutes everything else, and a timer unmutes them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class AudioManager
{
	/// <summary>
	/// The values are components added to the main camera or to created GameObjects; removing an
	/// entry does not by itself destroy them.
	/// </summary>
	static Dictionary<string, AudioItem> dic = new Dictionary<string, AudioItem>();
	/// <summary>
	/// The "chat" item while a private clip plays; msgHandler stops it and sets it back to null.
	/// </summary>
	static AudioItem tempAS = null;
	/// <summary>
	/// readyToPlay reads this flag to play fight sounds at the quieter UI level while a chat voice
	/// plays.
	/// </summary>
	public static bool isPlayingVioce = false;
	/// <summary>
	/// Names of the positional items made by GetSceneAudioItem, so that disposeAllSceneSound can
	/// later find and destroy their GameObjects.
	/// </summary>
	static List<string> sceneSoundList = new List<string> ();
	
	/// <summary>
	/// The last item released by the per-tick scan.
	/// </summary>
	public static AudioItem clearItem;

	/// <summary>
	/// The config entry of the latest play(id) call; each call overwrites it.
	/// </summary>
	private static Dictionary<string, object> itemSound;
	
	static int levelSoundListCount = 0; //保存优先级数组长度
	
	/// <summary>
	/// 私聊播放音频
	/// </summary>
	/// <param name="clip">Clip.</param>
	public static void play(AudioClip clip, int delaytimes){

		if(clip != null){
			//强制延迟音量恢复
			delaytimes += 3000;
			
			//先强制重置音量
			msgHandler();
			muteAllMusic();

			tempAS=GetAudioItem("chat");
			tempAS.volume = 1f;
			tempAS.clip= clip;
			
			// muteAllMusic has just muted this item too, so it is unmuted again.
			tempAS.mute=false;
			tempAS.play ();

			isPlayingVioce = true;

			// Volume is restored by msgHandler once the clip's delay plus the extra 3000 has
			// passed.
			FrameTimerManager.getTimer("playPrivateChatVideo").add (delaytimes, 1, msgHandler);
		}
	}

	
	//音频播放完成回调
	public static void msgHandler(){
		
		if(tempAS != null ){
			tempAS.Stop();
		}
		
		tempAS = null;
		
		isPlayingVioce = false;

		// This undoes the muteAllMusic call made when the chat clip started.
		playAllMusic();
		
		// The handler is removed so that it does not fire again for a clip that is already
		// finished.
		FrameTimerManager.getTimer("playPrivateChatVideo").remove (msgHandler);
	}

	//<--------------使用优先级来设置各个音频的音量
	/// <summary>
	/// 初始化
	/// </summary>
	public static void init()
	{
		// The list index is the sound level; readyToPlay and checkTopLevelSound look up slots by
		// level number.
		AudioUtil.levelSoundList.Add( 0); //1级优先
		AudioUtil.levelSoundList.Add( 0);
		AudioUtil.levelSoundList.Add( 0);
		AudioUtil.levelSoundList.Add( 0);
		AudioUtil.levelSoundList.Add( 0);
		AudioUtil.levelSoundList.Add( 0); //6级优先

		// resetAllSoundList, onFrameSound and checkTopLevelSound use this cached count, so it
		// stays 0 until init runs.
		levelSoundListCount = AudioUtil.levelSoundList.Count;

		//优先级逻辑--------------->
		FrameTimerManager.getTimer("audioManager").add (10, 0, onFrameSound); //每frame监听处理音效
	}
	
	//将音量优先级数组初始化
	private static void resetAllSoundList()
	{
		for(int i = 0; i < levelSoundListCount; i++)
		{
			AudioUtil.levelSoundList[i] = 0;
		}
	}
	
	//音效循环控制
	private static void onFrameSound() //优先级逻辑
	{
		// While everything is muted or stopped, the counts keep their values from the last tick
		// that ran.
		if(AudioUtil.isAllMute || AudioUtil.isStop) return;

		resetAllSoundList(); //先将数组reset
		
		AudioVo audiovo;
		//扫描所有音效
		foreach(string key in dic.Keys)
		{
			// A finished item other than chat or scene music is released, and the loop stops right
			// away: clearSound removes the key from dic, and the dic.Keys enumeration can't go on
			// after that. So at most one item is freed per tick.
			if(dic[key].isPlaying == false)
			{
				if(key != "chat" && key != "sceneSound"){
					clearItem = dic[key];
					clearSound(clearItem, key);
					break;
				}
			}
			else
			{
				audiovo = dic[key].data;
				
				if(audiovo != null)
				{
					// Levels at or above the slot count are not counted.
					if(dic[key].data.level < levelSoundListCount)
					{
						AudioUtil.levelSoundList[dic[key].data.level]++; //左边的list装当前每个优先级数组的实例个数
					}
				}
			}
		}
		
		//开始处理音量
		checkTopLevelSound();
	}
	
	/// <summary>
	/// 全部移除
	/// </summary>
	public static void removeAllSound(bool removeAll = false)
	{
		// The tick is removed first so that onFrameSound can't scan dic while entries are being
		// removed.
		FrameTimerManager.getTimer("audioManager").remove (onFrameSound); //先移除音频监听
		// The keys are copied because clearSound removes entries from dic.
		List<string> tempList = new List<string>();
		
		//开关一个新list用于暂时记录dic中的项
		foreach(string key in dic.Keys)
		{
			tempList.Add(key);
		}
		string item;
		var  count = tempList.Count;
		for(int i = 0; i<count; i++){
			item = tempList[i];
			// When removeAll is false, the "sceneSound" entry stays; only its loaded resource is
			// released.
			clearSound(dic[item], item, removeAll);
		}
		
		
		tempList.Clear();
		// Clear also drops the entries clearSound skips because they have no data, such as the
		// chat item.
		if(removeAll)
		{
			dic.Clear();
		}
		
		FrameTimerManager.getTimer("audioManager").add (10, 0, onFrameSound); //在开启音频监听
	}
	
	/// <summary>
	/// 移除某个音频
	/// </summary>
	/// <param name="item">Item.</param>
	public static void clearSound(AudioItem item, string key, bool removeWhatever = false)
	{ 	
		// Items without data, like the chat item from play(clip), are left in place.
		if(item == null || item.data == null) return;
		
		//数据移除管理
		LoadManager.getInstance().removeResource(item.data.path);
		
		// Scene music keeps its component and entry unless removeWhatever is set, so a later play
		// can reuse it.
		if(key != "sceneSound" || removeWhatever)
		{
			item.dispose();
			dic.Remove(key);
			// Only the component is destroyed, not its GameObject.
			GameObject.Destroy(item);
			item = null;
		}
	}

	/// <summary>
	/// 检查最高优先级的音频大小，控制到基准水平线
	/// </summary>
	private static void checkTopLevelSound() //检查最高优先级的音频大小
	{
		// While a popup window is open, lowered volumes stay lowered.
		if(PopupUtil.isOpeningWin){
			return;
		}

		
		if(levelSoundListCount == 0) 
			return;
		
		// topLevel ends up as the index of the highest non-zero slot, that is a level index.
		int topLevel =  0; // topLevel为最高的有音频播出的优先级
		// Slot 0 is skipped. For counts [0,2,0,1,0,0] the loop ends with topLevel 3.
		for(int i = 1; i <6; i++){ //用for循环逐行遍历
			if(AudioUtil.levelSoundList[i] != 0) { //如果遍历到的list元素大于0，则表示该优先级分类下有音频在播出
				topLevel = i;
			}
		}
		
		// Lowered sounds come back up only once no fight, window or event sound plays.
		if (topLevel < AudioUtil.LEVEL_FIGHT)
			allMusicUpTo(1f); //以最高优先级为基准设置音量大小
	}

	/// <summary>
	/// 检查背景音乐
	/// </summary>
	public static void checkBgSound(){
		// This only runs when a scene music entry exists.
		if (dic.ContainsKey("sceneSound")) {
            AudioItem item = GetAudioItem("sceneSound");

            // data.fileName holds the scene id that play(id, true) stored. If it differs from the
            // current sceneId, the old track is muted and released and the current scene's track
            // is started.
            if (item.data != null && item.data.fileName != "") {
                if (item.data.fileName != PlayerData.getInstance().data.sceneId.ToString()) {
                    item.mute = true;
                    clearSound(item, "sceneSound", false);
                    // The mute flag is cleared before play, because play returns early while
                    // everything is muted.
                    AudioUtil.isAllMute = false;
                    play(PlayerData.getInstance().data.sceneId.ToString(), true);
                }
            }
            else {
                AudioUtil.isAllMute = false;
                play(PlayerData.getInstance().data.sceneId.ToString(), true);
            }
		}
		AudioUtil.isAllMute = false;
	}
	
	// 播放背景资源
	public static void playBeginMusic(string fileName,int level)
	{
		// This returns when the music setting is off and player data is loaded.
		if(SettingData.getInstance().VoData != null && !SettingData.getInstance().VoData.IsMusic && PlayerData.getInstance().data != null)
			return;
		
		// An empty name or level 0 means nothing is loaded.
		if(fileName == "" || level == 0 || fileName == null) return;
		
		AudioVo audiovo = new AudioVo();
		audiovo.fileName	= fileName;
		audiovo.level 		= level;
		audiovo.isScene = false;
		// isBeginScene makes onLoad attach the item to the main camera under fileName, reusing an
		// existing entry with that name.
		audiovo.isBeginScene = true;
		audiovo.path		= UrlManager.GetAudioPath(fileName);
		
		LoadManager.getInstance().LoadAudio(audiovo.path,onLoad, audiovo, null, null, 2);
		
	}
	
	/// <summary>
	/// 播放
	/// </summary>
	/// <param name="id">音频编号</param>
	/// <param name="isScene">是否是场景音乐(场景音乐固定为2D声音)</param>	
	public static void play(string id, bool isScene = false)
	{



		// 如果是背景音乐，删除所有正在播放或者等待播放的音频
		if(isScene){
			// removeAllSound runs before the mute check, so scene music clears other sounds even
			// when it is not played itself.
			removeAllSound();
		}
		
		//如果全部为静音则不播出
		if(AudioUtil.isAllMute || AudioUtil.isStop) return;
		// The sound-effect setting only blocks non-scene sounds.
		if(!isScene && SettingData.getInstance().VoData != null && !SettingData.getInstance().VoData.IsSound_Effect) {
			return;
		}
		
		//配置数据初始化
        string fileName = AudioUtil.getFileNameById(id); //通过传递的id参数获取战斗音频文件名		
        itemSound = JsonUtil.getMiniObject(AudioUtil.getAudioConfig(), id) as Dictionary<string, object>; //获取战斗音频相关参数

        if (itemSound == null) return;
		
		int level 	= AudioUtil.getLevelById(id); //优先级
		int px 		= JsonUtil.getInt(itemSound, "px"); //x轴
		int py 		= JsonUtil.getInt(itemSound, "py"); //y轴
		int maxDist = JsonUtil.getInt(itemSound, "maxDistance"); //最远距离
		
		// 没有找到音频的文件名和等级直接返回
		if(fileName == "" || level == 0) return;
		
		
		//下载前相关参数配置
		AudioVo audiovo = new AudioVo();
		// The id, not the resolved file name, is stored; checkBgSound compares this value with the
		// scene id.
		audiovo.fileName	= id;
		audiovo.level 		= level;
		audiovo.isScene 	= isScene;
		audiovo.px 			= px;
		audiovo.py 			= py;
		audiovo.maxDistance = maxDist;
		audiovo.path		= UrlManager.GetAudioPath(fileName);
		
        // Both keys are optional; float.Parse throws if the value is not numeric text.
        if (itemSound.ContainsKey("speed")) audiovo.speed = float.Parse(itemSound["speed"].ToString());
        if (itemSound.ContainsKey("delay_time")) audiovo.delay_time = float.Parse(itemSound["delay_time"].ToString());
		
		//场景背景音效淡入淡出
		if(isScene){
			// The current scene track fades down while the new one loads.
			AudioItem item = GetAudioItem("sceneSound");
			item.fade(0.1f); //音量淡入淡出
		}
		
		// For scene music with id "60100", a running background update is paused, and
		// isUpInFirstGame tells onLoad to resume it.
		if (isScene && id == "60100") {
			// 如果是正在下载背景中，停止背景下载
			if (AutoUpdateUtil.isUpdatingBg) {
				UpdateResourceBackground.pauseToUpdate();
				AutoUpdateUtil.isUpInFirstGame = true;
			}
		}

		//开始下载音频
		LoadManager.getInstance().LoadAudio(audiovo.path,onLoad, audiovo, null, null, 2); //复用下载器
	}

    public static void playSceneSound(string id)
    {
        // Every entry in the list must carry fileName, level, px, py and maxDistance, or the
        // dictionary indexer throws; entries that are not dictionaries are skipped.
        List<object> list = JsonUtil.getMiniObject(AudioUtil.getAudioConfig(), "sceneSound." + id) as List<object>; //获取战斗音频相关参数
        if (list == null) return;
        int count = list.Count;
        Dictionary<string, object> itemSound;
        object item;

        for (int i = 0; i < count; i++)
        {
            item = list[i];
            itemSound = item as Dictionary<string, object>;
            if (itemSound != null)
            {
                AudioVo audiovo = new AudioVo();
                audiovo.fileName = itemSound["fileName"].ToString();
                audiovo.level = Convert.ToInt32(itemSound["level"]);
                audiovo.isScene = false;
                audiovo.px = Convert.ToInt32(itemSound["px"]);
                audiovo.py = Convert.ToInt32(itemSound["py"]);
                audiovo.maxDistance = Convert.ToInt32(itemSound["maxDistance"]);
                audiovo.path = UrlManager.GetAudioPath(audiovo.fileName);
                LoadManager.getInstance().LoadAudio(audiovo.path, onLoad, audiovo, null, null, 2); //复用下载器
            }
        }
    }
	
	public static void onLoad(LoadParam param)
	{
		var audiovo = (AudioVo)param.customParam;
		if(param == null || param.customParam == null || audiovo == null) return;
		
		//有资源了
		AudioItem item = null;
		
		// 如果不是场景音乐，但是有ID，指定物体，或者世界坐标
		if(audiovo.isScene){
			// All scene music shares the one looping "sceneSound" item, so a new track replaces
			// the clip in it.
			item = GetAudioItem("sceneSound");
			item.loop = true;
			item.fade(0.1f);
			
			// 如果是恢复背景游戏时继续播放背景
			if (audiovo.fileName == "60100" && AutoUpdateUtil.isUpInFirstGame) {
				UpdateResourceBackground.continueToUpdate(true);
			}
			
		}else
		{
			//如果是场景开始音乐
			if(audiovo.isBeginScene){
				
				//找到相机
				GameObject camera = DataUtils.getMainCamera;
				// Without a main camera, the loaded clip is dropped.
				if(camera == null || camera.camera == null){
					return;
				}
				
				// 如果没有该音效，但是添加了
				if(!dic.ContainsKey(audiovo.fileName)){
					item = camera.camera.gameObject.AddComponent<AudioItem>();
					dic.Add(audiovo.fileName, item);
				}else{
					item = dic[audiovo.fileName];
				}
			}else{
				
				// Both coordinates must be non-zero; with one zero, the item is keyed by the load
				// URL on the main camera. Example key: fileName "a", px 10, py -5 gives "a_10_-5".
				if(audiovo.px != 0 && audiovo.py != 0){
					//通过3D位置数据找到音效源的位置
					item = GetSceneAudioItem(audiovo.fileName + "_" + audiovo.px + "_" + audiovo.py, audiovo);
					item.setVisible(true); //场景3D音效激活
				}else{
					item = GetAudioItem(param.url);
				}
			}
		}
		
		// GetAudioItem returns null when there is no main camera.
		if(item == null) return;
		
		// data must be set before readyToPlay, which branches on data.level.
		item.data	= audiovo;
		item.clip 	= param.audioClip;
		
		readyToPlay(item);
	}
	
	private static void readyToPlay(AudioItem src)
	{
		//当优先级为私人聊天音频时
		if( src.data.level == AudioUtil.LEVEL_PRIVATE_SOUND ) { 
			muteAllMusic();

			src.volume = 1f;
			src.mute = false;
			src.play ();
			
		}
		else if( src.data.level == AudioUtil.LEVEL_EVENT ) { 
			// Lower-level items fade to the event level, and this sound plays scaled by
			// otheroundVolumn.
			allMusicDownTo(AudioUtil.EVENT_SOUND, src.data.level); //降l所有音效以最低水平1的调(根据传入的最低水平1进行调节)
			
			src.volume = 1f * AudioUtil.otheroundVolumn;
			src.mute=false;
			src.play();
		}
		else if( src.data.level == AudioUtil.LEVEL_WINDOW ) { 
			allMusicDownTo(AudioUtil.UI_SOUND,src.data.level);
			
			src.volume = 1f * AudioUtil.otheroundVolumn;
			src.mute = false;
			src.play();
		}else if( src.data.level == AudioUtil.LEVEL_FIGHT ) {
			allMusicDownTo(0.8f,src.data.level);
			
			// A fight sound plays quieter while a popup is open or a chat voice is playing.
			if(PopupUtil.isOpeningWin || isPlayingVioce){
				
				src.volume = AudioUtil.UI_SOUND * AudioUtil.otheroundVolumn;
				
			}else{
				src.volume = 1f * AudioUtil.otheroundVolumn;
			}
			src.mute=false;
			src.play();
		}
		else if( src.data.level == AudioUtil.LEVEL_SCENE_SOUND ) {
			// A positional scene sound fades linearly out to its configured maxDistance, without
			// Doppler, and loops.
			src.rollOff = AudioRolloffMode.Linear;
			src.isSceneSound = true;
			src.maxDistance = src.data.maxDistance;
			
			// 无论多么远，音量处于混合水平状态
			src.dopplerLevel = 0;
			
			src.volume = 1f * AudioUtil.otheroundVolumn;
			src.mute=false;
			src.loop = true;
			src.play();
		}
		else 
		{
			// All other levels, scene music among them, loop and start at volume 0, then fade up
			// to 1.
			src.loop = true;
			
			src.mute = false;
			src.volume = 0;
			src.rate=0.01f;
			src.play();
			src.fade(1);
		}
	}
	
	// 降低 所有的其他背景音乐到
	public static void allMusicDownTo(float volume,int level = 1){
		//如果全部为静音则不播出
		if(AudioUtil.isAllMute) return;

		// Only items whose level is strictly below the given one are faded; with level 3, items at
		// 1 and 2 change and level 3 does not. Chat and items without data are skipped.
		foreach(string key in dic.Keys){
			if(key != "chat" && dic[key].data != null && dic[key].data.level < level)
			{
				dic[key].fade(volume);
			}
		}
	}
	
	// 升级 所有音乐
	public static void allMusicUpTo(float volume, int level = 1){
		//如果全部为静音则不播出
		if(AudioUtil.isAllMute) return;

		foreach(string key in dic.Keys){
			
			//私聊不受此音量控制
			if(key != "chat" && dic[key].data != null && (dic[key].data.level < level || level == 1))
			{
				dic[key].fade(volume);
			}
		}
	}

	/// <summary>
	/// 修改所有除BG之外的音频
	/// </summary>
	/// <param name="volume">Volume.</param>
	/// <param name="level">Level.</param>
	public static void allOtherMusicTo(float volume, int level = 1){
		//如果全部为静音则不播出
		if(AudioUtil.isAllMute) return;

		foreach(string key in dic.Keys){
			
			//私聊不受此音量控制
			if(key != "chat" && key != "sceneSound" && dic[key].data != null && dic[key].data.level < level)
			{
				dic[key].fade(volume);
			}
		}
	}

    public static void stop(string name)
    {
        // The entry stays in dic; the per-tick scan later releases it unless it is chat or scene
        // music.
        if (dic.ContainsKey(name)) dic[name].Stop();
    }

    /// <summary>
    /// 静默所有音频 - 淡出
    /// </summary>
    public static void muteAllMusicByFadeOut()
    {
        // Unlike the volume methods, this ignores the mute flag and includes the chat item.
        foreach (string key in dic.Keys)
        {
            dic[key].fadeOut();
        }
    }

    /// <summary>
    /// 静默所有音频 - 淡入
    /// </summary>
    public static void muteAllMusicByFadeIn()
    {
        foreach (string key in dic.Keys)
        {
            dic[key].fadeIn();
        }
    }

    /// <summary>
    /// 静默所有音频
    /// </summary>
    public static void muteAllMusic()
    {
        // The chat item is muted too; play(clip) and readyToPlay unmute their own item afterwards.
        foreach (string key in dic.Keys)
        {
            dic[key].mute = true;
        }
    }
    /// <summary>
    /// 播放所有音频
    /// </summary>
    public static void playAllMusic()
    {
        foreach (string key in dic.Keys)
        {
            dic[key].mute = false;
        }
    }
    /// <summary>
    /// 获取场景中的音效
    /// </summary>
    /// <returns>ItemScript.</returns>
    /// <param name="name">Name.</param>
    private static AudioItem GetSceneAudioItem(string name, AudioVo vo)
    {
			
			
        // A new GameObject is placed at (px, py, 0), and its name is recorded so that
        // disposeAllSceneSound can destroy the object later.
        if (!dic.ContainsKey(name))
        {
            GameObject go = new GameObject();
            go.name = name;

            go.transform.localPosition = new Vector3(vo.px, vo.py, 0);

            dic[name] = go.AddComponent<AudioItem>();
            dic[name].volume = 1f;
            sceneSoundList.Add(name);
        }
        return dic[name];
    }

    public static AudioItem GetAudioItem(string name)
    {

        // New items go on Camera.main at half volume; without a main camera this logs and returns
        // null, and callers must handle that.
        if (!dic.ContainsKey(name))
        {
            if (Camera.main == null)
            {
                DebugManager.Log("camera main is null!");
                return null;
            }

            dic[name] = Camera.main.gameObject.AddComponent<AudioItem>();
            dic[name].volume = 0.5f;
        }
        return dic[name];
    }

    public static bool isPlaying(string name)
    {
        if (dic.ContainsKey(name)) return dic[name].isPlaying;
        return false;
    }

    /// <summary>
    /// Disposes all scene sound.
    /// </summary>
    public static void disposeAllSceneSound()
    {
        string key;
        var count = sceneSoundList.Count;
        for (int i = 0; i < count; i++)
        {
            key = sceneSoundList[i];
            // Only items that readyToPlay marked as scene sounds are released.
            if (dic.ContainsKey(key) && dic[key].isSceneSound)
            {

                clearSound(dic[key], key);

                // clearSound destroys only the component, so the GameObject created by
                // GetSceneAudioItem is looked up by its name and destroyed.
                GameObject go = GameObject.Find(key);
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
        }
        // The list is emptied even for names that were not released.
        sceneSoundList.Clear();
    }
}
