/*
 * Runs the dice reward step of a trial task. Start reads the current task's rollIndex, sends
 * "sTrialsDice" when it is 0, and loads six effect bundles. onComplete stores the reward prefabs
 * and builds the dice ball. roll sets how many items to spawn and, after the ball animation,
 * showRoll starts three timers. showAward scatters items, check collects items under the held
 * mouse button, and countDown collects the rest automatically. Once all items are gone, pickOver
 * delivers the task and showTips offers to continue, leave or make a wish. Each of those exits
 * clears the static instance and destroys the parent panel.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class TrialsDicePanel : MonoBehaviour
{
	public static TrialsDicePanel instance;
	
	private UILabel lblCount;
	private GameObject ballEffect;
	private GameObject ball;
	private Button btnRandom;
	private int taskId;
	
	/// <summary>
	/// countDown first runs 1s after showRoll and then every second. n goes 10, 9 … 0, so the
	/// eleventh call, about 11s in, clears the items.
	/// </summary>
	private int n = 10;
	private float total ;
	private float count = 0;
	private int perRoll;
	private int rollIndex = 0;
	private int playCount = 0;
	
	private Object modelAnima;
	private Object modelExp;
	private Object modelAnima2;
	private Object modelExp2;
	private Object modelMult;
	private List<GameObject> modelList = new List<GameObject>();
	
	private void Start()
	{
		instance = this;
		
		// This assumes TaskCell.Instance.value is set. A nonzero rollIndex means the roll result
		// is already known and is replayed once the ball loads.
		rollIndex  = TaskCell.Instance.value.rollIndex;
		if(rollIndex  == 0) AppFacade.getInstance().SendNotification("sTrialsDice");
		
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("500000023", "effects"),onComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("animaGRP", "effects"),onComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("getanima", "effects"),onComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("expGRP", "effects"),onComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("getexp", "effects"),onComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("multipleaward", "effects"),onComplete,null,null,null,2);
	}	
	
	public void onComplete(LoadParam param)
	{			
		// The URL is matched by substring. Any bundle not matched by name, i.e. the "500000023"
		// ball, falls to the else branch and builds the ball.
		if(param.url.IndexOf("animaGRP") > 0){
			modelAnima = param.assetbundle.Load("animaGRP");
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("expGRP") > 0){
			modelExp = param.assetbundle.Load("expGRP");
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("getanima") > 0){
			modelAnima2 = param.assetbundle.Load("getanima");
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("getexp") > 0){
			modelExp2 = param.assetbundle.Load("getexp");
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("multipleaward") > 0){
			modelMult = param.assetbundle.Load("multipleaward");
			LoadManager.getInstance().removeResource(param.url);
		}else{
			ballEffect = UICreate.createGameObject(this.gameObject, 0, 0);
			ballEffect.transform.localScale = new Vector3(200,200,200);
			ball = Instantiate(param.assetbundle.Load("500000023")) as GameObject;
			ball.transform.parent = ballEffect.transform;
			ball.transform.localPosition = Vector3.zero;
			ball.transform.localScale = Vector3.one;
			ball.name = "ballEffect";
			ball.animation.wrapMode = WrapMode.PingPong;
			if(rollIndex  != 0)roll(rollIndex);
		}
	}
	
	//自动收取
	private void countDown()
	{
		if(n <= 0){
			CancelInvoke();
			for(int i = modelList.Count - 1; i >= 0; i--){
				Destroy(modelList[i]);
				modelList.RemoveAt(i);
			}
			pickOver();
		}
		n --;
	}

	
	public void roll(int index)
	{
		// Index 0 gives up the roll. The task is delivered directly and the panel closes through
		// onLeave.
		if(index == 0){//放弃
			AppFacade.getInstance().SendNotification("sDeliverTask",TaskCell.Instance.value.id);
			onLeave();
			return;
		}
		// total = 30 + (index-1)*10 and perRoll = ceil(total/index). For index 3 this gives total
		// 50 and perRoll 17. For index 1 it gives 30 and 30. rollIndex is stored before the ball
		// check, so onComplete can call roll again once the ball exists.
		total = (30 + (index-1)*10);
		perRoll = Mathf.CeilToInt(total/index);
		rollIndex = index;
		if(ball == null) return;
		AudioManager.play("lsmj_radom");
		ball.animation.Play("attack");
		ballEffect.transform.localPosition = new Vector3(10,-45,0);
		ballEffect.transform.localRotation = Quaternion.Euler(new Vector3(1,1,1));
		Invoke("showRoll",0.7f);
	}
	
	private void showRoll()
	{
		// The "wait" clip is chosen by the rolled number, for example "wait3".
		ball.animation.Play("wait" + rollIndex);
		ballEffect.transform.localPosition = Vector3.zero;
		ballEffect.transform.localRotation =  Quaternion.Euler(new Vector3(333,309,24));
		InvokeRepeating("showAward",0,1);
		InvokeRepeating("countDown",1,1);
		InvokeRepeating("check",1,0.1f);
		return;
	}
	
	private void playRollEffect(){
		playCount ++;
		// playCount caps the roll effect at rollIndex plays. An existing ball is toggled off and
		// on to restart its effect.
		if(playCount > rollIndex) return;
		if(ball == null){
			ball = Instantiate(modelMult) as GameObject;
			ball.transform.parent = this.transform;
			ball.transform.localPosition = Vector3.zero;
			ball.transform.localScale = Vector3.one;
			EffectUitl.resetShader(ball.transform);
		}else{
			ball.SetActive(false);
			ball.SetActive(true);
		}
	}
	
	//出道具
	private void showAward()
	{
		GameObject obj;
		// Even i spawns anima and odd i spawns exp, so perRoll 17 gives 9 anima and 8 exp. Each
		// item flies over 1s to a random local point with x in [-200,200) and y in [-300,100).
		for(int i = 0 ; i < perRoll ; i ++){
			if( i % 2 == 0){
				obj = Instantiate(modelAnima) as GameObject;
				obj.name = "anima";
			}else{
				obj = Instantiate(modelExp) as GameObject;
				obj.name = "exp";
			}
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			iTween.MoveTo(obj,iTween.Hash("position",new Vector3(Random.Range(-200,200),Random.Range(-300,100),-200),
			                              "time",1,"islocal",true));
			modelList.Add(obj);
			count ++;
            EffectUitl.resetShader(obj.transform);
		}
		// For index 3: tick 1 reaches count 17 and plays the effect, tick 2 reaches 34 with no
		// effect (50 < 51), and tick 3 reaches 51 and stops. count can overshoot total. For index
		// 1, one tick reaches 30 and stops with no effect.
		if(count >= total){
			CancelInvoke("showAward");
			Destroy(ballEffect);
		}
		if(total >= (count+perRoll)){
			playRollEffect();
		}
	}
	
	private void check()
	{
		if(!Input.GetMouseButton(0) || modelList.Count == 0)   return;
		// Converts the mouse position from bottom-left screen pixels to centre-origin coordinates,
		// then divides by scaleRatio into UI units. Each hit box is 100×100 around the item,
		// shifted up 90 for exp and 100 for anima.
		Vector2 pos = new Vector2(Input.mousePosition.x - Screen.width / 2,Input.mousePosition.y + Screen.height / 2 - Screen.height);
		pos /= GlobalVar.scaleRatio;
		Rect rect;
		Transform animaTf;
		// The loop runs backwards so that RemoveAt does not skip the next item.
		for(int i = modelList.Count - 1; i>= 0 ; i--){
			animaTf = modelList[i].transform;
			if(modelList[i].name == "exp")
				rect = new Rect(animaTf.localPosition.x - 50,animaTf.localPosition.y - 50 + 90,100,100);
			else
				rect = new Rect(animaTf.localPosition.x - 50,animaTf.localPosition.y - 50 + 100,100,100);
			if(rect.Contains(pos)){
				GameObject temp;
				if(modelList[i].name == "anima")
					temp = Instantiate(modelAnima2) as GameObject;
				else
					temp = Instantiate(modelExp2) as GameObject;
				
				temp.transform.parent = this.transform;
				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = animaTf.localPosition;
				EffectUitl.resetShader(temp.transform);
				Destroy(modelList[i]);
				modelList.RemoveAt(i);
			}
		}
		// When the last item is picked, CancelInvoke stops all three timers, so pickOver runs once
		// from here instead of from countDown.
		if(modelList.Count == 0){
			CancelInvoke();
			pickOver();
		}
	}
	
	private void pickOver()
	{
		// Resetting talkIndex makes the next getTalkId choose a new variant. taskId is saved now
		// because showTips runs 1s later, after the task has been delivered.
		TrialsControl.talkIndex = 0;
		taskId = TaskCell.Instance.value.id;
		AppFacade.getInstance().SendNotification("sDeliverTask",TaskCell.Instance.value.id);
		transform.parent.gameObject.GetComponent<UIPanel>().depth = 5;
		Invoke("showTips",1);
	}
	
	private bool hasNext(){
		if(TrialsControl.exp == 0) return true;
		return false;
	}
	
	private void showTips()
	{
		Dictionary<string,object> data = (JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("routine"), taskId + ".level_award")) as Dictionary<string,object>;
		// Reward keys are indexed by player level minus 30. At level 45 this reads "exp.15" and
		// "anima.15", each multiplied by rollIndex.
		int num =  PlayerData.getInstance().data.lvl - 30;
		int tempExp = JsonUtil.getInt(data,"exp."+num)*rollIndex;
		int tempAnima = JsonUtil.getInt(data,"anima."+num)*rollIndex;
		
		MyAlert.spaceY = 3;
		MyAlert.showClose = false;
		MyAlert.align =  NGUIText.Alignment.Left;
		// When TrialsControl.exp is 0, the dialog offers continue (onContinue) or leave (onLeave).
		// Otherwise a single button leads to onWish.
		if(hasNext()){
			MyAlert.cancelEnable = true;
			MyAlert.OK_STR = LanUtil.getValue("100115");
			MyAlert.CANCEL_STR = LanUtil.getValue("102392");
			MyAlert.getInstance().showWindow("　　　　　"+LanUtil.getValue("100116")+ tempExp +"\n　　　　　"+LanUtil.getValue("100117")+ tempAnima ,onContinue,LanUtil.getValue("100118"),onLeave,0,false,24,400,250);
		}else{
			MyAlert.buttonWidth = 150;
			MyAlert.OK_STR = LanUtil.getValue("100119");
			MyAlert.getInstance().showWindow("　　　　　"+LanUtil.getValue("100116")+ tempExp +"\n　　　　　"+LanUtil.getValue("100117")+ tempAnima ,onWish,LanUtil.getValue("100118"),null,0,false,24,400,250);
		}
		Destroy(ballEffect);
    }
	
	private void onWish()
	{
		// Clearing the static instance before destroying the parent keeps other code from reaching
		// the destroyed panel. Unlike onLeave and onContinue, this exit keeps DramaPopup.instance
		// and canMove unchanged.
		instance = null;
		Destroy(this.transform.parent.gameObject);
		UICreate.create<DragonPanel>(DataUtils.getMainUIGo);
	}
	
	public void onLeave()
	{
		instance = null;
		// This exit also releases the drama popup and re-enables movement before hiding the main
		// panels.
		DramaPopup.instance = null;
		DramaControl.getInstance().canMove = true;
		AppFacade.getInstance().SendNotification("hideAllMainPanel",1);
		Destroy(this.transform.parent.gameObject);
    }
	
	private void onContinue()
	{
		instance = null;
		DramaPopup.instance = null;
		DramaControl.getInstance().canMove = true;
		Destroy(this.transform.parent.gameObject);
		// After cleanup this opens a fresh TrialsInfoPanel, so the player moves on to the next
		// trial.
		UICreate.create<TrialsInfoPanel>(DataUtils.getMainUIGo);
    }
}
