/*
 * Shows one page-indicator dot that switches between a normal sprite and a selected sprite.
 */
using UnityEngine;
using AssemblyCSharp;
public class MailPagePrb : MonoBehaviour {

	private UISprite normal;
	private UISprite select;
	private void CreateChildren(){
		if(normal==null){
			normal=UICreate.createUISprite(gameObject,"btnDotNormal",0,0);
			normal.name="Normal";
            normal.depth=2;
		}
		if(select==null){
			select=UICreate.createUISprite(gameObject,"btnDotSelected",0,0);
			select.name="Selected";
            select.depth=2;
		}
	}
	void Update () {
	}
	/// <summary>
	/// Builds both sprites on the first call, then activates exactly one of them.
	/// </summary>
	public void setChoose(bool bo){
		CreateChildren();
		if(bo){
			normal.gameObject.SetActive(false);
			select.gameObject.SetActive(true);
		}else{
			normal.gameObject.SetActive(true);
			select.gameObject.SetActive(false);
		}
	}
}
