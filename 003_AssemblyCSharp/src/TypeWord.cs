/*
 * Displays a drama line on a label in one of three ways chosen in Update: a vertical scroll,
 * instant text, or instant text with '/NN' codes turned into emoticon sprites. setData resets
 * state and starts the line's audio, and setType picks the mode and scroll rate. Start builds the
 * label and, in vertical mode, the backdrop and the scroll length. When a line finishes, isEnd is
 * set and onOver fires.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using AssemblyCSharp;

public class TypeWord : MonoBehaviour
{
	public const string HORIZONTAL = "horizontal";
	public const string VERTICAL = "vertical";
	
	public bool isEnd = true;
	
	public UIEventListener.VoidDelegate onOver ;
	public UILabel label;
	
	private string type = HORIZONTAL;
	private bool isParse=false;
	private UISprite bg;
	private UISprite skip;
	private DramaVO drama;
	
	private int delay = 2;
	private int count = 0;
	private int step = 4;
	private int delayTime = 0;
	
	private int offset = 0;	// 控制位置
	private GameObject face;

	protected void Start ()
	{
		label = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		label.pivot = UIWidget.Pivot.TopLeft;
		label.overflowMethod = UILabel.Overflow.ClampContent;
		label.SetDimensions (330, 150);
		label.depth = 2;
		label.spacingX = 1;
		label.spacingY = 5;
		// The vertical layout reads drama.speak here, so setType and setData must come before
		// Start runs.
		if (type == VERTICAL) {
			
			UIPanel panel=NGUITools.AddChild<UIPanel> (this.gameObject);
			panel.depth=21;
			bg=UICreate.createUISprite (gameObject,"black_bg",0,0,onClick,null);
			bg.transform.localScale = new Vector3 (Screen.width / GlobalVar.scaleRatio + 200, Screen.height /GlobalVar.scaleRatio + 200, 1);

			bg=UICreate.createUISprite(panel.gameObject,"black_bg",0,0);
			bg.SetDimensions (Screen.width, Screen.height, 1);

			panel.transform.localPosition = new Vector3 (0, -360, -1);
			
			label.pivot = UIWidget.Pivot.Top;
			label.text = drama.speak;
			label.alignment = NGUIText.Alignment.Center;
			label.transform.localPosition = new Vector3 (0f, panel.transform.localPosition.y+bg.height/2 , 0);
			// Scroll length in frames. Example: 3 lines and a label starting at y 0 give 3 * 30 /
			// 2 - 0 = 45, times delay 3, divided by step 4, which is 33.
			count = (int)(drama.speak.Split ('\n').Length * 30/ 2 - label.transform.localPosition.y) * delay / step;
			label.transform.localScale = new Vector3 (1.1f,1.1f, 1f);
		} else {
			label.transform.localScale = new Vector3 (1.1f,1.1f, 1f);
		}
	}

	public void setText(string t){

		if (isParse) {
			if (drama == null)
				drama = new DramaVO ();
			drama.speak = t;
			ParseFace ();
			label.text = drama.speak;
		} else {
			label.text = t;
		}
	}
	public void setData(DramaVO data,bool isParse=true){
		if (drama != null && drama.audio != null)
			AudioManager.stop (drama.audio);
		drama = data;
		isEnd = false;
		count = 0;
		offset = 0;
		delayTime = 0;
		if (label != null)
			label.text = "";
		this.isParse=isParse;
		if (face != null){
			GameObject.Destroy(face);
			face = null;
		}
		if (data.audio != null)
			AudioManager.playBeginMusic (data.audio,AudioUtil.LEVEL_WINDOW);
	}
	
	public bool isPlaying(){
		if (drama != null && drama.audio != null) {
			return AudioManager.isPlaying (drama.audio);
		}
		return false;
	}
	
	public void setType(string t){
		type = t;
		if (type == HORIZONTAL) {
			delay = 2;
		} else {
			delay = 3;
		}
	}
	private void onClick(GameObject g){
	}
	private void onSkip(GameObject g){
		isEnd = true;
		if(onOver!=null)
			onOver(null);
	}
	// Update is called once per frame
	void Update ()
	{
		if (isEnd)
			return;
		if (isParse) {
			word3();
		} else if (type == HORIZONTAL)
			word2 ();
		else
			word1 ();
	}

	private void word1(){
		// Moves the label up by step every delay frames while count counts down. In the example
		// above it moves at counts 33, 30 ... 0, which is 12 moves, and ends at -3.
		if (count % delay == 0) {
			if (count >= 0)
				label.transform.localPosition = new Vector3 (0f, label.transform.localPosition.y + step, 0f);				
			else {
				isEnd = true;
				if(onOver!=null)
				onOver(gameObject);
			}
		}
		count--;
	} 

	private void word2(){
		label.text = drama.speak;
		isEnd = true;
		if(onOver!=null)
			onOver(gameObject);
	} 

	/// <summary>
	/// ParseFace runs offset to the end of the text, so the whole line, with its codes already
	/// replaced, is shown and finished in the first frame.
	/// </summary>
	private void word3(){
		ParseFace ();
		if (drama.speak != "" && offset < drama.speak.Length && !CreateFace ()) {
			NGUIText.ParseSymbol (drama.speak, ref offset);
			label.text = drama.speak.Substring (0, ++offset);
		}
		label.text = drama.speak;
		isEnd = true;
		if(onOver!=null)
			onOver(gameObject);
	}
	private bool CreateFace(){
		if (face == null) {
			face = UICreate.createGameObject (label.gameObject, 0, 0, 0);
			face.name = "face";
		}
		// Only codes /00 to /37 are recognized: a slash, a tens digit from 0 to 3 and a units
		// digit, with the 37 cap checked after parsing.
		if (drama.speak [offset] == '/'&&offset+3<=drama.speak.Length) {
			char tens = drama.speak [offset + 1];
			char t = drama.speak[offset+2];
			if(tens>='0'&&tens<='3'
			   &&t>='0'&&t<='9'&&int.Parse(tens+""+t)<=37){
				Regex reg = new Regex ("/" + tens +t);
				Vector2 v = label.lastPrintedSize (drama.speak.Substring (0, offset));
				UISprite sprite = UICreate.createUISprite (face, "chatEmoticon"+tens+t,0,0,null ,MyUISettings.atlas2);
				sprite.SetDimensions(25, 25);
				sprite.depth = 2;
				sprite.pivot = UIWidget.Pivot.TopLeft;
				// The label is top-left pivoted. Text with no printed height puts the sprite at y
				// 5; otherwise y is 23 minus the printed height.
				sprite.transform.localPosition = new Vector3(v.x ,v.y == 0?5:18+5-v.y, 0);
				// The first matching code becomes five spaces to leave room for the sprite. offset
				// then skips past the code, and the loop in ParseFace adds one more step.
				drama.speak = reg.Replace (drama.speak, "     ",1);
				offset += 3;
				return true;
			}
		}
		return false;
	}

	private void ParseFace(){
		for (; offset<drama.speak.Length; offset++) {
			CreateFace ();
		}
	}
	
	void OnDestroy(){
		if (drama != null && drama.audio != null) 
		AudioManager.stop (drama.audio);
	}
}
