/*
 * Shows one offered skill book as an icon, a name and a choose button, and sends a click back to
 * GetSkillWindow.instance with the book's slot index and id. Init must run before SetData, which
 * fills the icon and name from the book id and may load a one-off effect. SetChoose and
 * SetBtnDisable change the button once a pick is made.
 */
using UnityEngine;
using AssemblyCSharp;

public class GetSkillWindowItem : MonoBehaviour {
    /// <summary>
    /// Tool data for the shown book, read by GetSkillWindow to check for books of color 4 or
    /// higher.
    /// </summary>
    public ToolVO toolVO;
    private GameObject effectObj;
    private GetSkillWindowVO myVO;
    private CustomInlayButton btnChoose;
    private Button buyBtn;
    private UILabel lblExp;
    private UILabel lblName;
    private ToolImage thingImage;
    private int posId;
    public void Init()
    {
        thingImage = UICreate.create<ToolImage>(gameObject, 0, 0, 0);
        thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        thingImage.showBind = true;
        thingImage.showItemCount = true;
        thingImage.cellType = BaseCell.UseType.Pack;
        thingImage.setPackImageDepth(5);

        btnChoose = UICreate.createCustomInlayButton(gameObject, "batchAdd", "batchAdd", "click_Mask", "", 0, -78, new UIEventListener.VoidDelegate(OnClickBtn), "mall", false);
        btnChoose.setText("选择", true);
        btnChoose.setSize(75, 35);
        btnChoose.setTextlabelPosition(Vector3.zero);
        btnChoose.setTextlabelColor(Color.white);
        btnChoose.setDepth(5);
        btnChoose.SetBoxSize(new Vector3(75, 35, 1));

        lblName = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30);
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, -51);
        lblName.text = "初级命中";
        lblName.effectStyle = UILabel.Effect.None;
        lblName.depth = 5;
    }
    public void SetData(GetSkillWindowVO vo)
    {
        myVO = vo;
        // Loads the effect asset bundle only when the VO asks for it. The result is attached in
        // loadCompelete.
        if(vo.isEffect)
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_getSb","effects/pet"),loadCompelete, null, null,null,(int)LoadPriorityType.SCENE_OBJECT);
        string id = vo.id;
        toolVO = new ToolVO();
        toolVO=MoreUtil.PackVo(id);
        thingImage.Value = toolVO;
        lblName.text=toolVO.name;
    }


    //载入成功
    private void loadCompelete(LoadParam param)
    {
        // The load finishes asynchronously, so this checks the transform before parenting the new
        // effect under this item at its origin.
        if (transform == null) return;
        effectObj = Instantiate(param.assetbundle.Load("GUI_getSb", typeof(GameObject))) as GameObject;
        effectObj.transform.parent = transform;
        effectObj.transform.localScale = Vector3.one;
        effectObj.transform.eulerAngles = Vector3.zero;
        effectObj.transform.localPosition = new Vector3(0, 0, 0);
    }   
    private void OnClickBtn(GameObject go)
    {
        // Ignores clicks that come before SetData has given this item a VO.
        if (myVO == null) return;
        GetSkillWindow.instance.SetDisableBtn(myVO.index,myVO.id);
    }

    public void SetBtnDisable()
    {
        btnChoose.setEnable(false);
    }

    public void SetChoose()
    {
        // Shrinking the collider to zero stops further clicks while the button keeps its look, and
        // its text changes to the chosen label.
        btnChoose.SetBoxSize(Vector3.zero);
        btnChoose.setText("已选择", false);
    }

    public void showGuide()
    {
        NewBieUtil.ShowGuiding(btnChoose, null, 1, 0.01f);
    }
}
