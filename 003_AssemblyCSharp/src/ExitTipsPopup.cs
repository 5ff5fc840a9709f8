/*
 * Shows the exit confirmation window, which also previews tomorrow's login gifts. OnStart sets the
 * background and size, then builds the layout. The confirm button calls SDKInterface.Exit and
 * closes the window; the cancel button only closes it. Five gift icons come from
 * LoginGiftDataCenter. destroy unloads the images and icons and clears the static instance, so the
 * next getInstance call makes a new window.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

public class ExitTipsPopup : Window
{
	public static ExitTipsPopup instance;
	
	private SimpleBg 		title;
	private SimpleBg		tipsBg;
	private ToolImage[] 	tool;
	
	
	protected override void OnStart () {
		base.OnStart();
		this.setBGStyle("defaultBaseboard7");
		setSize( 598 , 299 );
		InitUI();
	}
	
	/// <summary>
	/// 界面创建
	/// </summary>
	private void InitUI(){
		UISprite title_di = UICreate.createUISprite(content,  "defaultBaseboard3", 332, -93 , null , null , 0);
		title_di.depth = 1;
		title_di.SetDimensions(499, 161);

		UISprite title_up = UICreate.createUISprite (content, "defaultBaseboard2", 300, -100);
		title_up.depth = 0;
		title_up.SetDimensions (574, 280);

		// tipsBg and title sit one depth above title_di so they draw over it.
		tipsBg = UICreate.createSimpleBg (content, UrlManager.GetImagesPath("others/exitTipsBg.png"), 40, -70, 446, 364);
		// tipsBg and title sit one depth above title_di so they draw over it.
		tipsBg.depth = title_di.depth + 1;

        title = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("others/exitGameTitle.png"), 345, 15, 416, 62);
        title.depth = title_di.depth + 1;

        UILabel lbl = UICreate.createLabel(content, LanUtil.getValue(38), 180 , -40);
        lbl.depth = 3;
        lbl.fontSize = 23;
        lbl.applyGradient = true;
        lbl.effectStyle = UILabel.Effect.None;
        lbl.effectDistance = new Vector2(1f, 1f);
        lbl.gradientBottom = new Color(1, 206.0f / 255, 87.0f / 255);

		Button queding = UICreate.createButton (content, LanUtil.getValue(39), 203, -208, 125, 60);
        queding.setDepth(3);
		queding.onClick = delegate(GameObject go){
			SDKInterface.Exit();
			this.destroy();
		};
		Button quxiao = UICreate.createButton (content, LanUtil.getValue(40), 475, -208, 125, 60);
        quxiao.setDepth(3);
		quxiao.onClick = delegate(GameObject go){
			this.destroy();
		};

        float px = 163;
        tool = new ToolImage[5];
        // The loop reads lst[0] to lst[4], so at least five gifts must be returned.
        List<TipsItem> lst = LoginGiftDataCenter.GetNextDayGifts();
        for (int i=0; i< tool.Length; i++)
        {
            tool[i] =  UICreate.create<ToolImage>(content, px,-100);  
            tool[i].name = i.ToString();
            tool[i].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight ) ;
            tool[i].setPackImageDepth(2);
            TipsItem item = lst[i];
            ToolVO toolVo;
            // Ids below 4 get a plain icon from the toolIcon atlas with colour 4; other ids are
            // built through MoreUtil.PackVo and use cell type 12.
            if (item.id < 4)
            {
                toolVo = new ToolVO();
                toolVo.url = UrlManager.ModuleAtlasPath("toolIcon", item.id.ToString(), "uiatlas") ;
                toolVo.color =4;
            }
            else
            {
                toolVo  = MoreUtil.PackVo(item.id.ToString());
                tool[i].cellType = 12;
            }
            // The item type is read from the pack config under a key such as "1001.type".
            toolVo.type = JsonUtil.getInt( PackConfig.getConfig() , item.id+".type");
            toolVo.counts =  item.amount;
            toolVo.bind = item.extra_1;
            tool[i].Value = toolVo;

            // Gifts marked special get an extra gold glow effect on their icon.
            if(item.is_special == 1)
            	UICreate.createEffect (tool[i].gameObject, UrlManager.ModelPath("GUI_qianghua_gold","effects/equipEffect"));
            // Icons are spaced 88 apart, at x = 163, 251, 339, 427 and 515.
            px += 88;
        }
           
	}

    /// <summary>
    /// 摧毁
    /// </summary>
    public override void destroy()
    {
        if (title != null)
        {
            title.Unload();
            title = null;
        }

        if (tipsBg != null)
        {
            tipsBg.Unload();
            tipsBg = null;
        }

        if (tool != null)
        {
            for (int i = 0; i < tool.Length; i++)
            {
                if (tool[i] != null)
                {
                    tool[i].Clean();
                    tool[i] = null;
                }
            }
            tool = null;
        }
        base.destroy();
        // Clearing the static reference after base.destroy lets getInstance build a new window
        // next time.
        instance = null;
    }

	
	public static ExitTipsPopup getInstance()
	{
		if (instance == null) {
			GameObject obj = new GameObject ();
			instance = obj.AddComponent<ExitTipsPopup> ();
		}
		return instance;
	}



}
