/*
 * Renders one row of a task list with a title, a description and a selection highlight. Start
 * builds the widgets and applies any data assigned earlier; setValue formats the title by state
 * and type and appends progress to the description. onClick ignores quick repeats, calls onSelect
 * and moves the highlight through a static field shared by all rows, so only one row is
 * highlighted at a time.
 */
using UnityEngine;
using System;
public class TaskCell2 : MonoBehaviour {

    /// <summary>
    /// Must be assigned before the first click, since onClick calls it without a null check.
    /// </summary>
    public UIEventListener.VoidDelegate onSelect;

    //任务信息显示标签
    private UILabel lblTitle;

    //任务描述显示标签
    private UILabel lblDesc;

    //显示背景,碰撞脚本，用于点击操作
    private UISprite bg0;

    //选中的背景图片
    private UISprite bg;

    //任务数据
    public TaskVO data;

    //上次点击的item
    static TaskCell2 last;

    //上次的时间
    float lastClick;

    public TaskCell2() {

    }

    void Start() {

        bg0 = UICreate.createUISprite(gameObject, "task_bg", 109, 0, onClick);
        bg0.SetDimensions(216, 65);
        bg0.name = "bg0";
        bg0.depth = 1;
        bg0.gameObject.AddComponent<UIDragPanelContents>();
        bg = UICreate.createUISprite(gameObject, "task_select");
        bg.depth = 2;
        bg.name = "bg";
        bg.SetDimensions(238, 65);
        bg.transform.localPosition = new Vector3(119, 0.5f);
        bg.gameObject.SetActive(false);
        lblTitle = UICreate.createLabel(gameObject, "", 8, 12);
        lblTitle.depth = 2;
        lblTitle.name = "lblTitle";
        lblTitle.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblTitle.SetDimensions(230, 30);
        lblDesc = UICreate.createLabel(gameObject, "", 8, -15);
        lblDesc.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblDesc.name = "lblDesc";
        lblDesc.SetDimensions(220, 36);
        lblDesc.depth = 2;
        
        if (data!=null)
        setValue(data);

    }



    public void onClick(GameObject g) {
        //如果两次点击间隔小于1秒，则忽略
        if (Time.time - lastClick < 1) {
            return;
        }
        // lastClick is per row, so the one-second guard only ignores repeats on the same row.
        lastClick = Time.time;
        onSelect(gameObject);
        // Clicking the already highlighted row only sends onSelect again.
        if (last != this) {
            if (last != null)
                last.selected(false);
            selected(true);
            last = this;
        }
    }
    /// <summary>
    /// 设置选中状态的背景图
    /// </summary>
    /// <param name="s"></param>
    public void selected(bool s) {
        bg.gameObject.SetActive(s);
    }

    //数据更新显示
    public void setValue(TaskVO data) {
        this.data = data;
        name = data.id.ToString();
        // Before Start the labels don't exist; Start calls setValue again with the stored data.
        if (lblTitle == null)
            return;
        if (data.state == TaskConfig.UNACCEPT) {
            int lvl = data.taskLvl;
            // Levels above 1000 are split for a second format string; e.g. 2015 gives 2 and 15.
            if (lvl > 1000)
                lblTitle.text = string.Format(LanUtil.getValue(110402), data.name, string.Format(LanUtil.getValue(110516), lvl / 1000, lvl % 100));
                
            else
                lblTitle.text = string.Format(LanUtil.getValue(110402), data.name, lvl);
        } else if (data.state == TaskConfig.DELIVER) {
            lblTitle.text = string.Format(LanUtil.getValue(110403), data.name);
        }
        else if (data.state == TaskConfig.ACCEPTED && data.type == TaskConfig.BRANCH)
            lblTitle.text = string.Format(LanUtil.getValue(110496), data.name);
        else lblTitle.text = string.Format("[00d8ff]{0}[-]", data.name);

        // Adds the type name only for types getTypeName knows, since others return an empty
        // string.
        if(TaskConfig.getTypeName(data.type) != "") lblTitle.text += string.Format("[00ff00]【{0}】[-]", TaskConfig.getTypeName(data.type));
        lblDesc.text = data.trackText;

        if (data.state == TaskConfig.ACCEPTED) {
            // Progress as progress/value, e.g. 2/5; collect and kill append it, other types
            // replace a '$' placeholder in the track text.
            string process = string.Format("[ff0000]{0}/{1}[-]", (data.childList[0] as ChildTaskVO).progress, (data.childList[0] as ChildTaskVO).value);
            if ((data.childList[0] as ChildTaskVO).type == "collect" || (data.childList[0] as ChildTaskVO).type == "kill")
                lblDesc.text = lblDesc.text + process;
            else if (lblDesc.text.IndexOf("$") != -1) {
                lblDesc.text = lblDesc.text.Replace("$", process);
            }
        }
    }
}
