/*
 * Shows one purchasable fusion item: an icon with owned against required count, an experience
 * label, and a button that sends "sFuseBuy" for one unit. Init must run before SetData, and
 * SetData before any click.
 */
using UnityEngine;
using AssemblyCSharp;

public class PetFuseAddItem : MonoBehaviour {
	
	private ToolImage thingImage;
	private ToolVO toolVO;
	private UILabel lblExp;
	private FuseItemVO myVO;
	private CustomInlayButton btnChoose;
	
	
	public void Init()
	{
		thingImage = UICreate.create<ToolImage>(this.gameObject, 0, 0, 0);
		thingImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
		thingImage.showBind = true;
		thingImage.showItemCount = false;
		thingImage.cellType = 12;
		thingImage.setPackImageDepth(5);
		btnChoose = UICreate.createCustomInlayButton(this.gameObject, "batchAdd", "batchAdd", "click_Mask",
		                                              "", 0, -91, OnClickBtn,"mall",false);
		
		btnChoose.setText(LanUtil.getValue(110804), true);
		btnChoose.setSize(90, 35);
		btnChoose.setTextlabelPosition(Vector3.zero);
		btnChoose.setTextlabelColor(Color.white);
		btnChoose.setDepth(3);
		
		lblExp = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
		
		lblExp.pivot = UIWidget.Pivot.Center;
		lblExp.transform.localPosition = new Vector3(0, -57);
		lblExp.depth = 3;
		lblExp.effectStyle = UILabel.Effect.None;
	}
	
	
	private void OnClickBtn(GameObject go)
	{

        // When none is owned, a confirmation with price and name appears, unless the no-more-tips
        // entry stored for this posID is true. If the item is already owned, the buy is sent
        // without asking.
        if (PackListUtil.getInstance().getDragInfoVO(myVO.id).counts == 0){
			bool tempBool=true;
			NoMoreTipsWindow.boxShow = true;
			if(NoMoreTipsWindow.tipsDic2.TryGetValue(myVO.posID.ToString(),out tempBool)
			   &&tempBool){
				SendToServer();
				return;
			}
			

			NoMoreTipsWindow.showPopup(myVO.posID.ToString(),string.Format(LanUtil.getValue(110805),myVO.price,toolVO.name),SendToServer, null, LanUtil.getValue(100205));
		} else {
			SendToServer();
		}

	}
	
	
	private void SendToServer()
	{
		// Always requests one unit, for pet petId at slot type posID.
		Proto.Proto11400522 vo = new Proto.Proto11400522();
		vo.amount = 1;
		vo.beast=myVO.petId;
		vo.type = myVO.posID;
		AppFacade.getInstance().SendNotification("sFuseBuy", vo);
	}
	

	public void SetData(FuseItemVO vo)
	{
		myVO = vo;
		ToolVO temp = PackListUtil.getInstance().getVoInBag(vo.id);
		
		toolVO = new ToolVO();
		toolVO = MoreUtil.PackVo(vo.id);
		thingImage.Value = toolVO;
		// The bag copy supplies the owned count, which is shown against vo.count.
		thingImage.SetNeedCount(temp.counts, vo.count);
		
		lblExp.text = string.Format(LanUtil.getValue(110806), vo.exp);
	}
	
}


/// <summary>
/// Plain data for one buyable fusion entry, as read by PetFuseAddItem.
/// </summary>
public class FuseItemVO{

	public int posID;
	public string id;
	public int bind;
	public long petId;
	public int count;
	public string exp;
	public int price;

}
