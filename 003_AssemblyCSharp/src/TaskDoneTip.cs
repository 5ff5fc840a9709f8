/*
 * Shows a 570 by 370 window with a portrait panel, an all-tasks-done image, a prompt label and
 * four buttons leading to the main city, daily tasks, the green field or the shuShan module. Each
 * button first checks whether its target is available. If it is, the window destroys itself before
 * navigating; otherwise an OperateAlert message is shown and the window stays open. destroy
 * disposes the widgets and unloads the task atlas.
 */
using UnityEngine;
using AssemblyCSharp;
		
public class TaskDoneTip : Window
{
	private UISprite topBg;
	private UISprite headBg;
	private UIAtlasSimpleBg headImage;
	private UIAtlasSimpleBg allDoneBg;
	private UILabel tryLabel;
	private CustomInlayButton cityBtn;
	private CustomInlayButton funBtn;
	private CustomInlayButton hookBtn;
	private CustomInlayButton bossBtn;
	protected override void OnStart ()
	{
		setSize(570,370);
		gameObject.name="AllTaskDone";
		// Depth layers the art: base panels at 0 and 1, the portrait at 2 over headBg at the same
		// position, and buttons at 2.
		topBg = UICreate.createUISprite(content,"defaultBaseboard2",287,-75,null,null,0);
		topBg.depth = 0;
		topBg.SetDimensions(525,213);
		topBg.name = "topBg";
		headBg = UICreate.createUISprite(content,"defaultBaseboard2",137,-75,null,null,0);
		headBg.depth = 1;
		headBg.SetDimensions(210,200);
		headBg.name = "headBg";
		headImage = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("task","headImage","uiatlas"),137,-75,200,190);
		headImage.depth = 2;
		allDoneBg = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("task","allDone","uiatlas"),390,-70,304,182);
		allDoneBg.name = "allDoneBg";
		allDoneBg.depth = 1;
		tryLabel = UICreate.createBlackLabel(content,LanUtil.getValue(100133),210,-198,100,30,20);
		tryLabel.fontSize = 20;
		tryLabel.name = "teyLabel";
		cityBtn = UICreate.createCustomInlayButton(content,"cityBtn","city","city","",485,-255,OnBtnClick,"task",true);
		cityBtn.setDepth(2);
		cityBtn.setSize(100,82);
		funBtn = UICreate.createCustomInlayButton(content,"funBtn","fun","fun","",225,-255,OnBtnClick,"task",true);
		funBtn.setDepth(2);
		funBtn.setSize(100,82);
		hookBtn = UICreate.createCustomInlayButton(content,"hookBtn","hook","hook","",355,-255,OnBtnClick,"task",true);
		hookBtn.setDepth(2);
		hookBtn.setSize(100,82);
		bossBtn = UICreate.createCustomInlayButton(content,"bossBtn","boss","boss","",95,-255,OnBtnClick,"task",true);
		bossBtn.setDepth(2);
		bossBtn.setSize(100,82);
	}
	
	private void OnBtnClick (GameObject go)
	{
		// go.name is matched against the second argument each button received in OnStart, so those
		// strings and these cases must stay identical.
		switch(go.name)
		{
		case "cityBtn":
			// Entering the city is offered only outside the main city; inside it, message 100134
			// is shown instead.
			if(!FuBenUtil.isMainCity()){
				destroy();
				PackUtil.EnterMainCity();
			}else{
				OperateAlert.getInstance().show(LanUtil.getValue(100134));
			}	
			return;
		case "funBtn":
			// Each feature button sends menuOpen with its module name only when IsOpenedFunction
			// reports that module available, and otherwise shows its own message id.
			if(MainWinUtil.IsOpenedFunction("DailyTaskWindow", false))
			{
				destroy();
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("DailyTaskWindow"));
			}else{
				OperateAlert.getInstance().show(LanUtil.getValue(102133));
			} 
			return;
		case "hookBtn":
			if(MainWinUtil.IsOpenedFunction("greenFieldWindow", false))
			{
				destroy();
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("greenFieldWindow"));
			}else{
				OperateAlert.getInstance().show(LanUtil.getValue(102134));
			} 
			return;
		case "bossBtn":
			if(MainWinUtil.IsOpenedFunction("shuShan", false))
			{
				destroy();
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("shuShan"));
			}else{
				OperateAlert.getInstance().show(LanUtil.getValue(102135));
			} 
			return;
		}
	}
	
	public override void destroy ()
	{
		// base.destroy runs first; the fields are released after it, and the task atlas is
		// unloaded last.
		base.destroy ();
		if(topBg!=null)
			topBg=null;
		if(headBg!=null)
			headBg=null;
		if(tryLabel!=null)
		{
			tryLabel.text="";
			tryLabel=null;
		}
		if(headImage!=null)
		{
			headImage.Clean();
			headImage=null;
		}
		if(allDoneBg!=null)
		{
			allDoneBg.Clean();
			allDoneBg=null;
		}
		if(cityBtn!=null)
		{
			cityBtn.dispose();
			cityBtn=null;
		}
		if(funBtn!=null)
		{
			funBtn.dispose();
			funBtn=null;
		}
		if(hookBtn!=null)
		{
			hookBtn.dispose();
			hookBtn=null;
		}
		if(bossBtn!=null)
		{
			bossBtn.dispose();
			bossBtn=null;
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("task","uiatlas"));
	}
}
