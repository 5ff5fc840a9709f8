/*
 * Slot-machine style award picker. Start builds the buttons and a clipped strip of item cells from
 * a shuffled "id,count" list, then repeatedly calls roll to scroll the strip left. OK sends the
 * wish notification and starts check, which hides an outer panel. When selectAward receives an
 * item, the free scroll stops and a ToolMove object is tweened for ten seconds. Each tween update
 * feeds its x back into roll, so the strip slows onto the cell that matches the item. ToolMove
 * then announces the award, plays a drama and, when the drama ends, destroys this panel's parent
 * and restores the outer panel's alpha.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class TrialsChooseAwardPanel : MonoBehaviour
{
    public static TrialsChooseAwardPanel instance;

    private UILabel lblSelected;
    private UIAtlasSimpleBg btnCancel;
    private UIAtlasSimpleBg btnOK;
    private GameObject award;
    private List<string> lst;
    private List<ToolImage> awardList;
    private bool isCancel = false;
    private bool wished = false;
    private int lastSelect = 0;
    /// <summary>
    /// _x is the strip's scroll offset relative to x 160. Free scrolling lowers it by step on each
    /// roll call.
    /// </summary>
    private float _x = 0;
    private int step = 2;

    public bool isPreview = false;
    private UIPanel panel;
    /// <summary>
    /// Set on the first tween update. From then on, roll follows this object's x instead of free
    /// scrolling.
    /// </summary>
    private GameObject target;
    private ProtoItem item;

    void Start()
    {

        instance = this;
        // This local shadows the field panel. The later assignment to panel in Start also goes to
        // the local, so the field stays null until check looks it up.
        UIPanel panel = gameObject.AddComponent<UIPanel>();
        panel.depth = 100;
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        panel.startingRenderQueue = 3500;
        UIAtlasSimpleBg title = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "title_bg", "uiatlas"), 0, -209, 448, 150);
        title.type = UIBasicSprite.Type.Sliced;
        lblSelected = UICreate.createLabel(gameObject, LanUtil.getValue("100109"), -114, -158, 100, 30);
        lblSelected.fontSize = 23;
        lblSelected.pivot = UIWidget.Pivot.Center;
        lblSelected.effectStyle = UILabel.Effect.None;
        lblSelected.color = new Color(29 / 255f, 92 / 255f, 136 / 255f);

        btnCancel = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "cancel_bg", "uiatlas"), -316, -208);
        btnCancel.depth = 1;
        btnOK = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "submit_bg", "uiatlas"), 316, -208);
        btnOK.depth = 1;

        UIEventListener el = UIEventListener.Get(btnCancel.gameObject);
        el.onClick = onCancel;
        BoxCollider bc = btnCancel.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(btnCancel.width, btnCancel.height, 0);

        el = UIEventListener.Get(btnOK.gameObject);
        el.onClick = onStop;
        bc = btnOK.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(btnOK.width, btnOK.height, 0);

        GameObject cellsMask = UICreate.createGameObject(gameObject, -320, -226);
        panel = cellsMask.AddComponent<UIPanel>();
        panel.depth = 101;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        // The clip range is (center x, center y, width, height). It shows x 120 to 520 of the
        // mask, which is five 80-wide cells, with the select marker centered at 320.
        panel.clipRange = new Vector4(320, 0, 400, 100);

        UIAtlasSimpleBg select = UICreate.createUIAtlasSimpleBg(cellsMask, UrlManager.ModuleAtlasPath("shilianTask", "select_bg", "uiatlas"), 320, 6);
        select.depth = 10;
        award = UICreate.createGameObject(cellsMask, 160, 0);
        UIGrid grid = award.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Horizontal;
        // The 80-unit cell width must match the 80 used in roll and selectAward.
        grid.cellWidth = 80;

        awardList = new List<ToolImage>();

        // Each entry is "item id,count". The id goes to MoreUtil.PackVo and the count to
        // ToolVO.counts.
        lst = new List<string>();
        lst.Add("204000001,1");
        lst.Add("204000002,1");
        lst.Add("204000003,1");
        lst.Add("204000004,1");
        lst.Add("201200000,30");
        lst.Add("201200000,60");
        lst.Add("201200001,20");
        lst.Add("201200001,35");
        lst.Add("201200002,5");
        lst.Add("201200002,3");
        lst.Add("201100000,25");
        lst.Add("201100000,200");
        lst.Add("201100000,350");
        lst.Add("201100000,500");
        lst.Add("201201800,20");
        lst.Add("201201800,50");
        lst.Add("201201013,10");
        lst.Add("201201013,25");
        lst.Add("200000008,2");
        lst.Add("201201900,50");
        lst.Add("201203001,15");
        lst.Add("201203001,35");
        lst.Add("201203002,20");
        lst.Add("201203002,35");
        lst.Add("201203003,20");
        lst.Add("201203003,50");
        lst.Add("201203004,5");
        lst.Add("201203004,15");
        lst.Add("201205000,5");
        lst.Add("201205001,20");
        lst.Add("205001000,10");
        lst.Add("205001001,2");
        lst.Add("201203005,1");
        lst.Add("201203006,1");
        lst.Add("201203007,1");
        lst.Add("201203008,1");
        lst.Add("201203016,1");
        // Each position is swapped with a random index from the whole list, so the strip order
        // differs on every opening.
        for (int i = 0; i < lst.Count; i++)
        {
            int idx = UnityEngine.Random.Range(0, lst.Count);
            string s = lst[i];
            lst[i] = lst[idx];
            lst[idx] = s;
        }
        // The first five entries are repeated after the last one, which makes the strip continuous
        // when it wraps. With the 37 entries above, cells 37 to 41 copy cells 0 to 4, for 42 cells
        // in total.
        for (int i = 0; i < lst.Count + 5; i++)
        {

            ToolImage item = UICreate.create<ToolImage>(award, 0, 0);
            item.setSize(68, 68);
            ToolVO vo = new ToolVO();
            if (i >= lst.Count)
            {
                string[] str = lst[i - lst.Count].Split(new char[] { ',' });
                vo = MoreUtil.PackVo(str[0]);
                vo.counts = int.Parse(str[1]);
            }
            else
            {
                string[] str = lst[i].Split(new char[] { ',' });
                vo = MoreUtil.PackVo(str[0]);
                vo.counts = int.Parse(str[1]);
            }
            vo.bind = 2;
            item.Value = vo;
            awardList.Add(item);
        }

        // Free scrolling starts after 0.1 seconds and repeats every 0.003 seconds until
        // selectAward cancels it.
        InvokeRepeating("roll", 0.1f, 0.003f);
    }

    public void selectAward(ProtoItem item)
    {
        this.item = item;
        int count = 0;
        // Keeps the last cell whose id and count both match the item. If nothing matches, count
        // stays 0.
        for (int i = 0; i < awardList.Count; i++)
        {
            if (awardList[i].Value.id == item.id.ToString() && awardList[i].Value.counts == item.amount)
                count = i;
        }
        CancelInvoke("roll");
        GameObject tool = UICreate.createGameObject(gameObject);
        ToolMove tm = tool.AddComponent<ToolMove>();
        tm.move = onMove;
        tm.item = item;
        // The target x is one full strip length past the matched cell, so the tween sweeps at
        // least one lap. Example: count 3 with 37 entries gives -240 + 157 - 2960 = -3043. roll
        // wraps that to -83, which puts the strip at 77 and selects (318 - 77 + 50) / 80 = 3.
        // iTween sends onMove and onComplete to the tool object, where ToolMove forwards them.
        iTween.MoveTo(tool, iTween.Hash("position", new Vector3(-count * 80 + 157 - lst.Count * 80, 0), "time", 10, "islocal", true, "onupdate", "onMove", "oncomplete", "onComplete", "onupdateparams", tool));
    }

    void onCancel(GameObject g)
    {
        // Marks the cancel path so OnDestroy keeps the atlas texture. Destroy is deferred, so
        // transform.parent is still valid on the next line.
        isCancel = true;
        Destroy(gameObject);
        UICreate.create<TrialsChooseWishPanel>(transform.parent.gameObject, 0, 0, 0).isPreview = isPreview;
    }

    void onStop(GameObject g)
    {
        // Once wished, further OK clicks do nothing.
        if (wished)
            return;

        if (isPreview)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100110"));
        }
        else
        {
            wished = true;
            btnCancel.gameObject.GetComponent<BoxCollider>().enabled = false;
            // Sends "sTrialsWish" with 3. The wish panel's exp and lingli buttons send 1 and 2.
            AppFacade.getInstance().SendNotification("sTrialsWish", 3);
            TrialsControl.exp = 0;
            TrialsControl.anima = 0;
            TrialsControl.updateTrace(2);      //通知任务追踪界面更新
            InvokeRepeating("check", 0.001f, 0.005f);
        }
    }

    private void OnDestroy()
    {
        // The OK button's atlas texture is unloaded only when this panel closes outside preview
        // without cancel.
        if (!isPreview&&!isCancel)
            Resources.UnloadAsset(btnOK.atlas.texture);
    }

    void check()
    {
        // Searches three levels up for "Panel/NewBieEquip" or "window/Panel/NewBieEquip" and
        // caches the UIPanel of its parent.
        if (panel == null)
        {
            if (transform.parent.parent.parent.Find("Panel/NewBieEquip") != null)
                panel = transform.parent.parent.parent.Find("Panel/NewBieEquip").parent.GetComponent<UIPanel>();
            else if (transform.parent.parent.parent.Find("window/Panel/NewBieEquip") != null)
                panel = transform.parent.parent.parent.Find("window/Panel/NewBieEquip").parent.GetComponent<UIPanel>();
        }
        // Re-applied on every tick so the panel stays transparent while this object exists.
        if (panel != null && panel.alpha != 0)
            panel.alpha = 0;
    }

    void onMove(GameObject g)
    {
        if (target == null)
            target = g;
        
        roll();
    }

    void roll()
    {
        if (target != null)
        {
            // Follows the tween's x, wrapped to one strip length. C#'s % keeps the sign, so a
            // negative x gives an offset between -80*Count and 0.
            _x = target.transform.localPosition.x % (80 * lst.Count);
        }
        else
        {
            _x -= step;
        }
        award.transform.localPosition = new Vector3(160 + _x, 0, 0);
        // Free scrolling restarts from the beginning after passing one full strip length, which is
        // -2960 for 37 entries.
        if (_x < -80 * lst.Count)
        {
            _x = 0;
        }

        // Gives the index of the cell under the marker. Example: a strip at x 160 gives (318 - 160
        // + 50) / 80 = 2. The label changes only when that index changes.
        if (lastSelect != (318 - (int)award.transform.localPosition.x + 50) / 80)
        {
            lastSelect = (318 - (int)award.transform.localPosition.x + 50) / 80;
            lblSelected.text = (awardList[DataUtils.absInt(lastSelect)].Value as ToolVO).name;
        }
    }
}

public class ToolMove : MonoBehaviour
{
    /// <summary>
    /// Set by selectAward to the panel's onMove, which drives roll during the tween.
    /// </summary>
    public UIEventListener.VoidDelegate move;
    public ProtoItem item;

    void onMove(GameObject g)
    {
        move(g);
    }

    /// <summary>
    /// Called by iTween at the end of the ten-second tween. It shows the awarded item name and
    /// amount, then waits one second.
    /// </summary>
    void onComplete()
    {
        ToolVO vo = MoreUtil.PackVo(item.id.ToString());
        OperateAlert.getInstance().show(LanUtil.getValue("100111") + vo.name + "×" + item.amount);
        Invoke("delayShow", 1f);
    }

    void delayShow()
    {
        // Hides the award panel, which is this object's parent, while the drama plays.
        transform.parent.gameObject.SetActive(false);
        DramaPopup.play("24");
        DramaPopup.instance.isShowModel = false;
        DramaPopup.instance.onPlayEnd = onEnd;
    }

    void onEnd(GameObject g)
    {
        // Destroys the award panel's parent together with the award panel. It then searches one
        // level above that parent for "Panel" or "window/Panel" and sets its alpha back to 1.
        Destroy(transform.parent.parent.gameObject);
        DramaControl.getInstance().canMove = true;
        UIPanel panel = null;
        if (transform.parent.parent.parent.Find("Panel") != null)
            panel = transform.parent.parent.parent.Find("Panel").GetComponent<UIPanel>();
        else if (transform.parent.parent.parent.Find("window/Panel") != null)
            panel = transform.parent.parent.parent.Find("window/Panel").GetComponent<UIPanel>();
        if (panel != null)
            panel.alpha = 1;
    }
}
