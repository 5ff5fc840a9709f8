/*
 * Waits until loading has finished in scene 60200, plays drama popup 4, and on its end sends
 * dungeon step 1, first pointing a guide at the hook icon when hooking is off.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class DramaExeFuben1
{
    List<DramaExeVO> lstExe;
    public void start()
    {
        FrameTimerManager.getInstance().add(10, 0, check);
        
    }
    void check()
    {
        // check stays on the 10-frame timer until both conditions hold.
        if(LoadingScreen.isShow || AssemblyCSharp.MapConfig.currSceneId!="60200")
            return;
        FrameTimerManager.getInstance().remove(check);
        DramaPopup.play("4");
        DramaPopup.instance.onPlayEnd = onOver;
    }
    void onOver(GameObject go)
    {
        if(!AssemblyCSharp.GlobalVar.hooking)
            AssemblyCSharp.NewBieUtil.ShowGuiding(AssemblyCSharp.TopRightPanel.instance.hookIcon);
        AssemblyCSharp.AppFacade.getInstance().SendNotification("sDramaFubenStep", 1);
    }
}
