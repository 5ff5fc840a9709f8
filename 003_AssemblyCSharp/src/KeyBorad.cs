/*
 * Debug hotkeys are polled each frame. Shift with T, U or F opens a menu module through a
 * "menuOpen" notification, and Shift+B toggles UserPlayer.isShow. Function keys open every module,
 * show test windows, send a sample wish list, switch hooking or show the scene's first-visit tip.
 * Keys fire on the frame they are released, and for the Shift combinations LeftShift must still be
 * held at that moment.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;
using System.Collections.Generic;

public class KeyBorad : MonoBehaviour
{

    void Start()
    {
    }

   

    private void complete(LoadParam param)
    {
        AssetBundle tempRes;

          tempRes = param.assetbundle;

    }

    bool isShow = false;
    bool beStop = false;
    bool show = false;
    string fun = "";
    void Update()
    {
        // On Android or iPhone the first Update sets beStop, so that frame still checks keys but
        // every later Update returns here at once.
        if (beStop) return;
        if (RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform)
        {
            beStop = true;
        }
        else
        {
            beStop = false;
        }
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyUp(KeyCode.T))
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("test"));
        }
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyUp(KeyCode.B))
        {
            UserPlayer.isShow = !UserPlayer.isShow;
        }
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyUp(KeyCode.U))
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("panicBuying"));
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {
            show = !show;
        }
        if (Input.GetKeyUp(KeyCode.F) && Input.GetKey(KeyCode.LeftShift))
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mount"));
           
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            // The flag is set before openAllModule and tested after it. The icon refresh in
            // ExpPanel and the main panel's top-right area therefore runs only when openAllModule
            // leaves the flag set, and the flag is then cleared.
            MainWinUtil.isFirstInit = true;
            MainWinUtil.openAllModule();
            if (MainWinUtil.isFirstInit) {
                MainWinUtil.isFirstInit = false;
              ExpPanel.getInstance().updateOpenIconData();
              GlobalVar.mainPanel.topRightP.updateOpenIconData();
            }
        }
        if (Input.GetKeyUp(KeyCode.F3))
        {
            NewBieEquip.getInstance().showWindow(LanUtil.getValue(106000), "201201017", LanUtil.getValue(100217));
        }

        if (Input.GetKeyUp(KeyCode.F4))
        {
            List<object> ar = new List<object>();
           
            ProtoWeddingDetail det = new ProtoWeddingDetail();
            det.can_pray = 1;
            det.intimacy = 200;
            det.partner_1_id = 3;
            det.partner_1_name = "003";
            det.partner_1_sex = 1;
            det.partner_2_id = 4;
            det.partner_2_name = "233";
            det.partner_2_sex = 3;
            det.wedding_id = 1;
            ar.Add(det);
        }

        if (Input.GetKeyUp(KeyCode.F5))
        {
            // Sends a one-item list holding a made-up WishVO as the payload of "rWishInfo".
            WishVO wis=new WishVO();
            List<object> ar = new List<object>();
           
            
            wis.name = "233";
            wis.level = 50;
            wis.wish = "祝愿地久天长";

            ar.Add(wis);
            AppFacade.getInstance().SendNotification("rWishInfo", ar);
        }
        if (Input.GetKeyUp(KeyCode.F9))
        {
            HookControl.Instance.HookChange();
        }
        if (Input.GetKeyUp(KeyCode.F10))
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipResolve"));
        }
        if (Input.GetKeyUp(KeyCode.F11))
        {
            NewBieUtil.GuideOpeningFunction("skill");
        }
        if (Input.GetKeyUp(KeyCode.F12))
        {
            int tempSceneId = PlayerData.getInstance().data.sceneId;
            // The tip shows only when FirstTipDialog.IsNeedTip approves the player's current
            // scene.
            if (FirstTipDialog.IsNeedTip(tempSceneId))
                FirstTipDialog.Show(tempSceneId);
        }
    }
    /// <summary>
    /// Instantiates a named prefab from param's asset bundle under the Anchor child, sets its scale
    /// to one and its local position to (1,1,1), and attaches an AnimationListener.
    /// </summary>
    void loadCompleted(LoadParam param)
    {
        
        GameObject g = GameObject.Instantiate(param.assetbundle.Load("506000016", typeof(GameObject))) as GameObject;
       
        g.transform.parent = transform.Find("Anchor");
        g.transform.localRotation = new Quaternion();
        g.transform.localScale = Vector3.one;

        g.transform.localPosition = Vector3.one;

        g.AddComponent<AnimationListener>();

      

        

    }
    void OnGUI()
    {
    }
    
}
