using UnityEngine;

public class PrivateChatTabPre : MonoBehaviour {
	public UILabel lab;
	public UISprite sprite;
	public GameObject mark;
	// Use this for initialization
	void Start () {
		lab = transform.FindChild ("Label").GetComponent<UILabel> ();
		sprite = transform.FindChild ("backGround").GetComponent<UISprite> ();
		mark = transform.FindChild ("messageMark").gameObject;
	}
	
	public void setText(string name){
		if (lab == null)
						lab = transform.FindChild ("Label").GetComponent<UILabel> ();
		lab.text = name;
	}
	
	/// <summary>
	/// The selected tab is drawn wider and offset, and its unread mark is cleared.
	/// </summary>
	public void setSelect(bool bo){
		if (sprite == null)
						sprite = transform.FindChild ("backGround").GetComponent<UISprite> ();
		if (bo) {
			sprite.spriteName = "buttonListSelected";
			sprite.SetDimensions (100, 45);
			sprite.transform.localPosition = new Vector3 (-22, 0);
			setMark (false);
		} else {
			sprite.spriteName = "buttonListNormal";
			sprite.transform.localPosition = new Vector3 (-15, 0);
			sprite.SetDimensions (85, 45);
		}
	}
	
	public void setMark(bool bo){
		if (mark == null)
						mark = transform.FindChild ("messageMark").gameObject;
		if (bo) {
			mark.SetActive(true);
		} else {
			mark.SetActive(false);
		}
	}
}
