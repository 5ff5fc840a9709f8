/*
 * Sends marriage-keepsake requests over the "default" connection and turns server replies into
 * notifications. The constructor registers both reply listeners, so replies are handled once an
 * instance exists. A reply with a nonzero error code is dropped without any notification. A
 * successful divorce reply also reopens the marriage menu and resets the married flag and keepsake
 * id held in MarryUtil.
 */
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
    class MarriageKeepsakeProxy : Proxy
    {
        public static string NAME = "MarriageKeepsakeProxy";

        IConnection con;

        public MarriageKeepsakeProxy()
            : base(NAME)
        {
            con = ConnectionManager.getConnection("default");

			MsgUtil.addEventListener("50101407", rJieYuanInfo);
            MsgUtil.addEventListener("50101404", onDivorce);
        }

		private void rJieYuanInfo(object msg)
		{
			if (((ByteCode)msg).getErrorCode() == 0)
			{
				Proto50101407 info = MsgUtil.unSerialize(((ByteCode)msg).getBody(), typeof(Proto50101407)) as Proto50101407;
				AppFacade.getInstance().SendNotification("rJieYuanInfo", info);
			}
		}

        private void onDivorce(object msg)
        {
            if (((ByteCode)msg).getErrorCode() == 0)
            {
                this.SendNotification("menuOpen", new ModuleParam("marriage", -1, 2));
                MarryUtil.isMarried = false;
                MarryUtil.keepsakeId = 0;
            }
        }

		public void sJieYuanInfo()
		{
			BaseCmd cmd = new BaseCmd(10101407);
			con.sendMsg(cmd);
		}

        public void sDivorce()
        {
            BaseCmd cmd = new BaseCmd(10101404);
            con.sendMsg(cmd);
        }

        public void sUpgradeKeepsake()
        {
            BaseCmd cmd = new BaseCmd(10101405);
            con.sendMsg(cmd);
        }

        public void sMendMarry(int type)
        {
            // Unlike the other send methods, this request carries a payload: the type chosen by
            // the caller.
            Proto10101403 cmd = new Proto10101403();
            cmd.type = type;
            con.sendMsg(cmd);
        }
    }
}
