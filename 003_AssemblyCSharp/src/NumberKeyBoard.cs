/*
 * Keeps a comma-grouped numeric string typed on scene-wired digit buttons and mirrors it in
 * showText. On confirm it writes the digits without commas to outSideLabel, fires confirmHandle
 * and hides itself. Start reparents the keyboard under Anchor/PopUp and binds every button;
 * setLocation later shows and moves it. Inputstr and charNum are kept in step by numberClick and
 * deleteHandler.
 */
using UnityEngine;

public class NumberKeyBoard : MonoBehaviour
{
    /// <summary>
    /// Assigned only in getInstance, so a keyboard placed in a scene is not what getInstance
    /// returns.
    /// </summary>
    private static NumberKeyBoard instance;
    public delegate void ConfirmHandle();
    public GameObject thisSelf;
    public GameObject btn0;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject btn5;
    public GameObject btn6;
    public GameObject btn7;
    public GameObject btn8;
    public GameObject btn9;
    public GameObject deleteBtn;
    public GameObject sureBtn;
    public GameObject closeBtn;

    private GameObject inputWindow;
    public UILabel showText;
    public UILabel outSideLabel;
    public NumberKeyBoard.ConfirmHandle confirmHandle;
    /// <summary>
    /// Digits typed since the last comma: 1–3 once a digit exists, 0 while the string is empty.
    /// </summary>
    private int charNum = 0;//输入的数字为0～999的时候，加逗号
    private float _x = 0;
    private float _y = 0;
    private string Inputstr = "";

    void Start() {
        GameObject goTmp = GameObject.Find("Anchor/PopUp");
        // inputWindow is the keyboard's own GameObject.
        inputWindow = gameObject;
        inputWindow.transform.parent = goTmp.transform;
        inputWindow.layer = goTmp.layer;
        inputWindow.transform.localScale = Vector3.one;
        // Uses coordinates stored by an earlier setLocation call, or 0,0 if there was none.
        inputWindow.transform.localPosition = new Vector3(_x, _y, -100);

        UIEventListener.Get(btn0).onClick = numberClick;
        UIEventListener.Get(btn1).onClick = numberClick;
        UIEventListener.Get(btn2).onClick = numberClick;
        UIEventListener.Get(btn3).onClick = numberClick;
        UIEventListener.Get(btn4).onClick = numberClick;
        UIEventListener.Get(btn5).onClick = numberClick;
        UIEventListener.Get(btn6).onClick = numberClick;
        UIEventListener.Get(btn7).onClick = numberClick;
        UIEventListener.Get(btn8).onClick = numberClick;
        UIEventListener.Get(btn9).onClick = numberClick;

        UIEventListener.Get(sureBtn).onClick = sureHandler;
        UIEventListener.Get(deleteBtn).onClick = deleteHandler;
        UIEventListener.Get(closeBtn).onClick = closeHandler;
    }

    /**
    *   设置组件位置
    */
    public void setLocation(float x, float y) {
        _x = x;
        _y = y;
        // Before Start has run inputWindow is null, so only the coordinates are stored for Start
        // to apply.
        if (inputWindow != null) {
            inputWindow.SetActive (true);
            inputWindow.transform.localPosition = new Vector3(x, y, PopupUtil.lastGayZ());
        }
    }

    private void numberClick(GameObject go) {
        // The cap is checked before appending, so "123,456,789" (11 characters) can still grow to
        // "123,456,789,1".
        if (Inputstr.Length >= 12) {
            return;
        }

        // The digit is parsed from the button's GameObject name, so btn0–btn9 must be named 0–9; a
        // zero typed into an empty string is ignored.
        int number = System.Convert.ToInt32(go.name);
        if (number == 0 && Inputstr == "") {
            return;
        }

        charNum++;
        if (charNum == 4) {
            Inputstr += ",";
            charNum = 1;
        }
        Inputstr += go.name;
        showText.text = Inputstr;
    }

    public void setNum(int num) {
        Inputstr = num.ToString();
        showText.text = Inputstr;
    }

    private void deleteHandler(GameObject go) {
        if (Inputstr.Length == 1 || Inputstr == "") {
            showText.text = "0";
            Inputstr = "";
            charNum = 0;
        } else {
            // Removing a digit that was first in its group exposes the comma, which is removed too
            // and the group counter set to 3: "123,4" becomes "123".
            Inputstr = Inputstr.Remove(Inputstr.Length - 1);
            if (Inputstr.Substring(Inputstr.Length - 1) == ",") {
                Inputstr = Inputstr.Remove(Inputstr.Length - 1);
                charNum = 3;
                showText.text = Inputstr;
            } else {
                charNum--;
                showText.text = Inputstr;
            }
        }
    }

    private void sureHandler(GameObject go) {
        string str = "";

        //加判断是为了防止该控件被删之后，调用此方法报错
        if (outSideLabel != null) {
            // After clearing, Inputstr is empty while showText shows "0", so outSideLabel receives
            // an empty string.
            str = Inputstr.Replace(",", "");
            outSideLabel.text = str;
            if (confirmHandle != null)
                confirmHandle();
        }
        // The window is hidden whether or not outSideLabel exists.
        inputWindow.SetActive(false);
    }

    private void closeHandler(GameObject go) {
        inputWindow.SetActive(false);
    }

    /** 返回实例**/
    public static NumberKeyBoard getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<NumberKeyBoard>();
            go.name = "NumberKeyBoard";
        }
        return instance;
    }
}
