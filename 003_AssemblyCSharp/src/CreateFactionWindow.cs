/*
 * A faction creation dialog with a name input, an intro input and two create buttons that differ
 * in the type they send. Each button checks the name through FilterText and rejects the
 * placeholder or an empty name. It then sends "sCreateFaction" with a Hashtable of name, intro and
 * type. The type 1 button sends directly. The type 2 button first checks the bag for a specific
 * item and, when none is held, asks the player to confirm through MyAlert, with okCallBack doing
 * the send.
 */
using System;
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class CreateFactionWindow : Window {


   
    private TextInput nameInput;
    private TextInput introInput;


    private static CreateFactionWindow instance;

    private UILabel nameLabel;
    private UILabel introLabel;
    private UILabel titleLabel;
    private UILabel yijiTipsLabel;
    private UILabel erjiTipsLabel;
	private UISprite timeBg;
	private UISprite titleBg;
	private UISprite allBg;

    public CreateFactionWindow() {
    }

    protected override void OnStart() {
        initUI();

   }



    /// <summary>
    /// Builds every widget under content, with positions in content's local space where more
    /// negative y is further down.
    /// </summary>
    protected void initUI() {
        this.setSize(370, 484);

        titleLabel = UICreate.createLabel(content, LanUtil.getValue(110263), 152, 16, 100, 30, 23);
        nameLabel = UICreate.createLabel(content, LanUtil.getValue(110264), 33, -27, 100, 30, 20);
        nameLabel.effectStyle = UILabel.Effect.None;
        introLabel = UICreate.createLabel(content, LanUtil.getValue(110265), 33, -86, 100, 30, 20);
        introLabel.effectStyle = UILabel.Effect.None;

		titleBg = UICreate.createUISprite(content, "titleBg2", 181, 20);
		titleBg.type = UISprite.Type.Sliced;
		titleBg.SetDimensions(281,32);
		
		allBg = UICreate.createUISprite(content, "defaultBaseboard2", 184, -205);
		allBg.type = UISprite.Type.Sliced;
		allBg.SetDimensions(334,396);

        yijiTipsLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        yijiTipsLabel.depth = NGUITools.CalculateNextDepth(content);
        yijiTipsLabel.name = "yijiTipsLabel";
        yijiTipsLabel.text = LanUtil.getValue("100607");
        yijiTipsLabel.transform.localPosition = new Vector3(30, -300, 0);
        yijiTipsLabel.effectStyle = UILabel.Effect.None;
       
        erjiTipsLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        erjiTipsLabel.depth = NGUITools.CalculateNextDepth(content);
        erjiTipsLabel.name = "erjiTipsLabel";
        erjiTipsLabel.text = LanUtil.getValue("100608");
        erjiTipsLabel.transform.localPosition = new Vector3(30, -360, 0);
        erjiTipsLabel.effectStyle = UILabel.Effect.None;


        nameInput = UICreate.createInput(content, 0, 0, 100, 30) ;
        nameInput.setLocation(31, -39, 0);
        nameInput.setSize(312, 30);
        // The input starts with placeholder text, and the click handlers compare against the same
        // key, so an untouched field counts as no name.
        nameInput.setText(LanUtil.getValue("100609"));
        // Caps the name at 12 bytes through TextInput.maxBytes.
        nameInput.maxBytes = 12;

        introInput = UICreate.createInput(content, 0, 0, 100, 30);
        introInput.setLocation(31, -102, 0);
        introInput.setSize(312, 150);
    
        introInput.setText(LanUtil.getValue("100610"));
        introInput.maxBytes = FactionUtil.introMax;

        Button yijiBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        yijiBtn.name = "noOneBtn";
        yijiBtn.setText(LanUtil.getValue("100611"));
        yijiBtn.setLocation(301, -299, -10);
        yijiBtn.setSize(87, 49);
        yijiBtn.onClick = onYijiBtnClick;
        yijiBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f,0.14117648f,0f,1));

        Button erjiBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        erjiBtn.name = "noTwoBtn";
        erjiBtn.setText(LanUtil.getValue("100611"));
        erjiBtn.setLocation(301, -362, -10);
        erjiBtn.setSize(87, 49);
        erjiBtn.onClick = onErjiBtnClick;
        erjiBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f,0.14117648f,0f,1));
    }

    /// <summary>
    /// Checks run in order: first invalid text, then a mismatch after filtering, then the
    /// placeholder or an empty name. Each shows its own alert, and any failure returns before
    /// anything is sent.
    /// </summary>
    private void onYijiBtnClick(GameObject gameObject) {
        if(FilterText.GetInstance().IsInvalid(nameInput.getText(),true)) {
            OperateAlert.getInstance().show(LanUtil.getValue("100686"));
            return;
        }

        string strTemp = nameInput.getText().Trim();
        string strTemp2 = FilterText.GetInstance().GetFilterStr(strTemp);
        // If the filter changed anything in the trimmed name, the name is rejected rather than
        // silently replaced.
        if(strTemp != strTemp2) {
            OperateAlert.getInstance().show(LanUtil.getValue("100682"));
            return;
        } else {
            strTemp = strTemp2;
        }

        // Because the name is trimmed, a name of only spaces becomes empty and is rejected, as is
        // the untouched placeholder.
        if(strTemp.Equals(LanUtil.getValue("100609").Trim()) || strTemp.Length <= 0) {
            OperateAlert.getInstance().show(LanUtil.getValue("100612"));
            return;
        }
        

        Hashtable param = new Hashtable();
        // The raw input text is sent here, not the trimmed strTemp.
        param.Add("name", this.nameInput.getText());
        param.Add("intro", this.introInput.getText());
        param.Add("type", 1);

        AppFacade.getInstance().SendNotification("sCreateFaction", param);
    }

    /// <summary>
    /// Runs the same checks as onYijiBtnClick, followed by an item check before sending type 2.
    /// </summary>
    private void onErjiBtnClick(GameObject gameObject) {
        if(FilterText.GetInstance().IsInvalid(nameInput.getText(),true)) {
            OperateAlert.getInstance().show(LanUtil.getValue("100686"));
            return;
        }
        string strTemp = nameInput.getText().Trim();
        string strTemp2 = FilterText.GetInstance().GetFilterStr(strTemp);
        if(strTemp != strTemp2) {
            OperateAlert.getInstance().show(LanUtil.getValue("100682"));
            return;
        } else {
            strTemp = strTemp2;
        }
        if(strTemp.Equals(LanUtil.getValue("100609").Trim()) || strTemp.Length <= 0) {
            OperateAlert.getInstance().show(LanUtil.getValue("100612"));
            return;
        }

        ToolVO vo = PackListUtil.getInstance().getVoInBag("204000003");
        // With none of the item in the bag, the player sees its gold price and colored name and
        // must confirm. okCallBack is passed as the confirm action, so the send happens only on
        // confirm.
        if(vo.counts == 0) {
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100687"), vo.goldPrice, ToolUtil.getItemNameWithColor(vo)),
                                          okCallBack, LanUtil.getValue(8)
            );
            return;
        }


        // Holding at least one of the item skips the prompt and sends immediately.
        okCallBack();
    }

    /// <summary>
    /// The shared send step for type 2. It rereads both inputs, so any text changed while the
    /// prompt is open is what gets sent.
    /// </summary>
    private void okCallBack() {
        Hashtable param = new Hashtable();
        param.Add("name", this.nameInput.getText());
        param.Add("intro", this.introInput.getText());
        param.Add("type", 2);

        AppFacade.getInstance().SendNotification("sCreateFaction", param);
    }


    public override void destroy() {
        base.destroy();
    }

}
