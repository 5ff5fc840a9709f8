/*
 * Builds a list cell that responds to clicks and drags. On child creation it adds a trigger box
 * collider the size of the cell and wires the caller's click delegate plus a click sound. For
 * horizontal paging it also adds a faint background sprite, and it always attaches a drag-panel
 * component. setColliderZ and setAllowRoll adjust the collider depth and dragging afterwards;
 * setAllowRoll needs createChildren to have run, because dragPanelCon is only assigned there.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
    public class DragListCell:ListCell
    {
        public UIEventListener.VoidDelegate onClick;

        protected BoxCollider bgCollider;
        /// <summary>
        /// Kept in a field so a setColliderZ call made before createChildren still applies when the
        /// collider is built.
        /// </summary>
        private float bgColliderCenterZ = 1.0f;
        protected UISprite blackBg;
        protected UIDragPanelContents dragPanelCon;
        public DragListCell()
        {
        }

        protected override void createChildren()
        {
            // The collider and listener are created only once, so repeated calls do not stack
            // colliders.
            if (bgCollider == null)
            {
                            
                bgCollider=this.gameObject.AddComponent<BoxCollider>();
                bgCollider.isTrigger = true;

                bgCollider.center = new Vector3(bgColliderCenter.x, bgColliderCenter.y, bgColliderCenterZ);
                bgCollider.size =  new Vector3(this.w, this.h, 0);

                UIEventListener listener = UIEventListener.Get(this.gameObject);
                // The delegate value is copied at this moment, so assigning onClick afterwards
                // does not reach the listener.
                listener.onClick = onClick;
                // The sound handler is appended after the caller's handler and runs on every
                // click.
                listener.onClick += new UIEventListener.VoidDelegate(onPlayerSoundClick);
            }
            
            if (isHorizontalPage)
            {
                blackBg = UICreate.createUISprite(gameObject, "black_bg", 0, 0);
                blackBg.name = "bg";
                blackBg.atlas = MyUISettings.atlas;
                blackBg.type = UISprite.Type.Sliced;
                blackBg.spriteName = "black_bg";
                blackBg.pivot = UIWidget.Pivot.Center;
                blackBg.color = new Color(0.01f, 0,0,0.1f);
                // A negative depth draws the background behind the cell's other widgets.
                blackBg.depth = -1;
                blackBg.SetDimensions((int)this.w, (int)this.h);
                blackBg.transform.localPosition = new Vector3(bgColliderCenter.x, bgColliderCenter.y, 0);
            }

            dragPanelCon = this.gameObject.AddComponent<UIDragPanelContents>();
        }

        public void onPlayerSoundClick(GameObject go)
        {
            AudioUtil.biaoqianClickBtnSound();    
        }

        public void setColliderZ(float cz)
        {
            bgColliderCenterZ = cz;
            // Before the collider exists, only the stored Z changes; createChildren picks it up
            // later.
            if (bgCollider != null)
            {
                bgCollider.center = new Vector3(bgColliderCenter.x, bgColliderCenter.y, bgColliderCenterZ);
            }
        }
        public virtual void setAllowRoll(bool isAllow = true)
        {
            if (isAllow)
            {
                this.dragPanelCon.enabled = true;
            }
            else
            {
                this.dragPanelCon.enabled = false;
            }
        }
        public virtual void showEffect(bool show)
        {

        }
    }
}
