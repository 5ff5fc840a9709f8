/*
 * Opens, closes or toggles the popup window named by a ModuleParam notification body, getting the
 * window from ModuleConfig.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;

namespace AssemblyCSharp
{
public class MenuOpenCommand : SimpleCommand
{
	
	
    public MenuOpenCommand(){
	
    }
    void onLoadComplete(LoadParam param){ 
    }

    public override void Execute(INotification notification)
	{
        ModuleParam data = notification.Body as ModuleParam;
        // While either newbie guide window is showing, npcTalk requests are ignored.
        if ((NewBieWindow.isShow || NewBieOpenIconWindow.isShow) && data.type == "npcTalk")
            return;
        if (data.type == "faction")
        {
            LoadManager.getInstance().LoadModuleResource(UrlManager.ModelPath("faction", "uiatlas"), onLoadComplete);
        }
        // The window is looked up without being created, so a close request for a window that was
        // never built does nothing.
        Popup popup = ModuleConfig.getInstance().getModule(data.type, false);
		// An index of -1 counts as a close request.
		if(data.index == -1 || data.action == ModuleParam.ACTION_CLOSE){
            if(popup!=null && popup.isShow)
				popup.destroy();
            return;
		}
		popup = ModuleConfig.getInstance().getModule(data.type,true);
        popup.gameObject.name = data.type;
		// A shown window is closed by anything but ACTION_OPEN; a hidden one is shown unless ACTION_CLOSE,
		// making the default action a toggle.
		if(popup.isShow){
            if (data.action != ModuleParam.ACTION_OPEN)
				popup.destroy();
		}
		else{
			if(data.action != ModuleParam.ACTION_CLOSE){
                popup.setTargetPos(data.targetPos);
				popup.show(data.index);
			}
		}
	}
}
}
