/*
 * Shows a floating combat number. It has a label sprite for the hit type, a sign sprite for plus
 * or minus and a number sprite with the digits. Start builds the three parts. If alert is called
 * before that, it saves num and type and Start replays them. alert resets the layout and picks
 * sprites from TextTweenDefine tables indexed by type. firstMoveEnd then tweens the object forward
 * in local space.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections;

public class FightNumberEffect : MonoBehaviour
{
    public const int NUM_WIDTH = 22;
    public const int SPRITE_DEPTH = 100;
	private Vector3 localPos = new Vector3(-60f,0f,-200f);
    private Vector3 localPos2 = new Vector3(21f, 0f, -200f);
	private UISprite typeSprite;
	private UISprite flagSprite;
	private NumberSprite imgNum;
	private int numW = 24;
	private int numH = 32;
	/// <summary>
	/// alert reads isCreate to decide whether the sprites exist yet or the call must be deferred.
	/// </summary>
	private bool isCreate = false;
	private bool _needAlert = false;
	private int num;
	private bool isAdd;
	private bool notZero;
	private int type;
	private Hashtable tabArgs;
	
	
	void Start()
	{
		typeSprite = UICreate.createUISprite(gameObject, "baoji", -60f, 0f);
        typeSprite.depth = SPRITE_DEPTH;
		UIAtlas atlas = MyUISettings.number;

        flagSprite = UICreate.createUISprite(gameObject, "r+", 0f, 0f, null, atlas);
		flagSprite.transform.localPosition = new Vector3 (0f, 0f, -200f);
        flagSprite.depth = SPRITE_DEPTH;
       	
		imgNum = UICreate.create<NumberSprite>( gameObject , 0f , 0f, 0f );
		imgNum.numWidth = NUM_WIDTH;
		imgNum.transform.rotation = Direction2D.TITLE_RATATION;
		imgNum.SetDepth (SPRITE_DEPTH);
		
		isCreate = true;
		
		if (_needAlert) {
			alert (num, type);
			_needAlert=false;
		}
	}
	
	public void alert(int num, int type , string sprintName = null)
	{
        if (!isCreate)
        {
            this.num = num;
            this.type = type;
            _needAlert = true;
        } else {
            gameObject.SetActive(true);

            //初始化状态
            typeSprite.gameObject.SetActive(false);
            typeSprite.transform.localPosition = localPos;
            imgNum.transform.localPosition = localPos2;

            isAdd = num > 0;
            notZero = num != 0;

            int wid = num.ToString().Length * NUM_WIDTH;

            switch (type)
            {
                case 2:
                    typeSprite.spriteName = "baoji";
                    typeSprite.gameObject.SetActive(true);
                    break;
                case 3:
                    typeSprite.spriteName = "shanbi";
                    typeSprite.gameObject.SetActive(true);
                    break;
                case 7:
                    typeSprite.spriteName = "xingyun";
                    typeSprite.gameObject.SetActive(true);
                    // Type 7 also moves its label to (-85, -10, 0).
                    typeSprite.transform.localPosition = new Vector3(-85f, -10f, 0f);
                    break;
                default:
                    if (sprintName != null) typeSprite.spriteName = sprintName;
                    break;
            }
            // Type 2 uses 23-pixel digit spacing; all other types use NUM_WIDTH (22).
            if (type == 2)
            {
                imgNum.SetSize(0, 0);
                imgNum.numWidth = 23;
            }
            else
            {
                imgNum.SetSize(0, 0);
                imgNum.numWidth = NUM_WIDTH;
            }

            if (num > 0)//方向加减
                flagSprite.spriteName = TextTweenDefine.spriteAdd[type];
            else if (num < 0)
                flagSprite.spriteName = TextTweenDefine.spriteMinus[type];

            flagSprite.MakePixelPerfect();
            typeSprite.MakePixelPerfect();


            // For zero, the sign and digits are hidden, and the sign sprite name from earlier is
            // kept.
            flagSprite.gameObject.SetActive(notZero);
            imgNum.gameObject.SetActive(notZero);

            //调整Prefix 显示出#
            imgNum.prefix = TextTweenDefine.spriteType[type] + "";
            // Only the absolute value is drawn, because the sign sprite shows the direction: -150
            // shows the minus sprite and the digits 150.
            imgNum.setNum(DataUtils.absInt(num));
        }
	}
	
	public void setAlpha(float a)
	{
	}
	
	public void firstMoveEnd()
	{
		if(gameObject != null)
		{
			iTween.MoveTo(gameObject,getArgs());
		}
	}

	private Hashtable getArgs()
	{
		// The tween arguments are built once and reused: 0.5 seconds, easeOutCirc, to local
		// position (0, 0, 110).
		if(tabArgs == null)
		{
			tabArgs = new Hashtable();
			tabArgs.Add ("time",0.5f);
			tabArgs.Add ("easeType", iTween.EaseType.easeOutCirc);
			tabArgs.Add ("islocal",true);
			tabArgs.Add ("position", new Vector3(0f,0f, 110f));
		}
		return tabArgs;
	}
    /**
     *  归还到对象池,
     * */
    public void returnPool()
    {
        // The bool cast uses Unity's object check, so an imgNum that was destroyed is skipped too.
        if ((bool)imgNum)
        {            
            imgNum.returnPool();
        }
    }
}
