/*
 * Shows, at the top right of the main screen, who killed the current world boss, as a clickable
 * head portrait plus up to three marker sprites. Which sprites show depends on the player's scene.
 * BossProxy creates the panel through sScenePanel and gives it a boss id. The killer id comes from
 * InfoVO and is kept in a static field, and the portrait appears only if ThingUtil can find that
 * player. The sprites live under MainPanel.topRight rather than this object, so Clean destroys
 * them one by one.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class BossScenePanel : MonoBehaviour {

    public static BossScenePanel instance;

    private NpcHeadPanel headPanel;
    /// <summary>
    /// Static, so ResetKiller and OnDestroy set it back to 0; otherwise a killer could outlive the
    /// panel.
    /// </summary>
    public static long killerID = 0;

    private UIAtlasSimpleBg infoTitle;
    private UISprite task_btn;
    private DragList dragList;
    private List<object> object_list;
    private Transform teamTransfer;
    private Vector3 teamPosttion;
    private List<TaskBossVO> vo_list;
    private GameObject content;
    private UISprite kill, have,sword;

	void Start ()
    {
        instance = this;
        InitUI();
    }

    private void InitUI()
    {
        name = "BossScenePanel";
        // The portrait starts hidden; clicks on it go to OnKillerHeadImgClick.
        headPanel = new NpcHeadPanel(MainPanel.topRight, OnKillerHeadImgClick);
        headPanel.setLocation(-414, -50, 0);
        headPanel.content.AddComponent<UIPanel>().depth = 1;
        headPanel.setVisible(false);
        kill = UICreate.createUISprite(MainPanel.topRight, "killhigh",-347, -40);
        kill.depth = -1;
        have = UICreate.createUISprite(MainPanel.topRight, "have", -348, -40);
        have.depth= -1;
        sword = UICreate.createUISprite(MainPanel.topRight, "sword",-315, -40);
        sword.depth = -2;
        // Mode 0 hides all three sprites until a killer is known.
        Show(0);
    }

    /// <summary>
    /// 更新世界BOSS击杀者信息
    /// </summary>
    public void updateBossKillerInfoByBossID(long bossID)
    {
        // Boss id 0 means no boss, so the killer is cleared without looking anything up in InfoVO.
        if (bossID == 0)
        {
            ResetKiller();
            return;
        }
        killerID = InfoVO.Instance.GetKillerID(bossID);
        updateBossKillerInfo();
    }

    /// <summary>
    /// Needs a nonzero killerID whose player ThingUtil can find; otherwise everything is reset.
    /// Scene 40101 shows mode 1, scenes 21101 to 21107 mode 0, and any other scene mode 2. For
    /// example, scene 21105 hides the sprites while the portrait stays visible.
    /// </summary>
    public void updateBossKillerInfo()
    {
        if (killerID != 0)
        {
            UserPlayer user = ThingUtil.getUserPlayerById(killerID);
            if (user != null)
            {
                headPanel.setVisible(true);
                headPanel.refreshData(user.data);
                if (PlayerData.getInstance().data.sceneId == 40101)
                    Show(1);
                else if (PlayerData.getInstance().data.sceneId <= 21107 && PlayerData.getInstance().data.sceneId >= 21101)
                    Show(0);
                else
                    Show(2);
                return;
            }
        }
        ResetKiller();

    }

    /// <summary>
    /// The null checks let this run before InitUI has built the portrait and sprites. That happens,
    /// for example, right after sScenePanel creates the panel and before Start has run.
    /// </summary>
    private void ResetKiller()
    {
        killerID = 0;
        if (headPanel == null)
            return;
        headPanel.setVisible(false);
        if (kill == null || have == null || sword == null)
            return;
        Show(0);
        return;
     }

    /// <summary>
    /// Does nothing when there is no killer or the killer is the local role. Otherwise it selects
    /// that player and moves toward them in fight mode.
    /// </summary>
    public void OnKillerHeadImgClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        if (killerID == 0 || killerID == RolePlayer.getInstance().data.roleId)
            return;
        UserPlayer user = ThingUtil.getUserPlayerById(killerID);
        if (user != null)
        {
            GlobalVar.player.clickThing(user);
            RolePlayer.getInstance().moveToObject(user, RolePlayer.FIGHT);
        }
    }

    private void OnDestroy()
    {
        killerID = 0;
        InfoVO.Instance.SpecialList = null;
        if (headPanel != null)
        {
            Destroy(headPanel.content);
            headPanel = null;
        }
        instance = null;
    }
    bool is_open_a = true;
    bool is_open_b = true;
    List<object> data = new List<object>();
    bool is_init = false;

   

    private void Close(GameObject go)
    {
        
    }
	
	void Update ()
    {
        
    }

    /// <summary>
    /// ResetKiller runs first, while the sprites still exist. Destroying the GameObject then
    /// triggers OnDestroy, which clears SpecialList and the static instance.
    /// </summary>
    public void Clean()
    {
        ResetKiller();
        if (kill != null)
            Destroy(kill.gameObject);
        if (sword != null)
            Destroy(sword.gameObject);
        if (have != null)
            Destroy(have.gameObject);
        if (gameObject != null)
            Destroy(gameObject);
    }
    /// <summary>
    /// Mode 1 shows kill and sword, mode 2 shows sword and have, and mode 0 shows none. Any other
    /// value changes nothing.
    /// </summary>
    public void Show(int i)
    {
        if (kill == null || sword == null || have == null)
            return;
        switch(i)
        {
            case 0:
                kill.gameObject.SetActive(false);
                sword.gameObject.SetActive(false);
                have.gameObject.SetActive(false);
                break;
            case 1:
                kill.gameObject.SetActive(true);
                sword.gameObject.SetActive(true);
                have.gameObject.SetActive(false);
                break;
            case 2:
                kill.gameObject.SetActive(false);
                sword.gameObject.SetActive(true);
                have.gameObject.SetActive(true);
                break;
        }
    }
}
