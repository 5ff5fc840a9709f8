/*
 * Renders one row of a paged join-request list: createChildren builds a background, four labels
 * and an action button once, and setData fills them from an AuditItemVO each time the row is bound
 * to data. The button sends that row's id as a one-element list through the "sAcceptFactionAudit"
 * notification, and the isAcceted flag blocks repeat sends until the row is bound again. clean
 * hands the pooled widgets back to UIPool and releases the optional VIP badge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
	public class AuditListItem:DragListCell
	{
		public AuditListItem ()
		{
		}

		UILabel nameLabel;
		UILabel lvLabel;
		UILabel fightingLabel;
		UILabel onLineLabel;
		Button manBtn;

		AuditItemVO itemData;
		UISprite bg;
		UIAtlasSimpleBg vip;
		
		protected override void createChildren ()
		{
			base.createChildren ();

			// Every widget is guarded by a null check, so calling createChildren again on a reused
			// cell keeps the widgets it already has.
			if (bg == null) {
				bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0,null,null,0);
				bg.depth = NGUITools.CalculateNextDepth (gameObject);
				// The background is centred at x 216, so its 643-wide sprite spans the label and
				// button columns placed below.
				bg.transform.localPosition = new Vector3 (216, 0, 0.2f);
				bg.SetDimensions (643, 54);
			}

			if (nameLabel == null) {
				nameLabel = UICreate.createBlackLabel(gameObject, "label", 0, 0, 100, 30, 20);
				nameLabel.depth = NGUITools.CalculateNextDepth (gameObject);
				nameLabel.name = "nameLabel";
				nameLabel.transform.localPosition = new Vector3 (-44, -2, 0);
				nameLabel.depth = NGUITools.CalculateNextDepth (gameObject);
			}
			if (lvLabel == null) {
				lvLabel = UICreate.createBlackLabel(gameObject, "label", 0, 0, 100, 30, 20);
				lvLabel.depth = NGUITools.CalculateNextDepth (gameObject);
				lvLabel.name = "lvLabel";
				lvLabel.pivot = UIWidget.Pivot.Center;
				lvLabel.transform.localPosition = new Vector3 (108, -2, 0);
				lvLabel.depth = NGUITools.CalculateNextDepth (gameObject);
			}
			if (fightingLabel == null) {
				fightingLabel = UICreate.createBlackLabel(gameObject, "label", 0, 0, 100, 30, 20);
				fightingLabel.depth = NGUITools.CalculateNextDepth (gameObject);
				fightingLabel.name = "fightingLabel";
				fightingLabel.transform.localPosition = new Vector3 (231, -2, 0);
				fightingLabel.depth = NGUITools.CalculateNextDepth (gameObject);
			}
			if (onLineLabel == null) {
				onLineLabel = UICreate.createBlackLabel(gameObject, "label", 0, 0, 100, 30, 20);
				onLineLabel.depth = NGUITools.CalculateNextDepth (gameObject);
				onLineLabel.name = "onLineLabel";
				onLineLabel.transform.localPosition = new Vector3 (361, -2, 0);
				onLineLabel.depth = NGUITools.CalculateNextDepth (gameObject);
			}

            if (manBtn == null) {
                manBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 24);
                manBtn.setText(LanUtil.getValue(100652));
                manBtn.setLocation(492, -2, 0);
                manBtn.name = "manBtn";
                manBtn.setSize(70, 40);
                manBtn.onClick = onBtnClick;
                // UIDragPanelContents lets a drag that starts on the button still scroll the
                // surrounding list.
                manBtn.gameObject.AddComponent<UIDragPanelContents>();
                manBtn.setDepth(NGUITools.CalculateNextDepth (gameObject));
                manBtn.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.14117648f, 0f,1));
            }
		}
		
		/// <summary>
		/// Set on the first click and cleared in setData, so one binding sends at most one accept
		/// request.
		/// </summary>
		bool isAcceted = false;

		void onBtnClick(GameObject go)
		{
            if(isAcceted) return;
            isAcceted = true;
            List<long> list = new List<long>();
            // The body is a list even for one id, matching the bulk accept in the panel, which
            // sends the same notification with many ids.
            list.Add(itemData.id);
            AppFacade.getInstance().SendNotification("sAcceptFactionAudit", list);
		}
		
        /// <summary>
        /// Splits a packed level into thousands and remainder: 2035 gives zhuan 2 and ji 35 and
        /// uses the first format; 35 gives zhuan 0 and uses the second format with 35 alone.
        /// </summary>
        public string Show(int lvl)
        {
            int zhuan = lvl / 1000;
            int ji = lvl % 1000;
            if (zhuan > 0)
                return String.Format(LanUtil.getValue(110215), zhuan, ji);
            else
                return String.Format(LanUtil.getValue(110216), ji);
        }
		protected override void setData (object v)
		{
			AuditItemVO data = v as AuditItemVO;
			// Any value that is not an AuditItemVO leaves the row showing its previous contents.
			if (data == null) return;
            isAcceted = false;
			itemData = data;

            // The VIP badge is created only when the first VIP row is bound, then shown or hidden
            // as the cell is reused.
            if (data.vip != 0)
            {
                if (vip == null)
                {
					vip = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("faction","vip","uiatlas")
                        ,-64,0, 28, 16);
                    vip.setDepth(2);
                }
                vip.gameObject.SetActive(true);
            }
            else
            {
                if (vip != null)
                    vip.gameObject.SetActive(false);
            }
			nameLabel.text = data.name + "";
			lvLabel.text = Show( data.lv);
			fightingLabel.text = data.fighting + "";
            onLineLabel.text = data.isOnline==true?LanUtil.getValue(100649):LanUtil.getValue(100653);
			// Rows show the accept button only when the player is leader or assistant; others see
			// the row read-only.
			manBtn.gameObject.SetActive (FactionUtil.isLeaderOrAssistant ());
		}
		
		public override void clean ()
		{
			// The badge is cleaned and nulled so a reused cell creates a fresh one when needed.
			if (vip != null) {
				vip.Clean ();
				vip = null;
			}
			UIPool.retrunButton (manBtn);
            UIPool.retrunUISprite(bg);
			UIPool.retrunUILabel (nameLabel);
			UIPool.retrunUILabel (lvLabel);
			UIPool.retrunUILabel (fightingLabel);
			UIPool.retrunUILabel (onLineLabel);
		}
	}
}
