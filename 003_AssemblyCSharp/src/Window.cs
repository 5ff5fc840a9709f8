/*
 * Base for popup windows: it builds or reuses a frame (title sprite, title label and close button)
 * and a background sprite as siblings under the window's parent. It also adds a content object for
 * subclass widgets and makes the window draggable. Start fixes the order: createChildren, then the
 * subclass OnStart, then centring, then OnLaterStart, which picks one of three layouts from the
 * name and size. setLocation moves window, background and frame together, and setSize resizes
 * them, deferring to Update while the background does not yet exist. destroy hides the sibling
 * parts explicitly, because they are not children of the window.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class Window : Popup
{
	public bool isStatic = true;

	protected UISlicedSprite bg;

	protected UISprite titleS;

	protected Button btnClose;

	protected GameObject content;

	protected GameObject imageContain;

	protected GameObject frameGo;

	private UIPanel frameUIpanel;

	protected UILabel titleL;

	/// <summary>
	/// Offset of the background from the window position; OnLaterStart's layout sets it and
	/// setLocation applies it.
	/// </summary>
	private Vector2 bgPos = Vector2.zero;

	/// <summary>
	/// Content is shifted down by this many units to leave room for the title.
	/// </summary>
	private int titleSpriteHeight = 50;

	/// <summary>Set when setSize comes before the background exists; Update then applies it.</summary>
	private bool isChangeSize;

	/// <summary>The window's background (bg), under the name the subclasses use.</summary>
	protected UISlicedSprite eo
	{
		get { return this.bg; }
	}

	private void Start()
	{
		MainWinUtil.startTime = Time.realtimeSinceStartup;
		this.isModel = false;
		this.resetReaderQ();
		this.createChildren();
		// Subclasses build their widgets in OnStart, after createChildren has made content, bg and
		// btnClose, and before OnLaterStart adjusts positions and depths.
		this.OnStart();
		// Puts the window's top-left corner at (-w/2, h/2), so a 400x250 window is centred at x
		// -200, y 125.
		this.setLocation(-this.w / 2, this.h / 2, -10f);
		this.OnLaterStart();
		base.transform.localScale = Vector3.one;
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		if (this.frameUIpanel == null)
		{
			return;
		}
		this.frameUIpanel.depth = base.getParentDepth() + 1;
		if (MainWinUtil.isContainExpPanel(base.gameObject.name))
		{
			// Windows whose name MainWinUtil lists, and windows of exactly 974x535, get the
			// background offset by (12, -54) and the close button lowered to -88. The listed ones
			// move right by 20 and the 974x535 ones move left by 20, so x is -467 or -507, with y
			// 267+45 = 312.
			this.bgPos = new Vector2(12f, -54f);
			this.btnClose.transform.localPosition = new Vector3(this.w, -88f, -0.01f);
			this.setLocation(-this.w / 2 + 20, this.h / 2 + 45, -10f);
		}
		else
		{
			if (this.w == 974 && this.h == 535)
			{
				this.bgPos = new Vector2(12f, -54f);
				this.btnClose.transform.localPosition = new Vector3(this.w, -88f, -0.01f);
				this.setLocation(-this.w / 2 - 20, this.h / 2 + 45, -10f);
			}
			else
			{
				this.bgPos = Vector2.zero;
				this.setLocation(-this.w / 2, this.h / 2, -10f);
				this.btnClose.transform.localPosition = new Vector3(this.w, -40f, -0.01f);
			}
		}
		// Here the frame panel ends at parent depth + 4, because setCloseBtnDepth adds 2 again.
		this.setCloseBtnDepth(base.getParentDepth() + 2);
		if (this.btnClose != null && this.btnClose.gameObject.activeSelf)
		{
			NewBieUtil.closeBtn = this.btnClose;
		}
		// The title bar is shown only for a named module at 974x535, with moduleName as its text.
		if (string.IsNullOrEmpty(this.moduleName) || this.w != 974 || this.h != 535)
		{
			this.titleS.gameObject.SetActive(false);
		}
		else
		{
			this.titleS.gameObject.SetActive(true);
			this.titleL.text = this.moduleName;
		}
	}

	public override void show()
	{
		base.show();
		this.setCloseBtnDepth(base.getParentDepth() + 2);
	}

	public void refreshBg()
	{
		// Reapplies the size, reruns the layout and reactivates the background that destroy hid,
		// so a window can be shown again.
		this.setSize(this.w, this.h);
		this.OnLaterStart();
		if (this.bg != null)
		{
			this.bg.gameObject.SetActive(true);
		}
	}

	public void _refreshBg()
	{
		if (this.bg != null)
		{
			this.bg.gameObject.SetActive(false);
			this.bg.gameObject.SetActive(true);
		}
	}

	public void setCloseBtnDepth(int d)
	{
		if (this.frameUIpanel != null)
		{
			// The frame panel sits 2 above d, while the close button and title sprite get fixed
			// low depths inside that panel.
			this.frameUIpanel.depth = d + 2;
		}
		if (this.btnClose != null)
		{
			this.btnClose.setDepth(2);
		}
		if (this.titleS != null)
		{
			this.titleS.depth = 1;
		}
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected void createChildren()
	{
		GameObject gameObject = base.gameObject;
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		base.gameObject.transform.localPosition = Vector3.zero;
		// Both branches rely on the window already having a parent: an existing "frameGo" sibling
		// is reused with its named parts, and otherwise a new frame is created under the parent.
		if (gameObject.transform.parent != null && base.gameObject.transform.parent.FindChild("frameGo") != null)
		{
			this.frameGo = base.gameObject.transform.parent.FindChild("frameGo").gameObject;
			this.frameUIpanel = this.frameGo.GetComponent<UIPanel>();
			this.titleS = this.frameGo.transform.FindChild("titleSprite").gameObject.GetComponent<UISprite>();
			this.btnClose = this.frameGo.transform.FindChild("closeButton").gameObject.GetComponent<Button>();
			this.titleL = this.frameGo.transform.FindChild("titleLabel").gameObject.GetComponent<UILabel>();
		}
		else
		{
			this.frameGo = UICreate.createGameObject(gameObject.transform.parent.gameObject, 0f, 0f, 0f);
			this.frameGo.transform.localPosition = new Vector3(0f, 0f, -2f);
			this.frameGo.name = "frameGo";
			this.frameUIpanel = this.frameGo.AddComponent<UIPanel>();
			this.titleS = NGUITools.AddWidget<UISprite>(this.frameGo);
			this.titleS.type = UISprite.Type.Sliced;
			this.titleS.name = "titleSprite";
			this.titleS.depth = 0;
			this.titleS.atlas = MyUISettings.atlas2;
			this.titleS.spriteName = "window_title";
			this.titleS.transform.localScale = new Vector3(1f, 1f, 1f);
			this.titleS.SetDimensions(this.w + 15, 50);
			this.btnClose = UICreate.createButton(this.frameGo, string.Empty, 0, 0, 125, 60, 24);
			this.btnClose.gameObject.name = "closeButton";
			this.btnClose.isClickSound = true;
			this.btnClose.styleName = "closeButton";
			this.btnClose.width = 84;
			this.btnClose.height = 126;
			this.btnClose.setColliderCenter(-12, 35);
			this.btnClose.setColliderSize(60, 60);
			this.titleL = UICreate.createLabel(this.frameGo, string.Empty, 0, 0, 100, 30, 20);
			this.titleL.name = "titleLabel";
			this.titleL.spacingX = 10;
			this.titleL.fontSize = 30;
			this.titleL.fontStyle = FontStyle.Bold;
			this.titleL.pivot = UIWidget.Pivot.Center;
			this.titleL.transform.localPosition = new Vector3(497f, -60f);
			this.titleL.depth = 2;
			this.titleL.color = Color.black;
			this.titleL.effectColor = Color.white;
		}
		this.btnClose.gameObject.SetActive(true);
		this.btnClose.transform.localPosition = new Vector3(this.w - 10, -20f, -0.01f);
		this.btnClose.onClick = new UIEventListener.VoidDelegate(this.onClose);
		// Subclass widgets go under content, which is a child of the window and therefore moves
		// with it.
		this.content = new GameObject("content");
		this.content.layer = gameObject.layer;
		this.content.transform.parent = gameObject.transform;
		this.content.transform.localPosition = new Vector3(0f, -this.titleSpriteHeight, 0f);
		this.content.transform.localScale = new Vector3(1f, 1f, 1f);
		this.imageContain = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
		this.imageContain.name = "bgImagePanel";
		this.imageContain.transform.localPosition = new Vector3(0f, 0f, 0.3f);
		this.imageContain.transform.localScale = Vector3.one;
		// The background is shared by name in the same way, one "Background" per parent, and gets
		// depth -1 so it draws behind the window's widgets.
		if (gameObject.transform.parent != null && base.gameObject.transform.parent.FindChild("Background") != null)
		{
			this.bg = base.gameObject.transform.parent.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		}
		else
		{
			this.bg = NGUITools.AddWidget<UISlicedSprite>(gameObject.transform.parent.gameObject);
			this.bg.depth = -1;
			this.bg.pivot = UIWidget.Pivot.TopLeft;
			this.bg.name = "Background";
		}
		this.bg.atlas = MyUISettings.atlas;
		this.bg.spriteName = "window_bg";
		this.bg.gameObject.SetActive(true);
		UIDragObject uIDragObject = base.gameObject.AddComponent<UIDragObject>();
		uIDragObject.target = base.gameObject.transform;
		uIDragObject.dragEffect = UIDragObject.DragEffect.None;
	}

	public void setWidgetsAreStatic(bool isSta)
	{
	}

	public void setSize(int w, int h)
	{
		this.w = w;
		this.h = h;
		// Without a background the new size is only recorded; Update then calls changeSize on a
		// later frame.
		if (this.bg != null)
		{
			this.changeSize();
		}
		else
		{
			this.isChangeSize = true;
		}
	}

	public virtual void setLocation(float x, float y, float z = -10f)
	{
		// The frame keeps z -2 whatever z is passed, while the background takes the window's z
		// plus its bgPos offset.
		base.transform.localPosition = new Vector3(x, y, z);
		if (this.bg != null)
		{
			this.bg.transform.localPosition = new Vector3(x + this.bgPos.x, y + this.bgPos.y, z);
		}
		if (this.frameGo != null)
		{
			this.frameGo.transform.localPosition = new Vector3(x, y, -2f);
		}
	}

	public void SetBGLocation(float x, float y, float z = -10f)
	{
		if (this.bg != null)
		{
			this.bg.transform.localPosition = new Vector3(x, y, z);
		}
	}

	public void setBGStyle(string name)
	{
		if (this.bg != null)
		{
			// The first atlas among atlas, atlas2 and atlas3 that has the sprite wins; when none
			// has it, the current atlas stays and the sprite name is set anyway.
			if (MyUISettings.atlas.GetSprite(name) != null)
			{
				this.bg.atlas = MyUISettings.atlas;
			}
			else if (MyUISettings.atlas2.GetSprite(name) != null)
			{
				this.bg.atlas = MyUISettings.atlas2;
			}
			else if (MyUISettings.atlas3.GetSprite(name) != null)
			{
				this.bg.atlas = MyUISettings.atlas3;
			}
			this.bg.spriteName = name;
		}
	}

	public void setCloseBtnStyle(string name)
	{
		if (this.btnClose != null)
		{
			if (MyUISettings.atlas.GetSprite(name) != null)
			{
				this.btnClose.atlas = MyUISettings.atlas;
			}
			else if (MyUISettings.atlas2.GetSprite(name) != null)
			{
				this.btnClose.atlas = MyUISettings.atlas2;
			}
			else if (MyUISettings.atlas3.GetSprite(name) != null)
			{
				this.btnClose.atlas = MyUISettings.atlas3;
			}
			this.btnClose.styleName = name;
		}
	}

	protected void changeSize()
	{
		// Assumes btnClose and titleS exist, which holds once createChildren has set bg.
		this.btnClose.transform.localPosition = new Vector3(this.w - 10, -20f, -0.01f);
		this.bg.SetDimensions(this.w, this.h);
		this.titleS.transform.localPosition = new Vector3(this.w / 2 + 10, -60f, 0f);
		this.titleS.SetDimensions(this.w + 15, 50);
		this.isChangeSize = false;
	}

	public virtual void onClose(GameObject gameobject)
	{
		if (NewBieUtil.isCanOperationWin)
		{
			// The click sound plays even when NewBieUtil blocks closing.
			this.destroy();
		}
		AudioUtil.playClickBtnSound();
	}

	public override void destroy()
	{
		MainWinUtil.closeWin(base.gameObject.name);
		base.destroy();
		// The frame parts and background live under the parent, not under this window, so they are
		// hidden here rather than removed with it.
		if (this.titleS != null)
		{
			this.titleS.gameObject.SetActive(false);
		}
		if (this.btnClose != null)
		{
			this.btnClose.gameObject.SetActive(false);
		}
		if (this.bg != null)
		{
			this.bg.gameObject.SetActive(false);
		}
		if (this.titleL != null)
		{
			this.titleL.text = string.Empty;
		}
	}

	public GameObject GetBg()
	{
		if (this.bg != null)
		{
			return this.bg.gameObject;
		}
		return null;
	}

	public Transform GetBgPanelTrans()
	{
		if (this.imageContain != null)
		{
			return this.imageContain.transform;
		}
		return null;
	}

	public virtual void Update()
	{
		if (this.isChangeSize)
		{
			this.changeSize();
		}
		this.OnUpdate();
	}
}
