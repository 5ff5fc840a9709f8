/*
 * Static grab bag: an absolute-value pair, a money formatter, a percent encoder and cached
 * references to named scene GameObjects. Most getters find their object with GameObject.Find on
 * first read and keep it. Unity's == reports a destroyed object as null, so the next read after a
 * destroy searches again. GameObject.Find skips inactive objects, so a getter read while its
 * target is inactive returns null and retries on the next read. getMainPanelGo and
 * getTaskTraceArrawGo do no search and only hold what callers assign.
 */
using UnityEngine;
using System;

public class DataUtils
{
    public static float preClickTime = 0;
    //单位：（s）
    public static float absFloat(float value)
    {
        return value > 0 ? value : -value;
    }

    public static int absInt(int value)
    {
        // In unchecked arithmetic int.MinValue negates to itself, so absInt(int.MinValue) stays
        // negative.
        return value > 0 ? value : -value;
    }

    public static string ToMoneyForm(int money)
    {
        string result = "";
        // This custom format groups thousands with the current culture's separator, so with a
        // comma culture 1234567 gives "1,234,567". The two digit placeholders keep a leading zero
        // below 10, so 7 gives "07".
        result = string.Format("{0:0,0}", money);
        return result;
    }

    private static GameObject _npcTalkGo;
    public static GameObject getNpcTalkGo
    {
        get
        {
            if (_npcTalkGo == null)
            {
                // The search repeats on every read while no active object is named "npcTalk".
                _npcTalkGo = GameObject.Find("npcTalk");
            }
            return _npcTalkGo;
        }
    }

    private static GameObject _mainUIGo;
    public static GameObject getMainUIGo
    {
        get
        {
            if(_mainUIGo == null)
            {
                _mainUIGo = GameObject.Find("mainUI");
            }
            return _mainUIGo;
        }
    }

    private static GameObject _bottomMiddleGo;
    public static GameObject getBottomMiddleGo {
        get {
            if (_bottomMiddleGo == null)
            {
                _bottomMiddleGo = GameObject.Find("bottomMiddle");
            }
            return _bottomMiddleGo;
        }
    }
	
	
	private static GameObject _topLeftGo;
    public static GameObject getTopLeftGo {
        get {
            if (_topLeftGo == null)
            {
                _topLeftGo = GameObject.Find("topLeft");
            }
            return _topLeftGo;
        }
    }
    private static GameObject _mapGo;
    public static GameObject getMapGo
    {
        get
        {
            if (_mapGo == null)
            {
                _mapGo = GameObject.Find("map");
            }
            return _mapGo;
        }
    }

    private static GameObject _windowUIGo;
    public static GameObject getWindowUIGo
    {
        get
        {
            if (_windowUIGo == null)
            {
                _windowUIGo = GameObject.Find("window");
            }
            return _windowUIGo;
        }
    }

    private static GameObject _AnchorUIGo;
    public static GameObject getAnchorUIGo {
        get {
            if (_AnchorUIGo == null) {
                _AnchorUIGo = GameObject.Find("Anchor");
            }
            return _AnchorUIGo;
        }
    }

    private static GameObject _UIRootCamera;
    public static GameObject getUIRootCamera
    {
        get
        {
            if (_UIRootCamera == null)
            {
                // A name containing '/' is matched as a hierarchy path, so this finds the child
                // Camera under "UI Root (2D)".
                _UIRootCamera = GameObject.Find("UI Root (2D)/Camera");
            }
            return _UIRootCamera;
        }
    }

    private static GameObject _UIRootGo;
    public static GameObject getUIRootGo
    {
        get
        {
            if (_UIRootGo == null)
            {
                _UIRootGo = GameObject.Find("UI Root (2D)");
            }
            return _UIRootGo;
        }
    }

    private static GameObject _MainCamera;
    public static GameObject getMainCamera
    {
        get
        {
            if (_MainCamera == null)
            {
                _MainCamera = GameObject.Find("Main Camera");
            }
            return _MainCamera;
        }
    }

    private static GameObject _ThingGo;
    public static GameObject getThingGo
    {
        get
        {
            if (_ThingGo == null)
            {
                _ThingGo = GameObject.Find("Thing");
            }
            return _ThingGo;
        }
    }
    private static GameObject _SkillGo;
    public static GameObject getSkillGo
    {
        get
        {
			if (_SkillGo == null)
			{
				_SkillGo = GameObject.Find("SkillIconPanel");
			}
			return _SkillGo;
        }
    }
    private static GameObject _joyStickGo;
    public static GameObject getJoyStickGo
    {
        get
        {
            if (_joyStickGo == null)
            {
                _joyStickGo = GameObject.Find("joystick_touch");
            }
            return _joyStickGo;
        }
    }
    private static GameObject _taskTrackGo;
    public static GameObject getTaskTrackGo
    {
        get
        {
            if (_taskTrackGo == null)
            {
                _taskTrackGo = GameObject.Find("taskTrackingPanel");
            }
            return _taskTrackGo;
        }
    }
    private static GameObject _topRightGo;
    public static GameObject getTopRightGo
    {
        get
        {
            if (_topRightGo == null)
            {
                _topRightGo = GameObject.Find("topRightPanel");
            }
            return _topRightGo;
        }
    }
    private static GameObject _chatGo;
    public static GameObject getChatGo
    {
        get
        {
            if (_chatGo == null)
            {
                _chatGo = GameObject.Find("chatwindow");
            }
            return _chatGo;
        }
    }
    private static GameObject _fubenAndTeamGo;
    public static GameObject getFubenAndTeamGo {
        get {
            if (_fubenAndTeamGo == null) {
                _fubenAndTeamGo = GameObject.Find("fubenAndTeamPanel");
            }
            return _fubenAndTeamGo;
        }
    }
    private static GameObject _topCamera;
    public static GameObject TopCamera
    {
        get
        {
            if (_topCamera == null)
            {
                _topCamera = GameObject.Find("TopCamera");
            }

            // Falls back to the Anchor object. That fallback is cached, so a TopCamera that
            // appears later is not picked up until the cached object is destroyed.
            if (_topCamera == null)
                _topCamera = getAnchorUIGo;

            return _topCamera;
        }
    }
    private static GameObject _mainPanelGo;
    public static GameObject getMainPanelGo
    {
        get
        {
            // No lookup: this stays null until some caller assigns it.
            return _mainPanelGo;
        }
        set
        {
            _mainPanelGo = value;
        }
    }
	
	private static GameObject _taskTraceArrawGo;
	/// <summary>
	/// Like getMainPanelGo, this is a plain stored reference with no search.
	/// </summary>
	public static GameObject getTaskTraceArrawGo
	{
		get
		{
			return _taskTraceArrawGo;
		}
		set
		{
			_taskTraceArrawGo = value;
		}
	}


    public static string UrlEncode(string str)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // A null str makes GetBytes throw ArgumentNullException.
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            // Every byte is escaped in lowercase hex, letters included: "A b" gives "%41%20%62",
            // and a multi-byte UTF-8 character gives one escape per byte.
            sb.Append(@"%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
        }

        return (sb.ToString());
    }

}
