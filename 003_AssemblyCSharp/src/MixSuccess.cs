/*
 * Shows a fixed 400 by 300 window announcing an item that was combined. The static id, set before
 * the window starts, picks the item, and SetData uses it to fill the image, title and name label.
 * The window is a lazily created singleton on its own GameObject. An effect asset is loaded and
 * attached under the item image when it arrives. Pressing the button destroys the window, which
 * resets id to 0 and clears the singleton so the next access builds a fresh one.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;

	//合成成功界面
	public class MixSuccess:Window
	{
        /// <summary>
        /// Must be set before OnStart runs SetData; destroy resets it to 0.
        /// </summary>
        public static int id=0;
		private static MixSuccess _instance;
		public static MixSuccess instance {
			get { 
				if (_instance == null) {
					_instance = new GameObject("MixSuccess").AddComponent<MixSuccess>(); 
				} 
				return _instance;
			}
			
		}

		private ToolImage thingImage;
        private GameObject myContent;
        private GameObject effectObj;
		private UILabel lblTitle,lblThing;
        private Button btnGet;

        protected override void OnStart()
        {
			base.OnStart ();
			setSize(400,300);
			myContent = UICreate.createGameObject(this.gameObject,200,-150);
			myContent.gameObject.name = "myContent";
            lblTitle = UICreate.createLabel(myContent, "label", 0, 0, 100, 30,20);
            lblTitle.pivot = UIWidget.Pivot.Center;
            lblTitle.transform.localPosition = new Vector3(0, 98);
            lblTitle.fontSize = 34;
			lblTitle.effectStyle = UILabel.Effect.None;
			lblTitle.color = Color.black;
			lblThing = UICreate.createLabel(myContent, "label", 0, 0, 100, 30,20);
			lblThing.pivot = UIWidget.Pivot.Center;
			lblThing.transform.localPosition = new Vector3(0, -42);
			lblThing.effectStyle = UILabel.Effect.None;
			lblThing.color = Color.black;
			// The image sits between the labels: the title at y 98, the image at 19, the name at
			// -42 and the button near -100.
			thingImage = UICreate.create<ToolImage>(myContent, 0, 0, 0);
			thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			thingImage.showBind = true;
			thingImage.showItemCount=false;
			thingImage.cellType = 12;
			thingImage.setPackImageDepth (5);
			thingImage.setLocation (0,19,0);
			btnGet = UICreate.createButton(myContent, "获得", 0, 0, 125, 60, 24);
			btnGet.gameObject.transform.localPosition=new Vector3(0,-103);
			btnGet.onClick = ClickGet;
            btnGet.transform.localPosition = new Vector3(0, -97, 0);
			SetData();
        }

		public void SetData(){
            // The effect loads asynchronously, and loadCompelete attaches it later, possibly after
            // the window is gone.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_getSb", "effects/pet"), loadCompelete, null, null, null, LoadCacheType.PERMANENCE);

			ToolVO thing = new ToolVO();
			thing=MoreUtil.PackVo(id.ToString());
			thingImage.Value = thing;

            lblTitle.text = "合成了" + thing.name;
            lblThing.text = thing.name;
		}

        private void loadCompelete(LoadParam param)
        {
            // Unity's overloaded == reports a destroyed component as null, so a load that finishes
            // after destroy does nothing.
            if (this == null) return;
            effectObj = Instantiate(param.assetbundle.Load("GUI_getSb", typeof(GameObject))) as GameObject;
            // Parented to the image with unit scale, zero rotation and zero local position, so the
            // effect centres on the item.
            effectObj.transform.parent = thingImage.gameObject.transform;
            effectObj.transform.localScale = Vector3.one;
            effectObj.transform.eulerAngles = Vector3.zero;
            effectObj.transform.localPosition = new Vector3(0, 0, 0);
        }

        public void ShowWindow()
        {
            show();
        }

		public override void destroy(){
			// Clearing id and the singleton before the base teardown lets the next access build a
			// new window.
			id=0;
			_instance = null;
			base.destroy ();
		}

        private void ClickGet(GameObject go)
        {
            destroy();
        }

	}
