/*
 * Shows one of three character-creation models with their animations and voice clips. The first
 * setModel requests a bundle holding all three; loadBodyComplete caches them in modelList in type
 * order and shows the one matching curType, and later calls toggle the cached models instead.
 * After each switch SetCurrentAnimator binds animator wrappers to the shown model's parts and
 * attack plays on them, and an AnimationListener on the role calls stand when the animation exits.
 * setVisible shows or hides everything and switches the background music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class ModelControl : MonoBehaviour
{

    private List<GameObject> modelList = new List<GameObject>();
    private int curType = 2;
    private Transform currentModel;

    private GameObject currentRole;
    private GameObject currentWing;
    private GameObject currentWeapon;
    private GameObject currentEffect;

    private AnimatorControl playerAnimator;
    private AnimatorControl wingAnimator;
    private AnimatorControl weaponAnimator;

    public GameObject alertParent;
    //与文字同级的模型父容器使用NGUI的UI面板，会自动阻挡

    List<String> soundList = new List<String>();

	void Start()
	{
        // PlayerPrefs.GetInt returns 0 when no career is stored; type 0 matches no model, so all
        // stay hidden, currentModel stays null and SetCurrentAnimator returns early.
        setModel(PlayerPrefs.GetInt("career"));
        AudioManager.playBeginMusic("chuangjuese", AudioUtil.LEVEL_SCENE_SOUND);
        // These are the per-type clips that attack plays, chuangjue1 to chuangjue3, so StopAudio
        // can silence whichever one is running.
        for (int i = 1; i <= 3; i++) soundList.Add("chuangjue" + i);
	}

    private GameObject cloudEffect;
    void loadLightComplete(LoadParam param)
    {
        cloudEffect = Instantiate(param.assetbundle.Load("cam_CJ_Ef", typeof(GameObject))) as GameObject;
        cloudEffect.transform.localScale = Vector3.one;
        cloudEffect.transform.localPosition = new Vector3(0f, -270, 0f);
        EffectUitl.resetShader(cloudEffect.transform);
    }

    /// <summary>
    /// 设置显示那个模型
    /// </summary>
    /// <param name="type">类型</param>
    public void setModel(int type)
    {
        curType = type;
        StopAudio();
        // currentModel is null until a model has been shown, so the bundle is requested and
        // curType, already set above, is applied when it arrives.
        if (currentModel == null)
        {
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CJ_all", "roles"),
                new LoadRequest.DownCompleteDelegate(loadBodyComplete), null);
        }
        else
        {
            // Types are 1-based and the list is 0-based: type 3 shows modelList[2] and hides the
            // other two.
            for (int i = 1; i <= modelList.Count; i++)
            {
                if (i == curType)
                {
                    modelList[i - 1].SetActive(true);
                    currentModel = modelList[i - 1].transform;
                }
                else
                {
                    modelList[i - 1].SetActive(false);
                }

            }
            SetCurrentAnimator();
            attack();
        }
    }

    void loadBodyComplete(LoadParam param)
    {
        GameObject modelRes = Instantiate(param.assetbundle.Load("CJ_all", typeof(GameObject))) as GameObject;
        modelRes.transform.localScale = Vector3.one;
        modelRes.transform.Rotate(new Vector3(0f, 0f, 0f));
        modelRes.transform.localPosition = new Vector3(0f, 0f, -1000); //-1000置现有游戏层之后
        EffectUitl.resetShader(modelRes.transform);

        alertParent = modelRes.transform.FindChild("characterGRP").gameObject;
        // The group gets its own UIPanel with depth 200, which sets its draw order among the NGUI
        // panels.
        alertParent.AddComponent<UIPanel>().depth = 200;

        // cj_u1 to cj_u3 are added in order, so modelList[type - 1] is the model for that type.
        for (int i = 1; i < 4; i++)
        {
            GameObject model = alertParent.transform.FindChild("cj_u" + i).gameObject;
            if (i == curType)
            {
                model.SetActive(true);
                currentModel = model.transform;
            }
            else
            {
                model.SetActive(false);
            }
            modelList.Add(model);//收集角色模型面板
        }
        // SetCurrentAnimator assigns the animator fields for the shown model; attack and stand
        // still check each one first.
        SetCurrentAnimator();
        attack();
    }

    //设置当前动画
    private void SetCurrentAnimator()
    {
        if (currentModel == null) return;
        // Child names carry the type number, for example action_2, wingAction_2 and show_2 for
        // type 2.
        currentRole = currentModel.FindChild("action_" + curType).gameObject;
        playerAnimator = new AnimatorControl(currentRole);
        AnimationListener listener = currentRole.AddComponent<AnimationListener>();
        listener.onExitAnimation = SetCallBackOverAttck;

        currentWing = currentModel.FindChild("wingAction_" + curType).gameObject;
        wingAnimator = new AnimatorControl(currentWing);

        currentEffect = currentModel.FindChild("show_" + curType).gameObject;

        if (curType == 2)
        {
            currentWeapon = currentModel.FindChild("weapon_" + curType).gameObject;
            weaponAnimator = new AnimatorControl(currentWeapon);
        }
    }

    private void SetCallBackOverAttck()
    {
        stand();
    }

    private void stand()
    {
        if (playerAnimator != null) playerAnimator.SetAction(0, 1,false);
        if (wingAnimator != null) wingAnimator.SetAction(0, 1, false);

        if (weaponAnimator != null) weaponAnimator.SetAction(0, 1, false);
    }

    private void attack()
    {
        if (playerAnimator != null)
        {
            // Turning the show effect off and on again restarts it; this is skipped while the role
            // is playing walk.
            if (currentEffect != null && !playerAnimator.IsPlaying("walk"))
            {
                currentEffect.SetActive(false);
                currentEffect.SetActive(true);
            }
            playerAnimator.SetAction(1, 1, false);
        }

        if (wingAnimator != null) wingAnimator.SetAction(1, 1, false);

        if (weaponAnimator != null) weaponAnimator.SetAction(1, 1, false);

        // The clip name follows the type, for example chuangjue2 for type 2, which is one of the
        // names in soundList.
        AudioManager.playBeginMusic("chuangjue" + curType, AudioUtil.LEVEL_WINDOW);
    }

    public void setVisible(bool b)
    {
        gameObject.SetActive(b);
        if (currentModel != null)
        {
            currentModel.gameObject.SetActive(b);
            if (b)
            {
                stand();
                attack();
            }
        }
        if (cloudEffect != null) cloudEffect.SetActive(b);
        if (!b)
        {
            AudioManager.stop("chuangjuese");
            StopAudio();
        }
        else AudioManager.playBeginMusic("chuangjuese", AudioUtil.LEVEL_SCENE_SOUND);
        
    }

    void StopAudio()
    {
        for (int i = 0; i < soundList.Count; i++)
        {
            AudioManager.stop(soundList[i]);
        }
    }
}
