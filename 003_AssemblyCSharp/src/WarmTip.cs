/*
 * Keeps a single on-screen status tip, a transfer button beside it and a target arrow effect.
 * GetInstance builds the sprites under the window UI root and starts loading the arrow
 * asynchronously. ActiveArrow records the wanted state, which LoadArrowEffectComplete applies when
 * the load ends. Show switches the tip sprite by TipOption name and shows the transfer button only
 * for Walking in a base scene while not hooking. Clicking that button stops walking and transfers
 * the player, sometimes after a confirmation popup.
 */
using UnityEngine;
using AssemblyCSharp;

public class WarmTip  
{
	private static WarmTip instance;
	private TipOption currentTip;
	private UISprite tipSprite;
	private UISprite transferSprite;
	private GameObject arrowEffect;
	private Vector3 arrowPos;
	private bool isActiveArrow = false;

	public WarmTip ()
	{
		currentTip = TipOption.None;
		tipSprite = null;
		GameObject windowUIGo = DataUtils.getWindowUIGo;
		if(windowUIGo!=null)
		{
			// The tip starts 140 units below the top-left anchor; Show moves it for Hooking and
			// Walking.
			float y = MainPanel.topLeft.transform.localPosition.y - 140;
			tipSprite = UICreate.createUISprite(windowUIGo,TipOption.Walking.ToString(),0,y,null);
			tipSprite.gameObject.SetActive(false);
			transferSprite = UICreate.createUISprite(windowUIGo,"transfer", 130, y, onTransfer);
			transferSprite.depth = 1;
			transferSprite.gameObject.SetActive(false);
		}

		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("targetPoint", "effects"), LoadArrowEffectComplete, null, null, null, 2);
	}

	private void LoadArrowEffectComplete(LoadParam param) {
		arrowEffect = MonoBehaviour.Instantiate(param.assetbundle.Load("targetPoint", typeof(GameObject))) as GameObject;
		arrowEffect.name = "arrowEffect";
		// Parented under the thing root when one exists. isActiveArrow and arrowPos hold whatever
		// ActiveArrow set before the load finished.
		arrowEffect.transform.parent = DataUtils.getThingGo ? DataUtils.getThingGo.transform : null;
		arrowEffect.transform.localScale = Vector3.one;
		arrowEffect.transform.localEulerAngles = new Vector3(0, 0, 180f);
		arrowEffect.transform.localPosition = arrowPos;
		EffectUitl.resetShader(arrowEffect.transform);
		arrowEffect.SetActive(isActiveArrow);
		LoadManager.getInstance().removeResource(param.url);
	}

	public void ActiveArrow(bool isActive, float x = 0, float y = 0) 
	{
		isActiveArrow = isActive;
		arrowPos = new Vector3(x, 0, y);
		if(arrowEffect != null) {
			arrowEffect.SetActive(isActive);
			arrowEffect.transform.localPosition = arrowPos;
		}
	}

	public void Show(TipOption tipType, bool forceShow = false)
	{
		if (tipType == TipOption.None)
		{
			if(!GlobalVar.hooking)
			{
				tipSprite.gameObject.SetActive(false);
				currentTip = TipOption.None;
			}
			if (NewBieUtil.flag == "flyShoes" && NewBieWindow.isDestory == false)
			{
				NewBieWindow.destory();
				NewBieUtil.flag = null;
			}				
		}
		else if (tipType < currentTip || forceShow)
		{
			// A new tip replaces the current one only when its enum value is lower than the
			// current one's, or when forceShow is set. None hides the tip unless hooking.
			currentTip = tipType;
			tipSprite.gameObject.SetActive(true);
			tipSprite.spriteName = tipType.ToString();
			tipSprite.MakePixelPerfect();
			tipSprite.depth = 10;
		}

		if(tipType == TipOption.Hooking)
		{
			tipSprite.transform.localPosition = new Vector3(0,MainPanel.topLeft.transform.localPosition.y - 140 ,0);
		} else if(tipType == TipOption.Walking && !GlobalVar.hooking)
		{
			tipSprite.transform.localPosition = new Vector3(0,MainPanel.bottomMiddle.transform.localPosition.y + 140 ,0);
			transferSprite.transform.localPosition = tipSprite.transform.localPosition + new Vector3(130, 0, -10);
			CheckNewbie();
		}
		
		transferSprite.gameObject.SetActive(tipType == TipOption.Walking && MapUtil.isBaseScene() && !GlobalVar.hooking);
	}

	private void CheckNewbie()
	{
		if(NewBieUtil.flag == "flyShoes" && NewBieWindow.isShow == false)
		{
			NewBieUtil.ShowGuiding(transferSprite, NewBieUtil.GuideOver, 0, 0.01f);
		}
	}

	private void onTransfer(GameObject g)
	{
		bool flag = true;
		// TryGetValue leaves flag false on a missing key, so the confirmation path runs unless the
		// worldMiniMap entry exists and is true.
		if(!NoMoreTipsWindow.tipsDic2.TryGetValue("worldMiniMap",out flag) || flag == false)
		{
			string str = "";
			// The message text depends on whether bind_gold covers the cost of 10, which is passed
			// into the localized format.
			if (PlayerData.getInstance().data.moneyData.bind_gold >= 10)
			{
				str = string.Format(LanUtil.getValue("105510"), "10");
			} else 
			{
				str = string.Format(LanUtil.getValue("105511"), "10");
			}
			// Without a chosen destination, the player's current target point in this scene
			// becomes the transfer target.
			if(WorldMapUtil.endPoint == null || WorldMapUtil.endVo == null)
			{
				BaseVo vo = new BaseVo();

				vo.posX = (int)GlobalVar.player.targetPoint.x;
				vo.posY = (int)GlobalVar.player.targetPoint.y;
				vo.sceneId = PlayerData.getInstance().data.sceneId;

				WorldMapUtil.endVo = vo;
			}
			GlobalVar.player.stopWalking();
			Show(TipOption.None);
			// vipType values 100 to 109 transfer at once; all others get a popup whose confirm
			// runs transferPlayer.
			if (PlayerData.getInstance().data.vipType >= 100 && PlayerData.getInstance().data.vipType <=109) {
				WorldMapUtil.transferPlayer();
			}else {
				NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup("worldMiniMap",str,WorldMapUtil.transferPlayer,null,LanUtil.getValue(100205),"");
			}
		}else{
			if(WorldMapUtil.endPoint == null || WorldMapUtil.endVo == null)
			{
				BaseVo vo = new BaseVo();
				vo.posX = (int)GlobalVar.player.targetPoint.x;
				vo.posY = (int)GlobalVar.player.targetPoint.y;
				vo.sceneId = PlayerData.getInstance().data.sceneId;
				GlobalVar.player.stopWalking();
				Show(TipOption.None);
				AppFacade.getInstance().SendNotification("sTransferToSpecialPosition",WorldMapUtil.randomPoint(vo));
			} else {
				GlobalVar.player.stopWalking();
				Show(TipOption.None);
				WorldMapUtil.transferPlayer();
			}
		}
	}

	public TipOption GetCurretnTipType()
	{
		return currentTip;
	}

	public static WarmTip GetInstance()
	{
		if (instance == null) instance = new WarmTip ();
		return instance;
	}
	public static void dispose()
	{
		instance = null;
	}
}
