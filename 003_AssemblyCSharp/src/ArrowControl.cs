/*
 * Shows a guide arrow effect, loaded asynchronously from an effects bundle, and attaches it either
 * to the task-tracking object or to the skill object. The shared `type` field is read when a load
 * finishes and decides which parent and position the new arrow gets. task() always starts a load
 * and sets "task" only while its own callback runs. The skill methods start a load only when no
 * skill arrow exists, and otherwise move the existing one. destroy removes one of the two arrows,
 * and one shared instance is reached through getInstance.
 */
using UnityEngine;
using AssemblyCSharp;

public class ArrowControl {

	private static ArrowControl instance;
	GameObject g;
	/// <summary>
	/// Read by loadBodyComplete when the load callback fires, so the value set by the most recent
	/// skill call before that decides placement.
	/// </summary>
	string type;
	GameObject gameTask;
	GameObject gameSkill;
	public void task(){
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"),delegate(LoadParam p){ loadTaskComplete(p); });
	}

	/// <summary>
	/// Sets type to "task" only for this callback and then restores it, so a skill type set while
	/// the task load was pending is kept for the skill load.
	/// </summary>
	private void loadTaskComplete(LoadParam param){
		string last = type;
		type = "task";
		loadBodyComplete(param);
		type = last;
	}
	
	/// <summary>
	/// If a skill arrow already exists, this leaves it in place and only records the type.
	/// </summary>
	public void skill1(){
		type="skill1";
		if( gameSkill == null )
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"),loadBodyComplete);
	}
	
	public void skill2(){
		type="skill2";
		if( gameSkill == null )
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"),loadBodyComplete);
		else{
			// Reuses the loaded arrow instead of loading again, and moves it to the skill2 spot.
			gameSkill.transform.eulerAngles = new Vector3(45 , 180 , 180) ;
			gameSkill.transform.localPosition = new Vector3(50 , 50 ,-1);
		}
	}
	
	public void skill3(){
		type="skill3";
		if( gameSkill == null )
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"),loadBodyComplete);
		else{
			gameSkill.transform.eulerAngles = new Vector3(45 , 180 , 180) ;
			gameSkill.transform.localPosition = new Vector3(-108, -111 ,-100);
		}
	}

	public void loadBodyComplete(LoadParam param){	 
		// Each completed load makes a new instance; for "task" the previous task arrow is
		// destroyed and replaced, while any other type stores the new copy in gameSkill.
		g= GameObject.Instantiate(param.assetbundle.Load("GUI_xinshou_jiantou", typeof(GameObject))) as GameObject;
		if(type == "task"){
			g.transform.parent = DataUtils.getTaskTrackGo.transform ;
			if(gameTask != null) UnityEngine.Object.Destroy(gameTask);
			gameTask = g;
		}else{
			g.transform.parent = DataUtils.getSkillGo.transform ;
			gameSkill = g;
		}
		g.transform.localScale = new Vector3(1 , 1 , 1) ;
		g.transform.eulerAngles = new Vector3(45 , 180 , 180) ;
		// Position comes from the type; a value matching none of these keeps the instance's
		// default local position.
		if(type == "task") {
			g.transform.localPosition = new Vector3(-165 , -79 , -100) ;
		}
		if(type == "skill1"){
			g.transform.localPosition = new Vector3(-20 , -70 ,-100);
		}
		if(type == "skill2"){
			g.transform.localPosition = new Vector3(50 , 50 ,-100 );
		}
		if(type == "skill3"){
			g.transform.localPosition = new Vector3(-108 , -111 ,-100);
		}
	}
	
	/// <summary>
	/// Any argument other than "task" removes the skill arrow.
	/// </summary>
	public void destroy(string t){
		if(t == "task"){
			UnityEngine.Object.Destroy(gameTask); 
			gameTask = null;
		}else{
			UnityEngine.Object.Destroy(gameSkill); 
			gameSkill = null;
		}
	}

	/// <summary>
	/// Created on first call, then the same object is returned.
	/// </summary>
	public static ArrowControl getInstance(){
		if(instance==null)instance=new ArrowControl();
		return instance;
	}
}
