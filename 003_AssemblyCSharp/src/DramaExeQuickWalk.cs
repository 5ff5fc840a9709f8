/*
 * Runs a fixed three-step scripted ride: a checked walk to one point, then a speed-line effect
 * attached to the avatar, then a walk along a set route at raised speed. Steps are queued in
 * lstExe and each one calls next when done. next therefore both dispatches steps and, once the
 * queue is empty, undoes the ride by removing the effect, restoring the saved speed and opening
 * the NPC talk menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeQuickWalk
{
	private List<DramaExeVO> lstExe;
	private double speed;
	private DramaExeWalk exe;	
		
	public void start()
	{
		lstExe = new List<DramaExeVO>();
		
		DramaExeVO v1 = new DramaExeVO();
		v1.exeType = "checkWalk2";
		v1.point = new Vector2(1784,3435);//火云城出口
		lstExe.Add(v1);
		
		DramaExeVO v2 = new DramaExeVO();
		v2.exeType ="buble_effect";//骑行冒风动作
		v2.cid = "speedLineGrp";
		v2.effectCategory = "effects";
		v2.thingId  = PlayerData.getInstance().data.roleId;
		lstExe.Add(v2);
		
		DramaExeVO v3 = new DramaExeVO();
		v3.exeType = "checkWalk";
		v3.point = new Vector2(1740,1980);
		lstExe.Add(v3);
		
		next(null);
	}
	
	//执行下一个
	private void next(GameObject g)
	{
		if (lstExe.Count == 0)
		{
			TimeManager.remove(check);
			{
				// Relies on the buble_effect step having already parented speedLineGrp to the
				// avatar.
				Transform overObj = GlobalVar.player.avatar.transform.Find("speedLineGrp");
				overObj.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(overObj.gameObject);
			}
			//重置速度
			DramaControl.instance.canMove = true;
			GlobalVar.player.updateSpeed(speed);
			//特效播放完成后给NPC指引
			NpcTalkConfig.selectNpcId = 801020010;
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk",1));
			return;
		}
		
		DramaExeVO vo = lstExe[0];
		lstExe.RemoveAt(0);
		
		//终点
		if (vo.exeType == "checkWalk2")
		{
			DramaExeCheckWalk exe2 = new DramaExeCheckWalk();
			exe2.data = vo;
			exe2.onOver = this.next;
			exe2.start();
		}
		
		//中段规定路线
		if (vo.exeType == "checkWalk")
		{
			exe = new DramaExeWalk();
			exe.data = vo;
			exe.onOver = this.next;
			exe.start();
			
			// The normal speed is saved before it is overridden so the empty-queue branch can
			// restore it.
			speed = PlayerData.getInstance().data.spd;
			
			GlobalVar.player.updateSpeed(2.5);
			
			TimeManager.add(check);
		}
		
		if (vo.exeType == "buble_effect")
		{
			AppFacade.getInstance().SendNotification("hideAllMainPanel",2);//隐藏主界面
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(vo.cid,vo.effectCategory),loadBodyComplete,null,null,null,2);
		}
	}
	
	//循环补偿。
	private int k;
	private void check()
	{
		// && binds tighter than ||. Because k is read before it is incremented, the walk is ended
		// from the 7th call if the player has stopped, and on the 10th call regardless.
		if (k>5 && !GlobalVar.player.isMove() || k > 8)
		{
			exe.end();
			TimeManager.remove(check);
		}
		k++;
	}
	
	public void loadBodyComplete(LoadParam param)
	{
		GameObject bodyPart = (GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load("speedLineGrp", typeof(GameObject)));
		bodyPart.name = "speedLineGrp";
		bodyPart.transform.parent = GlobalVar.player.avatar.transform;
		bodyPart.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		bodyPart.transform.localPosition = new Vector3(0,1.5f,0);
		bodyPart.transform.localRotation = new Quaternion(0,0,0,0);
		bodyPart.transform.Rotate(new Vector3(0,0,180));
		EffectUitl.resetShader(bodyPart.transform);
		
		LoadManager.getInstance().removeResource(param.url);
		next(null);
	}
}
