/*
 * Streams tiles of map s10100 into the scene as textured planes. A per-frame timer requests one
 * image per frame, first the "_a" tiles of list1 and then the "_b" tiles of list2. Each loaded
 * image is queued and turned into a plane on a later frame, one per frame. "_a" planes are visible
 * at once and "_b" planes stay hidden. Other code reaches the loader through instance and calls
 * show1 to swap the sets, which raises onOver, or destroy to remove all planes and stop the timer.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;
using System;

// 加载地图和出现地图
public class DramaExeDrawMap {
    /// <summary>
    /// Set by start to the most recently started loader.
    /// </summary>
    public static DramaExeDrawMap instance;

    public UIEventListener.VoidDelegate onOver;

    /// <summary>
    /// (row, column) pairs, removed as their requests are sent.
    /// </summary>
    private List<Vector2> list1;

    private List<Vector2> list2;

    private List<GameObject> map1;

    private List<GameObject> map2;

    /// <summary>
    /// Loaded images waiting to become planes; onFrame takes one per frame.
    /// </summary>
    private List<LoadParam> _waitForAnalytical;

    public DramaExeVO data;

    public DramaExeDrawMap() {
        list1=new List<Vector2>{
            new Vector2(3, 0), new Vector2(3, 1), new Vector2(3, 2), new Vector2(3, 3),
            new Vector2(4, 0), new Vector2(4, 1), new Vector2(4, 2), new Vector2(4, 3), 
            new Vector2(5, 0), new Vector2(5, 1), new Vector2(5, 2),
        };
        list2=new List<Vector2>{
             new Vector2(3, 2), new Vector2(3, 3),new Vector2(4, 0), new Vector2(4, 1), new Vector2(4, 2), new Vector2(4, 3), new Vector2(5, 0), 
            new Vector2(5, 1), new Vector2(5, 2)
        };
        map1=new List<GameObject>();
        map2=new List<GameObject>();
        _waitForAnalytical=new List<LoadParam>();
    }

    public void start() {
        instance=this;
        FrameTimerManager.getInstance().add(1, 0, onFrame, null, -1);
    }

    private void onFrame() {
        loadNext();
        
        // Building at most one plane per frame spreads texture and mesh work over frames.
        if (_waitForAnalytical.Count > 0) {
            analyticalImgComplete(_waitForAnalytical[0]);
            _waitForAnalytical.RemoveAt(0);
        }
    }

    private void loadNext() {
        if (list1.Count!=0) {
            LoadManager.getInstance().LoadImg(UrlManager.GetMapPath("s10100", "s10100_" + list1[0].x + "_" + list1[0].y + "_a.jpg"), loadImgComplete);
            list1.RemoveAt(0);
        } else if (list2.Count!=0) {
            LoadManager.getInstance().LoadImg(UrlManager.GetMapPath("s10100", "s10100_" + list2[0].x + "_" + list2[0].y + "_b.jpg"), loadImgComplete);
            list2.RemoveAt(0);
        }
    }

    private void loadImgComplete(LoadParam param) {
        var lp=new LoadParam();
        lp.url=param.url;
        lp.fileType=param.fileType;
        lp.texture2d=param.texture2d;
        _waitForAnalytical.Add(lp);
    }

    private void analyticalImgComplete(LoadParam param) {
        // For ".../s10100_3_2_a.jpg", +2 skips the slash and the next letter, leaving
        // "10100_3_2_a.jpg". The character after the first "_" gives x = 3, and the one before the
        // last "_" gives y = 2. Only one character is read for each, so indices must be single
        // digits.
        int i=param.url.LastIndexOf("/")+2;
        string url=param.url.Substring(i);
        string x=url.Substring(url.IndexOf("_")+1, 1);
        string y=url.Substring(url.LastIndexOf("_")-1, 1);
        i=int.Parse(x);
        int j=int.Parse(y);
        GameObject tile=GameObject.CreatePrimitive(PrimitiveType.Plane);
        tile.name=x+"_"+y;
        tile.transform.Rotate(new Vector3(0f, 180f, 180f));
        tile.transform.localScale=new Vector3(512, 512, 512);
        // x is the row and y the column of 512-unit tiles, placed at their centres: row 3, column
        // 2 lands at (1280, 1792).
        tile.transform.position=new Vector3(j * 512+256, i * 512+256, 1);
        // Layer 2 is Unity's Ignore Raycast layer.
        tile.layer=2;
        tile.renderer.material.mainTexture = param.texture2d;
        tile.renderer.material.mainTexture.wrapMode=TextureWrapMode.Clamp;
        tile.renderer.material.shader=Shader.Find("ty/TransparentCullBack");
        // A url containing "_a" goes to map1 and stays visible; any other url goes to map2 and
        // stays hidden until show1.
        if (param.url.IndexOf("_a") > 0) map1.Add(tile);
        else {
            tile.SetActive(false);
            map2.Add(tile);
        }
    }

    public void show1() {
        for (int i=0; i < map1.Count; i++) {
            UnityEngine.Object.Destroy(map1[i]);
        }
        map1.Clear();
        for (int i=0; i < map2.Count; i++) {
            map2[i].SetActive(true);
        }
        // onOver fires one frame after the swap; onFrame keeps running until destroy is called.
        FrameTimerManager.getInstance().add(1, 1, onEnd, null, -1);
    }

    public void destroy() {
        for (int i=0; i < map1.Count; i++) {
            UnityEngine.Object.Destroy(map1[i]);
        }
        for (int i=0; i < map2.Count; i++) {
            UnityEngine.Object.Destroy(map2[i]);
        }
        map1.Clear();map2.Clear();_waitForAnalytical.Clear();
        FrameTimerManager.getInstance().remove(onFrame);
    }

    private void onEnd() {
        onOver(null);
    }
}
