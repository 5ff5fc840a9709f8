/*
 * The player's own pet, which follows its owner along the owner's walking path. When the body
 * finishes loading, checkDistance is registered with FrameTimerManager and stops the pet once it
 * is near the owner. On each owner move, onTargetMoved either snaps the pet beside the owner or
 * copies the shared player path, trims its end and walks it. Each walk is also sent to the server.
 * dispose detaches the pet from its owner and unregisters the timer.
 */
using System.Collections;
using System;

namespace AssemblyCSharp
{
/// <summary>
/// 玩家宠物管理类
/// </summary>
public class MyPet : Pet, IFollower
{

    public override void loadBodyComplete(LoadParam param)
    {
		// Returns early when isLoading is false, so the distance timer is only registered for a
		// load still in progress.
		if(!isLoading)return;
		base.loadBodyComplete(param);
		// Paired with the remove call in dispose.
		FrameTimerManager.getInstance().add(3,0,checkDistance);
    }
	
	public  void onTargetGone(AnimalPlayer leader)
	{
		base.onTargetGone(leader);
	}
	
	public  void onTargetDead(AnimalPlayer leader)
	{
		base.onTargetDead(leader);
	}
	
	private void checkDistance()
	{
		// Stops only a moving pet, once it is within 150 units of the owner: at 149 it stops, at
		// 150 it keeps walking.
		if(isMove()&&MathUtil.getDistanceByTwoPoint(currentPoint,owner.currentPoint)<150)
			stopMove();
	}
	
	public  void onTargetMoved(AnimalPlayer animal)
	{
		base.onTargetMoved(animal);
		// If the pet or the owner is out of view, standBy places the pet directly instead of
		// pathing.
		if(!inView||!owner.inView)
			standBy();
		else CalDistance();
		
	}
	
	private ArrayList pathArr;
	public void CalDistance()
	{
		if(GlobalVar.playerWalkingPath!=null && GlobalVar.playerWalkingPath.Count>0)
		{
			if (GlobalVar.canPetMove)
			{
				// Clearing the flag makes later calls do nothing until canPetMove is set true
				// again.
				GlobalVar.canPetMove=false;
				// Works on a shallow copy, so the shared GlobalVar path list is not altered here.
				pathArr = (ArrayList)GlobalVar.playerWalkingPath.Clone();
				if(pathArr!=null&&pathArr.Count>1)
				{
					changePath();
					petWalk(pathArr);
				}
			}
		}
	}
	
	private bool isShieldSelfEffect = false;
	
	private void petWalk(ArrayList arr)
	{
		if (GlobalVar.allPlayerWalkingPath == null)
		{
			return;
		}
		int allPlayerWalkingLength = GlobalVar.allPlayerWalkingPath.Count;
		if (allPlayerWalkingLength < 2)
		{
			return;
		}
		ArrayList temp = new ArrayList();
		for (int i = 0; i < arr.Count; i++)
		{
		    // Drops every point equal to either of the last two points of allPlayerWalkingPath, so
		    // the pet stops short of the player. Example: the full path is A,B,C,D and the copy is
		    // B,C,D, so the result is B.
		    if (!GlobalVar.allPlayerWalkingPath[allPlayerWalkingLength - 1].Equals(arr[i]) && !GlobalVar.allPlayerWalkingPath[allPlayerWalkingLength - 2].Equals(arr[i]))
		    {
		        temp.Add(arr[i]);
		    }
		}
		
		
		// If every point was filtered out, the pet neither walks nor notifies the server.
		if (temp.Count > 0)
		{
			walking(temp);
			moveToServer(temp);	
		}
	}
	
	
    private void moveToServer(ArrayList pointArr)
    {
        Hashtable hash = new Hashtable();
        hash["pointArr"] = pointArr;
        hash["toward"] = direction;
        AppFacade.getInstance().SendNotification("sPetMove", hash);
    }


  
    
    public override void setPerformanceVisible(int visible)
    {
    	// The visible argument is ignored. The method reacts only when the shield setting differs
    	// from the cached value.
    	if(SettingData.getInstance().VoData.isShieldSelfEffect == isShieldSelfEffect)return;
		isShieldSelfEffect = SettingData.getInstance().VoData.isShieldSelfEffect;
    	if(SettingData.getInstance().VoData.isShieldSelfEffect)
    	{
    		if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(false);
			if (this._avatar != null)
				this._avatar.SetActive(false);
    	}
    	else
    	{
    		if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(true);
			if (this._avatar != null)
				this._avatar.SetActive(true);
    	}
    	// Without an avatar, the cache is reset so that a later call with shielding on is not
    	// skipped.
    	if(this._avatar == null)
    	{
    		isShieldSelfEffect = false;
    	}
    }
	
    public override void dispose()
    {
    	// Unlinks from the owner first, so the owner no longer lists this pet as a follower or as
    	// its pet.
    	if(owner!=null)
		{
    		owner.removeFollower(this);
			owner.pet =null;
		}
		base.dispose();
		FrameTimerManager.getInstance().remove(checkDistance);
    }
}
}
