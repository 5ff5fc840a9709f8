/*
 * Sends fund requests over the default connection and turns the responses into notifications. Buy
 * and award responses both send S_FundInformation so that the state is fetched again. The
 * information response rebuilds FundUtil.voList, recounts the claimable awards, updates the icon
 * effect and then announces R_FundInformation.
 */
using UnityEngine;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;



public class FundProxy : Proxy
{
	public new static string NAME = "FundProxy";
	
	private IConnection connection;
	
	public FundProxy() : base(NAME)
	{
		connection = ConnectionManager.getConnection("default");

		MsgUtil.addEventListener ("51400004", RBuyFund);
		MsgUtil.addEventListener ("51400005", RGetFundAward);
		MsgUtil.addEventListener ("51400006", RGetFundInfo);
	}

	// 请求购买
	public void SBuyFund(int type)
	{
		Proto11400004 req = new Proto11400004 ();
		req.type = type;
		connection.sendMsg<Proto11400004> (req);
	}
	
	private void RBuyFund(object obj)
	{
		AppFacade.getInstance().SendNotification("S_FundInformation");
	}

	// 请求领取
	public void SGetFundAward(int type)
	{
		Proto11400005 req = new Proto11400005();
		req.type = type;
		connection.sendMsg<Proto11400005> (req);
	}
	private void RGetFundAward(object obj)
	{
		AppFacade.getInstance().SendNotification("L_FundShowIconEffect", false);
		AppFacade.getInstance().SendNotification("S_FundInformation");	
	}
	
	// 请求信息
	public void SGetFundInfo()
	{
		BaseCmd req = new BaseCmd (11400006);
		connection.sendMsg<BaseCmd> (req);
	}
	private void RGetFundInfo(object obj)
	{
		// A non-zero error code drops the response, and the list and views keep their previous
		// state.
		if(((ByteCode)obj).getErrorCode()==0)
		{
			Proto51400006 rsp = MsgUtil.unSerialize(((ByteCode)obj).getBody(),typeof(Proto51400006)) as Proto51400006;

			FundUtil.voList.Clear();
			// The response holds parallel per-card arrays indexed by position in state_set, while
			// the recharge total is a single value given to every VO.
			int count = rsp.state_set.Count;
			for (int i = 0; i < count; i++)
			{
				FundInfoVO vo = new FundInfoVO();
				vo.buttonState = rsp.state_set[i];
				vo.leftTimes = rsp.left_times_set[i];
				vo.price = rsp.price_set[i];
				vo.recharge = rsp.total_recharge;
				FundUtil.voList.Add(vo);
			}

			FundUtil.UpdateGetAwardTimes();
			// For example, states [1, 2] give one claimable award, so the effect is turned on.
			AppFacade.getInstance().SendNotification("L_FundShowIconEffect", (FundUtil.getAwardTimes > 0));
			AppFacade.getInstance().SendNotification("R_FundInformation");
		}
	}
}
