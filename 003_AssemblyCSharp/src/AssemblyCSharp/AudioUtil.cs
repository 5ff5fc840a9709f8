/*
 * Static helpers in front of AudioManager: they read per-sound settings from the "sound" config,
 * play named one-shot sounds for UI and game events, and bring the "sceneSound" track and other
 * sounds in line with the user's music and sound-effect settings. Static flags (isAllMute, isStop,
 * isFirstEnterGame) and otheroundVolumn carry state between updateMusic, setAllMute and
 * beforeSceneChange. The LEVEL_ constants are passed to AudioManager as its level argument, such
 * as LEVEL_WINDOW when dimming for a window and LEVEL_PRIVATE_SOUND around scene changes.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace AssemblyCSharp { 
	
	public class AudioUtil {		
		public static int LEVEL_SCENE = 1;
		public static int LEVEL_SCENE_SOUND = 2;
		public static int LEVEL_FIGHT = 3;
		public static int LEVEL_WINDOW = 4;
		public static int LEVEL_EVENT = 5;
		public static int LEVEL_PRIVATE_SOUND = 6;
		public static float UI_SOUND = 0.5f;
		public static float EVENT_SOUND = 0.5f;
		public static List<int> levelSoundList= new List<int> ();
		public static bool isAllMute = false;
		public static bool isStop = false;
		public static float bgSoundVolumn = 1f;
		public static float otheroundVolumn = 1f;
		
		/// <summary>
		/// Filled on first use and then kept; if the loaded value is not a string-keyed dictionary,
		/// the `as` cast leaves it null and the next call loads again.
		/// </summary>
		private static Dictionary<string, object> config;
		public static Dictionary<string, object> getAudioConfig(){
			if (config == null){
				config = ConfigManager.getInstance().getMiniJson("sound") as Dictionary<string, object>;
			}
			
			return config;
		}
		
		public static string getFileNameById(string id){
			// The key is built as id + ".fileName", so id "succeed" looks up "succeed.fileName".
			return JsonUtil.getString(getAudioConfig(), id + ".fileName");
		}
		
		public static int getLevelById(string id){
			return JsonUtil.getInt(getAudioConfig(), id + ".level");
		}	
		
		public static bool isFirstEnterGame=true;
		/// <summary>
		/// Muting sets isAllMute and fades everything out. Unmuting restarts the background check
		/// and fades in but leaves isAllMute unchanged; updateMusic is what clears it.
		/// </summary>
		public static void setAllMute(bool isMute){
			if(isMute)
			{
				isAllMute = true;
				AudioManager.muteAllMusicByFadeOut();	
			}else{	 
				AudioManager.checkBgSound();
				AudioManager.muteAllMusicByFadeIn();
			}
		}
		
		/** * 场景切换前做处理 ,
		 * 降低所有音乐的声音*/
		 public static void beforeSceneChange(){
			// isStop is set back to false only on updateMusic's first-entry path.
			isStop = true;
			AudioManager.allMusicDownTo(0.1f,LEVEL_PRIVATE_SOUND);
		}
		
       #region 按钮点击的声音
		public static void playBeginClickBtnSound(string fileName="btn_1")
		{
			AudioManager.playBeginMusic (fileName,LEVEL_WINDOW); 	
		}
		
		public static void playClickBtnSound( )
		{
			AudioManager.play ("ui_btn_1",false); 		
		}
		
		public static void biaoqianClickBtnSound()
		{
			AudioManager.play ("ui_label_1",false); 		
		}
	   #endregion
		
				
		/**
         *人物升级的声音
        */
		public static void playLevelUp()
		{
			AudioManager.play ("lv_up",false); 	
		}
		
		
       /** 
		* 战斗胜利的声音
	  */		
		public static void succeed()
		{
			AudioManager.play ("succeed",false);			
		}
		
		/**
		 * 挑战失败
         */
		public static void fail()
		{
			AudioManager.play ("fail",false);			
		}
		

		/// <summary>
		/// A sound plays only when the attacker has data, is of kind PLAYER, its injury_effect
		/// contains "Hit_" and skillId equals 410000001; every other hit stays silent.
		/// </summary>
		public static void injury(AttackVO data)
		{	
			if(data.attackPlayer!=null && data.attackPlayer.data!= null)
			{
				
				if(data.attackPlayer.data.kind == AnKind.PLAYER)
				{
					if(data.injury_effect.Contains("Hit_") && data.skillId == 410000001)
					{
						AudioManager.play ("monster_hurt",false);
					}
				}
			}
		}
		
		public static void playFinishTask(bool isFinish=true)
		{
			if(isFinish)
			{
				AudioManager.play ("f_task",false);			
			}else
			{
				AudioManager.play ("a_task",false);			
			}
		}
		
		
		public static void playWorldBossSound(string id)
		{
			// Only this one id plays; any other id is ignored.
			if("419010005"==id)
			{
			  AudioManager.play(id,false);		
			}			
		}	
		
		/// <summary>
		/// Applies the current settings. If both music and effects are off, it mutes once and
		/// returns. Otherwise it clears isAllMute, sets the "sceneSound" track in one of three
		/// ways, and then sets every other sound to 1 or 0 according to the effects setting.
		/// </summary>
		public static void updateMusic(){	
			if(!SettingData.getInstance().VoData.IsMusic && !SettingData.getInstance().VoData.IsSound_Effect)
			{
				if(!isAllMute)
				{
					setAllMute(true);
				}
				return;
			}else{
				isAllMute = false;
			}
			
	
			AudioItem bg;
			
			if(SettingData.getInstance().VoData.IsMusic && SettingData.getInstance().VoData.Volume>0)
			{
				// On the first pass with music on, it starts the sound named by the current scene
				// id before fetching "sceneSound".
				if(isFirstEnterGame)
				{
					isFirstEnterGame= false;
					isStop = false;
					AudioManager.play (MapConfig.currSceneId.ToString(), true);
				}
				bg = AudioManager.GetAudioItem ("sceneSound");
				float curVolumn = 1.0f;
				// With a window open, the track fades to UI_SOUND (0.5) instead of 1.0.
				if(PopupUtil.isOpeningWin)
				{
					curVolumn = UI_SOUND;
				}
				bg.fade(curVolumn);
			}else if(!SettingData.getInstance().VoData.IsMusic && SettingData.getInstance().VoData.Volume<=0)
			{
				 bg = AudioManager.GetAudioItem ("sceneSound");
				bg.volume =0 ;
				bg.mute = true ;
			}else{
				if( isAllMute)
					return;
				
				bg = AudioManager.GetAudioItem ("sceneSound");
				bg.fade (0.0f);
			}	
		
			if(SettingData.getInstance().VoData.IsSound_Effect)
            {
                AudioManager.allOtherMusicTo(1f,LEVEL_PRIVATE_SOUND);	
            }else
            {
                // otheroundVolumn is only ever lowered here; the enabled branch passes a literal
                // 1f and does not restore it.
                otheroundVolumn = 0f;
                AudioManager.allOtherMusicTo(otheroundVolumn,LEVEL_PRIVATE_SOUND);	
            }
            if(SettingData.getInstance().VoData.IsMusic || SettingData.getInstance().VoData.IsSound_Effect)
                isFirstEnterGame=false;	
		}
		
	
		public static void updateOpenUIBgSound(){
			// Opening a window lowers music to UI_SOUND (0.5); updateCloseUIBgSound brings it back
			// to 1.
			AudioManager.allMusicDownTo(UI_SOUND,LEVEL_WINDOW);
		}
		
		public static void updateCloseUIBgSound(){
			AudioManager.allMusicDownTo(1f,LEVEL_WINDOW);
		}
		
		public static void playPetSkill(string skillId)
		{
			AudioManager.play(skillId, false);
		}
		
		/// <summary>
		/// 播放坐骑升级的声音
		/// </summary>
		public static void playMountLvlUp()
		{
			AudioManager.play("mount_lvlup", false);
		}
		
		public static void playPetSkillGet(){
			AudioManager.play("pet_skillget", false);
		}
		
		public static void playPetSoulUp(){
			AudioManager.play("pet_soulup", false);
		}
		
	}
  }
