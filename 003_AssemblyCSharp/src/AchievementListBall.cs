/*
 * Builds one round achievement-category button under its own GameObject and fills it from the
 * Hashtable that its owner puts in the public data field. Start creates the sprites and labels,
 * hooks the click and schedules setData a tenth of a second later. setData reads "type" and
 * "finishNum", looks the type up in the achievement config, and sets the name, the "done/total"
 * text, the completion badge and a four-step progress sprite. setBgLight toggles the selected
 * background, and clean releases the atlas sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class AchievementListBall : MonoBehaviour {
	
	private UILabel			 name;
	private UILabel			 targetText;
	private UIAtlasSimpleBg  finishImage;
	private UIAtlasSimpleBg  highLightImage;
	private UIAtlasSimpleBg	 bgImage;
	private UIAtlasSimpleBg  bgLightImage;
	private UIAtlasSimpleBg  frameBase;
	private Hashtable        currData;
	private Dictionary<string, object> objData;
	private Dictionary<string, object> typedata;
	
	private UIAtlasUIFilledSprite processImage;
	private			bool				selected = false;
	public			object				data;
	
	void Start()
	{
		objData = AchievementConfig.getConfig();
		finishImage = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("achievement", "listCompleteTip", "uiatlas"), 0,3, 92, 44, -0.1f);
		finishImage.setDepth(5);
		highLightImage = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("achievement", "listHighLight", "uiatlas"), -2,0, 91, 99, -0.1f);
		highLightImage.setDepth(4);
		processImage = UICreate.createUIAtlasUIFilledSprite(gameObject,"",0,6, 73, 73,0f);
		processImage.setDepth(1);
		frameBase = UICreate.createUIAtlasSimpleBg(gameObject ,  UrlManager.ModuleAtlasPath("achievement", "listBg", "uiatlas")  ,0,9, 74, 66,0f);
		name = UICreate.createLabel(gameObject, UiName.normal, 0, -36, 100, 30, 20);
		name.depth = 7;
		name.applyGradient = true;
		name.name = "name";
		name.effectColor = new Color32 (4, 56, 117, 255);
		name.gradientTop = Color.white;
		name.gradientBottom = new Color32 (220, 184, 103, 255);
		name.effectStyle = UILabel.Effect.Outline;
		name.effectDistance = new Vector2 (1, 1);
		name.pivot = UIWidget.Pivot.Center;
		name.fontSize = 20;
		name.transform.localPosition = new Vector3 (0,  -36);
		targetText = UICreate.createLabel(gameObject, UiName.normal, 0, 0, 100, 30, 20);
		targetText.name = "targetText";
		targetText.pivot = UIWidget.Pivot.Center;
		targetText.depth = 4;
		targetText.transform.localPosition = Vector3.zero;
		bgImage = UICreate.createUIAtlasSimpleBg(
			gameObject, UrlManager.ModuleAtlasPath("achievement", "listBg_normal", "uiatlas"), 0, 0, 100, 96, 0.1f);
		bgImage.setDepth(2);
		bgLightImage = UICreate.createUIAtlasSimpleBg(
			gameObject, UrlManager.ModuleAtlasPath("achievement", "listBg_click", "uiatlas"), -1, -1, 100, 106, 0.1f);
		bgLightImage.setDepth(2);
		
		bgLightImage.gameObject.SetActive(false);
		// Applies any selection that setBgLight stored before Start had created the images, since
		// setBgLight only stores the flag while they are null.
		bgLightImage.gameObject.SetActive(selected);
		
		gameObject.AddComponent<UIEventListener>().onClick = onAllClick;
		// setData reads the data field, so the owner must assign data before this delayed call
		// fires.
		Invoke("setData", 0.1f);
	}
	
	private void	setData()
	{
		currData = data as Hashtable;
		// The config entry for this ball's type; when none is found the ball keeps empty labels,
		// no badge state and no progress sprite.
		typedata = JsonUtil.getMiniObject (objData, currData ["type"].ToString())  as Dictionary<string, object>;
		if(typedata == null )
		{
			return ;
		}
		name.text = typedata["name"].ToString();

		// A category counts as complete once finishNum reaches the number of entries in its
		// "detail" list. For example, 3 of 5 shows "3/5" with no badge, while 5 of 5 shows no text
		// and the badge.
		if(Convert.ToInt16(currData["finishNum"]) >= (typedata["detail"] as List<object>).Count )
		{
			targetText.text  =  "";
			setFinish(true);
		}
		else
		{
			targetText.text  =  Convert.ToInt16(currData["finishNum"])+"/"+(typedata["detail"] as List<object>).Count;
			setFinish(false);
		}
		
		// The finished fraction drives both the sprite choice and the fill. For example, 3 of 5
		// gives 0.6, which picks level3 and fills to 0.6.
		float per = float.Parse(currData["finishNum"].ToString()) / float.Parse((typedata["detail"] as List<object>).Count.ToString());
		
		// The bands are at most 0.25 for level1, at most 0.5 for level2, at most 0.75 for level3,
		// and anything above that for level4, which includes a finished category at 1.0.
		if(per<=0.25f)
		{
			processImage.Url = UrlManager.ModuleAtlasPath("achievement", "level1", "uiatlas");
		}
		else if(per <= 0.5f)
		{
			processImage.Url = UrlManager.ModuleAtlasPath("achievement", "level2", "uiatlas");
		}
		else if(per <= 0.75f)
		{
			processImage.Url = UrlManager.ModuleAtlasPath("achievement", "level3", "uiatlas");
		}
		else 
		{
			processImage.Url = UrlManager.ModuleAtlasPath("achievement", "level4", "uiatlas");
		} 
		processImage.setFillAmount(per);

	}
	private void onAllClick(GameObject gameObject)
	{
		AudioUtil.playClickBtnSound();
		// Posts this ball's category type as an int so that listeners can switch the shown
		// category.
		AppFacade.getInstance().SendNotification("clickAchievement_Type_List" , Convert.ToInt32(currData["type"]));
	}
	
	/// <summary>
	/// Stores the flag even when the images do not exist yet, so that Start can apply it later.
	/// </summary>
	public void		setBgLight(bool light)
	{
		selected = light;
		if(bgImage != null && bgLightImage != null)
		{
			bgLightImage.gameObject.SetActive(light);
		}		
	}
	
	private void	setFinish(bool finish)
	{
		finishImage.gameObject.SetActive(finish);
	}

	/// <summary>
	/// Releases each atlas sprite that was created and nulls the field, so a second call does
	/// nothing.
	/// </summary>
	public void clean()
	{
		if(finishImage != null)
		{
			finishImage.Clean();
			finishImage = null;
		}
		if(highLightImage != null)
		{
			highLightImage.Clean();
			highLightImage = null;
		}
		if(bgImage != null)
		{
			bgImage.Clean();
			bgImage = null;
		}
		if(bgLightImage != null)
		{
			bgLightImage.Clean();
			bgLightImage = null;
		}
		if(frameBase != null)
		{
			frameBase.Clean();
			frameBase = null;
		}
		if(processImage != null)
		{
			processImage.Clean();
			processImage = null;
		}
	}


}
