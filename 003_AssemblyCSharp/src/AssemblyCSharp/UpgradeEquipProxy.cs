/*
 * Sends equipment upgrade, exchange-upgrade and refine requests over the default connection, and
 * handles the server replies whose listeners the constructor registers. Each send method reads a
 * Hashtable body, fills a proto message and sends it. Each reply handler unpacks the ByteCode body
 * only when the error code is 0. An upgrade reply that reports missing copper is stored in
 * PackUtil.OperData, and after an optional confirmation popup the request is resent through
 * sendRefrectMsg with forced buying. Exchange-upgrade and refine replies show an alert with the
 * item name and then send a notification.
 */
using System;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
	public class UpgradeEquipProxy : Proxy
	{
		public static string NAME = "UpgradeEquipProxy";
		private IConnection con;
		
		public UpgradeEquipProxy() : base( NAME)
		{
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("51400602", rUpgradeEquip);
			MsgUtil.addEventListener("51400603", rExUpgradeEquip);
			MsgUtil.addEventListener("51400614", rRefineEquip);
		}
		
		public void sGetUpgradeEquipInfo(object data)
		{

		}
		
		private void rGetUpgradeEquipInfo(object evt)
		{
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto51400602 vo = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400602)) as Proto51400602;
				
				SendNotification("rGetUpgradeEquipInfo");
			}
		}
		
		public void sUpgradeEquip(object data)
		{
			// Expected keys are id as a string, then packType and index as boxed ints; a missing
			// key or a different type throws on the parse or the cast.
			Hashtable htData=data as Hashtable;
			Proto11400602 protoData=new Proto11400602();
			
			protoData.item_id=int.Parse(htData["id"] as string);
			protoData.pkg_type=(int)htData["packType"];
			protoData.pkg_index=(int)htData["index"];
			// autoBuy arrives as a boxed int, including on a retry built by sendRefrectMsg.
			protoData.is_force_buy=(int)htData["autoBuy"];
			
			con.sendMsg<Proto11400602>(protoData);
		}
		
		private void rUpgradeEquip(object evt)
		{
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto51400602 vo = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400602)) as Proto51400602;
				
				int aim_item_id = vo.aim_item_id;
				
				int _copper = vo.lack_copper;
				int _bCopper = vo.lack_bind_copper;
				// Both shortfalls at zero means the upgrade went through, so the result goes
				// straight to the mediator.
				if (_copper == 0 && _bCopper == 0)
				{
					SendNotification("rUpgradeEquip", aim_item_id);
				}
				else
				{
					PackUtil.OperData = vo;
					
					// Gold needed is bound copper over 100 plus copper over 10, rounded up, using
					// double division. For example, bound 150 and copper 0 gives 1.5 and so 2;
					// bound 250 and copper 35 gives 2.5 + 3.5, which is 6.
					int _goldNum = (int)System.Math.Ceiling((double)_bCopper / 100 + (double)_copper / 10);
					// The rate shown in the message is 100 when only bound copper is short and 10
					// otherwise, and the currency text is chosen by the same test.
					int _bankGold = _copper == 0 ? 100 : 10;
					String _bankInfo = _copper == 0 ? LanUtil.getValue(101224) : LanUtil.getValue(101225);
					String _info = string.Format(LanUtil.getValue(101226), _goldNum, _goldNum * _bankGold + _bankInfo);
					
					bool _isTips = true;
					// The popup appears when the key has no stored entry or its stored value is
					// false. A stored true skips the popup and resends right away.
					if (!NoMoreTipsWindow.tipsDic2.TryGetValue("pack_copper_not_enough", out _isTips) || !_isTips)
					{
						NoMoreTipsWindow.boxShow = true;
						NoMoreTipsWindow.showPopup("pack_copper_not_enough", _info, sendRefrectMsg, null, LanUtil.getValue(100205), LanUtil.getValue(110475));
					}
					else
					{
						sendRefrectMsg();
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the upgrade request from the reply held in PackUtil.OperData. The id is written
		/// back as a string so that int.Parse in sUpgradeEquip accepts it, and autoBuy is set to 1
		/// to force buying. If nothing is stored, it does nothing.
		/// </summary>
		public void sendRefrectMsg()
		{
			if (PackUtil.OperData != null)
			{
				Hashtable data = new Hashtable();
				Proto51400602 vo = PackUtil.OperData as Proto51400602;
				
				data["id"] = vo.item_id.ToString();
				data["packType"] = vo.pkg_type;
				data["index"] = vo.pkg_index;
				data["autoBuy"] = 1;
				
				PackUtil.useGold = 1;
				
				sUpgradeEquip(data);
			}
		}
		
		public void sExUpgradeEquip(object data)
		{
			Hashtable htData = data as Hashtable;
			Proto11400603 protoData=new Proto11400603();
			
			protoData.martial_id = int.Parse(htData["id"] as string);
			protoData.pkg_type = (int)htData["packType"];
			protoData.pkg_index = (int)htData["index"];
			
			con.sendMsg<Proto11400603>(protoData);
		}
		
		private void rExUpgradeEquip(object evt)
		{
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto51400603 vo = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400603)) as Proto51400603;
				
				int id = vo.aim_item_id;
				EquipVO _voE = MoreUtil.PackVo(id.ToString()) as EquipVO;
				OperateAlert.getInstance().show(LanUtil.getValue("100520") + _voE.name);
				SendNotification("rExUpgradeEquip");
			}
			else
			{
				// A failed exchange-upgrade clears the shared upgrade flag; the success path
				// leaves it unchanged.
				UpgradeEquipUtil.isUpgrade = false;
			}
		}
		
		public void sRefineEquip(object data)
		{
			Hashtable htData = data as Hashtable;
			Proto11400614 proto = new Proto11400614();
			
			// Only the index key is read for a refine request.
			proto.index = (int)htData["index"];
			
			con.sendMsg<Proto11400614>(proto);
		}
		
		//洗练装备
		public void rRefineEquip(object evt)
		{
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto51400614 vo = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400614)) as Proto51400614;
				
				EquipVO equip = MoreUtil.PackVo(vo.item_id.ToString()) as EquipVO;
				OperateAlert.getInstance().show(LanUtil.getValue("100567") + equip.name);
				
				AppFacade.getInstance().SendNotification("R_REFINE_EQUIP", vo.item_id);
			}
		}
	}
}
