/*
 * Keeps a pair of arrow buttons that collapse and expand a list of icons supplied by the caller.
 * The constructor builds both arrows and shows only the one that matches the type. A click on
 * either arrow flips isHide, refreshCurrentState turns that flag into icon visibility and arrow
 * choice, and onChange reports the new state. setData or addIcon must supply the list before
 * clicks do anything, because the click handler ignores clicks while the list is null. hide
 * applies an outer show/hide on top of the collapsed state and leaves isHide unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class ArrowsIcon
    {
        /// <summary>
        /// Type values for the constructor. Any value other than 2 takes the LEFT branches in
        /// refreshCurrentState and hide.
        /// </summary>
        public const int LEFT = 1;
        public const int RIGHT = 2;

        private CustomInlayButton rightArrowsIcon;
        private CustomInlayButton leftArrowsIcon;
        private List<CustomInlayButton> iconList;
        private int _type;
        /// <summary>
        /// Called after each toggle with the new isHide value. If it is unset, no notification is
        /// sent.
        /// </summary>
        public ArrowsIcon.changeCallback onChange;
        public bool isHide = false;
        private int depth;

        public delegate void changeCallback(bool hide);

        public ArrowsIcon(GameObject parent, int type)
        {
            _type = type;
            // Both arrows are created at the same size and spot (61x58 at 54,160), so whichever
            // one is active appears in the same place.
            this.rightArrowsIcon = MainWinUtil.getInlayIcon(parent, "rightArrows", "arrow2_0", "arrow2_0", "", 61, 58, 54, 160, false);
            this.rightArrowsIcon.onClick = onClickHandler;
            if (_type == 2)
            {
                this.rightArrowsIcon.gameObject.SetActive(true);
            }
            else {
                this.rightArrowsIcon.gameObject.SetActive(false);
            }
            this.leftArrowsIcon = MainWinUtil.getInlayIcon(parent, "leftArrows", "arrow2_1", "arrow2_1", "", 61, 58, 54, 160, false);
            this.leftArrowsIcon.onClick = onClickHandler;
            if (_type == 1)
            {
                this.leftArrowsIcon.gameObject.SetActive(true);
            }
            else {
                this.leftArrowsIcon.gameObject.SetActive(false);
            }
            isHide = false;
            // depth still holds its default of 0 here, so both arrows get depth 0 until setDepth
            // is called again.
            setDepth(depth);
        }
        public void setDepth(int d)
        {
            depth = d;
            // Both arrows are assigned together in the constructor, so checking one of them covers
            // both.
            if (rightArrowsIcon != null)
            {
                rightArrowsIcon.setDepth(d);
                leftArrowsIcon.setDepth(d);
            }
        }
        private void onClickHandler(GameObject go)
        {
            ActivityIcon icon = go.GetComponent<CustomInlayButton>();
            // With no icon list the click is ignored: isHide does not change and onChange does not
            // fire.
            if (iconList != null)
            {
                isHide = !isHide;
                refreshCurrentState();
                if (onChange != null)
                {
                    onChange(isHide);
                }
            }
        }

        public void hide(bool b)
        {
            // While collapsed, showing (b true) restores the collapsed layout, with icons off and
            // the expand arrow on. Hiding turns both arrows off and leaves the already hidden
            // icons alone.
            if (isHide)
            {
                if (b)
                {
                    refreshCurrentState();
                }
                else
                {
                    rightArrowsIcon.gameObject.SetActive(b);
                    leftArrowsIcon.gameObject.SetActive(b);
                }
                return;
            }
            CustomInlayButton icon;
            int len = iconList.Count;
            for (int i = 0; i < len; i++)
            {
                icon = iconList[i];
                icon.gameObject.SetActive(b);
            }
            if (b)
            {
                // This picks the same arrow as refreshCurrentState does when isHide is false: type
                // 2 shows the right arrow, any other type shows the left.
                if (_type == 2)
                {
                    rightArrowsIcon.gameObject.SetActive(b);
                    leftArrowsIcon.gameObject.SetActive(!b);
                }
                else
                {
                    rightArrowsIcon.gameObject.SetActive(!b);
                    leftArrowsIcon.gameObject.SetActive(b);
                }
            }
            else
            {
                rightArrowsIcon.gameObject.SetActive(b);
                leftArrowsIcon.gameObject.SetActive(b);
            }
        }

        /// <summary>
        /// Icons are active exactly when the list is not collapsed. For type 2, the expanded state
        /// shows the right arrow and the collapsed state the left. Other types do the reverse.
        /// </summary>
        private void refreshCurrentState()
        {
            int len = iconList.Count;
            for (int i = 0; i < len; i++)
            {
                iconList[i].gameObject.SetActive(!isHide);
            }
            if (_type == 2)
            {
                rightArrowsIcon.gameObject.SetActive(!isHide);
                leftArrowsIcon.gameObject.SetActive(isHide);
            }
            else
            {
                rightArrowsIcon.gameObject.SetActive(isHide);
                leftArrowsIcon.gameObject.SetActive(!isHide);
            }
        }

        public void setData(List<CustomInlayButton> _iconList)
        {
            // The list is held by reference, so later addIcon and removeIcon calls also change the
            // caller's list.
            iconList = _iconList;
            refreshCurrentState();
        }

        public void addIcon(CustomInlayButton btn)
        {
            if (iconList == null)
                iconList = new List<CustomInlayButton>();
            // Duplicates are skipped. A newly added icon is not shown or hidden until the next
            // refreshCurrentState or hide call.
            if (iconList.IndexOf(btn) < 0)
            {
                iconList.Add(btn);
            }
        }

        public void removeIcon(CustomInlayButton btn)
        {
            if (iconList == null || iconList.IndexOf(btn) < 0)
                return;
            iconList.Remove(btn);
        }

        /// <summary>
        /// Both arrows move together, so they stay stacked on the same spot.
        /// </summary>
        public void setLocation(int x, int y, int z = 0)
        {
            rightArrowsIcon.setLocation(x, y, z);
            leftArrowsIcon.setLocation(x, y, z);
        }
    }
}
