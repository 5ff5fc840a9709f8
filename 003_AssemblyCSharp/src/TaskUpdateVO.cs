/*
 * Carries one task update (task id, state and update type) plus per-subtask progress entries that
 * are appended through addNode in call order.
 */
using UnityEngine;
using System.Collections.Generic;

//任务面板更新
public class TaskUpdateVO
{
    public int updateType;	//0-任务更新， 1-接任务／交任务
    public int id;
    public int state;

    public List<NodeValue> childList;

    public TaskUpdateVO(int id = 0, int updateType = 0, int state = 0)
    {
        this.id = id;
        this.state = state;
        this.updateType = updateType;
        // The list is created here so addNode works on a fresh object, and an update with no nodes
        // has an empty list rather than null.
        childList = new List<NodeValue>();
    }

    public void addNode(int index, int progress, int value = 0)
    {
        childList.Add(new NodeValue(index, progress, value));
    }
}

//  按条件id区别完成进度
public class NodeValue
{
    public int index;  //第n个子任务
    public int progress;  //完成进度
    public string type;	//子任务类型
    public string logoSrc;
    public int value = 0;

    public NodeValue(int index, int progress, int value = 0)
    {
        this.index = index;
        this.progress = progress;
        this.value = value;
    }
}
