/*
 * Builds the points shop window: a horizontal drag list of ShopListItem cells, plus a money icon
 * and a label showing the player's score. OnStart registers the PointsShopMediator before initUI
 * requests the shop contents. The mediator later pushes list data into setListData and score
 * changes into setMoney. destroy disposes the list, unregisters the mediator and sends "menuOpen"
 * for the packView module.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

using AssemblyCSharp;

using UnityEngine;
public class PointsShopWindow : Window
{
    private PointsShopMediator mediator;
    private DragList dragList;
    private PackViewWindow pack;
    private UISprite bgImage;
    private UISlicedSprite moneyIcon;
    private UILabel moneyLab;
    public PointsShopWindow()
    {

    }
  

    protected override void OnStart()
    {
        transform.localScale = Vector3.one;
        mediator = new PointsShopMediator (this);
        // Registration comes before initUI, whose request may lead to notifications that the
        // mediator has to receive.
        AppFacade.getInstance().RegisterMediator(mediator);
        initUI();
    }
    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        // Runs after OnStart and places the window at (-369, 215).
        setLocation (-369, 215, -10);
    }
    private void resetPosition()
    {
        setLocation(-369, 250, -10);
    }
    protected void initUI()
    {
        this.setSize(420, 450); 
        btnClose.gameObject.SetActive (false);
        bgImage = UICreate.createUISprite (this.content, "ComboBox_defaultImage",214,-368);
        bgImage.SetDimensions (385,30);

        dragList = new DragList(gameObject, new Vector4(188, -190, 385, 380), DragList.Horizontal, "dragList");
        dragList.setLocation(30, -15, -1);
        dragList.setCell<ShopListItem>(125, 190, 2, 1, 93, -62);
        dragList.setBarLocation(410, -200, -1);
        dragList.depth = getParentDepth() + 1;
        dragList.refresh();

        moneyIcon = UICreate.createMoneyIcon(gameObject, 3, 50, -420);
        moneyIcon.depth = 2;
        moneyIcon.spriteName = "money_4";
        moneyLab = UICreate.createBlackLabel(gameObject, "", 76, -420, 100, 30, 20);
        moneyLab.name = "moneyLab";
        moneyLab.pivot = UIWidget.Pivot.Left;
        moneyLab.depth = 2;

        moneyLab.text = PlayerData.getInstance().data.moneyData.score.ToString ();
        // ShopConfig.POINTS is "107", so the body is the boxed int 107, which ShopCommand unboxes
        // for ShopProxy.sGetNpcShopInfo.
        AppFacade.getInstance().SendNotification("sGetNpcShopInfo", int.Parse(ShopConfig.POINTS));
    }
    public void setListData(object obj)
    {
        // A payload that is not a List<object> becomes null through the as cast.
        dragList.setListData(obj as List<object>);

    }
    public void setMoney()
    {
        moneyLab.text = PlayerData.getInstance().data.moneyData.score.ToString();
    }
    public override void destroy()
    {
        PackUtil.isPackUse = false;
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        LoadManager.UnloadUnusedAssets();
        base.destroy();
        // mediator is set only in OnStart, so destroy assumes OnStart ran.
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("packView", -1, 2,null));
        if (moneyIcon != null)
        {
            Destroy(moneyIcon);
            moneyIcon = null;
        }
        if (moneyLab != null)
        {
            Destroy(moneyLab);
            moneyLab = null;
        }
      

    }

}
