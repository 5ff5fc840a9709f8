/*
 * Notice icon: getInstance creates the window on demand, and Start builds one icon button centred
 * on the virtual screen. Clicking the icon opens the fashionauto module and destroys this
 * component.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
namespace AssemblyCSharp
{
	public class NoticeWindow : Window
	{
		private static NoticeWindow instance;
		private CustomButton btnNoticeIcon;


		public void Start ()
		{
			Style.init ();

			this.gameObject.transform.localScale = Vector3.one;
			this.gameObject.name = "noticewindow";
			initUI ();			
		}
		private void initUI ()
		{           
       
			// The null check keeps a repeated initUI from creating a second icon.
			if (btnNoticeIcon == null) {
				btnNoticeIcon=MainWinUtil.getIcon(this.gameObject,"notice","icon_peace.png","icon_peace_click.png", "", 50, 50, 0, 0);
				btnNoticeIcon.setLocation(MapConfig.V_width / 2,MapConfig.V_height/2, -1);
				btnNoticeIcon.gameObject.SetActive(true);
				btnNoticeIcon.onClick = showNoticeTips;

			}
		}

		private void showNoticeTips (GameObject btn)
		{  
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("fashionauto", 0, 0));
			// Once destroyed, instance compares equal to null, so the next getInstance creates a
			// new window.
			Destroy(this);
		}

		public static NoticeWindow getInstance ()
		{
			if (instance == null) {
				// Attached to its own GameObject so that Start runs and builds the icon.
				instance = new GameObject ("noticewindow").AddComponent<NoticeWindow> ();

			}
			return instance;
		}
	}
}
