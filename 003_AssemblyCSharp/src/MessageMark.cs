using UnityEngine;

public class MessageMark : MonoBehaviour {
	public UISlicedSprite markSprite;      
	public UILabel messageNumber;
	bool init = false;

	/// <summary>
	/// Shows an unread count on the badge; counts above 99 are clamped so the text stays at most
	/// two digits, e.g. 150 shows as 99.
	/// </summary>
	public void setData(int msgNumber){
		if (!init)
			initPanel ();
		
		if (msgNumber > 99)
						msgNumber = 99;

		messageNumber.text = msgNumber.ToString ();
		messageNumber.depth = 2;
	}

    /// <summary>
    /// Hides the count and rescales only the background, for use as a plain dot.
    /// </summary>
    public void setSpriteSize(Vector3 _localScale)
    {
        if (!init)
            initPanel();
        messageNumber.text = "";
        markSprite.transform.localScale = _localScale;
    }
	void initPanel(){
		// Accepts either capitalisation of the background child name.
		Transform mTextObj = transform.FindChild ("BackGround");
		if(mTextObj==null)mTextObj = transform.FindChild ("Background");
		markSprite = mTextObj.GetComponent<UISlicedSprite> ();
		mTextObj = transform.FindChild ("Label");
		messageNumber = mTextObj.GetComponent<UILabel> ();
		init = true;
	}
}
