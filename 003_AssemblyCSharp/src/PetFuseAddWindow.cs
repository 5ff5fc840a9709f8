/*
 * Builds and drives the pet fuse add window. OnStart lays out three PetFuseAddItem slots, two
 * background panels, a tips label, a progress bar and a gold readout, then hides the PetFuse
 * effect and sends "sFuseAdd" with the static petId. SetData needs the slots that OnStart creates;
 * it fills each slot from the pet config's "fuseTool.0" to "fuseTool.2" entries and shows gold and
 * fuse progress from the reply. destroy clears the static instance and petId and shows the PetFuse
 * effect again. PetFuseItem's upgrade button writes petId.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class PetFuseAddWindow : Window
{
    /// <summary>
    /// Set by the constructor and cleared in destroy, so other code can reach the open window
    /// through it.
    /// </summary>
    public static PetFuseAddWindow instance;
    /// <summary>
    /// Pet whose fusing is shown; OnStart and SetData read it, and destroy resets it to 0.
    /// </summary>
    public static long petId;
    private ProgressBar petAddProgress;
    private UISprite spriteMoneyBg;
    private UISprite spriteMoneyIcon;
    private UISprite spriteBg1;
    private UISprite spriteBg2;
    private UILabel lblTips;
    private UILabel lblMoney;
    List<PetFuseAddItem> itemList = new List<PetFuseAddItem>();
    GameObject myContent;
    GameObject moneyGroup;
    int width = 544;
    int height = 288;


    public PetFuseAddWindow()
    {
        instance = this;
    }

    protected override void OnStart()
    {
        base.OnStart();
        setSize(width, height);
        setBGStyle("defaultBaseboard7");
        // Places the content origin at the centre of the width x height area, here (272, -144), so
        // the children below use centred coordinates.
        myContent = UICreate.createGameObject(content, width / 2, -1 * height / 2 );
        myContent.gameObject.name = "myContent";

        for (int i = 0; i < 3; i++)
        {
            // The slots sit at x = -150, 0 and 150 for i = 0, 1, 2.
            GameObject go = UICreate.createGameObject(myContent, (i - 1) * 150, 115);
            PetFuseAddItem item = go.AddComponent<PetFuseAddItem>();
            item.Init();
            itemList.Add(item);
        }

        spriteBg1 = UICreate.createUISprite(myContent, "defaultBaseboard2", 0, 81);
        spriteBg1.SetDimensions(520, 194);
        spriteBg1.depth = 1;
        spriteBg1.name = "bg1";
        spriteBg2 = UICreate.createUISprite(myContent, "defaultBaseboard6", 0, 82);
        spriteBg2.SetDimensions(498, 178);
        spriteBg2.depth = 2;
        spriteBg2.name = "bg2";

        lblTips = UICreate.createLabel(gameObject, LanUtil.getValue(110807), 0, 0, 100, 30, 20);
        lblTips.transform.localPosition = new Vector3(65, -262);
        lblTips.effectStyle = UILabel.Effect.None;
        lblTips.color = Color.white;
        lblTips.name = "tips";

        petAddProgress = UICreate.createProgressBar(myContent);
        petAddProgress.setLocation(-245, -38);
        petAddProgress.styleName = "ProgressBarGreen";
        petAddProgress.setSize(490, 26);
        // The bar starts empty until SetData supplies the real totals.
        petAddProgress.setMax(0);
        petAddProgress.setValue(0);
        petAddProgress.setText("");
        petAddProgress.name = "petAddProgress";

        moneyGroup = UICreate.createGameObject(gameObject, 445, -261);
        moneyGroup.gameObject.name = "moneyGroup";

        spriteMoneyIcon = UICreate.createUISprite(moneyGroup, "money_3", -48, 0);

        lblMoney = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        lblMoney.name = "bindGoldText";
        lblMoney.pivot = UIWidget.Pivot.Left;
        lblMoney.transform.localPosition = new Vector3(-24, -2, 0);
        lblMoney.effectStyle = UILabel.Effect.None;
        lblMoney.color = Color.white;

        if (PetFuse.instance != null)
            PetFuse.instance.SetEffectActive(false);

        // Sends petId as it stands when the window starts.
        AppFacade.getInstance().SendNotification("sFuseAdd", petId);
    }


    public void SetData(Proto.Proto51400522 vo)
    {
        // Index i picks both itemList[i] and the config key, so the list must already hold the
        // three slots from OnStart.
        for (int i = 0; i < 3; i++)
        {
            object itemObj = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(), "fuseTool." + i);           

            FuseItemVO itemVO = new FuseItemVO();
            itemVO.id = JsonUtil.getString(itemObj, "id") ;
            itemVO.bind = 0;
            itemVO.posID = i;
            itemVO.petId = petId;
            itemVO.exp = JsonUtil.getString(itemObj, "exp");
            // Convert.ToInt32 throws on text that is not an integer.
            itemVO.count = Convert.ToInt32(JsonUtil.getString(itemObj, "count"));
            itemVO.price = Convert.ToInt32(JsonUtil.getString(itemObj, "price"));


            PetFuseAddItem item = itemList[i];
            item.SetData(itemVO);
        }

        lblMoney.text = PlayerData.getInstance().data.moneyData.gold.ToString();
        petAddProgress.setMax(vo.total_value);
        petAddProgress.setValue(vo.conbine_value);
        // Shows progress as current/total, e.g. conbine_value 30 and total_value 100 give
        // "30/100".
        petAddProgress.setText(vo.conbine_value.ToString() + "/" + vo.total_value.ToString());

    }


    public override void destroy()
    {
        base.destroy();

        // Because petId is cleared here, the next window needs it set again before it starts.
        instance = null;
        petId = 0;

        // Undoes the SetEffectActive(false) made in OnStart.
        if (PetFuse.instance != null)
            PetFuse.instance.SetEffectActive(true);

    }


}
