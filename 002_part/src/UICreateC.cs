/*
 * Builds NGUI widgets in code under a given parent GameObject. Most helpers call createGameObject,
 * which clones a Resources prefab, parents it and resets its transform, and then add and configure
 * one component. The background and button helpers start from an empty GameObject instead. Fonts
 * and atlases come from MyUISettings, so those must be set before a label or sprite is made.
 */
using UnityEngine;
public class UICreateC
{
	public UICreateC ()
	{
	}
	
	/// <summary>
	/// Copies the parent's layer so layer-based culling treats the child like its parent, and
	/// resets rotation and scale so the prefab's own values don't carry over; x, y and z are local
	/// to the parent.
	/// </summary>
	public static GameObject createGameObject (GameObject p, float x = 0, float y = 0, float z = 0)
	{
		GameObject gameObject = GameObject.Instantiate (Resources.Load ("testGameObject")) as GameObject;
		gameObject.name = "gameObject";
		gameObject.layer = p.layer;
		gameObject.transform.parent = p.transform;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = new Vector3 (x, y, z);
		return gameObject;
	}

	public static UISprite createUISprite (GameObject p, string spriteName, float x = 0, float y = 0, UIEventListener.VoidDelegate onClick = null, UIAtlas atlas = null)
	{
		// With no atlas given, searches MyUISettings.atlas, then atlas2, atlas3 and atlas4, and
		// takes the first one that holds spriteName.
		if (atlas == null) {
			if (MyUISettings.atlas.GetSprite (spriteName) != null) {
					atlas = MyUISettings.atlas;
			} else if (MyUISettings.atlas2.GetSprite (spriteName) != null) {
					atlas = MyUISettings.atlas2;
			} else if (MyUISettings.atlas3.GetSprite (spriteName) != null) {
					atlas = MyUISettings.atlas3;
			} else if (MyUISettings.atlas4.GetSprite (spriteName) != null) {
					atlas = MyUISettings.atlas4;
			}
		}
		UISpriteData spriteData = atlas.GetSprite (spriteName);
		GameObject gameObject = UICreateC.createGameObject (p, x, y, 0);
		UISprite sprite = gameObject.AddComponent<UISprite> ();
		// A nonzero border on any side marks a nine-sliced sprite, so it is drawn Sliced and
		// stretches without scaling its corners.
		if (spriteData.borderBottom != 0 || spriteData.borderTop != 0 || spriteData.borderLeft != 0 || spriteData.borderRight != 0) {
			sprite.type = UIBasicSprite.Type.Sliced;
		}
		sprite.depth = 0;
		sprite.name = "UISprite";
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		// Sizes the widget to the sprite's pixel dimensions, which the collider size below reads.
		sprite.MakePixelPerfect ();
		if (onClick != null) {
			UIEventListener listener = UIEventListener.Get (sprite.gameObject);
			listener.onClick = onClick;
			// NGUI delivers clicks only to objects with a collider; autoResizeBoxCollider keeps
			// the collider matched if the sprite is resized later.
			BoxCollider collider = sprite.gameObject.AddComponent<BoxCollider> ();
			collider.size = new Vector3 (sprite.width, sprite.height, 0);
			sprite.autoResizeBoxCollider = true;
		}
		return sprite;
	}

	/// <summary>
	/// Does the same as createGameObject, then adds one component of type T, left at its defaults.
	/// </summary>
	public static T create<T>(GameObject p,float x = 0,float y = 0) where T : Component{
		GameObject gameObject=createGameObject(p,x,y,0);
		return gameObject.AddComponent<T>();
	}
			
	
	/// <summary>
	/// create 创建带颜色标签组件
	/// </summary>
	/// <param name="p"> 
	/// 父对象
	/// </param>
	/// <param name="lab">
	/// label标签
	/// </param>
	/// <param name="x">
	/// x轴位置
	/// </param>
	/// <param name="y">
	/// y轴位置
	/// </param>
	/// <param name="w">
	/// 宽度
	/// </param>
	/// <param name="h">
	/// 高度
	/// </param>
	public static UILabel createLabel(GameObject p,string lab="label",int x=0,int y=0,int w=100,int h=30){
		// Makes white text with a black shadow and a left pivot; with ResizeFreely, w and h only
		// set the starting size before the text resizes the label.
		GameObject gameObject=createGameObject(p,x,y,0);
		UILabel label=gameObject.AddComponent<UILabel>();
		label.bitmapFont=MyUISettings.font;
		label.text=lab;
		label.color=Color.white;
		label.depth=1;
		label.pivot=UIWidget.Pivot.Left;
		label.keepCrispWhenShrunk=UILabel.Crispness.Never;
		label.transform.localScale=Vector3.one;
		label.overflowMethod=UILabel.Overflow.ResizeFreely;
		label.effectStyle=UILabel.Effect.Shadow;
		label.effectColor=new Color(0,0,0,255);
		label.SetDimensions(w,h);
		label.transform.localPosition=new Vector3(x,y,0);
		return label;
	}

	/// <summary>
	/// Uses a new empty GameObject rather than the prefab, and leaves size, image URL and position
	/// to SimpleBg.
	/// </summary>
	public static SimpleBg createSimpleBgC(GameObject p,string url="",int x=0,int y=0,int w=10,int h=10,float z=0){
		GameObject gameObject=new GameObject();
		SimpleBg simpleBg=gameObject.AddComponent<SimpleBg>();
		gameObject.name="bg";
		gameObject.layer=p.layer;
		gameObject.transform.parent=p.transform;
		simpleBg.setSize(w,h);
		simpleBg.Url=url;
		simpleBg.setLocation(x,y,z);
		return simpleBg;
	}

	/// <summary>
	/// Same setup as createLabel, but with black text and no shadow effect.
	/// </summary>
	public static UILabel createBlackLabel(GameObject p, string lab="label", int x=0, int y=0, int w = 100, int h = 30)
	{
		GameObject gameObject = createGameObject(p, x, y, 0);
		UILabel label=gameObject.AddComponent<UILabel>();
		label.bitmapFont=MyUISettings.font;
		label.text=lab;
		Color32 co = new Color32(0,0,0,255);
		label.color = co;
		label.depth=1;
		label.pivot=UIWidget.Pivot.Left;
		label.keepCrispWhenShrunk=UILabel.Crispness.Never;
		label.transform.localScale=Vector3.one;
		label.overflowMethod=UILabel.Overflow.ResizeFreely;
		label.SetDimensions(w, h);
		label.transform.localPosition = new Vector3(x, y, 0);
		return label;
	}

	/// <summary>
	/// Sets local z to -10, where the other helpers use 0; ButtonC applies the text, size and font
	/// size.
	/// </summary>
	public static ButtonC createButton(GameObject p, string lab="button", int x=0, int y=0, int w=85, int h=45,int fontSize = 18){
		GameObject gameObject=new GameObject();
		ButtonC button=gameObject.AddComponent<ButtonC>();
		gameObject.name="mybutton";
		gameObject.layer=p.layer;
		gameObject.transform.parent=p.transform;
		button.setText(lab);
		button.setSize(w,h);//大小
		button.setLocation(x,y,-10);
		button.FontSize = fontSize;
		return button;
	}
}
