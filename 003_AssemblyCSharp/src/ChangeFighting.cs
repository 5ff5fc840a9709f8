/*
 * Pop-up that animates a change in the combat-power value. GetInstance builds it lazily under the
 * window UI and starts loading two effects. ShowChange shows the old value with a signed change
 * next to it, and after 60 frame-timer ticks OnTimerChangeFighting swaps in the new total and
 * shows the rising effect. After another 30 ticks OnFinishChangeFighting hides the whole pop-up.
 * OnDestroy releases the effects and clears the singleton so the next call rebuilds it.
 */
using UnityEngine;
using AssemblyCSharp;

public class ChangeFighting : MonoBehaviour
{
	private const int NUMBER_W = 27;
	
	private static ChangeFighting instance;
	/// <summary>
	/// Static so OnEnable can raise the panel above later pop-ups each time the object is shown
	/// again.
	/// </summary>
	private static UIPanel panel;

	private UISprite sptFighting;
	
	private UISprite sptOperator;
	private NumberImage imgFighting;
	private NumberImage imgChangeFighting;
	
	private float curFighting;
	private float addFighting;
	private int fighting;
	private GameObject[] effect;
	/// <summary>
	/// The index in this array is the slot in effect and the custom parameter passed to the loader.
	/// </summary>
	private string[] effectName = { "zhanlibianhua","zhanLi_1_flame" };
	
	private void OnTimerChangeFighting()
	{
		// -1 marks the phase where the final total is shown; ShowChange sets the change value and
		// Finish sets 0.
		addFighting = -1;
		imgFighting.setNum(fighting);
		sptOperator.gameObject.SetActive(false);
		FrameTimerManager.getInstance().add(30, 1, OnFinishChangeFighting);
		//开始上天的效果
		if (effect[0] != null)
			effect[0].SetActive(true);
	}
	
	private void OnFinishChangeFighting()
	{
		addFighting = 0;
		sptOperator.gameObject.SetActive(true);
		if (effect[0] != null)
			effect[0].SetActive(false);
		// Hiding the object ends the pop-up; ShowChange turns it on again.
		this.gameObject.SetActive(false);
		//结束上天效果
	}
	
	public void ShowChange(int curFight, int changeFight)
	{
		imgChangeFighting.prefix = changeFight < 0 ? "fd" : "fu";
		sptOperator.spriteName = changeFight < 0 ? "fd-" : "fu+";
		// Both pending timers are removed first, so a new change restarts the sequence instead of
		// being cut short by an earlier one.
		FrameTimerManager.getInstance().remove(OnTimerChangeFighting);
		FrameTimerManager.getInstance().remove(OnFinishChangeFighting);
		curFighting = curFight;
		imgFighting.setNum(curFight);
		// Puts the sign after the digits: before the image is created, 1234 gives 27 + 3 * 27 =
		// 108. Once it exists, the image's own x plus 27 is used.
		float x = NUMBER_W+(imgFighting.IsCreate ? imgFighting.transform.localPosition.x : (curFight.ToString().Length - 1)*NUMBER_W);
		sptOperator.transform.localPosition = new Vector3(x, 0);
		sptOperator.gameObject.SetActive(true);
		// The sign sprite shows the direction, so only the absolute value is drawn.
		imgChangeFighting.setNum(DataUtils.absInt(changeFight));
		FrameTimerManager.getInstance().add(60, 1, OnTimerChangeFighting);
		addFighting = changeFight;
		// The total shown after the delay is the old value plus the change.
		fighting = curFight + changeFight;
		this.gameObject.SetActive(true);
		if (effect[0] != null)
			effect[0].SetActive(false);
	}
	
	private void OnLoadedEffect(LoadParam param)
	{
		// The custom parameter carries the slot index given in GetInstance.
		int index = int.Parse(param.customParam.ToString());
		effect[index] = GameObject.Instantiate(param.assetbundle.Load(effectName[index])) as GameObject;
		effect[index].transform.parent = this.gameObject.transform;
		if(index == 0)
		{
			//402016-特效-上升
			effect[index].transform.localPosition = new Vector3(88,-18,-200);
			effect[index].transform.localScale = new Vector3(1f, 1.5f, 1f);
			effect[index].transform.localEulerAngles = new Vector3(180,0,0);
			effect[index].SetActive(false);
		}else
		{
			// Slot 1 stays visible next to the label with default scale and rotation.
			effect[index].transform.localPosition = new Vector3(-100,15,0);
			effect[index].transform.localScale = Vector3.one;
			effect[index].transform.localEulerAngles = Vector3.zero;;
		}
			
	}
	
	void OnDestroy()
	{
		if(effect!=null)
		{	
			for(var v =0;v< effect.Length;v++)
			{
				UnityEngine.GameObject.Destroy(effect[v]);
				effect[v] = null;
				// Each effect's loaded resource is released by the same path it was loaded from.
				LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectName[v],"effects"));
			}
			effect = null;
		}
		
		// Clearing the static makes the next GetInstance build a fresh pop-up.
		instance = null;
	}
	
	public static ChangeFighting GetInstance()
	{
		if (instance == null)
		{
			instance = UICreate.create<ChangeFighting>(DataUtils.getWindowUIGo, -70, -230);
			instance.name = "ChangeFighting";
			
			panel = instance.gameObject.AddComponent<UIPanel>();
			// Depth is set above the current pop-up depth so the numbers draw on top.
			panel.depth = PopupUtil.z+5;
			
			instance.sptFighting = UICreate.createUISprite(instance.gameObject, "fightChange", -70, 0);
			instance.sptFighting.SetDimensions(90, 56);
			
			instance.imgFighting = UICreate.create<NumberImage>(instance.gameObject, 0, 0, 0);
			instance.imgFighting.prefix = "fc";
			instance.imgFighting.numWidth = NUMBER_W;

			instance.sptOperator = UICreate.createUISprite(instance.gameObject, "fu+", 100, 0, null, MyUISettings.number);
			// The change number is a child of the sign sprite, so it moves with the sign.
			instance.imgChangeFighting = UICreate.create<NumberImage>(instance.sptOperator.gameObject, 27, 0, 0);
			instance.imgChangeFighting.prefix = "fu";
			instance.imgChangeFighting.numWidth = NUMBER_W;
						
			instance.transform.localScale = Vector3.one;	// 目前需求不需要修改
			
			instance.effect = new GameObject[2];
			for(int i =0;i<2;i++)
			{
				LoadManager.getInstance().LoadSceneUnity3d(
					UrlManager.ModelPath(instance.effectName[i],"effects"),
					instance.OnLoadedEffect,
					i
				);
			}
		}
		return instance;
	}

	void OnEnable()
	{
		if (panel != null)
			panel.depth = PopupUtil.z+5;
	}
}
