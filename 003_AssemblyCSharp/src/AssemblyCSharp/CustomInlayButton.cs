/*
 * A clickable NGUI button that loads a sprite by name, either from an atlas already set or through
 * LoadManager using a module atlas URL. When the sprite arrives, createImage builds a sliced
 * UISprite, a widget collider and an event listener. Three sprite names drive the normal, click
 * and disable looks, switched by press, click toggling, Selected and setEnable, and
 * currentBtnState records the last one shown. An optional child label shows text or a
 * once-per-second countdown, and an optional effect is loaded from an asset bundle and parented to
 * the button. Sprite names, size, position and initState should be set before Start, because Start
 * positions the button and begins loading.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class CustomInlayButton : ActivityIcon
	{
		/// <summary>
		/// A click sprite name containing this marker sets hasMask, so the click state tints the
		/// normal sprite instead of swapping to clickUrl.
		/// </summary>
		public const string CLICK_MASK="click_Mask";//是否需要使用click状态自动的mask
		public const string NORMAL="normal";
		public const string CLICK="click";
		public const string DISABLE="disable";

		#region 属性变量
		/// <summary>
		/// Local position, applied in createChildren through setLocation; px, py and pz change only
		/// these fields, not the transform.
		/// </summary>
		float x=0;
		float y=0;
		float z=0;
		/// <summary>
		/// w and h both equal to 1 act as an unset marker: createImage then sizes the sprite to its
		/// pixel-perfect size, and ShowTips checks the same pair.
		/// </summary>
		protected int w=1;
		protected int h=1;
		public int fontSize=20;

		private string normalUrl="";
		private string clickUrl="";
		private string disableUrl="";
		protected UISprite uiSprite;

		public UIEventListener.VoidDelegate onClick;
		public UIEventListener.BoolDelegate onPress;
		protected UIEventListener listener;

		private bool isEnable=true;
		public object data;
		/// <summary>
		/// State applied after the sprite is created; any value other than normal or click falls
		/// through to the disable state.
		/// </summary>
		public string initState="normal";
		protected BoxCollider boxCollider;
		private bool hasMask=false;

		private UILabel textlabel;

		public UIAtlas atlas;
		private string atlasName;
		private LoadParam currentLoadParam;
		private GameObject effectObject;
		public string currentBtnState;
		private Animator animator;
		private UISprite tipsSprite;
		/// <summary>
		/// Collider size; zero means take w and h when the sprite is created, and SetBoxSize
		/// overrides it.
		/// </summary>
		private int boxW ;
		private int boxH;
		private int boxCenter_x;
		private int boxCenter_y;
		/// <summary>
		/// When true, a click toggles isClick between the click and normal looks, and releasing a
		/// press keeps the click look.
		/// </summary>
		public bool isChangeState=false;
		private bool isClick=false;
		public int depth=0;
		private int time;
		/// <summary>
		/// Last text passed to setText, replayed onto a new label in createChildren.
		/// </summary>
		private string initText="";
		/// <summary>
		/// Module resource URL kept after the load so dispose can remove the resource.
		/// </summary>
		private string currentLoadParamUrl="";

		public bool isPlay=false;
		public bool isPlayed = false;
		public bool needBold=true;
		public UILabel.Effect labelEffect=UILabel.Effect.Outline;
		public bool isHasTips=false;
		public string effectName="GUI_xinshou_HDBJ";
		/// <summary>
		/// When false, createImage clears the sprite name and atlas after setup, so the button
		/// keeps its collider but draws nothing.
		/// </summary>
		private bool isShow=true;
		private string labelStr="";
		#endregion

		// Use this for initialization
		void Start () 
		{
			createChildren();
		}

		public void setEffectVisible( bool enable)
		{
			if(effectObject!=null)
			{
				if(!enable)
				{
					// Particles are cleared before the effect is deactivated, so old particles do
					// not reappear when it is shown again.
					if(effectObject.GetComponentInChildren<ParticleSystem>()!=null)
					{
						effectObject.GetComponentInChildren<ParticleSystem>().Clear();
					}
				}
				effectObject.SetActive(enable);

			}
		}

		protected virtual void createChildren()
		{
			gameObject.transform.localScale=new Vector3(1,1,1);
			setLocation(x,y,z);
			// Only the click name is checked: a clickUrl of "btn_click_Mask" sets the mask, while
			// an empty clickUrl never does.
			if(clickUrl.Length>0&&clickUrl.IndexOf(CLICK_MASK)>=0)
				hasMask=true;

			beginToLoad();
			if(initText!="")
			{
				initTextLabel();
				setText(initText,needBold);
			}
		}

		private void initTextLabel()
		{
			// The label is created once; the setters below call this so they work before any text
			// has been set.
			if(textlabel==null)
			{
				textlabel= UICreate.createLabel(gameObject,"",0,0,100,30,20);
				textlabel.pivot=UIWidget.Pivot.Center;
				textlabel.transform.localPosition=new Vector3(0,0,0);
				textlabel.name="textlabel";
				
				textlabel.effectStyle=labelEffect;
				textlabel.fontSize=fontSize;
				textlabel.effectDistance=FontConfig.stroke_1;
				textlabel.depth=NGUITools.CalculateNextDepth(textlabel.gameObject)+1;
				textlabel.effectColor= new Color(0 ,0 ,0);
				textlabel.color=new Color32(255,155,0,255);			
			}
		}

		private void beginToLoad()
		{
			if(atlas!=null)
			{
				createImage(normalUrl,atlas);
			}
			else
			{
				// Everything after the last '?' becomes customParam, which CompleteCallBack uses
				// as the sprite name. The part before it is the resource path, so "path/atlas?btn"
				// loads "path/atlas" with customParam "btn".
				string url=UrlManager.ModuleAtlasPath(atlasName,normalUrl,"uiatlas");
				int index= url.LastIndexOf("?");
				string res=url.Substring(0,index);
				string customParam=url.Substring(index+1);
				LoadManager.getInstance().LoadModuleResource(res,CompleteCallBack,customParam,null,null,2);
			}
		}

		/// <summary>
		/// textlabel位置位移 
		/// </summary>
		/// <param name="v">位移</param>
		public void setTextlabelPosition(Vector3 v)
		{
			initTextLabel();
			
			if(textlabel!=null)
			{
				textlabel.transform.localPosition=v;
			}
		}

		public void setTextlabelColor(Color color)
		{
			initTextLabel();
			
			if(textlabel!=null)
			{
				textlabel.color=color;
				// White text also switches the effect to a shadow; other colours keep the current
				// effect.
				if(color==Color.white)
					textlabel.effectStyle=UILabel.Effect.Shadow;
			}
		}

		public void setTextEffect(UILabel.Effect effect)
		{
			if(textlabel!=null)
				textlabel.effectStyle=effect;
		}

		private void setSprite(UIAtlas uiatlas)
		{
		}

		private void CompleteCallBack(LoadParam param)
		{
			// The param is held only briefly: removeLoadParamReference clears it 0.3 seconds after
			// createImage, while the url stays for dispose.
			currentLoadParam=param;
			currentLoadParamUrl=currentLoadParam.url;
			createImage(param.customParam.ToString(),param.uiatlas);
		}

		/// <summary>
		/// 按钮点击响应 可以通过设置onClick.VoidDelegate 来响应
		/// </summary>
		/// <param name="btn">被点击的游戏对象</param>
		protected virtual void onClickCallBack(GameObject btn)
		{
			// enabled is the component flag and isEnable is the setEnable flag; both must be true.
			if(enabled&&isEnable)
			{
				if(isChangeState)
				{
					isClick=!isClick;
					if(isClick)
					{
						showClickState();
					}else
					{
						showNormalState();
					}
				}
				// The sound plays and onClick runs only after the state toggle, so a handler sees
				// the new Selected value.
				AudioUtil.biaoqianClickBtnSound();

				if(onClick!=null ) onClick(btn);

			}
		}



		/// <summary>
		/// 设置是否被选中
		/// </summary>
		public bool Selected{
			get{
				return isClick;
			}
			set{
				isClick=value;
				if(isClick)
				{
					showClickState();
				}else
				{
					showNormalState();
				}
			}
		}

		/// <summary>
		/// 播放特效
		/// </summary>
		public void playEffects(bool enable=true)
		{
			// enable travels as customParam to prepareLoad, which either instantiates the effect
			// or destroys it.
			isPlay=enable;
			isPlayed=true;
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName,"effects"),prepareLoad,enable,null,null,2);
		}

		private void prepareLoad(LoadParam param)
		{
			bool enable=(bool)param.customParam;
			if(enable)
			{
				// this!=null uses Unity's destroyed-object check, so a button destroyed during the
				// load creates nothing, and an effect that already exists is not created again.
				if(effectObject==null&&this!=null)
				{
					effectObject=Object.Instantiate(param.assetbundle.Load(effectName)) as GameObject;
					effectObject.transform.parent=gameObject.transform;
					effectObject.transform.localScale=Vector3.one;
					effectObject.name="effectObject";
					effectObject.transform.localPosition=new Vector3(0,0,0);
					EffectUitl.resetShader(effectObject.transform);
					animator=effectObject.gameObject.GetComponent<Animator>();
					replayPlayeffect();
				}
			}else
			{
				if(effectObject!=null)
				{
					Object.Destroy(effectObject);
				}
			}

		}

		public void replayPlayeffect()
		{
			if(animator!=null)
			{
				// Restarts the effect's animator; it does nothing until prepareLoad has found one.
				animator.Play(0);
			}
		}

		/// <summary>
		/// 设置图片名字
		/// </summary>
		/// <param name="normalPath">Normal path.</param>
		/// <param name="clickPath">Click path.按需使用</param>
		/// <param name="disablePath">Disable path.按需使用</param>
		public void setSpriteName(string normalPath,string clickPath="",string disablePath="",string atlasNa="")
		{
			normalUrl=normalPath;
			clickUrl=clickPath;
			disableUrl=disablePath;
			// A different atlas name drops the current atlas so beginToLoad uses the loader; on
			// the first call atlasName is null and the atlas is kept.
			if(atlasName!=null&&atlasNa!=atlasName)
				atlas=null;
			atlasName=atlasNa;
			// For this name the three shared atlases are searched in order, and the first one
			// holding normalPath is used without any load; if none has it, atlas keeps the value
			// from above.
			if(atlasNa=="MyUISettings")
			{
				if(MyUISettings.atlas.GetSprite(normalPath)!=null)
					atlas=MyUISettings.atlas;
				else if(MyUISettings.atlas2.GetSprite(normalPath)!=null)
					atlas=MyUISettings.atlas2;
				else if(MyUISettings.atlas3.GetSprite(normalPath)!=null)
					atlas=MyUISettings.atlas3;
			}
			// Loads at once, so calling this after Start replaces the sprite, while createChildren
			// loads again at Start.
			beginToLoad();
		}

		public void SetShow(bool showValue){
			isShow = showValue;
		}

		/// <summary>
		/// 通过一个spritename从uiatlas中获取UISprite，并且设置相关属性
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="spriteName">Sprite name.</param>
		/// <param name="uiatlas">Uiatlas.</param>
		protected virtual void createImage(string spriteName,UIAtlas uiatlas)
		{
			// Empty or whitespace names and a null atlas are ignored, leaving any current sprite
			// in place.
			if(spriteName.Trim().Length==0||uiatlas==null)return ;
			if(uiSprite==null)
			{
				// The sprite sits on the button's own GameObject and is added once, then reused on
				// later loads.
				uiSprite=gameObject.AddComponent<UISprite>();
			}
			atlas=uiatlas;
			uiSprite.depth=NGUITools.CalculateNextDepth(gameObject);
			uiSprite.transform.localScale=Vector3.one;
			uiSprite.atlas=uiatlas;
			uiSprite.spriteName=	spriteName;
			uiSprite.type=UISprite.Type.Sliced;

			// setDepth replaces the depth computed above with the depth field and stacks bg,
			// numLabel and textlabel above it.
			setDepth(depth);

			boxCollider=NGUITools.AddWidgetCollider (gameObject);

			if(!isShow){
				uiSprite.spriteName = "";
				uiSprite.atlas = null;
			}

			uiSprite.MakePixelPerfect();
			// Without a setSize call, a 120x40 sprite keeps 120x40 and w,h become 120,40; after
			// setSize(200,60) the sliced sprite is stretched to 200x60.
			if(w==1&&h==1)
			{
				setSize(uiSprite.width,uiSprite.height);
			}else
			{
				setSize(w,h);
			}
			// The box follows the final w and h only if SetBoxSize has not set it.
			if(boxW==0)boxW=w;
			if(boxH==0)boxH=h;

			if(initState==NORMAL)
			{
				showNormalState();
			}else if(initState==CLICK)
			{
				showClickState();
			}else
			{
				showDisableState();
			}
			changeSize();
			listener=UIEventListener.Get(gameObject);
			listener.onClick=onClickCallBack;
			// onPress is copied here, so assigning the field later takes effect only after the
			// next createImage.
			listener.onPress=onPress;
			Invoke("removeLoadParamReference",0.3f);
		}

		private void removeLoadParamReference()
		{
			if(currentLoadParam!=null)
			{
				currentLoadParam.customParam=null;
				currentLoadParam=null;
			}
		}

		/// <summary>
		/// 设置菜单是否可用
		/// </summary>
		/// <param name="_isEnable">If set to <c>true</c> is enable.</param>
		public void setEnable(bool _isEnable)
		{
			isEnable=_isEnable;
			if(isEnable)
			{
				// showDisableState set initState to disable, so re-enabling resets it and a later
				// reload starts in the normal look.
				initState=NORMAL;
				showNormalState();
			}else
			{
				showDisableState();
			}
		}

		public void OnPress(bool pressed){
			// NGUI sends OnPress to this object: a press shows the click look, and a release
			// returns to normal unless isChangeState leaves the look to onClickCallBack.
			if(enabled&&isEnable)
			{
				if(pressed)
				{
					showClickState();
				}else
				{
					if(!isChangeState)
					{
						showNormalState();
					}
				}
			}
		}

		/// <summary>
		/// 设置倒数小时
		/// </summary>
		/// <param name="sec">Sec.</param>
		public void setCountDown(int sec)
		{
			// Calling again while the timer runs only resets time; zero or negative sec changes no
			// text and starts no timer.
			time=sec;
			if(time>0)
				setText(TimeTransform.getInstance().transSeconds6(time),needBold);
			if(time>0&&!IsInvoking("countDown"))
			{
				InvokeRepeating("countDown",1,1);
			}
		}

		private void countDown()
		{
			if(time<=0)
			{
				stopCountDown();
			}
			else
			{
				time--;
				// For the object with this name, once the remaining time is at or below the
				// configured "time" value, the text gets a localized prefix and the other time
				// format.
				if(gameObject.name == "100000019" && time <= JsonUtil.getInt (TwConfig.getConfig (), "time")) {
					setText(LanUtil.getValue (106905)+TimeTransform.getInstance().transSeconds5(time),needBold);
				} else
					setText(TimeTransform.getInstance().transSeconds6(time),needBold);
				
			}
		}


		/// <summary>
		/// 设置倒数小时，并且设定前缀
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="sec">Sec.</param>
		public void setCountDownWithLabel(string label,int sec)
		{
			// Cancels any running countdown first, which also clears the text.
			stopCountDown();
			time=sec;
			labelStr=label;
			if(time>0)
				setText(label+TimeTransform.getInstance().transSeconds5(time),needBold);
			if(time>0&&!IsInvoking("countDownWithLabel"))
			{
				InvokeRepeating("countDownWithLabel",1,1);
			}
		}

		private void countDownWithLabel()
		{
			if(time<=0)
			{
				stopCountDown();
			}else
			{
				// With sec 3 the label shows 3 at once, then 2, 1 and 0 one second apart; the next
				// tick finds 0, stops and clears the text.
				time--;
				setText(labelStr+TimeTransform.getInstance().transSeconds5(time),needBold);
			}
		}

		private void stopCountDown()
		{
			if(IsInvoking("countDownWithLabel"))
				CancelInvoke("countDownWithLabel");
			if(IsInvoking("countDown"))
				CancelInvoke("countDown");

			setText("",needBold);
		}

		/// <summary>
		/// 设置菜单上的text为str
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="str">String.</param>
		public void setText(string str,bool needBold=true)
		{
			// Stored even before the label exists, so createChildren can replay it; needBold wraps
			// the text in [b] and [-] markup.
			initText=str;
			initTextLabel();
			if(textlabel!=null)
			{
				if(needBold)
				{
					textlabel.text="[b]"+str+"[-]";
				}else
				{
					textlabel.text=str;
				}
			}
		}

		/// <summary>
		/// 显示选中态
		/// </summary>
		public void showClickState(){
			// With the mask, setClickVisible skips the sprite swap, so the normal sprite stays and
			// only its tint changes.
			if(hasMask){
				setNormalMask(true);
			}else
			{
				setNormalMask(false);
			}
			setClickVisible();
			currentBtnState=CLICK;
		}

		/// <summary>
		/// 显示普通态
		/// </summary>
		public void showNormalState(){
			setNormalMask(false);
			setNormalVisible();
			currentBtnState=NORMAL;
		}

		/// <summary>
		/// 显示不可用状态
		/// </summary>
		public void showDisableState(){
			setNormalMask(false);
			setDisableVisible();
			currentBtnState=DISABLE;
			initState=DISABLE;
		}

		private void setNormalVisible()
		{
			// An empty normalUrl leaves the current sprite name unchanged.
			if(uiSprite!=null&&normalUrl!="")
			{
				uiSprite.color=Color.white;
				uiSprite.spriteName=normalUrl;
			}
			if(boxCollider!=null)boxCollider.enabled=true;
		}

		private void setNormalMask(bool isShow)
		{
			if(isShow){
				if(uiSprite!=null){
					uiSprite.color=new Color(186f/255,186f/255,186f/255,255f);
				}
			}else{
				if(uiSprite!=null){
					uiSprite.color=new Color(255f,255f,255f,255f);
				}
			}
		}

		private void setClickVisible()
		{
			if(uiSprite!=null&&clickUrl!=""&&!hasMask)
			{
				uiSprite.color=Color.white;
				uiSprite.spriteName=clickUrl;
			}
			if(boxCollider!=null)boxCollider.enabled=true;

		}


		private void setDisableVisible()
		{
			// Without a disable sprite the current sprite is tinted instead; in both cases the
			// collider is turned off so clicks stop.
			if(uiSprite!=null&&disableUrl!="")
			{
				uiSprite.spriteName=disableUrl;
			}else if(uiSprite!=null&&disableUrl=="")
			{
				uiSprite.color=new Color(0,1,1);
			}
			if(boxCollider!=null)boxCollider.enabled=false;

		}


		/// <summary>
		/// 设置深度
		/// </summary>
		/// <param name="d">D.</param>
		public void setDepth(int d){
			// The sprite takes d, bg takes d+1, and the two labels take d+2, so text draws over
			// the background.
			depth=d;
			if(uiSprite!=null)uiSprite.depth=d;
			if(bg)bg.depth = d+1;
			if(numLabel)	numLabel.depth= d+2;
			if(textlabel)	textlabel.depth= d+2;
		}

		/// <summary>
		/// 更新碰撞盒的大小和中心
		/// </summary>
		protected virtual void changeSize(){
			int maxDepth=0;
			if(uiSprite!=null)
			{
				maxDepth=NGUITools.CalculateNextDepth(uiSprite.gameObject);
			}
			UnityEngine.Bounds bound= NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform);
			// Before createImage adds the collider this does nothing, and the stored centre and
			// size are applied on the first load.
			if(boxCollider!=null)
			{
				boxCollider.enabled=true;
				boxCollider.center=new Vector3(boxCenter_x,boxCenter_y,0);
				boxCollider.size=new Vector3(boxW,boxH,0);
			}
		}

		/// <summary>
		/// 设置图片大小
		/// </summary>
		/// <param name="w">宽</param>
		/// <param name="h">高</param>
		public void setSize(int w,int h)
		{
			// The size is stored even before the sprite exists, so createImage applies it later;
			// the collider box is not changed here.
			this.w=w;
			this.h=h;
			if(uiSprite!=null)
			{
				uiSprite.SetDimensions(w,h);
			}
		}

		/// <summary>
		/// 设置碰撞盒大小
		/// </summary>
		/// <param name="size">Size.</param>
		public void SetBoxSize(Vector3 size){
			// Only x and y are used, and the values are truncated to whole pixels.
			boxW=(int)size.x;
			boxH=(int)size.y;
			changeSize();
		}

		/// <summary>
		/// 设置碰撞盒的中心
		/// </summary>
		/// <param name="center_x">Center x.</param>
		/// <param name="center_y">Center y.</param>
		public void SetBoxCenter(int center_x=0,int center_y=0){
			boxCenter_x=center_x;
			boxCenter_y=center_y;
			changeSize();
		}

		/// <summary>
		/// 设置菜单的放大倍率
		/// </summary>
		/// <param name="scale">Scale.</param>
		public virtual void setScale(Vector3 scale)
		{
			// The sprite is on the button's own GameObject, so this scales the whole button and
			// its children.
			if(uiSprite!=null){
				uiSprite.gameObject.transform.localScale=scale;
			}
		}

		public void setLocation(float _x,float _y,float _z=-10)
		{
			x=_x;
			y=_y;
			z=_z;
			if(gameObject!=null)
			{
				gameObject.transform.localPosition=new Vector3(x,y,z);
			}
		}

		public void setSpriteZ(float z)
		{
			if(uiSprite!=null)
			{
				// The sprite is on the button's own GameObject, so this moves the whole button to
				// x and y zero at depth z.
				uiSprite.transform.localPosition=new Vector3(0,0,z);
			}
		}

		public UISprite GetUISprite(){
			return uiSprite;
		}

		#region 一些getset
		/// <summary>
		/// width and height report the stored w and h, not the sprite's current size; setting them
		/// does not resize the sprite.
		/// </summary>
		public override int width{
			get{
				return	w;
			}
			set{
				w=value;
			}
		}
		public override int height{
			get{
				return	h;
			}
			set{
				h=value;
			}
		}
		public float px{
			get{
				return x;
			}
			set{
				x=value;
			}
		}
		public float pz{
			get{
				return z;
			}
			set{
				z=value;
			}
		}
		public float py{
			get{
				return y;
			}
			set{
				y=value;
			}
		}
		#endregion
		public void ShowTips(bool show)
		{
			if(show)
			{
				if(tipsSprite==null)
				{
					// An unsized button is first set to its pixel-perfect size so the badge can be
					// placed: a 100x40 button puts the badge at 40,10 with depth+2.
					if(w==1&&h==1&&uiSprite!=null)
					{
						uiSprite.MakePixelPerfect();
						setSize(uiSprite.width,uiSprite.height);
						width=uiSprite.width;
						height=uiSprite.height;
					}
					isHasTips=true;
					tipsSprite=UICreate.createUISprite(gameObject,"tipsIcon",width/2-10,height/2-10);
					tipsSprite.name="tipsSprite";
					tipsSprite.depth=depth+2;
					tipsSprite.SetDimensions(15,15);
				}
			}else
			{
				isHasTips=false;
				if(tipsSprite!=null)
				{
					GameObject.Destroy(tipsSprite.gameObject);
					tipsSprite=null;
				}
			}
		}

		public void dispose()
		{
			// Releases the loaded module resource by URL, then destroys the created components;
			// the GameObject goes last, after the inherited clean().
			if(currentLoadParamUrl!="")
			{
				LoadManager.getInstance().removeResource(currentLoadParamUrl);
				currentLoadParamUrl="";
			}

			if(uiSprite!=null)
			{
				uiSprite.spriteName="";
				uiSprite.atlas=null;
				GameObject.Destroy(uiSprite);
				uiSprite=null;

			}

			if(atlas!=null)
			{
				atlas=null;
			}

			if(effectObject!=null)
			{
				GameObject.Destroy(effectObject);
				effectObject=null;
			}

			if(textlabel!=null)
			{
				GameObject.Destroy(textlabel.gameObject);
			}

			if(boxCollider!=null)
			{
				GameObject.Destroy(boxCollider);
			}
			onClick=null;
			onPress=null;
			if(listener!=null)
			{
				// Destroy is deferred until the end of the frame, so the delegates can still be
				// cleared on the listener right after.
				GameObject.Destroy(listener);
				listener.onClick=null;
				listener.onPress=null;
				listener=null;
			}
			clean();
			GameObject.Destroy(gameObject);
		}
	}
}
