/*
 * A dialog for the faction auto-accept settings, with a checkbox for whether auto-accept is on and
 * a numeric input for the fighting threshold. OnStart registers a FactionDonateMediaor with this
 * window, sizes it and builds the UI, which starts from the static FactionUtil settings. Edits
 * stay in the widgets until destroy, which clamps the threshold and writes both values back to
 * FactionUtil. Only when something changed does it send "sFactionAccept" and "rFactionAudit".
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class FactionAutoAcceptWindow : Window {
   
    private TextInput fightingInput;
    private UILabel figthDescLabel;
    private CheckBox checkBox;
    private UILabel descLabel;
	private UISprite separatorSprite1;
	private UIAtlasSimpleBg tip;
	private UIAtlasSimpleBg title;
	private UISprite bg;
	private UISprite titlebg;
	private UISprite bg2;

    public FactionAutoAcceptWindow() {
    }

    protected override void OnStart() {
        AppFacade.getInstance().RegisterMediator(new FactionDonateMediaor(this));
        this.setSize(424, 317);
        this.initUI();
		setBGStyle("defaultBaseboard7");
    }


    protected  void initUI() {
        checkBox = UICreate.createCheckBox(content, "", 370, -140);
        checkBox.onClick = checkBoxClick;
		
		title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("faction", "autoAcceptTitle", "uiatlas"), 208, 10, 1, 1, 0);
		title.setDepth(1);
		
		
		tip = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("faction", "closeAccept", "uiatlas"), 330, -140, 1, 1, 0);
		tip.setDepth (1);
		titlebg = UICreate.createUISprite (content, "titleBg2", 208, 8);
		titlebg.SetDimensions (210, 33);
		titlebg.depth = 0;
		
		bg = UICreate.createUISprite (imageContain, "defaultBaseboard2", 213, -158);
		bg.SetDimensions (381, 295);
		bg.depth = -1;
		
		bg2 = UICreate.createUISprite (imageContain, "defaultBaseboard3", 216, -138); 
		bg2.SetDimensions (360, 150);
		bg2.depth = 0;
		
        separatorSprite1 = UICreate.createUISprite(this.gameObject, "cutoffRule", 0, 0);
        separatorSprite1.transform.localScale = new Vector3(1, 1, 1);
        separatorSprite1.SetDimensions(325, 2);
        separatorSprite1.transform.localPosition = new Vector3(210, -160, 0);
        
        fightingInput = UICreate.createInput(content, 60, -35, 100, 30);
        fightingInput.setText(FactionUtil.autoAcceptFighting.ToString());
        fightingInput.maxBytes = 6;
        fightingInput.setDepth(1);
		fightingInput.onTextChange = onTextChange;

        figthDescLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        figthDescLabel.depth = NGUITools.CalculateNextDepth(content);
        figthDescLabel.name = "figthDescLabel";
        figthDescLabel.text = LanUtil.getValue(100680);
        figthDescLabel.lineWidth = 300;
        figthDescLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        figthDescLabel.alignment = NGUIText.Alignment.Left;
        figthDescLabel.pivot = UIWidget.Pivot.Left;
        figthDescLabel.SetDimensions(306, 144);
        figthDescLabel.effectStyle = UILabel.Effect.None;
        figthDescLabel.spacingY = 10;
        figthDescLabel.transform.localPosition = new Vector3(63, -71, 0);
        descLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        descLabel.depth = NGUITools.CalculateNextDepth(content);
        descLabel.name = "descLabel";
        descLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        descLabel.SetDimensions(306, 144);
        descLabel.alignment = NGUIText.Alignment.Left;
        descLabel.text = LanUtil.getValue(100681);
        descLabel.transform.localPosition = new Vector3(64, -200, 0);
        descLabel.effectStyle = UILabel.Effect.None;

        checkState();
    }

	/// <summary>
	/// Runs on each text change. It rebuilds the text from only the characters that
	/// ChatUtil.checkStringIsNum accepts, then writes the result to both the displayed text and
	/// Value so the two agree.
	/// </summary>
	private void onTextChange() {
		string temp = fightingInput.getText();
		
		char[] ch = temp.ToCharArray();
		int chLength = ch.Length;
		string chr;
		System.Text.StringBuilder outputText = new System.Text.StringBuilder();
		for (int j = 0; j < chLength; j++)
		{
			chr = ch[j].ToString();
			if (ChatUtil.checkStringIsNum(chr))
			{
				outputText.Append(chr);
			}
		}
		
		chr = outputText.ToString();

		fightingInput.setText(chr);
		fightingInput.Value = chr;
	}
    /// <summary>
    /// Syncs the checkbox and the open or closed tip image to FactionUtil.isAutoAccept; it is
    /// called once, at the end of initUI.
    /// </summary>
    private void checkState() {
        this.checkBox.Selected = FactionUtil.isAutoAccept;
       
        if(FactionUtil.isAutoAccept) 
		{
			tip.Url = UrlManager.ModuleAtlasPath("faction", "openAccept", "uiatlas");
        } 
		else 
		{
			tip.Url = UrlManager.ModuleAtlasPath("faction", "closeAccept", "uiatlas");
		}
        
    }


    /// <summary>
    /// Only swaps the tip image; FactionUtil is not touched until destroy.
    /// </summary>
    private void checkBoxClick(GameObject go) {
		if(checkBox.Selected) 
		{
			tip.Url = UrlManager.ModuleAtlasPath("faction", "openAccept", "uiatlas");
		}
		else 
		{
			tip.Url =UrlManager.ModuleAtlasPath("faction", "closeAccept", "uiatlas");
		}
        
    }

   

    public override void destroy() {
        base.destroy();

        // A null or empty input falls back to "1000". Parsing relies on onTextChange having
        // already removed the characters it rejects.
        int temp = Convert.ToInt32( fightingInput.getText() == null || fightingInput.getText() == "" ? "1000" : fightingInput.getText());
        // Sets a floor of 1000 on the threshold: an entry of 850 is saved as 1000, and an empty
        // field also ends up as 1000.
        if(temp < 1000) temp = 1000;
        // The settings are written before the notifications go out, because neither notification
        // carries the values in its body.
        if(FactionUtil.isAutoAccept != checkBox.Selected || FactionUtil.autoAcceptFighting != temp) {
            FactionUtil.isAutoAccept = checkBox.Selected;
            FactionUtil.autoAcceptFighting = temp;

            AppFacade.getInstance().SendNotification("sFactionAccept");
			AppFacade.getInstance().SendNotification("rFactionAudit", null);
        }
		// The atlas-backed backgrounds are cleaned explicitly and their fields set to null, so a
		// repeated destroy skips them.
		if(tip!=null) {
			tip.Clean();
			tip = null;
		}
		if(title!=null) {
			title.Clean();
			title = null;
		}
    }
}
