/// <summary>
/// Plays an equipment cast-light sequence. Start builds a panel, loads the glow effect, and then
/// loads either the player's role bundle, when a weapon or cloth id has been set, or two ring
/// effects. Each loaded bundle goes through loadBodyComplete, which picks a branch by URL. When the
/// drop tween ends, check polls until the glow effect is loaded and then spawns it. After that,
/// changeAlpha fades the old model into the new one, or changeModel swaps the rings. fly then moves
/// the model up and destroys the panel.
/// </summary>
public class CastLightEffectPanel : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The ids ending in 1 name the model shown first and those ending in 2 the model it turns
	/// into. A weapon id wins over a cloth id, as getModelId1 and getModelId2 show.
	/// </summary>
	private string weaponId1;
	
	private string weaponId2;
	
	private string clothId1;
	
	private string clothId2;
	
	private UnityEngine.Object effect;
	
	private float alpha = 1;
	
	/// <summary>
	/// Sign of the alpha step: 1 fades out, and -1 fades the swapped-in model back in.
	/// </summary>
	private int flag = 1;
	
	private UnityEngine.GameObject ringEffect1;
	
	private UnityEngine.GameObject ringEffect2;
	
	void Start()
	{
		gameObject.name = "castLightEffect";
		gameObject.transform.localPosition = new UnityEngine.Vector3(0, 90, -200);
		gameObject.AddComponent<UIPanel>().depth = 100;
		
		// The dimmed backdrop is added only when no FirstChargeWindow instance exists. It is sized
		// to the screen divided by the scale ratio, plus 200 on each axis.
		if (FirstChargeWindow.instance == null)
		{
			UISprite black = UICreate.createUISprite(gameObject, "black_bg", 0.0f, 0.0f, onClick);
			black.alpha = 0.5f;
			black.SetDimensions(UnityEngine.Screen.width / AssemblyCSharp.GlobalVar.scaleRatio+200, UnityEngine.Screen.height / AssemblyCSharp.GlobalVar.scaleRatio+200, 1);
		}
		
		AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhugaung", "effects"), loadBodyComplete, null, onError, null, AssemblyCSharp.LoadQueue.IMMEDIATE);

		// The ids are read here, so upgradeWeapon or upgradeCloth must be called before Start
		// runs; with neither set, the ring path is taken.
		if (weaponId1 != null || clothId1 != null)
			AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(AssemblyCSharp.PlayerData.getInstance().data.srcCid, "roles"), loadBodyComplete, null, onError, null, AssemblyCSharp.LoadQueue.IMMEDIATE);
		else
		{
			gameObject.name = "castRingEffect";
			AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("jiezhi_01", "effects"), loadBodyComplete, null, onError, null, AssemblyCSharp.LoadQueue.IMMEDIATE);
			AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("jiezhi_02", "effects"), loadBodyComplete, null, onError, null, AssemblyCSharp.LoadQueue.IMMEDIATE);
		}
	}
	
	private UnityEngine.GameObject model;
	private UnityEngine.GameObject model2;
	
	
	private void onClick(UnityEngine.GameObject g)
	{
	}
	
	private void loadBodyComplete(AssemblyCSharp.LoadParam param)
	{
		// IndexOf greater than 0 matches when the name occurs anywhere after the first character
		// of the URL.
		if (param.url.IndexOf("GUI_zhugaung") > 0)
		{
			// The glow effect is only stored here; check instantiates it once the model has
			// landed.
			effect = param.assetbundle.Load("GUI_zhugaung",typeof(UnityEngine.GameObject));
			
			AssemblyCSharp.LoadManager.getInstance().removeResource(param.url);
		}
		else if (param.url.IndexOf("jiezhi_01") > 0)
		{
			ringEffect1 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(param.assetbundle.Load("jiezhi_01"));
			ringEffect1.transform.parent = transform;
			ringEffect1.transform.localPosition = new UnityEngine.Vector3(0.0f, 400f, 0);
			
			ringEffect1.transform.localScale = UnityEngine.Vector3.one * 120;
			ringEffect1.transform.eulerAngles = UnityEngine.Vector3.zero;
			ringEffect1.transform.Rotate(new UnityEngine.Vector3(-31, 23,-10));
			
			ringEffect1.animation.Play("wait");

			AssemblyCSharp.LoadManager.getInstance().removeResource(param.url);			
			// The first ring drops from y 400 to -135 over 1.5 seconds, where the second ring
			// waits hidden.
			UITweener tween = TweenPosition.Begin(ringEffect1, 1.5f, new UnityEngine.Vector3(0, -135, 0));
			tween.method = UITweener.Method.EaseInOut;
			tween.SetOnFinished(onFinish);
		}
		else if (param.url.IndexOf("jiezhi_02") > 0)
		{
			ringEffect2 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(param.assetbundle.Load("jiezhi_02"));
			ringEffect2.transform.parent = transform;
			ringEffect2.transform.localPosition = new UnityEngine.Vector3(0.0f, -135, 0);
			
			ringEffect2.transform.localScale = UnityEngine.Vector3.one * 120;
			ringEffect2.transform.Rotate(new UnityEngine.Vector3(-31, 23,-10));
			ringEffect2.SetActive(false);
			AssemblyCSharp.LoadManager.getInstance().removeResource(param.url);	
		}
		else
		{
			// Both models come from the same role bundle, and the second stays inactive until the
			// fade swap.
			model2 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(param.assetbundle.Load(getModelId2()));
			model = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load(getModelId1()));
			model.transform.parent = transform;
			model2.transform.parent = transform;
			model2.SetActive(false);
			
			model.transform.eulerAngles = UnityEngine.Vector3.zero;
			
			
			// Weapons are scaled 100 and turned 90 degrees on z; cloth is scaled 120, turned to
			// face front and plays its wait animation.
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
			
			// The drop ends at y -160 for cloth and y 0 for a weapon.
			UITweener tween = TweenPosition.Begin(model, 1.5f, weaponId1 == null ? new UnityEngine.Vector3(0, -160, -50) : new UnityEngine.Vector3(0, 0, -50));
			tween.method = UITweener.Method.EaseInOut;
			tween.SetOnFinished(onFinish);
		}
	}
	
	private void onFinish()
	{
		// Polls every 0.01 seconds because the glow bundle may still be loading when the tween
		// ends.
		InvokeRepeating("check", 0.01f, 0.01f);
	}
	
	
	
	private void check()
	{
		if (effect == null)
			return;
		
		// CancelInvoke with no argument stops every pending invoke on this behaviour, including
		// this polling.
		CancelInvoke();
		
		UnityEngine.GameObject e = UnityEngine.Object.Instantiate(effect) as UnityEngine.GameObject;
		e.transform.parent = transform;
		e.transform.localScale = UnityEngine.Vector3.one;
		e.transform.localPosition = new UnityEngine.Vector3(0f, -90, 0);
		EffectUitl.resetShader(e.transform);

		// Without rings, the fade starts after 0.5 seconds and steps every 0.04 seconds. With
		// rings, changeModel runs after 4.4 seconds.
		if (ringEffect1 == null)
			InvokeRepeating("changeAlpha", 0.5f, 0.04f);
		else
		{
			e.transform.localPosition = new UnityEngine.Vector3(0.0f, -90, -200);
			Invoke("changeModel", 4.4f);
		}
	}
	
	/// <summary>
	/// Shows the second ring in place of the first and makes it the model, so that fly moves it 1.5
	/// seconds later.
	/// </summary>
	private void changeModel()
	{
		ringEffect1.SetActive(false);
		ringEffect2.SetActive(true);
		
		ringEffect2.animation.Play("wait");
		model = ringEffect2;
		
		Invoke("fly", 1.5f);
	}
	
	private void changeAlpha()
	{
		// Alpha starts at 1 and drops by 0.01 per tick, so it reaches 0.3 after about 70 ticks,
		// roughly 2.8 seconds. After the swap, flag is -1 and alpha climbs back to 1 on the new
		// model.
		alpha -= 0.01f * flag;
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

		if (alpha <= 0.3f)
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
			
			// The immediate call applies the rising alpha to the new model at once. Alpha is then
			// just above 0.3, so the swap branch does not run again.
			changeAlpha();		
		}
		
		if (alpha >= 1)
		{
			CancelInvoke();
			// When a FirstChargeWindow instance exists, the panel stays in place and is not flown
			// off or destroyed.
			if (FirstChargeWindow.instance == null)
				Invoke("fly", 1f);
		}
	}

	/// <summary>
	/// Any failed load destroys the whole panel.
	/// </summary>
	private void onError(AssemblyCSharp.LoadRequest request)
	{
		UnityEngine.Object.Destroy(gameObject);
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
