/*
 * Turns its own object into a soft-clipped panel that drags vertically, with a collider to catch
 * drags. After setup, Update keeps the collider fitted to the content bounds. canDraggable
 * switches dragging on or off by enabling or disabling that collider.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class XScrollView : MonoBehaviour
{
	private UIPanel panel;
	private UIDragPanelContents dragPanelContents;
	private UIDraggablePanel draggablePanel;
	private BoxCollider boxCollider;
	private bool _canDraggable = true;
    private Bounds bounds;
	public void CreateSubviews(
        int panelWidth = 100, 
        int panelHeight = 200)
	{
        panel = gameObject.AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(0, 0, panelWidth, panelHeight);
        panel.depth = PopupUtil.getNewDepth();

        draggablePanel = gameObject.AddComponent<UIDraggablePanel>();
        // A scale of (0, 1, 0) zeroes the horizontal drag delta, so dragging works only on the
        // vertical axis.
        draggablePanel.scale = new Vector3(0, 1, 0);
        dragPanelContents = gameObject.AddComponent<UIDragPanelContents>();
        dragPanelContents.draggablePanel = draggablePanel;

        boxCollider = gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector2(panelWidth, panelHeight);
        
	}

    public void Update()
    {
        // Work happens only when the bounds differ from those last stored, so an unchanged frame
        // costs one comparison.
        if (draggablePanel != null && boxCollider != null && !(draggablePanel.bounds.Equals(bounds)))
        {
            bounds = draggablePanel.bounds;
            boxCollider.center = new Vector3(bounds.center.x, bounds.center.y);
            boxCollider.size = bounds.size;
        }
    }

    public bool canDraggable
	{
		set 
		{
			if (_canDraggable != value) 
			{
                // Before CreateSubviews there is no collider, and the new value is dropped rather
                // than stored.
                if (boxCollider != null)
                {
                    _canDraggable = value;
                    boxCollider.enabled = value;
                }
				
			}
			
		}
		get {return _canDraggable;}
	}
}
