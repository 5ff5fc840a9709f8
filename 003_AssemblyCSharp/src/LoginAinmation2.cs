/*
 * Drives the scrolling login background strip. For each index n modulo 9, load(n) creates one
 * textured quad and requests its JPEG. As each image arrives, onComplete sizes and textures its
 * quad and advances the running x position bx. LoadEffect places five camera effects along the
 * strip, onComplete2 builds top and bottom bars from an atlas, and OnDestroy releases those
 * resources. Start registers LoadManager's per-frame step on the default timer and Update pumps
 * that timer, so loads progress only while this component updates.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using MiniJSON;

public class LoginAinmation2 : MonoBehaviour
{
    /// <summary>
    /// Width of one background slot, also the base x offset of the effects.
    /// </summary>
    private const float NUMBER_1 = 512;
    private const float NUMBER_2 = 44;
    private const float NUMBER_3 = 22;
    private static string ZERO_TWO = "00";
    private static string ZERO_ONE = "0";

    private const string BG_STR = "bg";
    private GameObject bg;
    private UIAtlas atlas;

    /// <summary>
    /// Segment quads keyed by getId with the "bg" prefix.
    /// </summary>
    private Dictionary<string, GameObject> _bitmapDic;
    private int x0;
    private int x;
    private int col;
    void Start()
    {
        GetComponent<Camera>().backgroundColor = Color.black;

        FrameTimerManager.getInstance("default").add(1, 0, LoadManager.Instance.OnFrame, null, -1);
    }

    /// <summary>
    /// 延时
    /// </summary>
    private int delay = 1;
    /// <summary>
    /// 时间错
    /// </summary>
    private int step = 1;
    private int count = 0;

    private Vector3 localVect3 = new Vector3(0, 0, 10);
    private Vector3 bitMapVect3 = Vector3.zero;

    void Update()
    {
        FrameTimerManager.frameHandle();
    }

    /// <summary>
    /// 动图帧还原
    /// </summary>
    private void resetPostiton()
    {
        // Lays the nine segments at 512-unit spacing, pulling index 4 back 22 and later indexes
        // back 44; e.g. index 5 goes to 2560 - 44 = 2516. All nine ids must already be in
        // _bitmapDic.
        for (int i = 0; i < 9; i++)
        {
            if (i == 4)
            {
                bitMapVect3.x = NUMBER_1 * i - NUMBER_3;
            }
            else if (i > 4)
            {
                bitMapVect3.x = NUMBER_1 * i - NUMBER_2;
            }
            else
            {
                bitMapVect3.x = NUMBER_1 * i;
            }
            _bitmapDic[getId(i, BG_STR)].transform.localPosition = bitMapVect3;
        }
    }

    /// <summary>
    /// Index0 start  Index1 end
    /// </summary>
    private int index0 = -1;
    private int index1 = -1;
    /// <summary>
    /// 背景地图x
    /// </summary>
    private int bx = 0;
    /// <summary>
    /// 前景图地图x
    /// </summary>
    private int fx = 0;
    /// <summary>
    /// index0 starts at -1, so the first call always runs; calling again with the same index (after
    /// the modulo) returns at once.
    /// </summary>
    private void load(int n)
    {

        n = n % 9;
        if (index0 == n)
            return;
        index0 = n;
        GameObject g = null;
        if (_bitmapDic.ContainsKey(getId(index0, BG_STR)))
        {
            g = _bitmapDic[getId(index0, BG_STR)];
            // Returning to index 0 after wrapping moves segments 0 to 3 to follow the current end
            // bx, so the strip continues instead of jumping back.
            if (n == 0)
            {
                for (var i = 0; i < 4; i++)
                {
                    _bitmapDic[getId(i, BG_STR)].transform.localPosition = new Vector3(bx + 512 * i, 0, 0);
                }
            }
        }
        else
        {
            g = GameObject.CreatePrimitive(PrimitiveType.Quad);
            g.GetComponent<MeshCollider>().enabled = false;
            g.transform.parent = bg.transform;
            g.transform.Rotate(new Vector3(0f, 180f, 180f));
            // Until bx reaches 2000 the quad goes to its slot n*512, after that to bx; onComplete
            // may move it again.
            if (bx < 2000)
                g.transform.localPosition = new Vector3(n * 512, 0, 0);
            else
                g.transform.localPosition = new Vector3(bx, 0, 0);
            // Layer 2 is Unity's built-in Ignore Raycast layer, and with the mesh collider
            // disabled, segments never catch input.
            g.layer = 2;
            // Kept hidden until onComplete gives it a texture.
            g.SetActive(false);
            _bitmapDic[getId(index0, BG_STR)] = g;
            // The image name uses getId with an empty prefix, which onComplete parses back out of
            // the URL.
            AssemblyCSharp.LoadManager.getInstance().LoadImg(UrlManager.GetRealResourcesRootPath("/loadingImg/bg_" + getId(index0, "") + ".jpg", false), this.onComplete);
        }
    }

    /// <summary>
    /// 组合名字
    /// </summary>
    /// <param name="i"></param>
    /// <param name="prefix"></param>
    /// <returns></returns>
    private string getId(int i, string prefix = BG_STR)
    {
        // Picks the zero pad "00" below 10 and "0" otherwise, keeping the number part three
        // characters for indexes up to 99, which onComplete relies on.
        if (i < 10)
            return LanUtil.StringProfile(prefix, ZERO_TWO, i.ToString());
        else
            return LanUtil.StringProfile(prefix, ZERO_ONE, i.ToString());
    }

    /// <summary>
    /// 加载回来
    /// </summary>
    /// <param name="param"></param>
    private void onComplete(AssemblyCSharp.LoadParam param)
    {
        // The three characters after the URL's last underscore name the index, which finds the
        // matching quad.
        param.texture2d.Compress(false);
        Texture2D t2d = param.texture2d;
        int st = param.url.LastIndexOf("_") + 1;
        string n = param.url.Substring(st, 3);
        GameObject g = _bitmapDic[BG_STR + n];
        g.name = n;
        g.SetActive(true);
        // Width follows the image in pixels, height is fixed at 500; bx then advances by that
        // width.
        g.transform.localScale = new Vector3(t2d.width, 500, 1);
        g.renderer.material.mainTexture = t2d;
        g.renderer.material.mainTexture.wrapMode = TextureWrapMode.Clamp;
        bx += t2d.width;
        if (n == "004")
        {
            // Segment 4 is centred in a 512 slot. With a 468-wide image, (512 - 468) / 2 = 22, so
            // the quad lands 22 left of where bx stood before this image. The two corrections
            // cancel, leaving bx at its old value plus 468.
            bx -= (512 - t2d.width) / 2;
            g.transform.localPosition = new Vector3(bx - t2d.width, 0, 0);
            bx += (512 - t2d.width) / 2;
        }

        // Unlit shader, so scene lighting doesn't change the background.
        g.renderer.material.shader = Shader.Find("Unlit/Texture");
    }

    /// <summary>
    /// atlas UI上栏
    /// </summary>
    /// <param name="param"></param>
    private void onComplete2(AssemblyCSharp.LoadParam param)
    {
        {

            atlas = param.uiatlas;
            // Bar height is 72, but below a 1.5 aspect the bars fill the space around a 500-high
            // centre. Example 1024x768: (768 - 500) / 2 = 134, and the top bars move up by (134 -
            // 72) / 2 = 31 to y 317.
            int scale = 72;
            if (((float)Screen.width / Screen.height) < 1.5f)
                scale = (Screen.height - 500) / 2;
            GameObject fg = new GameObject();
            fg.name = "fg";
            UIPanel fgPanel = fg.AddComponent<UIPanel>();
            fgPanel.renderQueue = UIPanel.RenderQueue.StartAt;
            fgPanel.startingRenderQueue = 3500;
            fg.transform.parent = bg.transform.parent;
            fg.transform.localScale = Vector3.one;
            fg.transform.localPosition = new Vector3(-0, -0, 1);
            UISprite top1 = UICreate.createUISprite(fg, "top_1", -359, 286 + (scale - 72) / 2, null, atlas);
            top1.height = scale;
            UISprite top2 = UICreate.createUISprite(fg, "top_2", 360, 286 + (scale - 72) / 2, null, atlas);
            top2.height = scale;
            UISprite bottom1 = UICreate.createUISprite(fg, "bottom_1", -359, -285 - (scale - 72) / 2, null, atlas);
            bottom1.depth = -2;
            bottom1.height = scale;
            UISprite bottom2 = UICreate.createUISprite(fg, "bottom_2", 360, -285 - (scale - 72) / 2, null, atlas);
            bottom2.depth = -2;
            bottom2.height = scale;
            fg.SetActive(false);
        };
    }

    /// <summary>
    /// Each callback passes its own slot index to InitEffect; the five loads complete
    /// independently, in any order.
    /// </summary>
    private void LoadEffect()
    {
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CamYunGRP", "sceneEffect"), this.onLoadYunComplete);
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CamTaoHuaGRP", "sceneEffect"), this.onLoadZhuyeComplete);
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CamFengYe_GREEN_GRP", "sceneEffect"), this.onLoadFengyeComplete2);
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CamFengyeGRP", "sceneEffect"), this.onLoadFengyeComplete);
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CamSnowGRP", "sceneEffect"), this.onLoadSnowComplete);
    }

    private void onLoadYunComplete(AssemblyCSharp.LoadParam param)
    {
        InitEffect(param.assetbundle.Load("CamYunGRP", typeof(GameObject)), 2f);
    }

    private void onLoadZhuyeComplete(AssemblyCSharp.LoadParam param)
    {
        InitEffect(param.assetbundle.Load("CamTaoHuaGRP", typeof(GameObject)), 3f);
    }

    private void onLoadFengyeComplete(AssemblyCSharp.LoadParam param)
    {
        InitEffect(param.assetbundle.Load("CamFengyeGRP", typeof(GameObject)), 0);
    }

    private void onLoadFengyeComplete2(AssemblyCSharp.LoadParam param)
    {
        InitEffect(param.assetbundle.Load("CamFengYe_GREEN_GRP", typeof(GameObject)), 4f);
    }

    private void onLoadSnowComplete(AssemblyCSharp.LoadParam param)
    {
        InitEffect(param.assetbundle.Load("CamSnowGRP", typeof(GameObject)), 1f);
    }

    private void InitEffect(UnityEngine.Object obj, float effectIndex)
    {
        GameObject t = UnityEngine.Object.Instantiate(obj) as GameObject;
        t.transform.parent = bg.gameObject.transform;
        t.transform.localScale = Vector3.one;
        t.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(t.transform);
        // Slot k is placed at 512 + k * 1041; e.g. the snow effect, slot 1, lands at x 1553.
        t.transform.localPosition = new Vector3(NUMBER_1 + effectIndex * 1041, 0, 0);
    }

    private void OnDestroy()
    {
        // Releases the five effect bundles by the same paths LoadEffect used, then the loginBg
        // atlas path with any "?" stripped.
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("CamYunGRP", "sceneEffect"));
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("CamTaoHuaGRP", "sceneEffect"));
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("CamFengYe_GREEN_GRP", "sceneEffect"));
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("CamFengyeGRP", "sceneEffect"));
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("CamSnowGRP", "sceneEffect"));
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModuleAtlasPath("loginBg", "", "uiatlas").Replace("?", ""));
        if (atlas != null)
            Resources.UnloadAsset(atlas.texture);
    }
}
