/*
 * Virtual on-screen joystick. Pressing the collider on the base sprite latches a touch. While it
 * is held, each Update moves the knob to the finger (anchoring the base there on the first frame),
 * clamps it to a circle and publishes the offset in the static position, about 1 at the edge, with
 * small components zeroed by deadZone. Release resets the sprites, clears isLocation and may
 * resume auto-hooking or stop a stale walk.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using System.Runtime.CompilerServices;

/// <summary>
/// 摇杆代码
/// </summary>
public class Joystick : MonoBehaviour
{
    /// <summary>
    /// The joystick object sits at (100, 100); Update subtracts this from the pointer so
    /// coordinates become local to it.
    /// </summary>
    private const float OFFSET_P = 100f; //偏移量

    public static Joystick instance;

    /// <summary>
    /// Added to the base's onPress listener in Start, so it must be set before Start runs; a later
    /// assignment is not picked up.
    /// </summary>
    public UIEventListener.BoolDelegate onClick;

    /// <summary>
    /// 摇杆死区
    /// </summary>
    public Vector2 deadZone = Vector2.zero;

    public bool normalize = false;

    /// <summary>
    /// 移动的半径
    /// </summary>
    public int radius = 100;

    /// <summary>
    /// 主角移动的弧度
    /// </summary>
    private int halfTouchArea = 95;

    /// <summary>
    /// Knob offset from the anchor divided by halfTouchArea; zero after release.
    /// </summary>
    public static Vector2 position;

    //摇杆
    public UISprite gui;

    //背景
    public UISprite bg;


    /// <summary>
    /// Degrees subtracted from the base sprite's rotation in RotateBg.
    /// </summary>
    public float offset = 52;

    //个人手机屏幕系数
    private float scale;

    /// <summary>
    /// 起点方向向量坐标
    /// </summary>
    private Vector3 BeginPoint;

    /// <summary>
    /// 终点方向向量坐标
    /// </summary>
    private Vector3 EndPoint;

    /// <summary>
    /// 起点移动向量的坐标
    /// </summary>
    private Vector3 PassBeginPoint;

    /// <summary>
    /// 开始到底部的方向向量
    /// </summary>
    private Vector3 StartVector;

    /// <summary>
    /// 终点方向向量
    /// </summary>
    private Vector3 EndVector;

    /// <summary>
    /// The rotated base that carries the input collider, separate from bg, the sprite shown at the
    /// anchor while pressed.
    /// </summary>
    private UISprite Bg;

    private BoxCollider box;

    private Transform bgTrans;

    private Transform guiTrans;

    private UIEffect newbieEffect;

    /// <summary>
    /// Touch id that began in the frame OnPress last ran; if several began together, the last one
    /// wins.
    /// </summary>
    private int fingerId = 0;

    /// <summary>
    /// True between press and release; Update does nothing while false.
    /// </summary>
    private bool shouldLatchFinger = false;

    private Vector2 mousePosition = Vector2.zero;
    private Vector2 pointVec2 = Vector2.zero;

    private void Start()
    {
        // The screen scale is read once here; the collider size and Update's pixel-to-UI
        // conversion both use it.
        scale = GlobalVar.scaleRatio;
        gameObject.name = "joystick";
        UIPanel panel = gameObject.AddComponent<UIPanel>();
        panel.depth = 1;
        transform.localPosition = new Vector3(OFFSET_P, OFFSET_P, 0);

        gui = UICreate.createUISprite(gameObject, "joystick_touch", 70, 20);
        gui.gameObject.name = "joystick_touch";

        bg = UICreate.createUISprite(gameObject, "joystick_dead");
        bg.gameObject.SetActive(false);

        Bg = UICreate.createUISprite(gameObject, "joystick_bg", 75, 25);

        Bg.MakePixelPerfect();

        box = Bg.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(250 * scale, 250 * scale, 1);
        UIEventListener listener = UIEventListener.Get(Bg.gameObject);
        listener.onPress += this.OnPress;
        listener.onPress += onClick;

        instance = this;
    }

    public static Joystick getInstance()
    {
        if (instance == null)
        {
            instance = new Joystick();
        }
        return instance;
    }

    private void ResetJoystick()
    {
        if (gui != null)
        {
            position = Vector2.zero;
            gui.transform.localPosition = new Vector3(70f, 20f, 0);
            Bg.transform.localPosition = new Vector3(75f, 25f, 0);
            Bg.transform.localEulerAngles = Vector3.zero;
            bg.transform.localPosition = Vector3.zero;
            bg.gameObject.SetActive(false);
        }
        // Cleared so the next press re-anchors the stick at the new touch point.
        isLocation = false;
        if (AssemblyCSharp.GlobalVar.hooking)
        {
            // While auto-hooking is on, releasing the stick schedules HookControl to resume on the
            // default timer.
            FrameTimerManager.getTimer("default").add(3, 1, AssemblyCSharp.HookControl.Instance.Resume, null);
        }
        // A player still in the walk state after movement has ended is stopped, so releasing never
        // leaves it walking in place.
        if (!GlobalVar.player.isMove() && GlobalVar.player.actionState == EntityCfg.ENTITY_STATE_WALK)
        {
            GlobalVar.player.stopMove();
        }
    }

    /// <summary>
    /// Disabling the collider stops presses from reaching OnPress, so the stick ignores input.
    /// </summary>
    public void SetBoxEnable(bool able)
    {
        box.enabled = able;
    }

    private static bool isLocked = false;
    /// <summary>
    /// 是否被锁定
    /// </summary>
    /// <value><c>true</c> if is location; otherwise, <c>false</c>.</value>
    public static bool isLocation
    {
        get { return isLocked; }
        private set { isLocked = value; }
    }

    public void  OnPress(GameObject g, bool ispressed)
    {
        for (var i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
                fingerId = Input.GetTouch(i).fingerId;
        }

        // Acts only on a change of pressed state, so repeated events with the same value don't
        // reset the stick.
        if (shouldLatchFinger != ispressed)
        {
            shouldLatchFinger = ispressed;
            if (!ispressed)
                ResetJoystick();
        }
    }

    private void SwithOutBack()
    {
        getInstance().SetBoxEnable(true);
    }

    private void SwithOutEnd()
    {
        getInstance().SetBoxEnable(false);
    }

    void Update()
    {
        if (!shouldLatchFinger)
            return;

        if (bgTrans == null)
        {
            bgTrans = bg.transform;
        }

        if (guiTrans == null)
        {
            guiTrans = gui.transform;
        }
        
            // With zero or one touch, Unity's mouse position follows that touch, so it serves both
            // mouse and single-finger input; with more touches only the latched finger is
            // followed.
            if (UnityEngine.Input.touchCount == 0 || UnityEngine.Input.touchCount == 1)
            {
                mousePosition.x = UnityEngine.Input.mousePosition.x;
                mousePosition.y = UnityEngine.Input.mousePosition.y;
            }
            else
            {
                for (var i = 0; i < UnityEngine.Input.touchCount; i++)
                {
                    if (UnityEngine.Input.GetTouch(i).fingerId == fingerId)
                    {
                        mousePosition = UnityEngine.Input.GetTouch(i).position;
                        break;
                    }
                }
            }

        // Example: with scale 1.5 a touch at (300, 240) pixels becomes (200, 160), then (100, 60)
        // relative to the joystick origin.
        mousePosition /= scale;
        mousePosition.x -= OFFSET_P;
        mousePosition.y -= OFFSET_P; 

        // The first frame of a press anchors knob, base and marker at the touch and fixes
        // StartVector as the unit x axis, which RotateBg measures from.
        if (!isLocation)
        {
            guiTrans.localPosition = mousePosition;
            Bg.transform.localPosition = new Vector3(guiTrans.localPosition.x + 5, guiTrans.localPosition.y + 5, 0);
            BeginPoint = guiTrans.localPosition;
            PassBeginPoint = new Vector3(BeginPoint.x + 1, BeginPoint.y, BeginPoint.z);
            StartVector = PassBeginPoint - BeginPoint;
            bgTrans.localPosition = guiTrans.localPosition;
            bg.gameObject.SetActive(true);
            isLocation = true;
            if (newbieEffect != null)
            {
                Destroy(newbieEffect.gameObject);
                newbieEffect = null;
            }
        }
        else
        {
            guiTrans.localPosition = getPoint(mousePosition);
            EndPoint = guiTrans.localPosition;
            EndVector = EndPoint - BeginPoint;
        }

        //get the mousePosition relative to the heart of joyStick
        mousePosition.x = guiTrans.localPosition.x / halfTouchArea;
        mousePosition.y = guiTrans.localPosition.y / halfTouchArea;

        //Calculate the position vector
        position = (guiTrans.localPosition - bgTrans.localPosition) / halfTouchArea;

        //Deadzone adjustment
        if (absProfile(position.x) < deadZone.x)
        {
            // The dead zone is in normalized units: with deadZone.x 0.1, an x of 0.08 reads as 0.
            position.x = 0;
        }

        if (absProfile(position.y) < deadZone.y)
        {
            position.y = 0;
        }

        RotateBg();
    }

    /// <summary>
    /// Vector3.Angle is unsigned (0 to 180), so the sign comes from whether the knob is below the
    /// anchor.
    /// </summary>
    void RotateBg()
    {
        if (EndPoint.y < BeginPoint.y)
            Bg.transform.localEulerAngles = new Vector3(0, 0, -Vector3.Angle(StartVector, EndVector) - offset);
        else
            Bg.transform.localEulerAngles = new Vector3(0, 0, Vector3.Angle(StartVector, EndVector) - offset);
    }

    public float absProfile(float value)
    {
        return value > 0 ? value : -value;
    }

    /// <summary>
    /// Returns p unchanged within radius of the anchor, otherwise the point halfTouchArea away in
    /// p's direction. Example: anchor (0, 0) and p (200, 0) give distance 200 &gt; 100 and angle 0,
    /// so the result is (95, 0). Points between 95 and 100 pass unclamped, so position can reach
    /// about 1.05.
    /// </summary>
    private  Vector2 getPoint(Vector2 p)
    {
        if (bgTrans == null)
        {
            bgTrans = bg.transform;
        }
        bgX = bgTrans.localPosition.x;
        bgY = bgTrans.localPosition.y;

        var distance = Math.Sqrt(Math.Pow((bgX - p.x), 2) + Math.Pow((bgY - p.y), 2));//计算两点的距离
        double L = (Math.Atan2(p.y - bgY, p.x - bgX) * 180 / Math.PI);  //计算角度

        if (distance <= radius)
        {
            return p;
        }
        else
        {
            pointVec2.x = bgX + float.Parse((Math.Cos(L * Math.PI / 180) * halfTouchArea).ToString());
            pointVec2.y = bgY + float.Parse((Math.Sin(L * Math.PI / 180) * halfTouchArea).ToString());
            return pointVec2;
        }
    }

    private bool isFirst = true;
    private float bgX = 0;
    private float bgY = 0;
    /// <summary>
    /// Creates the newbie hint at most once per instance; the first press in Update also destroys
    /// it.
    /// </summary>
    public void ShowNewbie()
    {
        if (isFirst && newbieEffect == null)
        {
            newbieEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_FXJ", "effects/newbie"), 70, 150, 0, null);
            isFirst = false;
        }
    }

    public void removeNewbie()
    {
        if (newbieEffect != null)
        {
            UnityEngine.Object.Destroy(newbieEffect.gameObject);
            newbieEffect = null;
        }
    }
}
