/*
 * Builds the trial task chooser with three cells named cell1 to cell3, registers its mediator and
 * asks for "sTrialTaskInfo". The reply arrives through the mediator in setData, which fills the
 * cells and counts leftTimes for the fast-all price.
 */
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class ChooseTaskWindow : Window
{	
	private UILabel lblLeft;
	private UILabel lblDesc;
	public Button btnFast;	
	private ChooseTaskMediator mediator;
	private int leftTimes;
	protected override void OnStart ()
	{	
		updateReaderQ(3400);
		mediator = new ChooseTaskMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		InitUI();
	}
	
	private void InitUI()
	{
		setSize(974,535);
		UICreate.createUISprite(content,"defaultBaseboard2",499,-277).SetDimensions(935,467);
		lblLeft = UICreate.createNormalLabel(content,"",320,-48,500,50,20);
		lblLeft.text = string.Format(LanUtil.getValue(110373),1,5);//--3/5
		lblDesc = UICreate.createNormalLabel(content,"",44,-426,800,100,20);
		lblDesc.text = LanUtil.getValue(110374);//--只有在VIP用户和已开通贵族中使用
		btnFast = UICreate.createButton(content,"一键完成高级试炼",843,-465,220,60,24);
		btnFast.onClick = onFast;
		// setData finds the cells by these names through "cell"+(i+1), so task_list must hold at
		// most three entries.
		ChooseTaskCell cell = UICreate.create<ChooseTaskCell>(content,498+ -312,300+ -547);cell.name = "cell1";
		cell = UICreate.create<ChooseTaskCell>(content,498+ -0,300+ -547);cell.name = "cell2";
		cell = UICreate.create<ChooseTaskCell>(content,810+ -0,300+ -547);cell.name = "cell3";
		AppFacade.getInstance().SendNotification("sTrialTaskInfo");
	}
	
	public void setData(Proto51400347 data){
		lblLeft.text = string.Format(LanUtil.getValue(110375),data.left_times);//--是否可完成
		btnFast.enable = data.left_times > 0;
		leftTimes = data.left_times;
		for(int i = 0;i < data.task_list.Count;i++)
		{
			Transform trans = content.transform.FindChild("cell"+(i+1));
			trans.gameObject.SetActive(true);
			trans.GetComponent<ChooseTaskCell>().setValue(data.task_list[i]);
			trans.GetComponent<ChooseTaskCell>().setEnable(data.left_times > 0);
			// leftTimes drops for each of the first two tasks whose status is not 2, and for a
			// third task in status 4. With left_times 5 and statuses 3, 2, 4, the result is 3, so
			// onFast asks for 30.
			if(i < 2)
			{
				if(data.task_list[i].status != 2) leftTimes --;
			}
			else
			{
				if(data.task_list[i].status == 4) leftTimes --;
			}
		}
	}
	
	private void onFast(GameObject g){ //--一键完成
		MyAlert.cancelEnable = true;
		MyAlert.getInstance().showWindow(string.Format("您确定花费{0}元宝\n一键完成高级试炼吗？",leftTimes * 10),onConfirm);
	}
	
	private void onConfirm()
	{
		AppFacade.getInstance().SendNotification("sTrialFinishAll");//--一键完成
	}
	
	public override void destroy(){
		base.destroy();
		// The literal must equal ChooseTaskMediator.NAME, or the mediator stays registered.
		AppFacade.getInstance().RemoveMediator("ChooseTaskMediator");
	}
}
