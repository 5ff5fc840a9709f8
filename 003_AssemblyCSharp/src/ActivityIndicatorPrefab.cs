/*
 * Shows a modal loading overlay under a given parent: a dimmed, collider-backed panel plus a
 * spinner effect that loads asynchronously. The static obj is the one shared overlay, so Show does
 * nothing while it exists. Show also schedules Hide on the "default" frame timer. Hide destroys
 * the overlay and drops that timer entry, and LoadActivityComplete attaches the effect only while
 * obj still exists.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class ActivityIndicatorPrefab
{
    public static GameObject obj;
    public static GameObject parentObj;

    public static void Show(GameObject parent)
    {
        // Unity's bool conversion treats a destroyed object as false, so after Hide a new overlay
        // can be built.
        if (!obj)
        {
            parentObj = parent;
            obj = UnityEngine.Object.Instantiate(Resources.Load("testGameObject")) as GameObject;
            obj.name = "ActivityIndicatorGameObject";
            obj.transform.parent = parent.transform;
            obj.layer = parent.layer;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            UIPanel panel = obj.AddComponent<UIPanel>();
            panel.depth = 20;

            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            // With StartAt, this panel's draw calls begin at queue 4010, so the overlay draws
            // above panels at lower queues.
            panel.startingRenderQueue = 4010;

            UISprite blackbg = UICreate.createUISprite(obj, "black_bg");
            blackbg.depth = 50;
            blackbg.alpha = 0.7f;
            blackbg.SetDimensions(5000f, 5000f, 1f);
            blackbg.transform.localPosition = new Vector2(400,0);
            AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_selLoading", "effects/mainUI"), LoadActivityComplete, null, null, null, 2); 
            // The collider stretched over the dim background takes the touches, so the UI beneath
            // can't be pressed while the overlay is up.
            BoxCollider collider = obj.AddComponent<BoxCollider>();
            collider.size = new Vector3(blackbg.width, blackbg.height, 0);
            blackbg.autoResizeBoxCollider = true;

            // Timed self-removal, so the overlay goes away even if nothing calls Hide.
            FrameTimerManager.getInstance("default").add(15 * 10, 1, Hide, null, -1);
        }
    }

    /// <summary>
    /// The load can finish after Hide has destroyed obj. In that case no effect is created.
    /// </summary>
    public static void LoadActivityComplete(AssemblyCSharp.LoadParam param)
    {
        if (obj == null)
        {
            return;
        }
        GameObject effect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_selLoading")) as GameObject;
        if (obj != null)
        {
            effect.transform.parent = obj.transform;
            //UI层
            effect.layer = obj.layer;
        }
        effect.transform.localScale = Vector3.one;
    }

    public static void Hide()
    {
        if (obj)
        {
            UnityEngine.Object.Destroy(obj);
            // Removing the timer entry keeps a pending timed Hide from firing after an explicit
            // one.
            FrameTimerManager.getInstance("default").remove(ActivityIndicatorPrefab.Hide);
        }
    }
}
