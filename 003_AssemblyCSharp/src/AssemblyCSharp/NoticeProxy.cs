/*
 * On construction, registers for message id 81400602 and answers it by opening the noticewindow
 * module; noticeIconOpen creates the NoticeWindow icon or reuses the existing one.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp
{ 
	public class NoticeProxy:Proxy
	{
        public static string NAME = "NoticeProxy";

        private IConnection con;
		public NoticeProxy ()
			: base (NAME)
		{
            con = ConnectionManager.getConnection("default");
				MsgUtil.addEventListener ("81400602", new MsgUtil.funcDelegate (rUpdateFashionTime));
		}

        //接收更新时装时间 
        public void rUpdateFashionTime(object bc)
        {
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("noticewindow", 0, 0));
        }

		public void noticeIconOpen (object bc)
		{
			NoticeWindow.getInstance ();
		}
	}
	
	
	


}
