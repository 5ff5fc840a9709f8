/*
 * Runs the sacrifice window: it hosts an info panel and a ball panel and plays result effects
 * loaded from asset bundles. OnStart registers the mediator, requests info for the ball chosen by
 * SacrificeUtil.GetIndexWithOpenType, sends "rSacrificeIconEffect" with false, then fills
 * nameDict. PlayEffectWithName either starts a bundle load or replays a cached instance.
 * LoadEffectComplete works out which effect arrived from its URL, then instantiates, positions and
 * caches it. Button effects are queued and removed three seconds later, and destroy cancels that
 * timer and releases the atlas and every effect resource.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class SacrificeWindow : Window {
    private SacrificeBallPanel ballPanel;
    private SacrificeInfoPanel infoPanel;
    /// <summary>
    /// Maps each effect key accepted by PlayEffectWithName to its asset name. The value builds the
    /// load URL, names the asset read from the bundle, and is searched for in the URL to recognise
    /// a finished load.
    /// </summary>
    private Dictionary<string, string> nameDict;
    /// <summary>
    /// Instances of the "advance" and "normal" effects, oldest first; each one added schedules one
    /// OnRemoveButtonEffectGO call.
    /// </summary>
    private List<GameObject> buttonEffectList;
    /// <summary>
    /// Cached instances of the five element effects and the two crit effects; once set,
    /// PlayEffectWithName replays them instead of loading again.
    /// </summary>
    private GameObject goldGO;
    private GameObject woodGO;
    private GameObject waterGO;
    private GameObject fireGO;
    private GameObject soilGO;
    private GameObject baojiGO ;
    private GameObject baojix3GO;
    private GameObject go;
    /// <summary>
    /// Latest element effect instance; when another element effect loads, the previous one is
    /// destroyed.
    /// </summary>
    private GameObject myeffect;

    protected override void OnStart()
    {
        base.OnStart();
        this.InitUI();
        AppFacade.getInstance().RegisterMediator(new SacrificeMediator(this));
        // Asks for the ball that matches how the window was opened; later requests use the ball
        // panel's own index through RequesetBallInfo.
        AppFacade.getInstance().SendNotification("sSacrificeBallInfoReq", SacrificeUtil.GetIndexWithOpenType());
        AppFacade.getInstance().SendNotification("rSacrificeIconEffect", false);
        buttonEffectList = new List<GameObject>();
        nameDict = new Dictionary<string, string>();
        nameDict.Add("advance", "Jisi_advance");
        nameDict.Add("normal", "Jisi_Ordinary");
        nameDict.Add("baoji", "Jisi_baoji");
        nameDict.Add("baojix3", "GUI_baojix3_ZITI");
        nameDict.Add("gold", "GUI_jiSi_01");
        nameDict.Add("wood", "GUI_jiSi_02");
        nameDict.Add("water", "GUI_jiSi_03");
        nameDict.Add("fire", "GUI_jiSi_04");
        nameDict.Add("soil", "GUI_jiSi_05");
    }

    private void InitUI()
    {
        this.setSize(974, 535);
        this.gameObject.name = "SacrificeWindow";
        infoPanel = UICreate.create<SacrificeInfoPanel>(this.content,0,0,0);
        infoPanel.CreateSubviews();
        infoPanel.name = "SacrificeInfoPanel";
        // The info panel reads the current ball index through this delegate. ballPanel is created
        // below, which works because the delegate only touches it when invoked.
        infoPanel.GetCurrentIndexDelegate = this.SacrificeBallPanelCurrentIndex;
        ballPanel = UICreate.create<SacrificeBallPanel>(this.content);
        ballPanel.CreateSubviews();
        ballPanel.name = "SacrificeBallPanel";
    }

	public override void destroy ()
	{
        // Resets the open type so the next opening starts from "Gold" unless a caller sets it
        // again.
        SacrificeUtil.ballTypeWhenOpen = "Gold";
		// Cancels pending button-effect removals so none fires on a destroyed window.
		base.CancelInvoke("OnRemoveButtonEffectGO");
        infoPanel.DestroySubviews();
        ballPanel.DestroySubviews();
        AppFacade.getInstance().RemoveMediator("SacrificeMediator");
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("sacrifice", "uiatlas"));
        // Releases every effect path in nameDict, whether or not it was loaded.
        foreach (string key in nameDict.Keys)
        {
           LoadManager.getInstance().removeResource(UrlManager.ModelPath(nameDict[key], "effects/Sacrifice"));
        }
		base.destroy ();
	}

    /// <summary>
    /// 当前祭祀物品id
    /// </summary>
    /// <returns></returns>
    public int SacrificeBallPanelCurrentIndex()
    {
        // The same index that RequesetBallInfo sends with "sSacrificeBallInfoReq".
        return ballPanel.currentIndex;
    }

    /// <summary>
    /// 刷新信息面板
    /// </summary>
    public void UpdateInfoPanel()
    {
        infoPanel.UpdateInfoPanel();
    }

    /// <summary>
    /// 请求球的信息
    /// </summary>
    public void RequesetBallInfo()
    {
        AppFacade.getInstance().SendNotification("sSacrificeBallInfoReq", ballPanel.currentIndex);
    }

     /// <summary>
    /// 播放祭祀成功特效
    /// </summary>
    /// <param name="effectName"></param>
    public void PlayEffectWithName(string effectName)
    {
         switch (effectName)
         {
             case "advance":
                // The button effects load a new instance on every call; LoadEffectComplete queues
                // each one for removal.
                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["advance"], "effects/Sacrifice"), LoadEffectComplete);
                break;
             case "normal":
                 LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["normal"], "effects/Sacrifice"), LoadEffectComplete);
                break;
             case "baoji":
                // A crit plays two effects together, the crit effect and the x3 text, and each is
                // loaded or replayed independently.
                if (baojiGO == null)
                {
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["baoji"], "effects/Sacrifice"), LoadEffectComplete);
                }
                else
                {
                    // Deactivating and reactivating the cached instance re-runs its activation so
                    // it plays again.
                    baojiGO.SetActive(false);
                    baojiGO.SetActive(true);
                }
                if (baojix3GO == null)
                {
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["baojix3"], "effects/Sacrifice"), LoadEffectComplete);
                }
                else
                {
                    baojix3GO.SetActive(false);
                    baojix3GO.SetActive(true);
                }
                 break;
             case "gold":
                 if (goldGO == null)
                 {
                     LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["gold"], "effects/Sacrifice"), LoadEffectComplete);
                 }
                 else
                 {
                     goldGO.SetActive(false);
                     goldGO.SetActive(true);
                 }
                 break;
             case "wood":
                 if (woodGO == null)
                 {
                     LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["wood"], "effects/Sacrifice"), LoadEffectComplete);
                 }
                 else
                 {
                     woodGO.SetActive(false);
                     woodGO.SetActive(true);
                 }
                 break;
             case "water":
                 if (waterGO == null)
                 {
                     LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["water"], "effects/Sacrifice"), LoadEffectComplete);
                 }
                 else
                 {
                     waterGO.SetActive(false);
                     waterGO.SetActive(true);
                 }
                 break;
             case "fire":
                 if (fireGO == null)
                 {
                     LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["fire"], "effects/Sacrifice"), LoadEffectComplete);
                 }
                 else
                 {
                     fireGO.SetActive(false);
                     fireGO.SetActive(true);
                 }
                 break;
             case "soil":
                 if (soilGO == null)
                 {
                     LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(nameDict["soil"], "effects/Sacrifice"), LoadEffectComplete);
                 }
                 else
                 {
                     soilGO.SetActive(false);
                     soilGO.SetActive(true);
                 }
                 break;
         }

    }

    #region EffectLoad
    private void destroyEffect(int i)
    {
    }

  


    private void LoadEffectComplete(LoadParam param)
    {
        // A load can finish after the window is torn down; with no content there is nowhere to
        // attach the effect.
        if (this.content == null) return;
        GameObject newEffect2;
        string effectResName = "";
        string effectName = "";
        // Finds the key whose asset name occurs in the loaded URL: a URL built from "GUI_jiSi_03"
        // yields key "water" and asset "GUI_jiSi_03". The first match in enumeration order wins.
        foreach (string key in nameDict.Keys)
        {
            int index = param.url.LastIndexOf(nameDict[key]);
            if (index >= 0)
            {
                effectResName = nameDict[key];
                effectName = key;
                break;
            }
        }
        newEffect2 = Object.Instantiate(param.assetbundle.Load(effectResName)) as GameObject;
        newEffect2.transform.parent = content.transform;
        newEffect2.transform.localScale = Vector3.one;
        // Default position, replaced below for every known key.
        newEffect2.transform.localPosition = new Vector3(502, -143, 0);
        newEffect2.name = effectResName;
        EffectUitl.resetShader(newEffect2.transform);
        switch (effectName)
        {
            case "advance" :
                newEffect2.transform.localPosition = new Vector3(502, -277, 0);
                buttonEffectList.Add(newEffect2);
                // Each button effect schedules its own removal. Because removal takes the list
                // head, instances disappear in the order they were added, about three seconds
                // after each load.
                Invoke("OnRemoveButtonEffectGO", 3);
                break;
            case "normal":
                newEffect2.transform.localPosition = new Vector3(502, -279, 0);
                buttonEffectList.Add(newEffect2);
                Invoke("OnRemoveButtonEffectGO", 3);
                break;
            case "baoji":
                baojiGO = newEffect2;
                baojiGO.transform.localPosition = new Vector3(502, -271, 0);
                break;
            case "baojix3":
                baojix3GO = newEffect2;
                baojix3GO.transform.localPosition = new Vector3(502, -271, 0);
                break;
            case "gold":
                goldGO = newEffect2;
                goldGO.transform.localPosition = new Vector3(157, -301, 0);
                break;
            case "wood":
                woodGO = newEffect2;
                woodGO.transform.localPosition = new Vector3(354, -201, 0);
                break;
            case "water":
                waterGO = newEffect2;
                waterGO.transform.localPosition = new Vector3(542, -125, 0);
                break;
            case "fire":
                fireGO = newEffect2;
                fireGO.transform.localPosition = new Vector3(733, -169, 0);
                break;
            case "soil":
                soilGO = newEffect2;
                soilGO.transform.localPosition = new Vector3(849, -299, 0);
                break;
        }
         // Toggling off and on makes a fresh instance start playing the same way a replayed cached
         // one does.
         newEffect2.SetActive(false);
        newEffect2.SetActive(true);
        // Button and crit effects are not tracked in myeffect; only element effects replace one
        // another.
        if (effectName == "advance" || effectName == "normal" || effectName == "baoji" || effectName == "baojix3") return;
        if (myeffect != null)
        {
            // Destroys the previous element effect before recording the new one.
            GameObject.Destroy(myeffect);
            myeffect = newEffect2;
        }   
        else
        {
            myeffect = newEffect2;
        }
            
    }
    private void OnRemoveButtonEffectGO()
    {
        // An empty queue means nothing is left to remove.
        if (buttonEffectList.Count == 0) return;
        GameObject removeGO = buttonEffectList[0];
        buttonEffectList.RemoveAt(0);
        GameObject.Destroy(removeGO);
    }
    #endregion
}
