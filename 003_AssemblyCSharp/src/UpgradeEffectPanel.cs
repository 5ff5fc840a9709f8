/// <summary>
/// Plays an equipment upgrade sequence. Start builds a panel and always loads two effect bundles
/// and the player's role bundle, and loadBodyComplete picks a branch by URL. The model drops in
/// over 0.3 seconds. After that, check polls until both effects are loaded, spawns the weapon or
/// cloth effect, and fades the old model into the new one. check2 destroys the panel if the effects
/// are still missing after one second. When the fade ends, fly moves the model up and destroys the
/// panel.
/// </summary>
public class UpgradeEffectPanel : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The ids ending in 1 name the starting model and those ending in 2 the result. A weapon id
	/// wins over a cloth id in getModelId1 and getModelId2.
	/// </summary>
	private string weaponId1;
	
	private string weaponId2;
	
	private string clothId1;
	
	private string clothId2;
	
	private UnityEngine.Object effect1;
	private UnityEngine.Object effect2;
	
	private float alpha = 1;
	
	/// <summary>
	/// Sign of the alpha step: 1 fades out, and -1 fades the swapped-in model back in.
	/// </summary>
	private int flag = 1;
	
	void Start()
	{
		gameObject.name = "upgradeEffect";
		
		gameObject.transform.localPosition = new UnityEngine.Vector3(0, 90, -200);
		gameObject.AddComponent<UIPanel>().depth = 100;
		
		if(FirstChargeWindow.instance==null)
		{
	        UISprite black = UICreate.createUISprite(gameObject, "black_bg", 0.0f, 0.0f, onClick);
	        black.alpha = 0.5f;
	        black.SetDimensions(UnityEngine.Screen.width / AssemblyCSharp.GlobalVar.scaleRatio+200, UnityEngine.Screen.height / AssemblyCSharp.GlobalVar.scaleRatio+200, 1);
        }
		
		AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("sj_zb_1", "effects"), loadBodyComplete);
		AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("sj_wq_1", "effects"), loadBodyComplete);
		// The role bundle uses ids set through upgradeWeapon or upgradeCloth, so one of them must
		// be called before Start.
		AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(AssemblyCSharp.PlayerData.getInstance().data.srcCid, "roles"), loadBodyComplete);
	}
	
	private UnityEngine.GameObject model;
	private UnityEngine.GameObject model2;
	
	private void onClick(UnityEngine.GameObject g)
	{
	}
	
	private void loadBodyComplete(AssemblyCSharp.LoadParam param)
	{
		// IndexOf greater than 0 matches when the name occurs after the first character of the
		// URL.
		if (param.url.IndexOf("sj_zb_1") > 0)
		{
			effect2 = param.assetbundle.Load("sj_zb_1",typeof(UnityEngine.GameObject));
			
			AssemblyCSharp.LoadManager.getInstance().removeResource(param.url);
		}
		else if (param.url.IndexOf("sj_wq_1") > 0)
		{
			effect1 = param.assetbundle.Load("sj_wq_1",typeof(UnityEngine.GameObject));
			
			AssemblyCSharp.LoadManager.getInstance().removeResource(param.url);
		}
		else
		{
			
			// Both models are built from the role bundle, and the second stays inactive until the
			// fade swap.
			model2 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(param.assetbundle.Load(getModelId2()));
			model = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load(getModelId1()));
			model.transform.parent = transform;
			model2.transform.parent = transform;
			model2.SetActive(false);
			
			model.transform.eulerAngles = UnityEngine.Vector3.zero;
			
			
			if (getModelId1() == weaponId1)
			{
				model.transform.localScale = UnityEngine.Vector3.one * 100;
				model.transform.Rotate(new UnityEngine.Vector3(0, 0, 90));
			}
			else
			{
				model.transform.localScale = UnityEngine.Vector3.one * 120;
				model.transform.Rotate(new UnityEngine.Vector3(0, 180, 0));
				model.animation.Play("wait");
			}
			
			model.transform.localPosition = new UnityEngine.Vector3(0.0f, 400f, 0);
			
			// The drop takes 0.3 seconds and ends at y -160 for cloth or y 0 for a weapon.
			UITweener tween = TweenPosition.Begin(model, 0.3f, weaponId1 == null ? new UnityEngine.Vector3(0, -160, -50) : new UnityEngine.Vector3(0, 0, -50));
			tween.method = UITweener.Method.EaseInOut;
			tween.SetOnFinished(onFinish);
		}		
	}
	
	private void onFinish()
	{
		// check polls every 0.01 seconds, and check2 is a one-second deadline for the effect
		// bundles.
		InvokeRepeating("check", 0.01f, 0.01f);
		Invoke("check2", 1f);
	}
	
	private void check2()
	{
		
		// If either effect is still missing when the deadline fires, the panel is destroyed
		// without playing the effect.
		if (effect1 == null || effect2 == null)
		{
			onFinish2();
		}		
	}
	
	private void check()
	{
		if (effect1 == null || effect2 == null)
			return;
		
		// Cancelling every invoke here also removes the pending check2, so the deadline does not
		// fire after a successful load.
		CancelInvoke();
		
		// The weapon effect plays when a weapon id is set; otherwise the cloth effect plays.
		UnityEngine.GameObject e = UnityEngine.Object.Instantiate(weaponId1 == null ? effect2 : effect1) as UnityEngine.GameObject;
		e.transform.parent = transform;
		e.transform.localScale = UnityEngine.Vector3.one;
		e.transform.localPosition = UnityEngine.Vector3.zero;
		EffectUitl.resetShader(e.transform);
		
		InvokeRepeating("changeAlpha", 0.01f, 0.05f);
	}
	
	private void changeAlpha()
	{
		// Alpha drops by 0.02 every 0.05 seconds, so it reaches 0.2 after about 40 ticks, roughly
		// 2 seconds, and then climbs back to 1 on the new model.
		alpha -= 0.02f * flag;
		// A weapon's renderer is on the root object, while cloth uses the renderer of its first
		// child.
		if (getModelId2() == weaponId2)
		{
			UnityEngine.Color color = model.renderer.material.GetColor("_Color");
			model.renderer.material.color = new UnityEngine.Color(color.r, color.g, color.b, alpha);
		}
		else
		{
			UnityEngine.Color color = model.transform.GetChild(0).renderer.material.GetColor("_Color");
			model.transform.GetChild(0).renderer.material.color = new UnityEngine.Color(color.r, color.g, color.b, alpha);
		}

		if (alpha <= 0.2f)
		{
			flag = -1;
			UnityEngine.Object.Destroy(model);
			model = model2;
			model.SetActive(true);
			
			
			model.transform.localPosition = new UnityEngine.Vector3(0, -130, -50);
			model.transform.eulerAngles = UnityEngine.Vector3.zero;
			if (getModelId2() == weaponId2)
			{
				model.transform.localScale = UnityEngine.Vector3.one * 100;
				model.transform.localPosition = new UnityEngine.Vector3(0, 0, -50);;
				model.transform.Rotate(new UnityEngine.Vector3(0, 0, 90));
			}
			else
			{
				model.transform.localScale = UnityEngine.Vector3.one * 120;
				model.transform.Rotate(new UnityEngine.Vector3(0, 180, 0));	
				model.animation.Play("wait");
			}									
			
			// The immediate call applies the rising alpha to the new model. Alpha is then just
			// above 0.2, so the swap does not repeat.
			changeAlpha();
		}
		
		if (alpha >= 1)
		{
			CancelInvoke();
			// When a FirstChargeWindow instance exists, the panel stays on screen.
			if (FirstChargeWindow.instance == null)
				Invoke("fly", 1f);
		}
	}
	
	private string getModelId1()
	{
		return weaponId1 == null ? clothId1 : weaponId1;
	}
	
	private string getModelId2()
	{
		return weaponId2 == null ? clothId2 : weaponId2;
	}
	
	public void upgradeWeapon(string weaponId1, string weaponId2)
	{
		this.weaponId1 = weaponId1;
		this.weaponId2 = weaponId2;
	}
	
	public void upgradeCloth(string clothId1, string clothId2)
	{
		this.clothId1 = clothId1;
		this.clothId2 = clothId2;
	}
	
	/// <summary>
	/// Moves the current model to y 500 in 0.4 seconds, then destroys the panel.
	/// </summary>
	private void fly()
	{
		TweenPosition.Begin(model, 0.4f, new UnityEngine.Vector3(0, 500, 0)).AddOnFinished(onFinish2);
	}
	
	private void onFinish2()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
