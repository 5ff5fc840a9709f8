/*
 * Weapon tab of the fashion panels. init sends "rFashionInfo" with 11; layout comes from
 * FashionBasePanel, and the titles are fixed.
 */
using UnityEngine;
using AssemblyCSharp;

/**武器展示*/
public class WeaponPanel : FashionBasePanel{
	protected override void createChildren(){
		base.createChildren ();
	}

	public override void init(){
		AppFacade.getInstance().SendNotification("rFashionInfo",11);
	}
	
	public override void dispose () {

	}
	
	public override bool isCreated () {
		return true;
	}
	
	public override string getTitle () {
		return LanUtil.getValue(101003);
	}
	
	public override string getEnglishTitle () {
		return "weapon";
	}
}
