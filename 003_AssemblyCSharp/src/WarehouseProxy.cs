/*
 * Sends warehouse requests to the server over the "default" connection and handles the replies,
 * which the constructor registers by message id. The send methods build a command from the request
 * id. The put-in, enable and take-out requests also copy an int slot index from the body. Every
 * reply handler casts its event to ByteCode and returns early when the error code is non-zero. On
 * success, the info and sort replies become PureMVC notifications, and the enable reply shows an
 * alert.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;
public class WarehouseProxy : Proxy
{
		public static string NAME = "WarehouseProxy";
		IConnection con;
		public WarehouseProxy () : base(NAME)
		{
				con = ConnectionManager.getConnection ("default");

				MsgUtil.addEventListener ("51402901", rWarehouseInfo);
				MsgUtil.addEventListener ("51402902", rPutInWarehouse);
				MsgUtil.addEventListener ("51402903", rSortWarehouse);
				MsgUtil.addEventListener ("51402905", rEnableWarehouse);
				MsgUtil.addEventListener ("51402906", rTakeOutWarehouse);
		}
		//请求仓库信息
		public void sWarehouseInfo ()
		{
				BaseCmd cmd = new BaseCmd (11402901);
				con.sendMsg (cmd);
		}

		//发送存入仓库
		public void sPutInWarehouse (object body)
		{
				Proto11402902 cmd = new Proto11402902 ();
				// The body must be a boxed int: unboxing throws InvalidCastException for any other
				// type and NullReferenceException for null.
				cmd.index = (int)body;
				con.sendMsg (cmd);
		}


		//发送整理仓库
		public void sSortWarehouse (object body)
		{
				BaseCmd cmd = new BaseCmd (11402903);
				con.sendMsg (cmd);
		}

		public void sEnableWarehouse (object body)
		{
				Proto11402905 cmd = new Proto11402905 ();
				cmd.index = (int)body;
				con.sendMsg (cmd);
		}


		//发送取出仓库
		public void sTakeOutWarehouse (object body)
		{
				Proto11402906 cmd = new Proto11402906 ();
                cmd.index=(int)body;
				con.sendMsg (cmd);
		}

		//获得仓库信息返回 
		public void rWarehouseInfo (System.Object evt)
		{
                
				if (((ByteCode)evt).getErrorCode () != 0)
						return;

				// The `as` cast leaves pack null if deserialization returns another type, and the
				// notification still goes out with that null body.
				Proto51402901 pack = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51402901)) as Proto51402901;
				SendNotification ("rWarehouseInfo", pack);
		}
        
		//放入仓库返回 
		private void rPutInWarehouse (System.Object evt)
		{
				if (((ByteCode)evt).getErrorCode () != 0) {
						return;
                    
				}
		}


		//整理仓库返回 
		private void rSortWarehouse (System.Object evt)
		{
				if (((ByteCode)evt).getErrorCode () != 0)
						return;
                SendNotification("rSortWarehouse");
		}

        //仓库提示
        private void rEnableWarehouse(System.Object evt)
        {
            if (((ByteCode)evt).getErrorCode() != 0)
                return;
            Proto51402905 a = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402905)) as Proto51402905;

            // The number shown is vip_type minus 99, and 102 picks text 110471 over 110472; for
            // example, vip_type 102 yields 3 with text 110471, while 101 yields 2 with text
            // 110472.
            OperateAlert.getInstance().show(LanUtil.getValue(string.Format(LanUtil.getValue(110470), (a.vip_type - 99) ,a.vip_type==102?LanUtil.getValue(110471):LanUtil.getValue(110472))));

        }

		//取出仓库返回 
		private void rTakeOutWarehouse (System.Object evt)
		{
				if (((ByteCode)evt).getErrorCode () != 0) {
						return;
				}
		}
}
