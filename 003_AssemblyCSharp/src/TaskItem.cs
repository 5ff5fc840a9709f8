/*
 * List cell showing a boss's level, its underlined name and the time remaining. setData fills the
 * labels and stores the boss position and scene id. Clicking the name then routes the player there
 * through WorldMapUtil. SetTimeLabel lets an outside countdown update the time without a full
 * setData.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class TaskItem : DragListCell
{
    private UILabel m_boss;
    private UILabel m_time;
    private int scene_id;
    private Vector2 pos;
    public int time;

    protected override void createChildren()
    {
        base.createChildren();
        m_boss = UICreate.createLabel(gameObject, "",-134, 0, 100, 30,20);
        
        // Gives the name label a 172 by 31 collider, offset 84 on x, so it can receive clicks.
        BoxCollider box = m_boss.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(172f,31f);
        box.center = new Vector3(84f, 0f);
        // The handler reads pos and scene_id when it is clicked, so it always uses the values from
        // the latest setData.
        m_boss.gameObject.AddComponent<UIEventListener>().onClick = delegate (GameObject go) {
            GlobalVar.player.moveToObject(pos, RolePlayer.SCENE);
            WorldMapUtil.endPoint = new AutoRouteVO {action = RolePlayer.SCENE,
                sceneId = scene_id, absolute = new Vector2(pos.x, pos.y) };
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        };
        m_time = UICreate.createLabel(gameObject, "", 46, 0, 100, 30, 20);

        UIDragPanelContents contens = m_boss.gameObject.AddComponent<UIDragPanelContents>();
        // The cell must sit at this parent depth for the lookup to find the panel. Then dragging
        // on the clickable name still scrolls the list.
        contens.draggablePanel = m_boss.parent.parent.parent.gameObject.GetComponent<UIDraggablePanel>();
    }

    protected override void setData(object v)
    {
        TaskBossVO vo = v as TaskBossVO;
        // [u] and [/u] are NGUI underline markup. Level 30 with name N gives "Lv30 [u]N[/u]".
        m_boss.text = "Lv" + vo.boss_level + " " + "[u]" + vo.boss_name + "[/u]";
        // A time of zero or less shows the text for key 107801 instead of a countdown.
        if (vo.boss_time > 0)
        {
            m_time.text = TimeTransform.getInstance().transSeconds6(vo.boss_time);
        }
        else {
            m_time.text = LanUtil.getValue("107801");
        }
        pos = vo.boss_pos;
        scene_id = vo.scene_id;
        time = Convert.ToInt32(vo.boss_time);
    }

    public void SetTimeLabel(int myTime)
    {
        time = myTime;
        // The new time is stored even when the label has not been built yet. Only the text update
        // is skipped.
        if (m_time == null) return;
        if (time > 0)
        {
            m_time.text = TimeTransform.getInstance().transSeconds6(time);
        }
        else {
            m_time.text = LanUtil.getValue("107801");
        }
    }
}
