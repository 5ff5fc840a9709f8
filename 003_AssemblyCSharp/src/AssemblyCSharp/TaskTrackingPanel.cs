/*
 * Builds the task-tracking container under the given parent, then lets callers place it, move its
 * task cell on or off screen, and slide the whole container in and out with iTween. Two
 * asset-bundle load callbacks create a hidden guide effect under the task cell and a hidden arrow
 * under the container, and publish the arrow through DataUtils. The task-update handler looks up
 * the task by id in TaskControl, refreshes the hint only when the task's state has changed since
 * the last update, and then passes the task to the cell. The task-delete handler tells the cell
 * that all tasks are finished once TaskControl's accepted list is null or empty.
 */
using UnityEngine;
using ty.game.events;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class TaskTrackingPanel
    {
        public const int WIDTH = 160;
        public const int HEIGHT = 160;

        private GameObject content;
        private TaskCell taskCell;

        /// <summary>
        /// Local position of the task cell while it is shown. setVisible keeps y and z and only
        /// swaps x to 500 when hiding.
        /// </summary>
        private readonly Vector3 CELL_LOCATION = new Vector3(-94, -90, -10);

        private GameObject effect;
        private GameObject arrow;

        public TaskTrackingPanel(GameObject parent)
        {
            // The container starts at the parent's origin. setLocation and showEverything move it
            // later.
            content = UICreate.createGameObject(parent, 0, 0, 0);
            content.name = "taskTrackingPanel";
            content.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        public void loadBodyComplete(LoadParam param)
        {
            effect = Object.Instantiate(param.assetbundle.Load("yinDaoTiShi", typeof(UnityEngine.GameObject))) as UnityEngine.GameObject;
            // The effect is parented under taskCell, so the cell must exist before this load
            // completes.
            effect.transform.parent = taskCell.gameObject.transform;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
            effect.SetActive(false);
            EffectUitl.resetShader(effect.transform);
        }
        public void loadBodyComplete2(LoadParam param)
        {
            arrow = Object.Instantiate(param.assetbundle.Load("GUI_xinshou_jiantou", typeof(UnityEngine.GameObject))) as UnityEngine.GameObject;
            arrow.name = "arrow";
            arrow.transform.parent = content.transform;
            arrow.transform.localScale = Vector3.one;
            // The arrow has a fixed offset inside the container and is turned 45 degrees about z.
            // It stays hidden until something activates it.
            arrow.transform.localPosition = new Vector3(-182, -195, 0);
            arrow.transform.Rotate(new Vector3(0, 0, 45));
            arrow.SetActive(false);
            EffectUitl.resetShader(arrow.transform);
            DataUtils.getTaskTraceArrawGo = arrow;
        }

        protected void onTaskUpdate(UIEvent evt)
        {
            // evt.data must be a TaskUpdateVO. Any other payload leaves vo null, and reading vo.id
            // then throws.
            TaskUpdateVO vo = evt.data as TaskUpdateVO;
            TaskVO task = TaskControl.getInstance().getTaskVO(vo.id);

            // lastState changes only inside this branch, so the hint refreshes once per state
            // change. Example: lastState 0 and task state 3 call showTishi(true) and set lastState
            // to 3, so a later update that is still in state 3 skips it.
            if (lastState != task.state && arrow != null && FuBenUtil.isNewBieFuBen() == false && arrow != null)    //给中断的箭头刷新
            {
                showTishi(true);
                lastState = task.state;
            }

            taskCell.setValue(task);
        }

        protected void onTaskDel(UIEvent evt)
        {
            TaskUpdateVO vo = evt.data as TaskUpdateVO;
            List<TaskVO> tasks = TaskControl.getInstance().acceptedList;
            // A null or empty accepted list finishes all tasks on the cell. Any other list leaves
            // the cell unchanged.
            if (tasks == null || tasks.Count < 1)
            {
                taskCell.FinishAllTask();
            }
        }

        public void onNoTask(int lastTaskID)
        {
        }

        private int lastState;

        public void showTishi(bool s)
        {
        }

        public void setVisible(bool b)
        {
            if (null == taskCell) return;

            // Example: b true puts the cell at (-94, -90, -10), and b false puts it at (500, -90,
            // -10).
            taskCell.transform.localPosition = new Vector3(b ? CELL_LOCATION.x : 500, CELL_LOCATION.y, CELL_LOCATION.z);
            showTishi(b);
        }

        public void setLocation(int x, int y, int z = 0)
        {
            content.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        //主界面飞出飞进按钮
        public void showEverything(bool isShow)
        {
            // The target x comes from MainPanel.topRight. Showing slides the container to that x
            // and hiding slides it 300 units further right, while y (truncated to int) and z stay
            // put. iTween sends the "SwithOutEnd" completion message to the content object.
            int x = (int)MainPanel.topRight.transform.localPosition.x;
            if (isShow)
            {
                iTween.MoveTo(content, iTween.Hash("position", new Vector3(x, (int)content.transform.localPosition.y, content.transform.localPosition.z), "time", MainWinUtil.flashShowTime, "islocal", true, "oncomplete", "SwithOutEnd"));
            }
            else
            {
                iTween.MoveTo(content, iTween.Hash("position", new Vector3(x + 300, (int)content.transform.localPosition.y, content.transform.localPosition.z), "time", MainWinUtil.flashHideTime, "islocal", true, "oncomplete", "SwithOutEnd"));
            }
        }
    }
}
