/*
 * Lets an item image be dragged. The image follows the pointer, scaled by the screen ratios, and
 * during the drag it is lifted into mTranParent on its own top-depth panel. On release it posts
 * "OnDragImageEnd" so listeners can handle the drop. Both drag and drag end use
 * MainWinUtil.lastClickTime, so a drag within 0.7 seconds of a click or of the previous drag is
 * ignored.
 */
using UnityEngine;
using AssemblyCSharp;


public class DragImage : ToolImage
{
    public bool _isLongPress = false;
    public bool _isDraging = false;
    private bool isResetParent = false;
    private Vector3 oldPos;
    public Transform mTranParent;
    public int inlayType = 0; //宝石镶嵌类型

    private UIDragPanelContents dragContent;

    protected override void createChildren()
    {
        base.createChildren();
    }

    private void OnDrag(Vector2 delta)
    {
        if (Time.realtimeSinceStartup - MainWinUtil.lastClickTime <= 0.7f)
            return;
        if (enabled && Value != null)
        {
            this.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
            _isDraging = true;
            // Reparenting happens once per drag; isResetParent stays set until OnDragEnd.
            if(mTranParent != null && !isResetParent)
            {
                isResetParent = true;

                dragContent = this.gameObject.GetComponent<UIDragPanelContents>();
                if(dragContent != null)
                {
                    dragContent.enabled = false;
                }
                this.gameObject.AddComponent<UIPanel>().depth = PopupUtil.getNewDepth();

                setPackImageDepth(3);
                this.transform.parent = this.mTranParent;
                NGUITools.MarkParentAsChanged(this.gameObject);
            }

            // Converts the screen delta to local units; e.g. a delta of (20,10) with scaleRatio 2
            // and winScale 1 moves the image by (10,5). A zero move stops here.
            oldPos = delta / GlobalVar.scaleRatio / GlobalVar.winScale;
            if(oldPos == Vector3.zero)
                return;
            oldPos += transform.localPosition;
            this.transform.localPosition = new Vector3(oldPos.x , oldPos.y);
        }
    }

    private void OnDragEnd()
    {
        if(_isDraging)
        {
            isResetParent = false;

            OnDragDropRelease(gameObject.GetComponent<DragImage>());
            _isDraging = false;
            MainWinUtil.lastClickTime = Time.realtimeSinceStartup;
        }
    }

    private void OnDragDropRelease(DragImage go)
    {
        this.transform.localScale = Vector3.one;
        AppFacade.getInstance().SendNotification("OnDragImageEnd", go);
    }
}
