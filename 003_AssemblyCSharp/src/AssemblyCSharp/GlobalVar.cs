using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Shared state of the game world: set by the objects that own it (GameWorld, RolePlayer,
	/// FightControl, ...) and read everywhere. The screen sizes are in UI units: pixels divided by
	/// scaleRatio, the UI root's scale set by the login panels.
	/// </summary>
	public class GlobalVar
	{
		public static GameWorld gameWorld;
		public static MainPanel mainPanel;
		public static MapDraw map;
		public static RolePlayer player;
		public static FightControl fight;
		public static CoolDownManager coolManager;
		public static ToolLockManager toolLockManager;
		public static ThingContainer thingContainer;
		public static FullscreenEffect fullscreenEffect;
		public static BoxCollider mapClickCollider;

		public static ArrayList playerWalkingPath;
		public static ArrayList allPlayerWalkingPath;
		public static bool canPetMove;

		public static bool hooking;
		public static bool isDramaing;
		public static bool isJumping;
		public static bool isMovingCam;

		/// <summary>
		/// Server clock in seconds: server_tick is the last synchronised value, cur_tick counts on
		/// from it once a second (TimeManager).
		/// </summary>
		public static int server_tick;
		public static int cur_tick;

		/// <summary>
		/// Measured frame rate (FpsPanel); below LESS_FPS optional effects are skipped.
		/// </summary>
		public static int fps = FrameTimer.DEFAULT_FRAME_RATE;
		public static int LESS_FPS = 20;

		public static float scaleRatio = 1f;

		public static float fullScreenWidth
		{
			get { return Screen.width / scaleRatio; }
		}

		public static float fullScreenHeight
		{
			get { return Screen.height / scaleRatio; }
		}

		/// <summary>
		/// Scale of a 1136x640 full-screen window so that it fits the screen.
		/// </summary>
		public static float fullScreenWinScale
		{
			get { return MainWinUtil.calWinScale(1136, 640, true, fullScreenWidth, fullScreenHeight); }
		}

		/// <summary>
		/// Scale of a standard 974x535 window, leaving the screen border free.
		/// </summary>
		public static float winScale
		{
			get { return MainWinUtil.calWinScale(974, 535, false, fullScreenWidth, fullScreenHeight); }
		}
	}
}
