/*
 * Builds a 500 by 300 window holding a vertical tab pane with two test tabs, opens the second tab,
 * and two seconds later shows a notice mark on it. addChild fills a scroll container's content
 * with a button and a draggable background. When the window is destroyed it also removes
 * TestMediator from the facade.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using AssemblyCSharp;

public class TestWindow : Window
{
    private VerticalTabbedPane tabbed;
    private ScrollContainer container;

    protected override void OnStart()
    {
        initUI();
    }

    protected void initUI()
    {
        this.setSize(500, 300);
        Style.init();

        tabbed = UICreate.createVerTabbedPane(this.content);
        tabbed.setLocation(0, 0);
        tabbed.setSize(500, 300);

        tabbed.appendTab<TabbedTest>();
        tabbed.appendTab<TabbedTest2>();
        // Index 1 is the second appended tab, TabbedTest2.
        tabbed.selectedIndex = 1;

        // Invoke calls delayfun by name after 2 seconds, so renaming that method stops the notice
        // without any compile error.
        base.Invoke("delayfun", 2f);

    }

    private void delayfun()
    {
        tabbed.setTabNoticeSHow(1,true,3);
    }

    public void addChild(GameObject gameobject)
    {
        Button testbutton = UICreate.createButton(container.content.gameObject, "button");
        testbutton.setText("button");
        testbutton.setSize(100, 30);

        //内容面板设置
        UISlicedSprite bgbg = NGUITools.AddWidget<UISlicedSprite>(container.content.gameObject);
        bgbg.name = "Background";
        bgbg.atlas = MyUISettings.atlas;
        bgbg.spriteName = "TabbedPane_top_contentRoundImage";
        bgbg.gameObject.AddComponent<BoxCollider>();
        bgbg.gameObject.transform.localScale = new Vector3(150, 360, 1);
        // Linking the background to the container's drag panel lets drags on it scroll the
        // content.
        UIDragPanelContents objW = bgbg.gameObject.AddComponent<UIDragPanelContents>();
        objW.draggablePanel = container.dragPanel;
    }

    //绑定检查框发生改变
    private void onCheckBoxChange(bool state)
    {
    }

    //下拉框发生改变
    private void OnSelectionChange(int index, Component c)
    {
    }

    //input发生改变
    private void OnInputChanged(GameObject gameObject)
    {
    }

    //按钮点击
    private void onBtnClick(GameObject gameObject)
    {
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        // Unregisters the mediator after the base teardown, so it stops receiving notifications
        // for this window.
        AppFacade.getInstance().RemoveMediator(TestMediator.NAME);
    }
}
