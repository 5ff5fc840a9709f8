/*
 * Renders one row of the TopWar ranking list: rank, name, kills, floor and exploit labels centred
 * across a 715-wide divider. createChildren builds the widgets once, and setData fills them from a
 * ProtoPeakWarRank. clean blanks and releases the widgets before the base class cleans up. A row
 * whose rank equals TopWarRankWindow.myRankIndex gets NGUI's [00ff00] colour prefix on every
 * label, so that static must be set before the list is filled.
 */
using UnityEngine;
using AssemblyCSharp;

public class TopWarRankCell : DragListCell
{

	private UILabel hangLabel ;
	private UILabel nameLabel ;
	private UILabel killLabel ;
	private UILabel currentFloor ;
	private UILabel pointsLabel ;
	private UISprite boadSprite;
	
	private Proto.ProtoPeakWarRank data;
	

	protected override void createChildren ()
	{
		// Scale is reset to one before the children are created, so the fixed local offsets below
		// are not scaled.
		transform.localScale = Vector3.one;
		base.createChildren();
		boadSprite = UICreate.createUISprite(this.gameObject,"cutoffRule2",175,-15,null,null,0);
		boadSprite.SetDimensions(715,4,1);
		boadSprite.name = "itemBg";

		hangLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);	
		hangLabel.name = "hangLabel";
		hangLabel.depth = 2;
		hangLabel.pivot = UIWidget.Pivot.Center;
		hangLabel.transform.localPosition = new Vector3(-115,0,0);

		nameLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);	
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.name = "nameLabel";
		nameLabel.depth = 2;
		nameLabel.transform.localPosition = new Vector3(25,0,0);

		killLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		killLabel.pivot = UIWidget.Pivot.Center;
		killLabel.depth = 2;
		killLabel.name = "killLabel";		
		killLabel.transform.localPosition = new Vector3(178,0,0);

		currentFloor = UICreate.createLabel(this.gameObject,"20",0,0,100,30,20);	
		currentFloor.pivot = UIWidget.Pivot.Center;
		currentFloor.depth = 2;
		currentFloor.name = "currentFloor";		
		currentFloor.transform.localPosition = new Vector3(325,0,0);

		pointsLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		pointsLabel.pivot = UIWidget.Pivot.Center;
		pointsLabel.depth = 2;
		pointsLabel.name = "pointsLabel";		
		pointsLabel.transform.localPosition = new Vector3(465,0,0);
	}

	protected override void setData (object v)
	{
		data = v as Proto.ProtoPeakWarRank;
		// Example: with myRankIndex 5, the row with rank 5 shows "[00ff00]5" and the same prefix
		// on its name, kills, floor and exploit. Every other row stays uncoloured.
		bool isMyRank = data.rank == TopWarRankWindow.myRankIndex;
		if(hangLabel != null)hangLabel.text = (isMyRank?"[00ff00]":"")+data.rank;
		if(nameLabel != null)nameLabel.text = (isMyRank?"[00ff00]":"")+data.role_name;
		if(killLabel != null)killLabel.text = (isMyRank?"[00ff00]":"")+data.kill_amount;
		if(currentFloor != null)currentFloor.text = (isMyRank?"[00ff00]":"")+data.floor;
		if(pointsLabel != null)pointsLabel.text = (isMyRank?"[00ff00]":"")+data.exploit;
	}

	/// <summary>
	/// Each label's text is cleared before its reference is dropped, so a cell whose widgets
	/// outlive it shows nothing stale.
	/// </summary>
	public override void clean ()
	{
		if(boadSprite != null)boadSprite = null;
		if(hangLabel != null){ 
			hangLabel.text = "";
			hangLabel = null;
		}
		if(nameLabel != null){ 
			nameLabel.text = "";
			nameLabel = null;
		}
		if(currentFloor != null){ 
			currentFloor.text = "";
			currentFloor = null;
		}
		if(killLabel != null){ 
			killLabel.text = "";
			killLabel = null;
		}
		if(pointsLabel != null){ 
			pointsLabel.text = "";
			pointsLabel = null;
		}
		base.clean();
	}


}
