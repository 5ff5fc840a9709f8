/*
 * Shows one faction as a row in a list: rank, name, level, members out of the maximum for that
 * level, fighting value, leader, and a join/cancel button. setData fills the labels from a
 * FactionVo and sets the button from the VO's isApply code. The private isApply flag works the
 * opposite way from the VO field: the flag is true when the VO holds 0, meaning no application has
 * been sent. A click flips the flag and updateApply sends a join or cancel notification and
 * updates the VO. apply and unApply let other code set either state without sending anything.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class FactionListItem : DragListCell
	{
		private UILabel nameLabel;
		private UILabel lvLabel;
		private UILabel indexLabel;
		private UILabel countLabel;
		private UILabel fightingLabel;
		private UILabel leaderNameLabel;
		private Button inBtn;
		private bool isApply = false;
		private UISprite bg1;
		public FactionListItem()
		{
		}
		
		protected override void createChildren()
		{
			if(bg1 == null)
			{
				// A thin 787x2 divider sprite drawn under the row.
				bg1 = UICreate.createUISprite( this.gameObject,"cutoffRule", 0, 0 );
				bg1.depth = NGUITools.CalculateNextDepth( gameObject);
				bg1.transform.localPosition = new Vector3(337f,-29f,0.05f);
				bg1.SetDimensions(787,2);
			}

			// Each label is created only while its field is null, so a repeated createChildren
			// adds no duplicates; the x offsets place the columns.
			if(indexLabel == null)
			{
				indexLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				indexLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				indexLabel.name = "indexLabel";
				indexLabel.transform.localPosition = new Vector3(-3,-2,0);
				indexLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				indexLabel.effectStyle = UILabel.Effect.None;
			}
			if(nameLabel == null)
			{
				nameLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				nameLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				nameLabel.name = "nameLabel";
				nameLabel.transform.localPosition = new Vector3(60,-2,0);
				nameLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				nameLabel.effectStyle = UILabel.Effect.None;
			}
			if(lvLabel == null)
			{
				lvLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				lvLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				lvLabel.name = "lvLabel";
				lvLabel.transform.localPosition = new Vector3(193,-2,0);
				lvLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				lvLabel.effectStyle = UILabel.Effect.None;
			}
			if(countLabel == null)
			{
				countLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				countLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				countLabel.name = "countLabel";
				countLabel.transform.localPosition = new Vector3(404,-2,0);
				countLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				countLabel.effectStyle = UILabel.Effect.None;
			}
			if(fightingLabel == null)
			{
				fightingLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				fightingLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				fightingLabel.name = "fightingLabel";
				fightingLabel.transform.localPosition = new Vector3(480,-2,0);
				fightingLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				fightingLabel.effectStyle = UILabel.Effect.None;
			}
			if(leaderNameLabel == null)
			{
				leaderNameLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
				leaderNameLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				leaderNameLabel.name = "leaderNameLabel";
				leaderNameLabel.transform.localPosition = new Vector3(255,-2,0);
				leaderNameLabel.depth = NGUITools.CalculateNextDepth( gameObject);
				leaderNameLabel.effectStyle = UILabel.Effect.None;
			}
			if(inBtn == null)
			{
				inBtn = UICreate.createButton( this.gameObject, "button", 0,0,125,60, 24 );
				inBtn.setText(LanUtil.getValue("100603"));
				inBtn.setLocation(638,0,0);
				inBtn.name = "inBtn";
				inBtn.setSize(111,47);
				inBtn.onClick = onBtnClick;
				// Adding UIDragPanelContents to the button lets a drag that starts on it still
				// scroll the list.
				inBtn.gameObject.AddComponent<UIDragPanelContents>();
				inBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
				inBtn.effectStyle(UILabel.Effect.None,new Color(96f/255,36f/255,0,1));
			}
			base.createChildren();
		}
		
		private void onBtnClick(GameObject go)
		{
			// Example: the VO holds 0, so the flag is true; a click makes it false, and
			// updateApply sends a join and sets the VO to 1.
			isApply = !isApply;
			updateApply();
		}
		
		private void updateApply()
		{
			// A true flag here means the user has just cancelled, so the VO goes back to 0 and the
			// label goes back to text 100603.
			if(isApply)
			{
				(this.data as FactionVo).isApply = 0;
				inBtn.setText(LanUtil.getValue("100603"));
				// A cancel carries the bare faction index.
				AppFacade.getInstance().SendNotification("sCancelJoinInFaction",(this.data as FactionVo).index);
			}
			else
			{
				(this.data as FactionVo).isApply = 1;
				inBtn.setText(LanUtil.getValue("100604"));
				// A join wraps the index in a list.
				System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
				list.Add((this.data as FactionVo).index);
				AppFacade.getInstance().SendNotification("sJoinInFaction",list);
			}
		}

		/// <summary>
		/// Marks the row as applied without notifying anyone; the flag becomes false, so the next
		/// click cancels.
		/// </summary>
		public void apply()
		{
			isApply = false;
			(this.data as FactionVo).isApply = 1;
			inBtn.setText(LanUtil.getValue("100604"));
		}
		
		/// <summary>
		/// Marks the row as not applied without notifying anyone; the flag becomes true, so the
		/// next click joins.
		/// </summary>
		public void unApply()
		{
			isApply = true;
			(this.data as FactionVo).isApply = 0;
			inBtn.setText(LanUtil.getValue("100603"));
		}
		
		protected override void  setData(object value)
		{
			FactionVo data = value as FactionVo;
			if(data == null) return ;
			this.data = data;
			indexLabel.text = data.rank.ToString();
			nameLabel.text = data.name.ToString();
			lvLabel.text = data.lvl.ToString();
			leaderNameLabel.text = data.leaderName.ToString();
			// Gives text like "12/" followed by FactionUtil.maxMember for the faction's level.
			countLabel.text = data.count + "/" + FactionUtil.maxMember(data.lvl);
			fightingLabel.text = data.fighting.ToString();
			// Three cases: 0 shows text 100603 and enables the button, 1 shows text 100604 and
			// enables it, and any other value shows text 100603 and disables it.
			if(data.isApply == 0)
			{
				inBtn.setText(LanUtil.getValue("100603"));
				inBtn.enable = true;
			}
			else if(data.isApply == 1)
			{
				inBtn.setText(LanUtil.getValue("100604"));
				inBtn.enable = true;
			}
			else
			{
				inBtn.setText(LanUtil.getValue("100603"));
				inBtn.enable = false;
			}
			// The flag is true only for 0; 1 and every other code leave it false.
			isApply = data.isApply == 0?true:false;
			inBtn.setLocation(638,-2,0);
		}
		
		/// <summary>
		/// This is false only for rows whose isApply was neither 0 nor 1 when setData ran.
		/// </summary>
		public bool canApply()
		{
			return inBtn.enable;
		}
		
		/// <summary>
		/// Only the divider reference is dropped here; the labels and button are left as they are.
		/// </summary>
		public override void clean()
		{
			bg1 = null;
		}
	}
}
