/*
 * Runs a panel of five selectable balls, each drawn as a large icon with a label sprite below it.
 * Clicking an icon switches it to its "01" sprite and the previous choice back to "02", then sets
 * currentIndex. The currentIndex setter sends "sSacrificeBallInfoReq" with the new index whenever
 * the value changes. Each selection path also sends "lSacrificeShowUIEffect" with the effect key
 * for that ball type. CreateSubviews must run first, because it builds the sprites and selects
 * ball 0; DestroySubviews cleans them and unloads the smoke effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;


public class SacrificeBallPanel : MonoBehaviour
{
    // Const
    private const int AvatarCount = 5;          //头像的个数
    private const int WidthOfSprite = 138;      //头像的宽度
    private const int BaseDepth = 5;

    #region ---private define---
    /// <summary>
    /// -1 means nothing is selected yet, so the first assignment of 0 in CreateSubviews counts as a
    /// change and sends the info request.
    /// </summary>
    private int _currentIndex = -1;

    /// <summary>
    /// Four x,y pairs, one for each avatar slot; slot j reads elements 2j and 2j+1. There are four
    /// slots because the current ball's avatar is hidden.
    /// </summary>
    float[] positionArray = { 340, -90, 670, -90, 243, -285, 768, -285 };

    Vector3 CenterPosition = new Vector3(410, -133, 0);               //中心位置

    #endregion

    // Instance
    UIAtlasSimpleBg fireSpirit1;            //五灵
    UIAtlasSimpleBg fireSpirit2;
    UIAtlasSimpleBg iceSpirit1;
    UIAtlasSimpleBg iceSpirit2;
    UIAtlasSimpleBg waterSoul1;
    UIAtlasSimpleBg waterSoul2;
    UIAtlasSimpleBg andrew1;
    UIAtlasSimpleBg andrew2;
    UIAtlasSimpleBg thunderSoul1;
    UIAtlasSimpleBg thunderSoul2;

    //头像背景数组
    List<GameObject> arrList;

    /// <summary>
    /// Smoke effect instance created by LoadEffectComplete.
    /// </summary>
    GameObject smokeGO;

    /// <summary>
    /// Holds the last avatar created by CreateAvatarList; DestroySubviews cleans it.
    /// </summary>
    UIAtlasSimpleBg tempSprite;

    /// <summary>
    /// Holds the last sprite passed through SetSpriteScale.
    /// </summary>
    UIAtlasSimpleBg temp;

    // Tween
    const float TweenDuration = 0.3f;


    #region ---initSubviews---
    /// <summary>
    /// Each ball gets a 154x154 icon and a 132x44 label about 80 px below it. Fire starts on its
    /// "01" sprite and the others on "02", which matches the selection of index 0 at the end. Only
    /// the icons get colliders.
    /// </summary>
    public void CreateSubviews()
    {
        fireSpirit1 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "firespirit01", "uiatlas"), 155, -300, 154, 154,0);
        fireSpirit2 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "firespirit", "uiatlas"), 160, -380,132, 44,0);

        iceSpirit1 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "icespirit02", "uiatlas"), 355, -205, 154, 154, 0);
        iceSpirit2 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "icespirit", "uiatlas"), 360, -285, 132, 44, 0);

        waterSoul1 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "watersoul02", "uiatlas"), 545, -120, 154, 154, 0);
        waterSoul2 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "watersoul", "uiatlas"), 550, -200, 132, 44, 0);

        andrew1 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "andrew02", "uiatlas"), 730, -167, 154, 154, 0);
        andrew2 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "andrew", "uiatlas"), 733, -245, 132, 44, 0);

        thunderSoul1 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "thundersoul02", "uiatlas"), 845, -300, 154, 154, 0);
        thunderSoul2 = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "thundersoul", "uiatlas"), 850, -380, 132, 44, 0);

        fireSpirit1.setDepth(1);
        fireSpirit2.setDepth(1);
        iceSpirit1.setDepth(1);
        iceSpirit2.setDepth(1);
        waterSoul1.setDepth(1);
        waterSoul2.setDepth(1);
        andrew1.setDepth(1);
        andrew2.setDepth(1);
        thunderSoul1.setDepth(1);
        thunderSoul2.setDepth(1);

        AddEventListen(fireSpirit1.gameObject);
        AddEventListen(iceSpirit1.gameObject);
        AddEventListen(waterSoul1.gameObject);
        AddEventListen(andrew1.gameObject);
        AddEventListen(thunderSoul1.gameObject);
        currentIndex = 0;
        // The first effect notification is sent 0.5 s after the subviews are built.
        Invoke("LoadEffect", 0.5f);
    }
    private void LoadEffect()
    {
        AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType((SacrificeBallType)currentIndex));
    }
    /// <summary>
    /// Adds a 120x120 collider so the icon takes clicks, and routes them to OnSelected.
    /// </summary>
    private void AddEventListen(GameObject go)
    {
        BoxCollider box=go.AddComponent<BoxCollider>();
        box.size = new Vector2(120, 120);
        UIEventListener.Get(go).onClick = OnSelected;
    }

    /// <summary>
    /// Finds the ball from a substring of the clicked object's name. Clicking the ball that is
    /// already current returns before anything changes. The old index is saved first so OnUnSelect
    /// can switch that ball back to its "02" sprite after the new one is set to "01".
    /// </summary>
    private void OnSelected(GameObject go)
    {
        int index =currentIndex;
        string name = go.name;
        if (name.Contains("firespirit"))
        {
            if (index == 0)
                return;
            fireSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "firespirit01", "uiatlas");
            currentIndex = 0;
        }
        else if (name.Contains("icespirit"))
        {
            if (index == 1)
                return;
            iceSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "icespirit01", "uiatlas");
            currentIndex = 1;
        }
        else if (name.Contains("watersoul"))
        {
            if (index == 2)
                return;
            waterSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "watersoul01", "uiatlas");
            currentIndex = 2;
        }
        else if (name.Contains("andrew"))
        {
            if (index == 3)
                return;
            andrew1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "andrew01", "uiatlas");
            currentIndex = 3;
        }
        else if (name.Contains("thundersoul"))
        {
            if (index == 4)
                return;
            thunderSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "thundersoul01", "uiatlas");
            currentIndex = 4;
        }
        OnUnSelect(index);
        AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType((SacrificeBallType)currentIndex));
    }
    /// <summary>
    /// Puts a ball icon back on its "02" sprite; an index outside 0 to 4, such as -1, changes
    /// nothing.
    /// </summary>
    private void OnUnSelect(int index)
    {
        switch (index)
        {
            case 0:
                fireSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "firespirit02", "uiatlas");
                break;
            case 1:
                iceSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "icespirit02", "uiatlas");
                break;
            case 2:
                waterSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "watersoul02", "uiatlas");
                break;
            case 3:
                andrew1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "andrew02", "uiatlas");
                break;
            case 4:
                thunderSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas", "thundersoul02", "uiatlas");
                break;
        }
    }

    /// <summary>
    /// The null checks let this run when a sprite was never created or was already cleaned; arrList
    /// exists only after CreateAvatarList.
    /// </summary>
    public void DestroySubviews()
    {
        if (arrList != null)
        {
            for (int i = 0, count = arrList.Count; i < count; i++)
            {
                UIAtlasSimpleBg item = arrList[i].GetComponent<UIAtlasSimpleBg>();
                item.Clean();
                item = null;
            }
        }

        if (fireSpirit1 != null)
        {
            fireSpirit1.Clean();
            fireSpirit1 = null;
        }
        if (fireSpirit2 != null)
        {
            fireSpirit2.Clean();
            fireSpirit2 = null;
        }
        if (waterSoul1 != null)
        {
            waterSoul1.Clean();
            waterSoul1 = null;
        }
        if (waterSoul2 != null)
        {
            waterSoul2.Clean();
            waterSoul2 = null;
        }
        if (andrew1 != null)
        {
            andrew1.Clean();
            andrew1 = null;
        }
        if (andrew2 != null)
        {
            andrew2.Clean();
            andrew2 = null;
        }

        if (thunderSoul1 != null)
        {
            thunderSoul1.Clean();
            thunderSoul1 = null;
        }
        if (thunderSoul2 != null)
        {
            thunderSoul2.Clean();
            thunderSoul2 = null;
        }
        if (iceSpirit1 != null)
        {
            iceSpirit1.Clean();
            iceSpirit1 = null;
        }
        if (iceSpirit2 != null)
        {
            iceSpirit2.Clean();
            iceSpirit2 = null;
        }
        if (tempSprite != null)
        {
            tempSprite.Clean();
            tempSprite = null;
        }
        if (temp != null)
        {
            temp.Clean();
            temp = null;
        }

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("Jisi_smoke", "effects/Sacrifice"));
     
    }

    /// <summary>
    /// Instantiates "Jisi_smoke" from the loaded bundle under this panel, resets its scale, places
    /// it at (502, -188) and resets its shaders.
    /// </summary>
    private void LoadEffectComplete(LoadParam param)
    {
        smokeGO = Instantiate(param.assetbundle.Load("Jisi_smoke")) as GameObject;
        smokeGO.transform.parent = gameObject.transform;
        smokeGO.transform.localScale = Vector3.one;
        smokeGO.transform.localPosition = new Vector3(502, -188, 0);
        smokeGO.name = "SmokeEffect";
        EffectUitl.resetShader(smokeGO.transform);
    }

    /// <summary>
    /// Builds the five avatars, each given the next free depth plus BaseDepth and a 138x138
    /// collider. _currentIndex is then set on the field directly, bypassing the setter, so no info
    /// request is sent before sorting.
    /// </summary>
    private void CreateAvatarList()
    {
        arrList = new List<GameObject>();
        for (int i = 0; i < AvatarCount; i++)
        {
            tempSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", SacrificeUtil.GetSpriteNameWithType((SacrificeBallType)i), "uiatlas"), 0, 0, 1, 1, 0);
            tempSprite.name = SacrificeUtil.GetSpriteNameWithType((SacrificeBallType)i);
            tempSprite.depth = BaseDepth + NGUITools.CalculateNextDepth(base.gameObject);
            arrList.Add(tempSprite.gameObject);

            BoxCollider collider = tempSprite.gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector2(WidthOfSprite, WidthOfSprite);

            UIEventListener.Get(tempSprite.gameObject).onClick = OnAvatarDidClick;
        }
        _currentIndex = SacrificeUtil.GetIndexWithOpenType();

        SortAvatarList();
    }

    private void BeginTweenAlpha()
    {
    }

    private void ResetAlpha()
    {
    }

    /// <summary>
    /// 排序头像列表
    /// </summary>
    private void SortAvatarList()
    {
        int j = 0;
        for (int i = 0; i < AvatarCount; i++)
        {
            GameObject go = arrList[i];

            if (SacrificeUtil.GetIndexWithSpriteName(go.name) == _currentIndex)
            {
                go.gameObject.SetActive(false);
            }
            else
            {
                go.transform.localPosition = new Vector3(positionArray[j * 2], positionArray[j * 2 + 1], 0);
                SetSpriteScale(go, true);
                go.gameObject.SetActive(true);
                j++;
            }
        }
    }
    private void UpdateBallBgSprite()
    {
    }

    /// <summary>
    /// true gives half scale and false full scale; an object without UIAtlasSimpleBg is left alone.
    /// </summary>
    private void SetSpriteScale(GameObject obj, bool scale)
    {
        temp = obj.GetComponent<UIAtlasSimpleBg>();
        if (temp == null)
            return;
        BoxCollider box = temp.GetComponent<BoxCollider>();

        if (scale)
        {
            temp.SetLocScale(0.5f, 0.5f, 0);
        }
        else
        {
            temp.SetLocScale(1, 1, 0);
        }
    }
    #endregion

    #region ---btn event---
    /// <summary>
    /// Steps back one ball and wraps from 0 to 4, so the setter fires and the effect is resent.
    /// </summary>
    private void OnLeftButtonDidClick(GameObject obj)
    {
        int index = currentIndex;
        --index;
        if (index < 0)
            index = 4;
        currentIndex = index;
        AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType((SacrificeBallType)currentIndex));
    }

    /// <summary>
    /// Steps forward one ball and wraps from 4 to 0.
    /// </summary>
    private void OnRightButtonDidClick(GameObject obj)
    {
        int index = currentIndex;
        ++index;
        if (index >= 5)
            index = 0;
        currentIndex = index;
        AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType((SacrificeBallType)currentIndex));
    }

    /// <summary>
    /// Selects the ball whose index the clicked avatar's sprite name maps to.
    /// </summary>
    private void OnAvatarDidClick(GameObject obj)
    {
        currentIndex = SacrificeUtil.GetIndexWithSpriteName(obj.name);
        AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType((SacrificeBallType)currentIndex));
    }
    #endregion

    /// <summary>
    /// 当前球的索引值
    /// </summary>
    public int currentIndex
    {
        get { return _currentIndex; }
        set
        {
            // Assigning the same value sends no request, so repeat selections do not reach the
            // proxy.
            if (_currentIndex != value)
            {
                _currentIndex = value;

                AppFacade.getInstance().SendNotification("sSacrificeBallInfoReq", _currentIndex);
                BeginTweenAlpha();
            }
        }
    }
}
