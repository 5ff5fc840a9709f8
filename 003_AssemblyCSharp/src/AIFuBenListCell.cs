/*
 * A list row for a ranking list that shows rank, name, mode and settle time from an
 * AIFuBenRankCellData, and highlights itself when clicked. Which row is highlighted is kept in the
 * AIFuBenData singleton, so rows dim one another without knowing about each other. The labels
 * exist only after createChildren runs, so initData skips filling them until then.
 */
using UnityEngine;
using AssemblyCSharp;


public class AIFuBenListCell : DragListCell
{
	private UILabel indexLabel;//序号
	private UILabel nameLabel;//名字
	private UILabel modelLabel;//模式
	private UILabel timeLabel;//结算时间


	private UISprite boadSprite;

	private AIFuBenRankCellData infovo;


	private object data;

	protected override void createChildren(){
		this.transform.localScale = Vector3.one;
		// The click handler is assigned before the base class builds its children.
		onClick = onAllClick;
		base.createChildren ();

		boadSprite = UICreate.createUISprite(this.gameObject,"cellSelect",60,0);
		UISprite sprite = boadSprite.GetComponent<UISprite> ();
		sprite.SetDimensions (576, 50);
		boadSprite.name = "itemBg";
		// An alpha of 0.02 is the unselected look; resetSelecte switches between this and 1.
		boadSprite.alpha = 0.02f;

		indexLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		indexLabel.pivot = UIWidget.Pivot.Left;
		indexLabel.transform.localPosition = new Vector3(-206,-2,0);
		indexLabel.name = "indexLabel";
		indexLabel.depth = 2;


		nameLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.name = "nameLabel";
		nameLabel.depth = 2;
		nameLabel.transform.localPosition = new Vector3(-80,-2,0);
		modelLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		modelLabel.pivot = UIWidget.Pivot.Center;
		modelLabel.depth = 2;
		modelLabel.name = "modelLabel";
		modelLabel.transform.localPosition = new Vector3(155,-2,0);


		timeLabel = UICreate.createLabel(this.gameObject, "",0,0,100,30,20);
		timeLabel.pivot = UIWidget.Pivot.Center;
		timeLabel.depth = 2;
		timeLabel.name = "timeLabel";
		timeLabel.transform.localPosition = new Vector3(263,-2,0);

	}

	private void onAllClick(GameObject go){
		// A click on the row whose index is already selected does nothing. Otherwise the
		// previously stored cell is dimmed, and this cell is stored and lit.
		if (infovo.index == AIFuBenData.getInstance().currentSelectedIndex) {
			return;
		}
		AIFuBenData.getInstance().currentSelectedIndex = infovo.index;
		if (AIFuBenData.getInstance().currentSelectedIndexCell != null) {
			AIFuBenData.getInstance().currentSelectedIndexCell.resetSelecte(false);
		}
		AIFuBenData.getInstance().currentSelectedIndexCell = this;
		resetSelecte(true);
	}

	protected override void setData(object v){
		data = v;
		initData ();
	}

	private void initData(){
		// Data of any other type leaves infovo null, and the labels keep their old text.
		this.infovo = data as AIFuBenRankCellData;
		if (this.infovo != null && indexLabel != null) {
			indexLabel.text = this.infovo.index.ToString ();
			nameLabel.text = this.infovo.name;
			modelLabel.text = AIFuBenUtil.getModelStr(this.infovo.model);
			// Rows with weekIndex 7 show the raw time number; all other rows go through
			// AIFuBenUtil.formateTime.
			timeLabel.text = this.infovo.weekIndex == 7?this.infovo.time.ToString():AIFuBenUtil.formateTime(this.infovo.time);
		}
	}

	public void resetSelecte(bool light){
		boadSprite.alpha = light?1f:0.02f;
	}

	public override void clean(){

		if(boadSprite != null){
			boadSprite = null;
		}
		
		
		base.clean ();
	}
}
