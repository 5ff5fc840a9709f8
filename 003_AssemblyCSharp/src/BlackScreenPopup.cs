/*
 * Shows a full-screen story overlay that types out a localized text one character at a time over a
 * background image, then closes itself. Start builds a high-depth panel, a skip button, a black
 * backdrop larger than the screen, the image and the label, and sends "hideAllMainPanel" with 2.
 * Typing starts only after the image has loaded, and then runs every 0.07 s. When the text is
 * finished, or when skip is clicked, dispose sends "hideAllMainPanel" with 1 and destroys the
 * overlay.
 */
using UnityEngine;
using AssemblyCSharp;

public class BlackScreenPopup : MonoBehaviour {

	private UILabel lblDesc;
	private SimpleBg imgBg;
	private UISprite blackBg;

	private string txt;
	private string str_color;
	private int offset = 0;
	
	private GameObject effect;
	
	void Start () {
		UIPanel panel = gameObject.AddComponent<UIPanel>();
		panel.depth = 200;
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		// The panel renders from queue 4000 upward, so it draws after panels using lower queues.
		panel.startingRenderQueue = 4000;

		SimpleBg bg = UICreate.createSimpleBg (gameObject, UrlManager.GetImagesPath ("newbie/skip.png"), 0, 0, 0, 0);
		bg.depth = 2;
		bg.transform.localPosition = MainPanel.topRight.transform.localPosition - new Vector3(100 , 22 , 0) ;
		bg.gameObject.AddComponent<BoxCollider>().size = new Vector3 (245 , 45);
		UIEventListener.Get (bg.gameObject).onClick = onSkip;
		
		blackBg = UICreate.createUISprite(gameObject, "black_bg", 0, 0, onClick, null);
		// Screen pixels are divided by scaleRatio to get UI units, and 100 is added so the
		// backdrop overhangs every edge.
		blackBg.SetDimensions ((int)(Screen.width / GlobalVar.scaleRatio + 100) , (int)(Screen.height / GlobalVar.scaleRatio + 100) );

		imgBg = UICreate.createSimpleBg (gameObject, UrlManager.GetImagesPath ("newbie/drama_bg.jpg"), 0, 0, 0, 0);
		
		imgBg.depth = 1;
		imgBg.loadOverFun = onLoad;
		
		lblDesc = UICreate.createNormalLabel(gameObject,"",-250,180,500,500,20,1);
		lblDesc.depth = 2;
		lblDesc.overflowMethod = UILabel.Overflow.ClampContent;
		lblDesc.fontSize = 26;
		lblDesc.spacingY = 10;
		txt = LanUtil.getValue (110440);
		str_color = "[461a08]";
		AppFacade.getInstance ().SendNotification ("hideAllMainPanel", 2);
	}
	
	private void onLoad (string url) {
		// Scales the image so its width matches the backdrop; for example, a 1380-wide backdrop
		// and a 1024-wide image give a scale of about 1.35.
		imgBg.transform.localScale = Vector3.one * blackBg.width / imgBg.width;
		InvokeRepeating ("word" , 0.1f , 0.07f);
	}

	private void onSkip (GameObject g) {
		dispose ();
	}
	
	private void onClick (GameObject g) {
	
	}

	private void word () {
		if (offset < txt.Length)
		{
			// ParseSymbol moves offset past any markup symbol at that position, so the substring
			// never ends inside a tag; ++offset then adds one visible character, and the colour
			// prefix is put back in front each tick.
			NGUIText.ParseSymbol(txt, ref offset);
	    	lblDesc.text = str_color + txt.Substring(0, ++offset);
		}
		else
		{
	    	// Stops the repeating word calls and closes the overlay one second later.
	    	CancelInvoke();
			Invoke("dispose",1);
		}
		// While the loading screen is up, its effect child is hidden on every tick; the lookup
		// result is cached in effect.
		if (LoadingScreen.isShow) {
			if (effect == null && LoadingScreen.getInstance().transform.Find("mcContain/GUI_DLJM_01") != null)
				effect = LoadingScreen.getInstance().transform.Find("mcContain/GUI_DLJM_01").gameObject;
			if (effect != null)
				effect.SetActive(false);
		}
	}
	
	private void dispose () {
		AppFacade.getInstance ().SendNotification ("hideAllMainPanel", 1);

		Destroy (gameObject);
	}
}
