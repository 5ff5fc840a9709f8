/*
 * Runs a temporary boss-skill prompt. start records the active instance, dims the screen with a
 * translucent mask, loads an effect bundle and schedules over through FrameTimerManager. When
 * loading completes, the effect is attached to one fixed skill icon under the skill UI and given
 * its own panel, and an Image with its own panel is placed under "bottomMiddle". over removes the
 * mask, the effect, the panel added to the icon and the image, and clears the static instance.
 */
using UnityEngine;
using AssemblyCSharp;

public class BossSkillMask
{
    public static BossSkillMask instance;
    /// <summary>
    /// 技能开始
    /// </summary>
    public void start()
    {
        // Set here and cleared in over, so a non-null instance means a prompt is running.
        instance = this;
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("Skil_effects", "effects"), loadTipsIconBodyComplete);
        FrameTimerManager.getInstance().add(300, 1, over);
        createBg();
    }

    GameObject maskGo;

    void createBg()
    {
        maskGo = UICreate.createGameObject(DataUtils.getAnchorUIGo, 0, 0, 0);
        maskGo.name = "mask";
        maskGo.AddComponent<UIPanel>().depth = 5;
        maskGo.transform.localPosition = new Vector3(0, 0, 100);
        UISprite sprite = UICreate.createUISprite(maskGo, "black_bg", 0, 0, onClick, null);
        sprite.alpha = 0.3f;
        sprite.SetDimensions((int)MainWinUtil.fullScreenWidth, (int)MainWinUtil.fullScreenHeight);
    }

    private void onClick(GameObject g)
    {

    }

    private GameObject tipEffect;
    /// <summary>
    /// 技能结束
    /// </summary>
    public void over() {
        if ( maskGo != null ) {
            GameObject.Destroy(maskGo);
            maskGo = null;
        }
        if ( tipEffect != null ) UnityEngine.Object.Destroy(tipEffect);
        // Removes only the UIPanel component added during loading, not the skill icon itself.
        if ( skillObj != null ) UnityEngine.Object.Destroy(skillObj.GetComponent<UIPanel>());

        if ( img != null ) {
            img.gameObject.SetActive(false);
            // The image's texture is destroyed before the component that holds it.
            UnityEngine.Object.DestroyObject(img.MainTexture);
            GameObject.Destroy(img);
        }
        instance = null;
    }

    Transform skillObj; 

    private Image img;
    public void loadTipsIconBodyComplete(LoadParam param){
        tipEffect = GameObject.Instantiate(param.assetbundle.Load("Skil_effects", typeof(GameObject))) as GameObject;
        // Looks up one hard-coded icon path; if it is absent, the bundle is released and the
        // prompt ends at once.
        skillObj = DataUtils.getSkillGo.transform.Find("smallIconPanel/411001004"); //指定技能提示
        if ( skillObj == null ) {
            LoadManager.getInstance().removeResource(param.url);
            over();
            return;
        }
        skillObj.gameObject.AddComponent<UIPanel>().depth = 20;
        // Turning the icon off and on again makes its NGUI widgets look for their panel again, so
        // the newly added panel draws them.
        skillObj.gameObject.SetActive(false);
        skillObj.gameObject.SetActive(true);
        tipEffect.transform.parent = skillObj;
        tipEffect.transform.localPosition = new Vector3(40, -84, 0);
        tipEffect.transform.localScale = new Vector3(1, 1, 1);
        EffectUitl.resetShader(tipEffect.transform);//重新给特效材质球赋值
        // Sets startSize to 0.4 on every direct child of the effect that has a ParticleSystem.
        for ( int i =0 ; i < tipEffect.transform.childCount;i++ ) {
            GameObject obj = tipEffect.transform.GetChild(i).gameObject;
            if ( obj != null ) {
                ParticleSystem PS = obj.GetComponent<ParticleSystem>();    
                if ( PS != null ) {
                    PS.startSize= 0.4f;
                }
            }
        }
        // The bundle is released once the effect has been instantiated from it.
        LoadManager.getInstance().removeResource(param.url);

        img = UICreate.create<Image>(GameObject.Find("bottomMiddle"), 0 , 150, 0);
        img.gameObject.AddComponent<UIPanel>().depth = 20;
    }
}
