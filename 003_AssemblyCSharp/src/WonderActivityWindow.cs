/*
 * The activity window. On start it builds a title list on the left and four panels stacked at one
 * spot, all hidden. It then registers its mediator and requests details for
 * WonderActivityUtil.awardIndex, or for index 0 when that is -1. Each detail reply reaches
 * UpdataWAPanel through the mediator, which fills the title list, reselects the last requested
 * row, and shows the panel that matches themeVO.actType. Closing releases the widgets, removes the
 * mediator and unloads the module's atlas.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class WonderActivityWindow : Window
{
    private UIAtlasSimpleBg titleSprite;
    private CustomInlayButton closeButton;
    public XTableView themeTableView;
    public WAPanel1 panel1;
    public WAPanel2 panel2;
    public WAPanel3 panel3;
    public WAPanel4 panel4;

    protected override void OnStart()
    {
        base.OnStart();
        InitUI();
        // The mediator is registered before the request is sent, so it is in place when the
        // reply's refresh notification is raised.
        AppFacade.getInstance().RegisterMediator(new WonderActivityMediator(this));
        // -1 means no index was chosen, so the window falls back to the first activity, 0.
        AppFacade.getInstance().SendNotification("S_GetWonderActivityInfo", (WonderActivityUtil.awardIndex == -1 ? 0 : WonderActivityUtil.awardIndex));
    }

    public void InitUI()
    {
        setBGStyle("cellbg1");
        setSize(775, 535);
        gameObject.name = "WonderActivityWindow";
        titleSprite = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_title", "uiatlas"), 388, -4, 1, 1);
        titleSprite.name = "TitleSprite";
        titleSprite.depth = NGUITools.CalculateNextDepth(content);
        // The base window's close button is hidden and replaced by the custom button created
        // below.
        btnClose.gameObject.SetActive(false);
        closeButton = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 775, 51, OnCloseButtonClick);
        closeButton.setDepth(13);
        themeTableView = UICreate.create<XTableView>(content, 96, -196);
        themeTableView.name = "ThemeTableView";
        themeTableView.CreateSubviews<WAThemeCell>(150, 408, 70);
        // All four panels share the position 448, -180 and start inactive. Each known act type
        // later activates exactly one of them and hides the other three.
        panel1 = UICreate.create<WAPanel1>(content, 448, -180);
        panel1.name = "WAPanel1";
        panel1.baseDepth = 3;
        panel1.CreateSubviews();
        panel1.gameObject.SetActive(false);
        panel2 = UICreate.create<WAPanel2>(content, 448, -180);//战力提升
        panel2.name = "WAPanel2";
        panel2.baseDepth = 3;
        panel2.CreateSubviews();
        panel2.gameObject.SetActive(false);
        panel3 = UICreate.create<WAPanel3>(content, 448, -180);//行囊达成
        panel3.name = "WAPanel3";
        panel3.baseDepth = 3;
        panel3.CreateSubviews();
        panel3.gameObject.SetActive(false);
        //元宵投壶
        panel4 = UICreate.create<WAPanel4>(content, 448, -180);
        panel4.name = "WAPanel4";
        panel4.baseDepth = 3;
        panel4.CreateSubviews();
        panel4.gameObject.SetActive(false);
    }

    public void UpdataWAPanel()
    {
        // The titles come from the state reply. If none has arrived yet, the list set here is the
        // initial empty one.
        themeTableView.SetCellData(WonderActivityUtil.titleList);
        // Passing lastIndex reselects the row that was requested, so after a claim the same
        // activity stays highlighted.
        themeTableView.XTableViewCellDidSeletedHandler(null, WonderActivityUtil.lastIndex);
        // themeVO must be set before this point. An act type outside these cases changes no panel,
        // and the previously shown panel stays visible.
        switch (WonderActivityUtil.themeVO.actType)
        {
            case 1001:
                panel1.gameObject.SetActive(false);
                panel2.gameObject.SetActive(false);
                panel3.gameObject.SetActive(true);
                panel4.gameObject.SetActive(false);
                panel3.SetData();
                break;
            case 1004:
            case 1005:
                panel1.gameObject.SetActive(false);
                panel2.gameObject.SetActive(true);
                panel3.gameObject.SetActive(false);
                panel4.gameObject.SetActive(false);
                panel2.SetData();
                break;
            case 1002:
            case 1003:
            case 1006:
            case 1007:
                panel1.gameObject.SetActive(true);
                panel2.gameObject.SetActive(false);
                panel3.gameObject.SetActive(false);
                panel4.gameObject.SetActive(false);
                panel1.SetData();
                break;
            case 1010://元宵投壶
                panel1.gameObject.SetActive(false);
                panel2.gameObject.SetActive(false);
                panel3.gameObject.SetActive(false);
                panel4.gameObject.SetActive(true);
                panel4.SetData();
                break;
        }
    }

    #region

    private void OnCloseButtonClick(GameObject obj)
    {
        destroy();
    }

    /// <summary>
    /// The table and all four panels are destroyed without null checks, so InitUI must have run.
    /// Removing the mediator stops later refresh notifications from reaching the destroyed view.
    /// </summary>
    public override void destroy()
    {
        if (titleSprite != null)
        {
            titleSprite.Clean();
            titleSprite = null;
        }
        closeButton = null;
        themeTableView.DestroySubviews();
        panel1.DestroySubviews();
        panel3.DestroySubviews();
        panel2.DestroySubviews();
        panel4.DestroySubviews();
        AppFacade.getInstance().RemoveMediator(WonderActivityMediator.NAME);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("wonderActivity", "uiatlas"));//资源优化 domain卸载
        base.destroy();
    }

    #endregion
}
