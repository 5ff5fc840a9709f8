/*
 * Shows the end-of-game reward popup and holds the static state shared by the dragon road panels.
 * The popup is a lazily created singleton. Unity's Start sizes it to 350 by 219, builds the
 * background, title, confirm button and four reward slots, fills the slots from
 * DragonRoadUtil.rewardList and centres the window. The confirm button sends the reward request,
 * reopens the dragon road module and destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DragonRoadResult : Popup
{
		private UISlicedSprite bg;

	private UILabel titlelabel;

	private static DragonRoadResult instance;

	private Button btn;

	private List<LockImage> rewardList;

	private int totalCounts = 5;

	private int currentCount = 0;

	public DragonRoadResult ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		w = 350;
		h = 219;
		initUI();
		OnLaterStart ();
	}

	void initUI ()
	{
		this.name = "DragonRoadResult";
		this.gameObject.transform.localScale = Vector3.one;

		this.bg = NGUITools.AddWidget<UISlicedSprite>(this.gameObject);
		bg.depth = 0;
		bg.pivot = UIWidget.Pivot.TopLeft;
		bg.name = "Background";
		// Uses the first of the three atlases that contains the baseboard sprite; if none does,
		// the atlas is left unset.
		if(MyUISettings.atlas.GetSprite("defaultBaseboard5")!=null)
			bg.atlas = MyUISettings.atlas;
		else if(MyUISettings.atlas2.GetSprite("defaultBaseboard5")!=null)
			bg.atlas = MyUISettings.atlas2;
		else if(MyUISettings.atlas3.GetSprite("defaultBaseboard5")!=null)
			bg.atlas = MyUISettings.atlas3;
		bg.spriteName = "defaultBaseboard5";
		bg.transform.localScale = new Vector3 (1, 1, 1);
		bg.SetDimensions(w,h);
		bg.transform.localPosition=Vector3.zero;


		titlelabel = UICreate.createLabel(this.gameObject, "",25,33,100,30,20);
		titlelabel.name="Titlelabel";
		titlelabel.text = LanUtil.getValue(102729);
		titlelabel.pivot = UIWidget.Pivot.Center;
	titlelabel.depth = 1;
		titlelabel.transform.localPosition = new Vector3(180,-20,0);

		btn = UICreate.createButton(this.gameObject, "button", 0, 0,125,60,24);
		btn.setText(LanUtil.getValue(102730));
		btn.setLocation (182, -178, -10);
		btn.setSize(100,45);
		btn.isClickSound = false;
		btn.setDepth(1);
		btn.onClick = onBtnClick;


		rewardList = new List<LockImage>();
		// Four slots 75 units apart, at x 60, 135, 210 and 285.
		for (int i=0; i<4;i++){

				UISlicedSprite backImage2 = UICreate.createImageGrid(base.gameObject, 60  + i*75,-93);
		backImage2.depth = 4;
					GameObject obj1 = new GameObject();
					LockImage packImage1 = obj1.AddComponent<LockImage>();
					obj1.name = "equipImage";
					obj1.layer = base.gameObject.layer;
					obj1.transform.parent = base.gameObject.transform;
					packImage1.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);

					packImage1.setLocation(60  + i*75,-93, -0.1f);

		packImage1.cellType = 12;
					rewardList.Add(packImage1);

		// Slots start empty; updateUI at the end of initUI fills them.
		packImage1.Value = null;

		packImage1.setPackImageDepth(5);

		}

		updateUI ();

	}

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        // Shifts the window left by half its width and up by half its height so that it sits
        // centred; with w 350 the x offset is -175.
        this.gameObject.transform.localPosition = new Vector3(-w / 2, h / 2, -200.0f);
    }

	public void showWindow (){
		show ();
	}

	private void updateUI ()
	{
		if(DragonRoadUtil.rewardList == null)
			return;
	int count = DragonRoadUtil.rewardList.Count;
		for (int i = 0; i < rewardList.Count; i++) {
				// Rewards beyond the fourth have no slot and are not shown. With 2 rewards, slots
				// 2 and 3 are cleared.
				if (i < count) {
						rewardList [i].Value = DragonRoadUtil.rewardList [i];
				} else {
					rewardList[i].Value = null;
				}
	}
}

	private void onBtnClick (GameObject gameObject)
	{
		AppFacade.getInstance().SendNotification ("sGetWardDragonroad");
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenDragonRoad",2,0,null));
		destroy ();
	}
	public override void destroy ()
	{

		base.destroy ();

	}
	
	public static DragonRoadResult getInstance ()
	{
		// The object is created only on the first request; later calls return the same component.
		if (instance == null) {
			GameObject obj = new GameObject ();
				instance = obj.AddComponent<DragonRoadResult> ();
				obj.name = "DragonRoadResult";
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
		}
		return instance;
	}
}


/// <summary>
/// Static state read and written by the roll panels and the result popup. Every field is global and
/// keeps its value between panels.
/// </summary>
public class DragonRoadUtil
{
	//奖励列表
	public static List<ToolVO> rewardList;

	//当前位置下标
	public static int currentPosIndex;
	//投点消耗
	public static int toutianCost;

	//投点额外消耗金币
	public static int glodCost;
	//英雄当前血量
	public static int petHp;
	//英雄最大血量
	public static int maxPetHp;

	//当前要走的步骤数据
	public static List<DragonVo> currentList;
	//随机步骤数据
	public static List<DragonVo> nextList;
	//客户端自己当前的位置状态
	public static int petIndex;

	public static bool reqNextRoundData;

	public static bool isGameOver = false;

	/// <summary>
	/// Both roll panels set this before a dice request. While it is true, new free rolls and
	/// picked-face confirms are ignored.
	/// </summary>
	public static bool isMoving;

	public static int gameState = 1;

	public static bool isToutian = false;

	public static bool isJumpToNextRound = false;

	public static bool isPass31  = false;

	public static int jumpTargetPosIndex;

	public static int currentRound;

	public static int totalRound;

	/// <summary>
	/// When petHp is 0, a value of -1 or below blocks both roll buttons.
	/// </summary>
	public static int cdTime;

	/// <summary>
	/// When petHp is 0 and this value is positive, a free roll first asks the player to pay this
	/// amount and then sends a cooldown-clearing request.
	/// </summary>
	public static int cdMoney;

	public static int cdHp;

	public static int cdBase;

	public static int cdRate;

	public static bool isUpdateCd = false;
}
