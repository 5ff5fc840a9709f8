/*
 * Holds one step of a scripted drama as plain data: what to run (exeType, effectCategory, cid,
 * talk_id), who and where (thingId, npcId, point, targetPoint, rotation, scale, dir), timing
 * (delay, actionDelay, destroyDelay, swithDelay) and flow (step, stageId, next). It also defines
 * the string names of the step kinds.
 */
using UnityEngine;

public class DramaExeVO
{
	public int id;
	public string effectCategory;
	public string exeType;
	public string cid;
	public string sound;
	public string talk_id;
	public long thingId;
	public string world;
	/// <summary>
	/// Starts at the origin unless a step sets it; targetPoint, rotation and scale have no
	/// initializer and start as zero vectors.
	/// </summary>
	public Vector3 point = Vector3.zero;
	public Vector2 targetPoint;
	public Vector3 rotation;
	public Vector3 scale;
	/// <summary>
	/// All four delays default to 0, so a step that sets none runs without waiting.
	/// </summary>
	public float delay = 0;
	public float actionDelay = 0;
	public float destroyDelay = 0;
	public float swithDelay = 0;
	/// <summary>
	/// Step numbering starts at 1, and stageId and npcId start at 0.
	/// </summary>
	public int step = 1;
	public int stageId = 0;
	public int swithAction;
	public int action;
	public string txt;
	/// <summary>
	/// moveCamera and next default to true, so a step moves the camera and continues on unless it
	/// turns these off.
	/// </summary>
	public bool moveCamera = true;
	public int dir;
	public bool canMove;
	public bool isShow;
	public int taskId;
	public int state;
	public int npcId = 0;
	public bool next = true;

		/// <summary>
		/// The values differ in case and separator ("black_screen", "showMonster", "DragonBall"),
		/// so anything compared against them must match the exact text.
		/// </summary>
		public const string KILL = "kill";
		public const string KILL2 = "kill2";
		public const string SKILL_LIST = "skillList";
		public const string EFFECT = "effect";
		public const string TALK = "talk";
		public const string BLACK_SCREEN = "black_screen";
		public const string WALK = "walk";
		public const string SERVER_STEP = "server_step";
		public const string ROUTE = "route";
        public const string DIAGRAM = "diagram";
        public const string CAMERA = "camera";
        public const string CHANGE_DIR = "change_dir";
        public const string FALL = "fall";
        public const string ACTION = "action";
        public const string SHOW_UI = "ui";
		public const string SHOW_MONSTER = "showMonster";
		public const string SHOW_MONSTER2 = "showMonster2";
		public const string CHECK_WALK = "checkWalk";
		public const string CHECK_WALK2 = "checkWalk2";
		public const string SHOW_SHUIMU = "showShimu";
		public const string BUBLE_EFFECT = "buble_effect";
		public const string BUBLE_HIDE = "buble_hide";
		public const string DRAGON_BALL = "DragonBall";
		public const string DRAGON_BALL_HIDE = "DragonBallHide";
		public const string DRAGON_HIDE = "DragonHide";
		public const string DRAW_MAP = "drawMap";
		public const string TASK = "task";
		public const string MONSTER_MOVE = "monsterMove";
		public const string EFFECT_MOVE = "effectMove";
		public const string PLAYER_POSITION = "playerPosition";
		public const string SCALE = "scale";
		public const string GENERATE_MONSTER = "generateMonster";
		public const string REMOVE_MONSTER = "removeMonster";
		public const string CHECK_COLLECT = "checkCollect";
		public const string CHECK_TASK = "checkTask";
		public const string CHECK_BLOOD = "checkBlood";
		public const string SEND_SERVER = "sendServer";
		public const string UPDATE_TASK = "updateTask";
		public const string FLY = "fly";
		public const string CLOUD = "cloud";
		public const string CAN_MOVE = "canMove";
		public const string CHECK_CLOUD = "checkCloud";
		public const string LOAD_CLOUD = "loadCloud";
		public const string DRAGON_POPUP = "dragonPopup";
		public const string INIT_FALL_POSITION = "initFallPosition";
		public const string INTO_SCENE_EFFECT = "intoSceneEffect";
		public const string MASK = "mask";
		public const string SKILL = "skill";
		public const string PRODUCE = "produce";
        public const string SPEAK_POP = "speakPop";
        public const string ADD_USER = "addUser";
		public const string NEWBIE_GUIDE = "newbieGuide";
		public const string SHOW_SKIP = "showSkip";
		public const string GUIDE_BATTLE_MODEL = "guideBattleModel";
		public const string GUIDE_USE_TOOL = "guideUseTool";
		public const string GUIDE_SKILL = "guideSkill";
		public const string PICK_UP = "pickup";
		public const string MOVE_TO_FIGHT = "moveToFight";
		public const string SELECT = "select";
}
