/*
 * Builds NGUI widgets and the program's own UI controls as static factory calls, each attaching a
 * new object under a parent GameObject and returning the added component. Two construction paths
 * exist. createGameObject instantiates the "testGameObject" resource, parents it, and resets its
 * local transform, and create<T> and many sprite and label helpers build on it. The other helpers
 * make an empty GameObject, copy the parent's layer, parent it, and leave placement to the
 * component's own setLocation. Sprite helpers search the shared MyUISettings atlases in turn.
 * createByType and destroyByType move FightNumberEffect instances in and out of PoolManager's
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using System;
using ProtoBuf;

public class UICreate
    {

        /// <summary>
        /// Colour channels are given on a 0–255 scale and divided by 255f, so 96 becomes about
        /// 0.376 and 36 about 0.141. Button.effectStyle is called as a method here, taking the
        /// style and the colour together.
        /// </summary>
        public static void addButtonShadow(Button btn)
        {
            btn.effectStyle(UILabel.Effect.Outline, new Color(96/255f, 36/255f, 0f, 1f));
        }

        /// <summary>
        /// Sets a drop-shadow effect on a label. createLabel calls this, so every label made
        /// through createLabel carries the shadow.
        /// </summary>
        public static void addlabelShadow(UILabel lbl)
        {
            lbl.effectStyle = UILabel.Effect.Shadow;
            lbl.effectColor = new Color(0,0,0,255);
        }

        /// <summary>
        /// Makes an underlined, centred label through createLabel, so it keeps createLabel's white
        /// colour and shadow. The placeholder text and zero position passed to createLabel are
        /// replaced by the later assignments.
        /// </summary>
        public static UILabel createHyLabel(GameObject p, string lab = "label", float x = 0, float y = 0, UIEventListener.VoidDelegate onClick = null)
        {
            UILabel label = createLabel(p,"label",0,0,100,30,20);
            // Takes the next free depth under p, so this label draws above the widgets already
            // there.
            label.depth = NGUITools.CalculateNextDepth(p);
            label.name = "tipLabel";
            // NGUI reads "[u]" and "[-]" as inline markup, so the text is shown underlined and the
            // tags are not printed.
            label.text = "[u]" + lab + "[-]";
            label.alignment=NGUIText.Alignment.Center;
            label.pivot=UIWidget.Pivot.Center;
            label.transform.localPosition = new Vector3(x, y, 0);
            // A collider is only added when a handler is given, so a label made without onClick
            // cannot receive clicks.
            if (onClick != null)
            {
                BoxCollider box = label.gameObject.AddComponent<BoxCollider>();
                // The pivot is Center, so a collider centred at zero covers the label's rectangle.
                // Its size comes from the width and height current at this point.
                box.center = Vector3.zero;
                box.size = new Vector3(label.width,label.height,0);
                UIEventListener listener = UIEventListener.Get(label.gameObject);
                listener.onClick = onClick;
            }
            return label;
        }
		/// <summary>
		/// Like createLabel, but the text gets an outline and a top-to-bottom gradient instead of a
		/// shadow. The colour values are byte channels in Color32.
		/// </summary>
		public static UILabel createColorLabel(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30,int fontSize = 20){
			// createGameObject already places the object at x,y. The position is set again on the
			// label's transform at the end of the method.
			UILabel label = createGameObject (p, x, y).AddComponent<UILabel>();
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = lab;
			label.color = Color.white;
			label.depth = 1;
			label.pivot = UIWidget.Pivot.Left;
			label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.transform.localScale = Vector3.one;
			// With ResizeFreely the label grows to fit its text, so w and h only give a starting
			// size.
			label.overflowMethod = UILabel.Overflow.ResizeFreely;
			label.effectStyle = UILabel.Effect.Outline;
			label.effectColor = new Color32 (129, 32, 2, 255);
			label.applyGradient = true;
			label.gradientTop = new Color32 (251, 255, 0, 255);
			label.gradientBottom = new Color32 (253, 133, 18, 255);
			label.fontSize = fontSize;
			label.SetDimensions (w, h);	
			label.transform.localPosition = new Vector3 (x, y, 0);
			return label;	
		}
		/// <summary>
		/// Plain dark label with no shadow or outline. Its colour is built from 0–255 channels
		/// divided by 255.
		/// </summary>
		public static UILabel createBlackLabel(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30,int fontSize = 20){
			UILabel label = createGameObject (p, x, y).AddComponent<UILabel>();
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = lab;
			label.color = new Color (26/255.0f, 37/255.0f, 27/255.0f);
			label.depth = 1;
			label.pivot = UIWidget.Pivot.Left;
			label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.transform.localScale = Vector3.one;
			label.overflowMethod = UILabel.Overflow.ResizeFreely;
			label.fontSize = fontSize;

			label.SetDimensions (w, h);	
			label.transform.localPosition = new Vector3 (x, y, 0);
			return label;	
		}
		/// <summary>
		/// Makes an underlined, clickable label. The collider is sized from the printed text, so
		/// the clickable area follows the actual text length rather than w.
		/// </summary>
		public static UILabel CreateUnderlineLabel(GameObject p, string lab = "label", int x = 0, int y = 0, UIEventListener.VoidDelegate onClick = null,  int w = 100, int h = 30,int fontSize = 20){
			UILabel label = createGameObject (p, x, y).AddComponent<UILabel>();
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = "[u]"+lab +"[-]";
			label.color = new Color32 (255,247,153,255);
			label.depth = 3;
			label.effectStyle = UILabel.Effect.Outline;
			label.pivot = UIWidget.Pivot.Left;
			label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.transform.localScale = Vector3.one;
			label.overflowMethod = UILabel.Overflow.ResizeFreely;
			label.SetDimensions(w, h);	
			label.fontSize = fontSize;
			label.transform.localPosition = new Vector3 (x, y, 0);

			// printedSize is read only after text and fontSize are set, so it reflects the final
			// text. With a Left pivot the text runs rightward from the origin, so the collider is
			// centred at half the printed width. For example, a printed width of 80 and fontSize
			// 20 give centre (40,0,0) and size (80,30,0).
			BoxCollider box =label.gameObject.AddComponent<BoxCollider>();
			box.center=new Vector3(label.printedSize.x/2,0,0);
			box.size=new Vector3(label.printedSize.x,fontSize+10,0);
			// The listener component is added even when onClick is null, so a handler can be
			// assigned later.
			UIEventListener listener = label.gameObject.AddComponent<UIEventListener> ();
			if (onClick != null)
				listener.onClick = onClick;

			return label;
			
			
		}
		/// <summary>
		/// Base label used by createHyLabel and CreateTipLabel. The pivot is Left, so x,y marks the
		/// middle of the label's left edge. ResizeFreely lets the box grow with the text.
		/// </summary>
		public static UILabel createLabel(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30,int fontSize = 20){
            UILabel label = createGameObject(p, x, y).AddComponent<UILabel>();
            label.bitmapFont = MyUISettings.HeitiFont;
            label.text = lab;
            label.color = Color.white;
            label.depth = 1;
            label.pivot = UIWidget.Pivot.Left;
            label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.transform.localScale = Vector3.one;
			label.overflowMethod = UILabel.Overflow.ResizeFreely;
			addlabelShadow(label);
            label.SetDimensions(w, h);	
			label.fontSize = fontSize;
            label.transform.localPosition = new Vector3(x, y, 0);
            return label;	
		}
		
		/// <summary>
		/// Unlike createLabel, the pivot is TopLeft and the overflow is ShrinkContent. Text is
		/// scaled down to fit a fixed w×h box instead of the box growing, and no shadow is added.
		/// The depth is chosen by the caller.
		/// </summary>
		public static UILabel createNormalLabel(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30,int fontSize = 20,int depth = 1)
		{
			UILabel label = createGameObject(p, x, y).AddComponent<UILabel>();
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = lab;
			label.color = Color.white;
			label.depth = depth;
			label.pivot = UIWidget.Pivot.TopLeft;
			label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.transform.localScale = Vector3.one;
			label.overflowMethod = UILabel.Overflow.ShrinkContent;
			label.SetDimensions(w, h);	
			label.fontSize = fontSize;
			label.transform.localPosition = new Vector3(x, y, 0);
			return label;
		}

        /// <summary>
        /// Creates a UIEffect under p with the parent's layer. The callback and url are assigned
        /// before setLocation, and what UIEffect does with them stays inside that component.
        /// </summary>
        public static UIEffect createEffect(GameObject p,string url = "",float x = 0,float y = 0,float z = 0,VoidCallback callback = null)
        {
            GameObject go = new GameObject();
            UIEffect effect = go.AddComponent<UIEffect>();
            effect.callBack = callback;
            go.layer = p.layer;
            go.transform.parent = p.transform;
            go.transform.localScale = Vector3.one;
            effect.url = url;
            effect.setLocation(x, y, z);
            return effect;

        }


		/// <summary>
		/// Background built on an empty GameObject. The size is set before the url and the location
		/// is set last. Zero width and height are the defaults.
		/// </summary>
		public static SimpleBg createSimpleBg(GameObject p,string url = "",int x = 0,int y = 0,int w = 0,int h = 0,float z = 0f)
		{
            GameObject go = new GameObject();
			SimpleBg bg = go.AddComponent<SimpleBg>();
			go.name = "bg";
            go.layer = p.layer;
            go.transform.parent = p.transform;
			bg.setSize(w,h);
			bg.Url = url;
            bg.setLocation(x, y, z);
			return bg;
			
		}

        /// <summary>
        /// Default size 1×1 works as a marker: when both stay 1, MakePixelPerfect resizes the
        /// background to its sprite's native size. Any other size is kept as given.
        /// </summary>
        public static UIAtlasSimpleBg createUIAtlasSimpleBg(GameObject p, string url = "", int x = 0, int y = 0, int w = 1, int h = 1,float z = 0f)
        {
            GameObject go = createGameObject(p,x,y,z);
            UIAtlasSimpleBg bg = go.AddComponent<UIAtlasSimpleBg>();
            go.name = "bg";
            bg.setSize(w, h);
            bg.Url = url;
            // The object already sits at x,y,z from createGameObject. This call places the
            // component again with z 0.
            bg.setLocation(x, y,0);
            if (w == 1 && h == 1) bg.MakePixelPerfect();
            return bg;
        }

        /// <summary>
        /// Filled-sprite background, built the same way as createSimpleBg with a 10×10 default
        /// size.
        /// </summary>
        public static UIAtlasUIFilledSprite createUIAtlasUIFilledSprite(GameObject p, string url = "", int x = 0, int y = 0, int w = 10, int h = 10,float z = 0f)
        {
            GameObject go = new GameObject();
            UIAtlasUIFilledSprite bg = go.AddComponent<UIAtlasUIFilledSprite>();
            go.name = "bg";
            go.layer = p.layer;
            go.transform.parent = p.transform;
            bg.setSize(w, h);
            bg.Url = url;
            bg.setLocation(x, y, z);
            return bg;

        }

        /// <summary>
        /// The button is given text, size and location before it is parented, and it is placed at z
        /// -10. The font size is applied last.
        /// </summary>
        public static Button createButton(GameObject p, string lab = "button", int x = 0, int y = 0, int w = 125, int h = 60,int fontSize = 24)
		{
            GameObject go = new GameObject();
            Button btn = go.AddComponent<Button>();
            go.name = "mybutton";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            btn.setText(lab);
			btn.setSize (w, h);
			btn.setLocation(x, y, -10);
			btn.FontSize = fontSize;
            return btn;
			
		}
        /// <summary>
        /// Tab button with its own default size of 104×50. setLocation here takes a fourth argument
        /// of -2.
        /// </summary>
        public static TabButton createTabButton(GameObject p, string lab = "button", int x = 0, int y = 0, int w = 104, int h = 50)
        {
            GameObject go = new GameObject();
            TabButton btn = go.AddComponent<TabButton>();
            go.name = "myTabbutton";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            btn.setText(lab);
			btn.setSize (w, h);
			btn.setLocation(x, y, 0,-2);
            return btn;
        }


        /// <summary>
        /// Starts with the text "0/0" and then calls changeMoney(moneyType), which sets what the
        /// label shows.
        /// </summary>
        public static MoneyLabel createMoneyLabel(GameObject p, int moneyType, float x = 0, float y = 0, float z = -0.01f)
        {
            GameObject go = new GameObject();
            MoneyLabel btn = go.AddComponent<MoneyLabel>();
            go.name = "MoneyLabel";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            btn.setText("0/0");
            btn.setLocation(x, y, z);
            btn.changeMoney(moneyType);
            return btn;
        }
        /// <summary>
        /// The font size is set before setText, so the text is laid out at size 20. Unlike the
        /// setLocation helpers, position and scale are written straight to the transform after
        /// parenting.
        /// </summary>
        public static CheckBox createCheckBox(GameObject p, string lab = "checkbox", int x = 0, int y = 0)
        {
            GameObject go = new GameObject();
            CheckBox btn = go.AddComponent<CheckBox>();
			btn.fontSize = 20;
            btn.setText(lab);
            go.name = "mycheckbox";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            go.transform.localPosition = new Vector3(x, y);
            go.transform.localScale = Vector3.one;
            return btn;
        }
        /// <summary>
        /// Same construction as createCheckBox but without the font-size step.
        /// </summary>
        public static CheckDots createCheckDots(GameObject p, string lab = "checkDot", int x = 0, int y = 0)
        {
            GameObject go = new GameObject();
            CheckDots btn = go.AddComponent<CheckDots>();
            btn.setText(lab);
            go.name = "myCheckDot";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            go.transform.localPosition = new Vector3(x, y);
            go.transform.localScale = Vector3.one;
            return btn;
        }

        /// <summary>
        /// Only creates and parents the bar. Size, position and value are left to the caller.
        /// </summary>
        public static ProgressBar createProgressBar(GameObject p)
        {
			GameObject go = new GameObject ();
			ProgressBar bar = go.AddComponent<ProgressBar> ();
			go.name = "myprogressbar";
			go.layer = p.layer;
			go.transform.parent = p.transform;
			return bar;
			
		}
		//x y 默认锚点
        public static UISprite createUISprite(GameObject p,string spriteName,float x = 0,float y = 0,UIEventListener.VoidDelegate onClick = null,UIAtlas atlas = null,int depth = 0)
        {
            if (atlas == null){
				if (MyUISettings.atlas.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas;
				else if (MyUISettings.atlas2.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas2;
				else if (MyUISettings.atlas3.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas3;
			}
			if (atlas == null)
				Debug.LogError ("不存在图标:" + spriteName);
            UISpriteData sp = atlas.GetSprite(spriteName);
            GameObject go = createGameObject(p, x, y);
			UISprite sprite = go.AddComponent<UISprite>();
			// Any non-zero border turns the sprite into a sliced (nine-slice) sprite, so it
			// stretches without distorting its edges. Sprites without borders keep the default
			// type.
			if (sp.borderBottom != 0 ||
                sp.borderTop != 0 ||
                sp.borderLeft != 0 ||
                sp.borderRight != 0) sprite.type = UISprite.Type.Sliced;
            sprite.depth = depth;
            sprite.name = spriteName;
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
			// Sizes the sprite to its native atlas size, so the collider below takes the sprite's
			// real width and height.
			sprite.MakePixelPerfect();
			if (onClick != null)
			{
				UIEventListener listener = UIEventListener.Get(sprite.gameObject);
				listener.onClick = onClick;
				BoxCollider box = sprite.gameObject.AddComponent<BoxCollider>();
				box.size = new Vector3(sprite.width,sprite.height,0);
				// Keeps the collider matching the sprite if the sprite is resized later.
				sprite.autoResizeBoxCollider = true;
			}
			return sprite;	
		}


        /// <summary>
        /// The track sprite sits on the slider object itself at w×h. The foreground widget is an
        /// empty UIWidget 10 units narrower than the track, and the thumb sprite is looked up
        /// through createUISprite.
        /// </summary>
        public static UISlider createSlider(GameObject p,int x = 0,int y = 0,int w = 350,int h = 10,float percent = 0f,string bgSpriteName = "sliderBg",string thumbSpriteName = "sliderThumb")
        {
            UISlider slider = create<UISlider>(p, x, y);
            slider.gameObject.layer = p.layer;
            slider.name = "slider";
			UISprite bg = slider.gameObject.AddComponent<UISprite>();
            bg.atlas = MyUISettings.atlas;
            bg.spriteName = bgSpriteName;
			bg.type = UISprite.Type.Sliced;
			bg.SetDimensions(w, h);
			// Gives the track a collider sized to the widget, so clicks on the track reach the
			// slider.
			NGUITools.AddWidgetCollider(bg.gameObject);

			slider.foregroundWidget = create<UIWidget>(slider.gameObject,0,0,0);
			slider.foregroundWidget.SetDimensions(w - 10, h);
			slider.foregroundWidget.depth = 1;

            UISprite thumb = createUISprite(slider.gameObject,thumbSpriteName);
			thumb.depth = 1;
			NGUITools.AddWidgetCollider(thumb.gameObject);
			// The background, foreground and thumb are all assigned before value is set, so
			// setting value works with the finished parts.
			slider.backgroundWidget = bg;
			slider.thumb = thumb.transform;
			slider.value = percent;
			return slider;
			
		}
		
		public static TextInput createInput(GameObject p, int x = 0, int y = 0, int w = 100, int h = 30)
        {
			GameObject go = new GameObject();
			TextInput btn = go.AddComponent<TextInput>();
			go.name = "input";
			btn.setSize (w, h);
            go.layer = p.layer;
            go.transform.parent=p.transform;
			btn.setLocation(x, y, 0);
            return btn;
			
		}

		/// <summary>
		/// Builds a raw NGUI UIInput. The optional background takes its sprite name from Style's
		/// "TextInput" "upSkin" entry. The label's depth is taken from p, so the text draws above
		/// p's existing widgets.
		/// </summary>
		public static UIInput createUIInput(GameObject p,bool isNeedBG = false, int x= 0,int y = 0,int w = 200,int h = 30){
			GameObject go = new GameObject();
			go.transform.parent = p.transform;
			go.name = "Input";
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(x,y,0);
			UISlicedSprite sprite;
			if(isNeedBG){
				sprite = NGUITools.AddWidget<UISlicedSprite>(go);
				sprite.name = "Background";
				sprite.atlas = MyUISettings.atlas;
				sprite.spriteName = Style.getValue("TextInput", "upSkin");
				sprite.pivot = UIWidget.Pivot.TopLeft;
				sprite.transform.localPosition = Vector3.zero;
			}
			UIInput input = go.AddComponent<UIInput>();
			// Limits the input to 12 bytes of text.
			input.maxBytes = 12;
			UILabel label = create<UILabel>(go);
			label.name = "label";
			label.transform.localPosition = Vector3.one;
			label.depth = NGUITools.CalculateNextDepth(p);
			input.label = label;
			// The label pivot is Left, so the text starts at the origin and runs to the right. The
			// collider is therefore centred at w/2, so it covers 0..w horizontally.
			BoxCollider box = input.gameObject.AddComponent<BoxCollider>();
			box.center = new Vector3(w/2,0,1);
			box.size = new Vector3(w,h,1);
			label.font = MyUISettings.font;
			label.pivot = UIWidget.Pivot.Left;
			label.SetDimensions(w,h);
			label.transform.localPosition = Vector3.zero;
			label.transform.localScale = Vector3.one;
			label.transform.localEulerAngles = Vector3.zero;

			return input;

		}
		
		/// <summary>
		/// Same construction as createInput, but adds a TextArea.
		/// </summary>
		public static TextArea createArea(GameObject p, int x = 0, int y = 0, int w = 100, int h = 30)
        {
			GameObject go = new GameObject();
			TextArea btn = go.AddComponent<TextArea>();
			go.name = "input";
			btn.setSize (w, h);
            go.layer = p.layer;
            go.transform.parent=p.transform;
			btn.setLocation(x, y, 0);
            return btn;
			
		}
		
		/// <summary>
		/// Windows are always parented under DataUtils.getWindowUIGo rather than a caller-given
		/// parent.
		/// </summary>
		public static T createWindow<T>()  where T : Window
        {
            GameObject p = DataUtils.getWindowUIGo;
            GameObject go = new GameObject();
            T win = go.AddComponent<T>();
            go.name = win.name;
            go.layer = p.layer;
            go.transform.parent = p.transform;
            return win;
        }
		
		/// <summary>
		/// The list is set to use ListCell as its cell type before it is parented.
		/// </summary>
		public static List createList(GameObject p)
        {
            GameObject go = new GameObject();
            List list = go.AddComponent<List>();
			list.setCell<ListCell>();
            go.name = "list";
            go.layer = p.layer;
            go.transform.parent=p.transform;
            return list;
			
		}
        /// <summary>
        /// Like createList, but uses TileList and places it at x,y.
        /// </summary>
        public static TileList createTileList(GameObject p,int x = 0, int y = 0)
        {
			GameObject go = new GameObject();
			TileList list = go.AddComponent<TileList>();
			list.setCell<ListCell>();
			go.name = "list";
			go.layer = p.layer;
			go.transform.parent=p.transform;
            list.setLocation(x,y,0);
			return list;
			
		}
		
		/// <summary>
		/// Horizontal tabbed pane, returned unplaced under p.
		/// </summary>
		public static TabbedPane createTabbedPane(GameObject p)
        {
			GameObject go = new GameObject();
			TabbedPane tabbed = go.AddComponent<TabbedPane>();
			go.name = "tabbed";
			go.layer = p.layer;
			go.transform.parent=p.transform;
			return tabbed;
			
		}

        /// <summary>
        /// Vertical tabbed pane, built the same way as createTabbedPane.
        /// </summary>
        public static VerticalTabbedPane createVerTabbedPane(GameObject p)
        {
            GameObject go = new GameObject();
            VerticalTabbedPane tabbed = go.AddComponent<VerticalTabbedPane>();
            go.name = "verTabbed";
            go.layer = p.layer;
            go.transform.parent = p.transform;
            return tabbed;

        }

        /// <summary>
        /// Size and url are set before parenting. Placement comes last through setLocation.
        /// </summary>
        public static Image createImage(GameObject p, string url, int x = 0, int y = 0, int width = 50, int height = 50)
        {
            GameObject go = new GameObject();
            Image img = go.AddComponent<Image>();

            img.setSize(width, height);
            img.Url = url;
			go.name = "img";
			go.layer = p.layer;
			go.transform.parent=p.transform;
            img.setLocation(x, y, 0);
            return img;
        }

        /// <summary>
        /// UIAtlasImage
        /// </summary>
        public static UIAtlasImage createUIAtlasImage(GameObject p, string url, int x = 0, int y = 0, int width = 50, int height = 50)
        {
            // Same steps as createImage, with the atlas-based image component.
            GameObject go = new GameObject();
            UIAtlasImage img = go.AddComponent<UIAtlasImage>();
            img.setSize(width, height);
            img.Url = url;
            go.name = "UIAtlasImage";
            go.layer = p.layer;
            go.transform.parent = p.transform;
            img.setLocation(x, y, 0);
            return img;
        }


		/// <summary>
		/// Uses the "single_grid" sprite from the main atlas. Its local scale is taken from
		/// PackUtil's pack background width and height, and MakePixelPerfect is called after that.
		/// </summary>
		public static UISlicedSprite createImageGrid(GameObject p,float x = 0f, float y = 0f){
			GameObject go = new GameObject ();
			UISlicedSprite img = go.AddComponent<UISlicedSprite> ();
			go.layer = p.layer;
			go.transform.parent = p.transform;
			go.name = "imageBg";
            go.transform.localScale = Vector3.one;
			img.atlas = MyUISettings.atlas;
			img.spriteName = "single_grid";
			img.transform.localScale = new Vector3(PackUtil.packBgWidth,PackUtil.packBgHeight,0);
			go.transform.localPosition = new Vector3(x,y,0);
			img.MakePixelPerfect ();
			return img;
		}

		/// <summary>
		/// The sprite name is built from the type, so type 2 gives "money_2". Only the main atlas
		/// is used, with no fallback search.
		/// </summary>
		public static UISlicedSprite createMoneyIcon(GameObject p, int type, float x=0, float y=0, float z=-0.01f, int depth=0)
		{
            GameObject go = createGameObject(p,x,y,z);
			UISlicedSprite sprite = go.AddComponent<UISlicedSprite> ();
			go.name = "moneyIcon";
			sprite.atlas = MyUISettings.atlas;
			sprite.spriteName = string.Concat("money_", type);
			sprite.MakePixelPerfect();
			sprite.depth = depth;
			return sprite;

		}


        /// <summary>
        /// 创建滚动容器
        /// </summary>
        public static ScrollContainer createScrollContainer(GameObject p)
        {
            // Scroll container, created with no position or size.
            GameObject go = new GameObject();
            ScrollContainer container = go.AddComponent<ScrollContainer>();
            go.name = "container";
            go.layer = p.layer;
            go.transform.parent=p.transform;

            return container;
        }
        
        /// <summary>
        /// Used by create&lt;T&gt; and the sprite and label helpers. It starts from an instantiated
        /// "testGameObject" resource rather than an empty object. With a null p the object stays
        /// unparented and keeps its own layer.
        /// </summary>
        public static GameObject createGameObject(GameObject p,float x = 0,float y = 0,float z = 0)
        {
            GameObject go = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("testGameObject")) as GameObject;
            go.name = "gameObject";
            if (p != null)
            {
                go.layer = p.layer;
                go.transform.parent=p.transform;
            }
			// Local rotation, scale and position are set after parenting. Assigning
			// transform.parent keeps the world transform, so without these lines the object would
			// carry offsets from its new parent.
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(x,y,z);
            return go;
        }

        /// <summary>
        /// Size and sprite names are set, then the location. The object is parented afterwards and
        /// named through the component.
        /// </summary>
        public static CustomButton createCustomButton(GameObject p, string btnName, string normalPath, string clickPath = "", string disablePath = "", int x = 0, int y = 0,int width = 50,int height = 50)
        {
            GameObject go = new GameObject();
            CustomButton button = go.AddComponent<CustomButton>();
            button.setSize(width, height);
            button.setSpriteName(normalPath, clickPath, disablePath);
            button.setLocation(x, y, 0);
            go.layer = p.layer;
            go.transform.parent=p.transform;
            button.name = btnName;
            return button;
        }
        /// <summary>
        /// The bold flag is set before setSpriteName. atlasName selects which atlas the sprite
        /// names are read from, and the location uses z -10.
        /// </summary>
        public static CustomInlayButton createCustomInlayButton(GameObject p, string btnName, string normalPath, string clickPath = "", string disablePath = "", int x = 0, int y = 0, UIEventListener.VoidDelegate onClick = null,string atlasName = "MyUISettings",bool neesBold = true )
        {
            GameObject go = new GameObject();
            CustomInlayButton button = go.AddComponent<CustomInlayButton>();
			button.needBold = neesBold;
            button.setSpriteName(normalPath, clickPath, disablePath, atlasName);
            button.setLocation(x, y, -10);
            go.layer = p.layer;
            go.transform.parent=p.transform;
            button.name = btnName;
            if (onClick != null)
            {
                button.onClick = onClick;
            }
            return button;
        }


        /// <summary>
        /// The confirm callback is stored on the component. setLocation is called here with x and y
        /// only.
        /// </summary>
        public static NumTextInput CreateNumTextInput(GameObject p, string name, int w, int h, int x, int y, VoidCallback confirmCallBack = null)
        {
            GameObject go = new GameObject();
            NumTextInput input = go.AddComponent<NumTextInput>();
            input.setSize(w, h);
            input.setLocation(x, y);
            input.confirmCallBack = confirmCallBack;
            go.name = name;
            go.layer = p.layer;
            go.transform.parent = p.transform;
            return input;
        }

        /// <summary>
        /// Adds any component to an object made by createGameObject, so it inherits that method's
        /// parenting, layer and reset transform.
        /// </summary>
        public static T create<T>(GameObject p, float x = 0, float y = 0, float z = 0) where T : Component
        {
            GameObject go = createGameObject(p, x, y,z);
            return go.AddComponent<T>();
        }
        /// <summary>
        /// 创建音量控制按键
        /// </summary>
        /// <param name="p"></param>
        /// <param name="lab">滑动条前面的写的字</param>
        /// <param name="name">设置按钮（GmaeObject）的命名，之后找设置按钮用</param>
        /// <param name="x">X轴位置</param>
        /// <param name="y">Y轴位置</param>
        /// <param name="z">Z轴位置</param>
        /// <returns></returns>
        public static VolumeSlider CreateVolume(GameObject p, string lab, string name = "Volume", float x = 0, float y = 0, float z = 0 )
        {
            
            // The name given here is set on the GameObject at creation. Unlike most helpers, the
            // parent's layer is not copied.
            GameObject go = new GameObject(name);
            go.transform.parent = p.transform;

            VolumeSlider btn = go.AddComponent<VolumeSlider>();
            btn.SetText(lab);
            go.transform.localPosition = new Vector3(x, y, z);
            go.transform.localScale = Vector3.one;
            return btn;
        }

        /// <summary>
        /// Same steps as CreateVolume, without text.
        /// </summary>
        public static SoundEffect_button CreateSoundEffect_Icon(GameObject p, string name = "Sound_Effect", float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = p.transform;
            SoundEffect_button btn = go.AddComponent<SoundEffect_button>();
            go.transform.localPosition = new Vector3(x, y, z);
            go.transform.localScale = Vector3.one;
            return btn;
        }

        //创建tiplabel
        public static UILabel CreateTipLabel(GameObject p, string text, int x, int y)
        {
            // Starts from createLabel, so it inherits its shadow. The font size is raised to 24
            // before measuring.
            UILabel label = createLabel(p, text, x, y, 100, 30, 20);
            label.fontSize = 24;
            label.spacingX = 1;
            // Shrinks or grows the box to the printed text plus 5 pixels of width. For example, a
            // printed size of 95×24 gives a 100×24 box.
            label.SetDimensions(System.Convert.ToInt32(label.printedSize.x) + 5, System.Convert.ToInt32(label.printedSize.y));//调整label才占得区域大小
            label.text = text;
            label.applyGradient = true;
            // The pivot turns Center only after sizing, so x,y ends up at the middle of the label
            // once the position is set below.
            label.pivot = UIWidget.Pivot.Center;
            label.name = "tipLabel";
            label.effectStyle = UILabel.Effect.Outline;
            label.gradientTop = new Color(1f, 0.9f, 0.8f);
            label.gradientBottom = new Color(1f, 0.7f, 0f);
            label.transform.localPosition = new Vector3(x, y);
            return label;
        }

        //创建图片按钮
        public static AtlasButton createAtlasBtn (GameObject p, string url, string text, float x, float y, int w, int h){
			// createGameObject is called without coordinates, so the position is set here with z
			// -1.
			GameObject go = createGameObject (p);
			go.transform.localPosition = new Vector3(x,y,-1);
			AtlasButton btn = go.AddComponent<AtlasButton>();
			btn.SetText(text);
			btn.setSize(w,h);
			btn.Url = url;

			return btn;

		}

		/// <summary>
		/// Reuses a pooled effect when one exists. Effects returned through destroyByType were
		/// unparented, so if go is null a reused effect stays at the scene root.
		/// </summary>
		public static FightNumberEffect createByType(GameObject go, int x = 0, int y = 0)
		{
            // Pooled effects are reused before new ones are built. A pooled instance is taken out
            // of the pool, placed under "go" at x and y, and activated again.
            FightNumberEffect fe = PoolManager.getFromPool<FightNumberEffect>();
            if (fe == null)
            {
                fe = create<FightNumberEffect>(go, x, y);
            }
            else
            {
                PoolManager.removeOne<FightNumberEffect>(fe);
                if (go != null)
                {
                    fe.gameObject.layer = go.layer;
                    fe.transform.parent = go.transform;
                }
                fe.transform.localRotation = Quaternion.identity;
                fe.transform.localScale = Vector3.one;
                fe.transform.localPosition = new Vector3(x, y, 0);
                fe.gameObject.SetActive(true);
            }
            return fe;
        }

        /// <summary>
        /// Returns true when PoolManager accepts p back into the pool, and false when p is
        /// destroyed instead.
        /// </summary>
        public static bool destroyByType<T>(MonoBehaviour p)
        {
            Type type = typeof(T);
            if (PoolManager.returnToPool<T>(p))
            {
                // Detaching the pooled object keeps it from being destroyed with its old parent,
                // and deactivating it hides it until createByType activates it again.
                p.transform.parent = null;
                p.gameObject.SetActive(false);
                return true;
            }
            else
            {
                UnityEngine.Object.Destroy(p.gameObject);
                p = null;
                return false;
            }
        }
		/// <summary>
		/// Uses the same atlas search as createUISprite, but the type is always Filled, the depth
		/// is 0, and the name is fixed. Borders are not checked.
		/// </summary>
		public static UIFilledSprite createUIFilledSprite(GameObject p, string spriteName, float x = 0, float y = 0, UIEventListener.VoidDelegate onClick = null, UIAtlas atlas = null)
		{
			if (atlas == null){
				if (MyUISettings.atlas.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas;
				else if (MyUISettings.atlas2.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas2;
				else if (MyUISettings.atlas3.GetSprite (spriteName) != null)
					atlas = MyUISettings.atlas3;
			}
			UISpriteData sp = atlas.GetSprite(spriteName);
			GameObject go = createGameObject(p, x, y);
			UIFilledSprite sprite = go.AddComponent<UIFilledSprite>();
			sprite.type = UISprite.Type.Filled;
			sprite.depth = 0;
			sprite.name = "UIFilledSprite";
			sprite.atlas = atlas;
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect();
			if (onClick != null)
			{
				UIEventListener listener = UIEventListener.Get(sprite.gameObject);
				listener.onClick = onClick;
				BoxCollider box = sprite.gameObject.AddComponent<BoxCollider>();
				box.size = new Vector3(sprite.width,sprite.height,0);
				sprite.autoResizeBoxCollider = true;
			}
			return sprite;	
		}

        /// <summary>
        /// The position is written again after MakePixelPerfect, and the caller chooses the atlas
        /// with no search.
        /// </summary>
        public static UISlicedSprite createSlicedSprite(GameObject p, string spriteName, UIAtlas atlas, float x = 0, float y = 0, float z = - 0.01f,  int depth = 0)
        {
            GameObject go = createGameObject(p, x, y, z);
            UISlicedSprite sprite = go.AddComponent<UISlicedSprite>();
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
            sprite.MakePixelPerfect();
            sprite.transform.localPosition = new Vector3(x, y, z);
            sprite.depth = depth;
            return sprite;

        }

		/// <summary>
		/// Same steps as createSlicedSprite.
		/// </summary>
		public static UISlicedSprite createUISlicedSprite(GameObject p, string spriteName, UIAtlas atlas, float x = 0, float y = 0, float z = - 0.01f,  int depth = 0)
		{
			GameObject go = createGameObject(p, x, y, z);
			UISlicedSprite sprite = go.AddComponent<UISlicedSprite>();
			sprite.atlas = atlas;
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect();
			sprite.transform.localPosition = new Vector3(x, y, z);
			sprite.depth = depth;
			return sprite;

		}

        /// <summary>
        /// 创建按钮
        /// </summary>
        /// <param name="p">父容器</param>
        /// <param name="btnName">按钮名称</param>
        /// <param name="normalPath">按钮正常的UISpriteName</param>
        /// <param name="clickPath">按下的图片</param>
        /// <param name="x">按钮X位置信息</param>
        /// <param name="y">按钮Y位置信息</param>
        /// <param name="z">按钮Z位置信息</param>
        /// <param name="onClick">点击的响应事件</param>
        /// <returns></returns>
        public static InlayButtonForAIFuBen createInlayButton(GameObject p, string btnName, string normalPath, string clickPath, string disablePath, float x, float y, float z, UIEventListener.VoidDelegate onClick = null,string atlasName = "MyUISettings", float scaleValue = 1.0f)
        {
            // The scale is applied before the sprite names and the location. needBold is always
            // true here.
            GameObject go = new GameObject();
            InlayButtonForAIFuBen button = go.AddComponent<InlayButtonForAIFuBen>();
			button.needBold = true;
			button.setScale(new Vector3(scaleValue, scaleValue, 1.0f));
            button.setSpriteName(normalPath, clickPath, disablePath, atlasName);
            button.setLocation(x, y, z);
            go.layer = p.layer;
            go.transform.parent = p.transform;
            button.name = btnName;
            if (onClick != null)
            {
                button.onClick = onClick;
            }
            return button;
        }

        public static VIPSprite CreateVIPSprite(GameObject p, int vipType, float x,float y, int w = 44, int h = 60)
        {
            // createGameObject already parents the object to p. The VIP type and size are then set
            // on the component.
            GameObject callBtn = createGameObject(p);
            callBtn.transform.parent = p.transform;

            VIPSprite spri = callBtn.AddComponent<VIPSprite>();
            spri.transform.localPosition = new Vector3(x, y);
            spri.type = vipType;
            spri.name = "vipSprite";                                                                                
            spri.SetSize(w,h);

            return spri;
        }
        /// <summary>
        /// createGameObject places the object at x,y, then SetLocation places it again with z,
        /// which defaults to 10. The caller's items list is assigned to itemsList.
        /// </summary>
        public static PopupList CreatePopupList(GameObject p, List<object> items, int x, int y, int z = 10)
        {
            GameObject go = UICreate.createGameObject(p, x, y);
            PopupList pop = go.AddComponent<PopupList>();

            pop.SetLocation(x, y, z);
            pop.itemsList = items;
            go.name = "PopupList";
            return pop;
        }

        /// <summary>
        /// A 4-by-2 table. Each row holds two values, read as moneyIconSize[i,0] and
        /// moneyIconSize[i,1].
        /// </summary>
        public static int[,] moneyIconSize = new int[,]{{19,19},{19,19},{17,20},{21,15}};
   }
