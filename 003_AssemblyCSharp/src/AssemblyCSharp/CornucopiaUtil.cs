/*
 * Holds the shared static state of the cornucopia game and pools its on-screen objects. The proxy
 * writes the server's tables, currencies and round flags into the public fields. The view code
 * takes falling items, floating number images and light effects from per-kind pools instead of
 * creating them each time. initLightPool must run before the light and number-image methods, since
 * it sets the parent and creates the lists they use. disposeAllCorGoods tears everything down and
 * nulls the pools; after that the item pool is rebuilt lazily, but the light and number lists need
 * initLightPool again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
public class CornucopiaUtil
{
	/// <summary>
	/// Left and right local x bounds of the play area, which the proxy splits into geCounts columns
	/// when placing items.
	/// </summary>
	public static float leftMargin = 213;
	public static float rightMargin = 737;
	
	public static int geCounts = 20;
	
	//******金锅中碗的类型
    public static int BOOM = 41;
    public static int COPPER10 = 110;
    public static int COPPER20 = 120;
    public static int BINDCOPPER10 = 210;
    public static int BINDCOPPER20 = 220;
    public static int BINDGOLD = 31;
    public static int SNOW = 51;
    public static int LIFE = 61;
	
	//******铜钱类型
	public static int COPPER1101 = 1101;
    public static int COPPER1201 = 1201;
	public static int BINDCOPPER2101 = 2101;
    public static int BINDCOPPER2201 = 2201;
	
	public static int COPPER1102 = 1102;
    public static int COPPER1202 = 1202;
	public static int BINDCOPPER2102 = 2102;
    public static int BINDCOPPER2202 = 2202;
	
	public static int COPPER1103 = 1103;
    public static int COPPER1203 = 1203;
	public static int BINDCOPPER2103 = 2103;
    public static int BINDCOPPER2203 = 2203;

    /// <summary>
    /// Keyed by item type; the proxy fills these from server replies and replaces them whole on
    /// each refresh.
    /// </summary>
    public static Dictionary<int, int> valueDic;
    public static Dictionary<int, float> speedDic;
    /// <summary>
    /// Keyed by list position from the server's cost and hp lists.
    /// </summary>
    public static Dictionary<int, int> moneyDic;
    public static Dictionary<int, int> naijiuDic;

	public static int bowl_type;
    public static int bowl_hp;
    public static int copper;
    public static int bind_copper;
    public static int bind_gold;
    public static int vipcopper;
    public static int vipbind_copper;
    public static int vipbind_gold;

    public static bool round_over;
    public static bool game_over;
    
    public static bool isBeginGame;
	
    public static int currentGameIndex;
    public static int totalGameIndex;
	
	public static bool isContinueGame = false;
	public static bool has_prev_day_award = false;
	
	/// <summary>
	/// Inactive items kept per item type for reuse; null after disposeAllCorGoods until the next
	/// pool call recreates it.
	/// </summary>
	public static Dictionary<int, List<CorGood>> CorPool = new Dictionary<int, List<CorGood>>();
	
	private static List<GameObject> lightPool;
	private static List<GameObject> flyingLightList;
	
	private static LoadParam lightParam;
	/// <summary>
	/// effectGo and tempNumberImage are shared scratch fields that each pooling call overwrites.
	/// </summary>
	private static GameObject effectGo;
	
	/// <summary>
	/// Local targets the lights fly to, chosen by the type passed to getLight.
	/// </summary>
	private static Vector3 BINDGOLD_POS = new Vector3(418,-618,0);
	private static Vector3 COPPER_POS = new Vector3(260,-618,0);
	private static Vector3 BIND_COPPER_POS = new Vector3(120,-618,0);
	private static Vector3 lightPos;
	
	private static GameObject corParent;
	
	private static List<NumberImage> numberImageList ;
	private static NumberImage tempNumberImage;
	
	public static void AddToPool(CorGood item)
	{
		item.gameObject.SetActive(false);
		// Creating the dictionary here lets the pool work again after disposeAllCorGoods has
		// nulled it.
		if(CorPool == null) CorPool = new Dictionary<int, List<CorGood>>();
		if(!CorPool.ContainsKey(item.data.type))
		{
			CorPool[item.data.type] = new List<CorGood>();
		}
		// The IndexOf check keeps an item from being pooled twice, which would hand the same
		// object out twice.
		if (CorPool[item.data.type].IndexOf(item) == -1)
		{
			CorPool[item.data.type].Add(item);
		}
		
	}
	
	public static CorGood GetGoodFromPool(CorVo vo,GameObject gameObject)
	{
		CorGood item = null;
		if(CorPool == null) CorPool = new Dictionary<int, List<CorGood>>();
		if (CorPool.ContainsKey(vo.type) && CorPool[vo.type].Count > 0)
		{
			// Takes the oldest pooled item of the same type; otherwise builds a new one under the
			// given parent.
			item = CorPool[vo.type][0];
			CorPool[vo.type].RemoveAt(0);
		}
		else
		{
			GameObject go = new GameObject();
			CorGood good = go.AddComponent<CorGood>();
			go.transform.parent = gameObject.transform;
			good.transform.localScale = new Vector3(1f,1f,1f);
			good.name = "corGood";
			item = good;
		}
		item.gameObject.SetActive(true);
		item.data = vo;
		// Every item, new or reused, starts at its column x and local y -150.
		item.transform.localPosition = new Vector3(vo.x,-150,0);
		
		return item;
	}
	
	
	
	public static void disposeAllCorGoods()
	{
		// The timer is removed first so onCheckLight does not run against the lists nulled below.
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(onCheckLight));
		
		if(lightPool != null) {DestoryUtil.disposeGo(lightPool,true); lightPool = null;}
		if(flyingLightList != null) {DestoryUtil.disposeGo(flyingLightList,true);flyingLightList = null;}
		
		effectGo = null;
		
		if(lightParam != null) LoadManager.getInstance().removeResource(lightParam.url);
		lightParam = null;
		
		int len;
		int i;
		List<CorGood> listItem;
		
		if(numberImageList != null)
		{
			len= numberImageList.Count;
			for( i=0;i<len;i++)
			{
				UnityEngine.Object.Destroy(numberImageList[i]);
			}
			numberImageList.Clear();
			numberImageList = null;
		}
		
		if(CorPool == null) return;
		Dictionary<int, List<CorGood>>.KeyCollection keys = CorPool.Keys;
		foreach(int key in keys)
		{
			listItem = CorPool[key];
			len =listItem.Count;
			for (i = 0; i < len; i ++)
			{
				CorGood good = listItem[i];
				// Only items currently in the pool are disposed; each list is cleared and the
				// dictionary is dropped.
				good.dispose();
			}
			listItem.Clear();
			listItem = null;	
		}
		CorPool.Clear();
		CorPool = null;
	}
	
	public static void initLightPool(GameObject parent)
	{
		corParent = parent;
		if(lightPool == null) 
		{
			lightPool = new List<GameObject>();
			flyingLightList = new List<GameObject>();
			numberImageList = new List<NumberImage>();
		}
		// The light asset loads asynchronously. Until loadLightComplete runs, getLightGo returns
		// null, and so does getLight.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("greenPoint", "sceneEffect"), loadLightComplete,"greenPoint");
        FrameTimerManager.getInstance("default").add(3, 0, new FrameTimeItem.OnTick0(onCheckLight));
		// Each pass takes an image through getNumberImage, hides it and puts it in the pool.
		for(int i=0;i< 5;i++)
		{
			tempNumberImage = getNumberImage("a");
			tempNumberImage.transform.gameObject.SetActive(false);
			numberImageList.Add(tempNumberImage);
		}
	}
	private static NumberImage getNumberImage(string color)
	{
		if(numberImageList.Count > 0)
		{
			// Reuses the head of the pool; a reused image keeps its old prefix, which
			// showNumberImage resets.
			tempNumberImage = numberImageList[0];
			numberImageList.RemoveAt(0);
		}else
		{
			tempNumberImage = UICreate.create<NumberImage>(corParent, 0, 0,0);
			tempNumberImage.setDimensions(26, 34);
			tempNumberImage.prefix = color;
			
			tempNumberImage.setNum(10,  "+");
		}
		return tempNumberImage;
	}
	
	public static void showNumberImage(Vector3 pos,int num,string type,string color)
	{
		
		tempNumberImage = getNumberImage(color);
		
		tempNumberImage.transform.gameObject.SetActive(true);
		tempNumberImage.prefix = color;
		tempNumberImage.setNum(num,type);
		tempNumberImage.setLocation((int)pos.x,(int)pos.y,(int)pos.z);
		tempNumberImage.MoveUp();
	}
	public static void returnToNumberImagePool(NumberImage image)
	{
		// The IndexOf check keeps an image from entering the pool twice.
		if(numberImageList.IndexOf(image) < 0)
		{
			image.transform.gameObject.SetActive(false);
			numberImageList.Add(image);
		}
	}
	private static void onCheckLight()
    {
        for (int i = 0; i < flyingLightList.Count; i++)
        {
            // Lights fly to y -618, so dropping below -610 means the flight is nearly over. One
            // light is recycled per tick, and the break also keeps the removal from upsetting the
            // loop index.
            if (flyingLightList[i].transform.localPosition.y < -610)
            {
                flyingLightList[i].SetActive(false);
                effectGo = flyingLightList[i];
                flyingLightList.RemoveAt(i);
                lightPool.Add(effectGo);
                break;
            }
        }

    }
	private static void loadLightComplete(LoadParam param)
	{
		
		lightParam = param;
		// Six lights are pre-built once the asset has arrived.
		lightPool.Add(getLightGo());
		lightPool.Add(getLightGo());
		lightPool.Add(getLightGo());
		
		lightPool.Add(getLightGo());
		lightPool.Add(getLightGo());
		lightPool.Add(getLightGo());
	}
	
	private static GameObject getLightGo()
	{
		if(lightParam == null) return null;
		// The asset is looked up by the name carried in customParam, and the clone starts
		// unparented at the origin.
		effectGo = UnityEngine.Object.Instantiate(lightParam.assetbundle.Load(lightParam.customParam.ToString())) as GameObject;
		effectGo.transform.parent = null;
		effectGo.transform.localScale = Vector3.one;
		effectGo.transform.localPosition = new Vector3(0,0,0);
		effectGo.name = "effectGo";
		EffectUitl.resetShader(effectGo.transform);
		
		effectGo.gameObject.SetActive(false);
		for(int i=0;i < effectGo.transform.childCount;i++)
		{
			GameObject node = effectGo.transform.GetChild(i).gameObject;
			if (node != null)
			{
				// Each child renderer gets render queue 3500, and particle children get a start
				// size of 0.1.
				node.renderer.material.renderQueue = 3500;
				ParticleSystem system = node.GetComponent<ParticleSystem>();
				if (system != null)
				{
					system.startSize = 0.1f;
					
				}
			}
		}
		
		return effectGo;
	}
	
	public static GameObject getLight(Vector3 pos,int type)
	{
		// A pooled light is reused when there is one; otherwise a new one is built, which is null
		// before loading ends, so callers must allow a null return.
		if(lightPool.Count > 0)
		{
			effectGo = lightPool[0];
			lightPool.RemoveAt(0);			
		}
		else
		{
			effectGo = getLightGo();
		}
		if(effectGo != null)
		{
			effectGo.transform.parent = corParent.transform;
			effectGo.transform.localPosition = pos;
			effectGo.transform.localScale = Vector3.one;
			effectGo.SetActive(true);
			if(type == 1)
			{
				lightPos = BINDGOLD_POS;
			}else if(type == 2)
			{
				lightPos = COPPER_POS;
			}else
			{
				lightPos = BIND_COPPER_POS;
			}
			
			// Flies the light to its target over 3.5 seconds in local space. Adding it to
			// flyingLightList lets onCheckLight return it to the pool once it arrives.
			iTween.MoveTo(effectGo,iTween.Hash("position", lightPos,
				"time",3.5f,
				"islocal",true));
			flyingLightList.Add(effectGo);
		}
		return effectGo;
	}
}
}
