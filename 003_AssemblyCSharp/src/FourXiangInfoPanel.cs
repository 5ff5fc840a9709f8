/*
 * Shows a small in-scene HUD for a timed instance: scene name, revives left, a countdown, monsters
 * left, and four icons that open FourXiangPanel. Start loads the fuben atlas asynchronously, and
 * initUI builds the widgets when it arrives. setData may run before or after that; it stores the
 * data so initUI can apply it later. The countdown is a TimeManager callback that takes one off
 * leftCount per call and pushes the remaining fraction to FubenStarPanel. When the atlas texture
 * goes missing, the panel borrows FubenStarPanel's atlas, and stopTimer polls checkAtlas to shrink
 * the panel until the texture is back.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

public class FourXiangInfoPanel : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so other code reaches the panel that was created last.
    /// </summary>
    public static FourXiangInfoPanel instance;
    private const int ICON_NUM = 4;
    private UISprite bg;
    private UILabel lblName;
    private UILabel lblRevive;
    private UILabel lblLeftTime;
    private NumberImage imgNum;
    private UISprite[] iconList;
    private UIAtlas atlas;
    /// <summary>
    /// Starts at 1 so the ratio given to FubenStarPanel is finite before setData runs.
    /// </summary>
    private int total = 1;
    private int leftCount;

    /// <summary>
    /// Kept so initUI can apply it once the labels exist; setData assigns it.
    /// </summary>
    Proto50400903 data;
    private List<Vector2> points = new List<Vector2> { new Vector2(1581, 2058), new Vector2(1826, 1423),
        new Vector2(2845, 1147), new Vector2(4043, 1510) };

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);
    }
    private void initBg()
    {
        bg = UICreate.createUISprite(gameObject, "fuben_titile_bg", -5, 40, null, atlas,0);
        bg.SetDimensions(210, 276);
        bg.depth = -1;
        UISprite bg1 = UICreate.createUISprite(gameObject, "titleBg2", 0, 40 + 113, null, null, 0);
        bg1.SetDimensions(200, 30);

        UICreate.createUISprite(gameObject, "seporate", 0, 40 - 84, null, atlas,0);
        // The icons start hidden and greyed, and each GameObject is named by its index (0 to 3).
        // UpdatePuppet brightens one by that index.
        iconList = new UISprite[ICON_NUM];
        for (int i = 0; i < ICON_NUM; i++)
        {
            iconList[i] = UICreate.createUISprite(gameObject, "fourxiang_icon" + (i + 1), -65 + i * 46, -89, onClick, atlas,0);
            iconList[i].depth = 1;
            iconList[i].color = new Color(144 / 255f, 144 / 255f, 144 / 255f);
            iconList[i].name = i.ToString();
            iconList[i].gameObject.SetActive(false);
        }
    }
    private void initUI(LoadParam param)
    {
        atlas = param.uiatlas;
        initBg();
        // The panel is added after the background, so all widgets draw under a panel of depth 10.
        gameObject.AddComponent<UIPanel>().depth = 10;
        lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, 40 + 113, 0);
        // Reads the "scene" config entry keyed "<sceneId>.name" for the player's current scene.
        lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"),PlayerData.getInstance().data.sceneId+".name");
        lblRevive = UICreate.createLabel(gameObject, LanUtil.getValue("102302"), -81, 51, 100, 30, 20);
        lblRevive.color = new Color(49 / 255f, 222 / 255f, 101 / 255f);
        lblLeftTime = UICreate.createLabel(gameObject, LanUtil.getValue("102303"), -81, 79, 100, 30, 20);
        lblLeftTime.color = new Color(49 / 255f, 222 / 255f, 101 / 255f);
        UILabel lbl1 = UICreate.createLabel(gameObject, LanUtil.getValue("102304"), -80, 20, 100, 30, 20);
        lbl1.color = new Color(1f, 254 / 255f, 74 / 255f);
        imgNum = UICreate.create<NumberImage>(gameObject, 0, -16, 0);
        imgNum.prefix = "a";
        // Applies data that setData received before the atlas finished loading.
        if (data != null)
            setData(data);

    }
    public void setData(Proto50400903 data)
    {
        // Adds onFresh only when time remains. Any earlier registration is removed first, so
        // calling setData again keeps a single timer.
        this.data = data;
        leftCount = data.left_sec;
        total = data.total_sec; ;
        TimeManager.remove(onFresh);
        if (leftCount > 0)
            TimeManager.add(onFresh);
        // lblRevive and imgNum exist only after initUI, so until then only the stored data and the
        // timer are updated.
        if (lblRevive != null)
        {

            lblRevive.text = LanUtil.getValue("102302") + string.Format("{0}/{1}", data.left_relive, data.total_relive);
            imgNum.setNum(data.left_monster);
        }
    }
    public void updateReveive(Proto80400903 data)
    {
        FuBenUtil.left_relive = data.left_relive;
        // The static revive count is updated before the label. The label is used without a null
        // check, so this needs initUI to have run.
        lblRevive.text = LanUtil.getValue("102302") + string.Format("{0}/{1}", data.left_relive, data.total_relive);
    }

    public void updateMonster(Proto80400902 data)
    {
        if (imgNum != null)
            imgNum.setNum(data.left_monster);
    }
    void onClick(GameObject g)
    {
        AudioUtil.playClickBtnSound();
        FourXiangPanel panel = UICreate.create<FourXiangPanel>(GameObject.Find("mainUI"), 0, 0, 0);
        panel.iconList = iconList;
        panel.show();
    }
    public void UpdatePuppet(int index)
    {
        // index must be 0 to 3. Turning the collider on makes that icon clickable, and white
        // replaces the grey tint.
        iconList[index].gameObject.collider.enabled = true;
        iconList[index].color = Color.white;
    }
    public void stopTimer()
    {
        HookControl.Instance.Stop();
        TimeManager.remove(onFresh);
        // Polls checkAtlas after 1 s and then every 0.5 s, until it finds and borrows an atlas.
        InvokeRepeating("checkAtlas",1.0f,0.5f);
    }
    void checkAtlas()
    {
        // If the background lost its texture and FubenStarPanel exists, that panel's atlas is
        // borrowed, the scale is restored and polling stops. CancelInvoke stops every Invoke on
        // this component.
        if (FubenStarPanel.instance != null && bg != null && (bg.atlas == null || bg.atlas.texture == null))
        {
            transform.localScale = Vector3.one;
            bg.atlas = FubenStarPanel.instance.atlas;
            CancelInvoke();
        }
        else
        {
            if (bg == null || bg.atlas == null || bg.atlas.texture == null)
            {
                // With no usable atlas, the panel is shrunk to 1% rather than deactivated, so it
                // stays alive and keeps being polled.
                transform.localScale = Vector3.one * 0.01f;
            }
            else 
            {
                transform.localScale = Vector3.one;
            }
        }
    }
    public void startTimer()
    {
        // Resumes the countdown only if time is left.
        if (leftCount > 0)
            TimeManager.add(onFresh);
    }

    void onFresh()
    {

        // While FubenCountDownPanel2 exists, the tick is skipped entirely and leftCount does not
        // drop, which pauses the countdown.
        if (FubenCountDownPanel2.instance != null)
        {
            return;
        }
        if (bg == null)
        {
            return;
        }
        if (bg.atlas == null || bg.atlas.texture == null)
        {
            // Recovers a lost texture by borrowing FubenStarPanel's atlas and rebuilding all four
            // icons with it.
            if (FubenStarPanel.instance != null)
            {
                bg.atlas = FubenStarPanel.instance.atlas;
                transform.localScale = Vector3.one;
                for (int i = 0; i < ICON_NUM; i++)
                {
                    if (bg.atlas == null)
                    {
                        break;
                    }
                    iconList[i] = UICreate.createUISprite(gameObject, "fourxiang_icon" + (i + 1), -65 + i * 46, -89, onClick, bg.atlas,0);
                    iconList[i].depth = 1;
                    iconList[i].color = new Color(144 / 255f, 144 / 255f, 144 / 255f);
                    iconList[i].name = i.ToString(); ;
                }
            }
        }
        leftCount--;
        if (lblLeftTime == null)
            return;
        // Formats the time as m:ss with only the seconds padded. For example, 125 gives "2:05",
        // 130 gives "2:10" and 600 gives "10:00".
        if (leftCount % 60 < 10)
            lblLeftTime.text = LanUtil.getValue("102303") + string.Format("{0}:{1}", leftCount / 60, "0" + leftCount % 60);
        else
            lblLeftTime.text = LanUtil.getValue("102303")   + string.Format("{0}:{1}", leftCount / 60, leftCount % 60);

        if (leftCount <= 0)
            TimeManager.remove(onFresh);
        if (FubenStarPanel.instance != null)
            FubenStarPanel.instance.setValue((float)leftCount / total);
    }
    void OnDestroy()
    {
        // Frees the atlas texture and releases the loaded module resource.
        if (atlas != null)
            Resources.UnloadAsset(atlas.texture);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
    }
	
}
