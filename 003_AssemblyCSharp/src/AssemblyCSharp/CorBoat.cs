/*
 * A horizontally movable sprite kept between leftMargin and rightMargin. Start builds the sprite,
 * a trigger BoxCollider and a kinematic Rigidbody, and hooks press events through UIEventListener.
 * The sprite moves by dragging while pressed or in steps of leftRightDistance through goLeft and
 * goRight. stopMove freezes all of these moves for a set time, and onMyPress passes press events
 * on to a caller.
 */
using AssemblyCSharp;
using UnityEngine;

namespace AssemblyCSharp
{
	public class CorBoat : MonoBehaviour
	{
		public float leftRightDistance = 20f;
		public float leftMargin = 121f;
		public float rightMargin = 820f;
		private float  tweenSpeed = 6f;
		public Vector3 dir = Vector3.zero;
		public delegate void PressDelegate (GameObject go, bool press);
		public PressDelegate onMyPress;
		private UIAtlasSimpleBg item;
		private Vector2 endPoint;
		private bool _isStop;
		private Camera cam;
		private int depth;
		private BoxCollider boxCollider;
		private float pixelSizeAdjustment;
		
		// Use this for initialization
		private void Start () {
			item = UICreate.createUIAtlasSimpleBg (this.gameObject,UrlManager.ModuleAtlasPath("fubenCornucopia","boat","uiatlas"), 402, -257, 131, 74 , 0f);	
			item.setLocation(0f,0f,0f);
			int childDepth = NGUITools.CalculateNextDepth(this.gameObject);
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.gameObject.transform);
			boxCollider = this.gameObject.AddComponent<BoxCollider>();
			boxCollider.enabled = true;
			boxCollider.isTrigger = true;
			// The depth-based offset is computed and then discarded by the next line, which zeroes
			// z, so only the bounds' x and y are used.
			boxCollider.center = bounds.center + (Vector3.back * (childDepth * 0.25f));
			boxCollider.center = new Vector3(boxCollider.center.x,boxCollider.center.y,0);
			boxCollider.size = new Vector3(131f,74f,0f);
			
			// Unity reports trigger contacts only when one of the colliders has a Rigidbody;
			// kinematic with no gravity keeps physics from moving the sprite.
			Rigidbody rigidbody = this.gameObject.AddComponent<Rigidbody>();
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			
			UIEventListener listener = UIEventListener.Get(this.gameObject);
			listener.onPress = onPress;
			scaleRatio = Screen.width/960f;
			screenWidth = MainPanel.bottomRight.transform.localPosition.x-MainPanel.bottomLeft.transform.localPosition.x;
			cam = DataUtils.getUIRootCamera.GetComponent<Camera>();
			
			// Screen heights outside 640–1280 use GlobalVar.fullScreenHeight for the pixel
			// adjustment instead of the real height.
			if(Screen.height>1280 || Screen.height<640)
			{
				pixelSizeAdjustment = NGUITools.FindInParents<UIRoot> (this.gameObject.transform).GetPixelSizeAdjustment ((int)GlobalVar.fullScreenHeight);
				
			}else{
				pixelSizeAdjustment = NGUITools.FindInParents<UIRoot> (this.gameObject.transform).GetPixelSizeAdjustment (Screen.height);
				
			}
			
			// Applies any depth given through setDepth before Start, when item did not exist yet.
			setDepth(depth);
		}
		
		public void setDepth(int d){
			depth = d;
			if(item!=null)
			{
				item.setDepth(d);
			}
		}

		/// <summary>
		/// stopMove(true, t) freezes movement and schedules continueGame after t seconds (default
		/// 2). stopMove(false) unfreezes at once.
		/// </summary>
		public void stopMove(bool isStop,float time=2f)
		{
			_isStop = isStop;
			if(isStop)
			{
				Invoke("continueGame",time);
			}
		}
		
		private void continueGame()
		{
			_isStop = false;
		}
		
		bool isPress=false;
		float scaleRatio=1f;
		float screenWidth = 960f;
		private Vector3 localVect3=Vector3.zero;
		
		private void onPress(GameObject go, bool press)
		{
			// OnDrag moves the sprite only while this flag is true.
			isPress = press;
			
			if(onMyPress!=null)
			{
				onMyPress(go,press);
			}
		}
		
		public void setOnPressCallBack(PressDelegate cFun)
		{
			onMyPress = new PressDelegate(cFun);
		}
		
		
		/// <summary>
		/// The drag delta is divided by GlobalVar.scaleRatio to get local units: a 30-pixel drag at
		/// ratio 1.5 moves 20.
		/// </summary>
		private void OnDrag (Vector2 delta)
		{
			if(isPress)
			{
				if(!_isStop)
				{
					this.setLocation(this.gameObject.transform.localPosition.x + delta.x/GlobalVar.scaleRatio,this.gameObject.transform.localPosition.y,0f);
				}
			}
		}
		
		private void goTween()
		{
			if( DataUtils.absFloat ( getX() - endPoint.x) < tweenSpeed ) return;
			if(getX()<endPoint.x)
			{
				this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x +tweenSpeed,endPoint.y,0f);
			}else if(getX()>endPoint.x)
			{
				this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x - tweenSpeed,endPoint.y,0f);
			}
		}
		
		public void goLeft()
		{
			if(!_isStop) setLocation(this.gameObject.transform.localPosition.x- leftRightDistance,this.gameObject.transform.localPosition.y,0f);
		}
		
		public void goRight()
		{
			if(!_isStop)  setLocation(this.gameObject.transform.localPosition.x + leftRightDistance,this.gameObject.transform.localPosition.y,0f);
		}
		
		/// <summary>
		/// x values outside the range are ignored rather than clamped. At x 130 with
		/// leftRightDistance 20, goLeft asks for 110, which is below 121, so the sprite stays at
		/// 130.
		/// </summary>
		public void setLocation(float x,float y,float z=0f)
		{
			if(x>=leftMargin && x<=rightMargin)
			{
				localVect3.x = x;
				localVect3.y = y;
				localVect3.z = z;
				this.gameObject.transform.localPosition = localVect3;
			}
		}
		
		private float getX()
		{
			return this.gameObject.transform.localPosition.x;
		}
		private bool isDispose=false;
		
		public void dispose()
		{
			// Guarded so that a second call cannot clean or destroy twice.
			if(isDispose) return;
			isDispose = true;
			if(item!=null)
			{
				item.Clean();
				item = null;
			}
			Destroy(this.gameObject);
		}
		
	}
}
