/*
 * Shrinks the player's avatar every tick while nudging it up and left, then calls onOver once its
 * x scale reaches 10 or less. Movement is locked at start and is not released here.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeScale
{
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	
	private Transform transform;
	
	public void start()
	{
		DramaControl.getInstance().canMove = false;
		GlobalVar.player.stopWalking();
		
		transform = GlobalVar.player.avatar.transform;
		FrameTimerManager.getInstance().add(1,0,onScale);
	}
	
	private void onReset()
	{
		transform.localScale = new Vector3(100,100,100);
	}
	
	private void onScale()
	{
		if (transform == null)
		        {
			FrameTimerManager.getInstance().remove(onScale);
			return;
		        }
		try
		{
			transform.localScale = new Vector3(transform.localScale.x-data.step,transform.localScale.y-data.step,transform.localScale.z-data.step);
			transform.localPosition = new Vector3(transform.localPosition.x-1,transform.localPosition.y+2,200);
			// For example, starting at 100 with a step of 5, the 18th tick gives 10 and ends the
			// shrink.
			if (transform.localScale.x <= 10)
			{
				if (onOver!=null)
					onOver(null);
				FrameTimerManager.getInstance().remove(onScale);
			}
		}catch(Exception){
		}
	}
}
