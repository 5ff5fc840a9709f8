/*
 * Shows a kill-streak counter near the top-right corner: two number images over layered background
 * sprites, with one clipped strip that sweeps across and then the whole content shifts out of
 * view. The static update method creates the single instance on demand and passes it counts.
 * updateData restarts the sweep, and the onMove frame callback advances it, hides the content at
 * its end, and disposes the panel once both FuBenUtil.isZhanYaoFuBen(0) and isYouLinHeFuBen(0) are
 * false. The atlas loads asynchronously, so counts that arrive before initUI are only stored in
 * the last-value fields and replayed once the sprites exist.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

namespace AssemblyCSharp {
public class LianZhanPanel:MonoBehaviour{
	private int lastNum = 0; //上次连斩数
	private int lastKill = 0;

	public static LianZhanPanel instance = null;
	private UIPanel panel;
	/// <summary>
	/// Horizontal clip offset of the sweeping strip: updateData sets it to 0, onMove counts it
	/// down, and -161 marks a finished sweep.
	/// </summary>
	private int _x = -150;
	private UIPanel clipPanel;

	private NumberImage imgNum;
	private NumberImage imgKill;
	private UISprite bg1;
	private UISprite bg2;
    private UISprite bg3;
    private UIAtlas atlas;
	void Start () {
        // initUI runs only from this load callback, so every widget field stays null until the
        // atlas arrives.
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), delegate(LoadParam param) {
            initUI(param);
        }, null, null, null, 2);
	}
	private void initUI(LoadParam param){
        UIAtlas atlas = param.uiatlas;
        this.atlas = atlas;
		bg1 = UICreate.createUISprite(gameObject,"lianzhan_bg2",-2,40,null,atlas);
		clipPanel = gameObject.AddComponent<UIPanel>();
		clipPanel.depth = 3;
		clipPanel.clipping = UIDrawCall.Clipping.SoftClip;
		clipPanel.clipOffset = new Vector2(0f,0f);
		clipPanel.baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
		bg1.gameObject.AddComponent<UIPanel>().depth = 1;
		
		panel = UICreate.createGameObject(gameObject,-13f,37f).AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.clipOffset = new Vector2(_x,0f);
		panel.baseClipRegion = new Vector4(23f, 12f, 230f, 144f);
		panel.depth = 2;
		bg2 = UICreate.createUISprite(panel.gameObject,"lianzhan_bg1",0,0,null,atlas);

		bg3 = UICreate.createUISprite(gameObject,"lianzhan_bg3",0,0,null,atlas);
		bg3.depth = -1;
		imgNum = UICreate.create<NumberImage>(gameObject,40,25);
		imgNum.numWidth = 27;
		imgNum.prefix = "b";

		imgKill = UICreate.create<NumberImage>(gameObject,26,-26);
		imgKill.numWidth = 20;
		imgKill.prefix = "b";
		imgKill.setDimensions(20,30);
		
		imgKill.setLocation(26,-26,0);

        int kill = lastKill;
        // Replaying with a kill of 0 first sets lastKill to 0, so the second call sees a change
        // and plays the drop-in tween for any non-zero saved kill.
        updateData(0, lastNum);
        updateData(kill, lastNum);
		FrameTimerManager.getInstance().add(5,0,onMove);
	}
	public static void update(int num,int kill){
		if(LianZhanPanel.instance == null){
            // Lazily created under the top-right anchor, 400 left of the anchor's x and 255 down.
            instance = UICreate.create<LianZhanPanel>(DataUtils.getTopRightGo, DataUtils.getTopRightGo.transform.localPosition.x - 400, -255, 0);
		}
		LianZhanPanel.instance.updateData(num,kill);
	}
	private void updateData(int kill,int num){
		gameObject.SetActive(true);
		_x = 0;
		if(imgNum != null){
			imgNum.setNum(num,"");
			imgKill.setNum(kill,"");

            //动画
            if (lastKill != kill){
                // A changed kill value drops in from 70 below its resting spot (48, -26) over 0.1
                // s, while an unchanged value just snaps there.
                Vector3 tPos = new Vector3(48f, -26f, 0f);
                imgKill.transform.localPosition = new Vector3(tPos.x, tPos.y - 70, tPos.z);
                TweenPosition.Begin(imgKill.gameObject, 0.1f, tPos).method = UITweener.Method.EaseInOut;
            }
            else {
                imgKill.transform.localPosition = new Vector3(48f, -26f, 0f);
            }
            
            // Undoes the -100 vertical offset that onMove applies at the end of a sweep, bringing
            // the content back into view.
            clipPanel.clipOffset = new Vector2(0, 0);
		}
		lastNum = num;
		lastKill = kill;

        // If the sprites have lost their atlas texture, all three backgrounds take
        // FubenStarPanel.instance's atlas instead.
        if (bg1 != null && (bg1.atlas == null || bg1.atlas.texture == null)) {
            bg1.atlas = bg2.atlas = bg3.atlas = FubenStarPanel.instance.atlas;
        }
        if (!gameObject.activeSelf) gameObject.SetActive(true);
	}
	private void onMove(){
		// Starting from 0, 160 ticks move the clip offset from 0 to -159. The next tick sees -160,
		// shifts clipPanel down by 100 to hide the content, and sets -161 so this runs only once
		// until updateData restarts it.
		if(_x > -160){
			panel.clipOffset = new Vector2(_x,0);
			_x--;
		} else if (_x == -160){
			clipPanel.clipOffset = new Vector2(0, -100);
			_x = -161;
		}
        if(!FuBenUtil.isZhanYaoFuBen(0) && !FuBenUtil.isYouLinHeFuBen(0)) {
			dispose();
		}
        // Hides while the background atlas is missing; the next updateData reactivates it.
        if (bg1 != null && (bg1.atlas == null || bg1.atlas.texture == null)) gameObject.SetActive(false);
	}
	public void dispose(){
		instance = null;
		FrameTimerManager.getInstance().remove(onMove);
        Destroy(gameObject);
	}
	void OnDestroy ()
	{
		instance = null;
		// Releases the atlas texture and the cached module resource.
		if (atlas != null) Resources.UnloadAsset(atlas.texture);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
	}
}
}
