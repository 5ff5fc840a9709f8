/*
 * An NGUI texture widget with a box collider that loads its image from a URL through LoadManager.
 * Start builds the texture and collider. Values set earlier (gray, depth, URL, enabled state) are
 * stored in fields and applied at that point. Size changes only set isChange, and Update applies
 * them on a later frame through changeSize. A finished load is accepted only if it still matches
 * the current _url. A 1x1 size means the image's own size is used.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

    public class Image:NewBieButton
    {
        /// <summary>
        /// The default 1x1 size acts as "unsized": CompleteCallBack replaces it with the loaded
        /// texture's dimensions.
        /// </summary>
        public int w = 1;
        public int h = 1;

        protected UITexture texture;
        protected BoxCollider boxCollider;
        public UIEventListener.VoidDelegate onClick;
        public UIEventListener.BoolDelegate onPress;

        /// <summary>
        /// Dirty flag read by Update; changeSize clears it.
        /// </summary>
        bool isChange = false;
        private string _url = "";
        private bool _enable = true;
        private bool isGray = false;
        private UIWidget.Pivot _pivot = UIWidget.Pivot.Center;
        public UIEventListener.VoidDelegate onLoadComplete;
  /// <summary>
  /// Stored so a setDepth call made before the texture exists still applies in initTexture.
  /// </summary>
  private int depth = 0;
        void Start()
        {
            createChildren();
        }


        protected virtual void createChildren()
        {
            // The texture widget is created before the collider, so AddWidgetCollider has a widget
            // to fit.
            initTexture();

            this.gameObject.transform.localScale = new Vector3(1, 1, 1);

            boxCollider = NGUITools.AddWidgetCollider(this.gameObject);
            
            listener = UIEventListener.Get(this.gameObject);
            // Handlers are copied at this moment; later changes to onClick only reach the listener
            // through addRemoveListener.
            listener.onClick = onClick;
            listener.onPress = onPress;

            // Applies any setEnable call made before Start.
            boxCollider.enabled = _isEnable;
        }

        public bool addRemoveListener
        {
            get
            {
                return hasEventListener;
            }

            // Toggles only the click handler (onPress stays wired). It uses listener, so it needs
            // createChildren to have run.
            set
            {
                hasEventListener = value;
                if (!hasEventListener)
                {
                    listener.onClick = null;
                }
                else
                {
                    listener.onClick = onClick;
                }
            }
        }



        bool _isEnable = true;
        bool hasEventListener = false;
        protected UIEventListener listener;
        void OnPress(bool pressed)
        {
            // Checks the enable property, which is separate from _isEnable: setEnable drives the
            // collider and gray state, while enable only marks the widget dirty.
            if (!enable) return;
            if (isGray) return;
            if (pressed)
            {
                // Darkens the texture to about 73 percent while pressed and resets it on release.
                texture.color = new Color(0.7294118f,0.7294118f,0.7294118f,255);
            }
            else
            {
                texture.color = new Color(255,255,255,255);
            }
        }

        protected virtual void initTexture()
        {
            GameObject go = this.gameObject;
            go.name = "image";
            texture = NGUITools.AddWidget<UITexture>(go);
            texture.name = "texture";
            texture.transform.localPosition = new Vector3(0, 0, -1);
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            // Applies the gray state, depth and URL stored before the texture existed.
            setGray(isGray);
            setDepth(depth);
            LoadUrl(_url);
        }

        override public int width
        {
            get
            {
                return w;
            }
            set
            {
                w = value;
            }
        }
        override public int height
        {
            get
            {
                return h;
            }
            set
            {
                h = value;
            }
        }


        public bool enable
        {
            get
            {
                return _enable;
            }
            set
            {
                // Assigning the same value does not mark the widget dirty.
                if (_enable == value) return;
                _enable = value;

                isChange = true;
            }
        }


        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                // Null is ignored and an unchanged URL is not reloaded. Before Start, LoadUrl
                // returns early, and initTexture loads the stored URL later.
                if (value == null) return;
                if (_url == value)
                    return;
                _url = value;

                LoadUrl(value);
            }
        }

        public Texture MainTexture
        {
            get
            {
                if (texture == null) return null;
                return texture.mainTexture;
            }
        }
       


        public void setSize(int w, int h)
        {
            this.w = w;
            this.h = h;

            // Takes effect in the next Update through changeSize.
            isChange = true;
        }

        public void setLocation(float x, float y, float z = 0)
        {
            this.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        public void setGray(bool show)
        {
            isGray = show;
            if (texture == null)
                return;
            if (show)
                texture.color = new Color32(0, 255, 0xff, 0xff);
            else
                texture.color = Color.white;
        }

        public void setEnable(bool isEnable)
        {
            this._isEnable = isEnable;
            // Disabling also grays the texture, and enabling clears the gray.
            this.isGray = !isEnable;
            // Before createChildren this only stores the state; createChildren and initTexture
            // apply it.
            if (boxCollider == null)
                return;
            boxCollider.enabled = _isEnable;
            setGray(this.isGray);
        }

        protected virtual void changeSize()
        {
            texture.transform.localScale = Vector3.one;
            texture.SetDimensions(w, h);

            int depth = NGUITools.CalculateNextDepth(this.gameObject);

            boxCollider.center = Vector3.zero;
            boxCollider.size = new Vector3(w, h, 0);

            isChange = false;
        }

        void Update()
        {
            if (isChange)
            {
                changeSize();
            }
        }

        public void setDepth(int d)
        {
            depth = d;
            if (texture != null)
            {
                texture.depth = depth;
            }
        }

        protected virtual void LoadUrl(string url)
        {
            // An empty URL means nothing to load, so the texture stays as it is.
            if (texture == null || url == "") return;
            texture.gameObject.SetActive(true);

            // The current _url is passed as the custom parameter and returned in the callback,
            // where it is compared to detect stale loads.
            LoadManager.getInstance().LoadImg(url, new LoadRequest.DownCompleteDelegate(CompleteCallBack), _url, new LoadRequest.ErrorDelegate(LoadImageError), null, 2);

            texture.transform.localScale = Vector3.one;
            // Sizes the texture right away with the current w and h while the load is pending.
            texture.SetDimensions(w, h);

            setPivot(_pivot);
        }

        public void setPivot(UIWidget.Pivot p)
        {
            _pivot = p;
            if (texture != null)
            {
                texture.pivot = p;
            }
        }

        protected virtual void Unload()
        {
            if (texture != null)
                texture.gameObject.SetActive(false);
            // Clearing _url makes any late load result fail the match in CompleteCallBack, and
            // lets the same URL be set again.
            _url = "";
        }

        protected virtual void CompleteCallBack(LoadParam param)
        {
            // Stale loads are dropped. For example, if Url changes from "a" to "b" and "a"
            // finishes first, customParam "a" differs from "b" and the callback returns.
            if (_url != (string)param.customParam)
                return;
            param.texture2d.Compress(false);
    
            texture.mainTexture = param.texture2d;
            // With the default 1x1 size and a 256x128 image, w becomes 256 and h becomes 128.
            if (w == 1 && h == 1)
            {
                w = texture.mainTexture.width;
                h = texture.mainTexture.height;
            }
        texture.SetDimensions(w, h);

            if (onLoadComplete != null) onLoadComplete(this.gameObject);

                // The collider is resized to the final size only after onLoadComplete has run.
                boxCollider.size = new Vector3(w, h, 0);
        }

        private void LoadImageError(LoadRequest error)
        {


            // On error a built-in icon from Resources is shown, and w, h and the collider keep
            // their sizes.
            texture.mainTexture = Resources.Load("image/icon/loaded_icon") as Texture2D;

            if (onLoadComplete != null) onLoadComplete(this.gameObject);
       
        }

        protected virtual void SetValue(IToolVO data)
        {
        }

        protected virtual void Clean()
        {
            Unload();
        }


        
        /// <summary>
        /// Unloads the image, then destroys the object this component sits on. The texture was
        /// added as its child, so texture.transform.parent is this object.
        /// </summary>
        public void dispose()
        {
            Unload();

            if (texture != null && texture.transform.parent != null) //可能texture已经释放
            {//release texture
                UnityEngine.Object.Destroy(texture.transform.parent.gameObject);
            }

        }


    }
