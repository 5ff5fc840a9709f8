/*
 * Holds a task's reward: numeric amounts that default to zero and a list of item rewards, where
 * each TaskGoodVO stores item cid, count and bind and all three constructor arguments default to
 * 0.
 */
using System.Collections.Generic;
public class TaskAwardVO
{
    public int title = 0;
    public int experience = 0;
    public int anima = 0;
    public int gold = 0;
    public int gift = 0;
    public int copper = 0;
    public int b_copper = 0;
    public List<TaskGoodVO> goods = new List<TaskGoodVO>();
}
public class TaskGoodVO
{
    public int cid;
    public int count;
    public int bind;
    public TaskGoodVO(int id = 0, int count = 0, int bind = 0)
    {
        this.cid = id;
        this.count = count;
        this.bind = bind;
    }
}
