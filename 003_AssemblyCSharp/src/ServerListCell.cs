/*
 * Cell for one server entry whose data is a JSON object with name and status. A static
 * selectedCell lets only one cell show the selected background and effect. A click deselects the
 * previous cell, selects this one and pushes the data into ServerList.selectCell through setValue.
 * setData, run on the fixed step after setValue, updates the label and status sprite and compares
 * this cell's data against that selected data.
 */
using UnityEngine;
using AssemblyCSharp;

public class ServerLIstCell : ListCell
{
    /// <summary>
    /// getState indexes this by status plus one, so status -1 reads the first entry and status 0
    /// the second.
    /// </summary>
    string[] states = Lang.getValue("107486").Split(',');
    public UIEventListener.VoidDelegate onChange;
    public static ServerLIstCell selectedCell;
    UISprite imgState;
    UILabel lblServerName;
    UILabel lblState;
    UISprite bg;
    GameObject selectEffect;//服务器被选中的特效

    public string zoneName = "";
    bool isLoad = false; //清空内存时防止图片下载

    public bool hideBg = false;
    public bool showBg0 = false;

    protected override void createChildren()
    {
        UIAtlas ta = Loginregister.atlas;
        bg = UICreate.createUISprite(this.gameObject, "server_default", -80, 0, new UIEventListener.VoidDelegate(onClick), ta);
        bg.gameObject.AddComponent<UIDragPanelContents>();
        bg.SetDimensions(268, 64);

        imgState = UICreate.createUISprite(this.gameObject, "state3", -174, 20, null, ta);
        lblServerName = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblServerName.transform.localPosition = new Vector3(-140, 0);
    }
    public void selected(bool s)
    {
        if (bg == null) return;
        if (s)
        {
            bg.spriteName = "server_select";
            selectedCell = this;

			// The effect is created on the first selection and afterwards only shown or hidden.
			if (selectEffect == null)
                selectEffect = UICreate.createEffect(this.gameObject, UrlManager.ModelPath("GUI_selSev", "effects"), -84, 0).gameObject;
            selectEffect.SetActive(true);
        }
        else
        {
            bg.spriteName = "server_default"; ;
            if (selectEffect != null) selectEffect.SetActive(false);
        }
        bg.MakePixelPerfect();
    }
    void onClick(GameObject g)
    {
        if (selectedCell != null) selectedCell.selected(false);
        selected(true);
        ServerList.selectCell.setValue(data);
		AudioUtil.playBeginClickBtnSound("btn_1");
    }
    protected override void setData(object data)
    {
        if (lblServerName == null) return;
        // Both are typed object, so == compares references: only the very same data object marks
        // this cell selected.
        selected(ServerList.selectCell.data == data);
        lblServerName.text = JsonUtil.getString(data, "name");
        int state = JsonUtil.getInt(data, "status");
        if (onChange != null) onChange(this.gameObject);
        if (imgState == null) return;
        // Status -1 also swaps the background; the status sprite name then becomes state-1.
        if(state == -1) bg.spriteName = "server_disable";
        imgState.spriteName = "state" + state;
        imgState.MakePixelPerfect();
    }

    //外部获取状态名字
    public string getState()
    {
        int state = JsonUtil.getInt(data, "status");
        return states[state+1];
    }
    void OnDestroy()
    {

    }

}
