/*
 * Plain data holder for one sound: file name, level, speed, delay, position, maximum distance and
 * path.
 */
namespace AssemblyCSharp{
	public class AudioVo
	{
		public bool isScene = false;
		public int level = 0;
		public string fileName = "";
		public float speed = 1f;
		public float delay_time = 0;
		public bool isBeginScene =false;
		public int px;
		public int py;
		public int maxDistance;
		public string path = "";
	}
}
