/*
 * Builds and runs the panel for the background resource download. OnStart lays out the UI through
 * initUI, then registers a mediator so notifications reach rInfo and refreshState. Once the reward
 * config exists, initUI starts two callbacks and asks for the reward state. The first callback,
 * onFrame, copies download progress into the bar and label. The second, onTime, samples how much
 * was downloaded since its last call. When progress reaches 100, both callbacks are removed and
 * refreshState disables pause; if the reward flag is set, it also enables the claim button.
 * destroy unregisters the mediator and both callbacks.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

/// <summary>
/// 资源更新ui
/// </summary>
public class UpdateReBgWindow : Window
{
    private ProgressBar bar;
    
    private Button pauseBtn;
    private Button rewardBtn;
    private List<LockImage> rewardList;
    private Dictionary<string, object> config;
    private UpdateReBgMediaor mediaor;
    /// <summary>
    /// Set only by rInfo. refreshState reads it to decide whether a finished download enables
    /// rewardBtn.
    /// </summary>
    private bool isCanReward;

    private UISprite bg1;
    private SimpleBg bg2;
    private UISprite bg3;
    private UILabel proText;
    private UILabel tipText;


    /// <summary>
    /// downSpeed is the currentSize difference between two onTime calls, and currentLoaderSize
    /// keeps the previous sample for that difference.
    /// </summary>
    private int downSpeed = 0;
    private float currentLoaderSize=0;
    protected override void OnStart()
    {
		setSize(974, 535);
        initUI();

        mediaor = new UpdateReBgMediaor(this);
        // Registered under the fixed NAME; destroy removes it by that same name.
        AppFacade.getInstance().RegisterMediator(mediaor);
    }
    protected override void OnLaterStart() {

        base.OnLaterStart();
        if (eo != null) eo.gameObject.SetActive(false);
        if (btnClose != null) btnClose.transform.localPosition = new Vector3(890, -75, 0);
    }

    protected void initUI()
    {
        pauseBtn = UICreate.createButton(content, "button",0, 0, 125, 60, 24);
        pauseBtn.setLocation(809, -380,-10);
        pauseBtn.name = "pauseBtn";
        pauseBtn.setDepth(1);
        pauseBtn.onClick = onPauseClickHandler;

        if (bar == null)
        {
            bar = UICreate.createProgressBar(content);
            bar.setSize(600, 30);
            bar.setMax(100);
            bar.setValue(0);
            bar.setText("");
            bar.styleName = "ProgressBarGreen";
            bar.setLocation(125, -380);
            bar.setDepth(1);
        }

        // Runs before rewardBtn, tipText and proText are created. isCanReward is still false and
        // the label accesses are null-checked, so only pauseBtn and bar are touched.
        refreshState();

        //背景贴图
        bg1 = UICreate.createUISprite(gameObject,"defaultBaseboard7",485, -315,null,null,0);
        bg1.SetDimensions(824, 534);//设置宽高
        bg1.name = "bg1";
        bg1.depth = -2;


        bg2 = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("newbie/updateResource_bg.png"),485, -233,772,295,0f);
         bg2.depth = 0;
         bg2.name="bg2";

         bg3 = UICreate.createUISprite(gameObject,"defaultBaseboard2",485,-313,null,null,0);
        bg3.SetDimensions(787,491);
         bg3.name="bg3";
         bg3.depth = -1;


         #region 奖励道具列表
         config = ConfigManager.getInstance().getMiniJson("updateResourceReward") as Dictionary<string, object>;

         rewardList = new List<LockImage>();

         // With no reward config the method returns here, which skips the reward button, both
         // labels, both timers and the reward-state request.
         if (config == null) return;

         int index = 0;
         ToolVO vo = null;
         UISlicedSprite grid;
         GameObject equipLockGO; 
         LockImage equipLockImage; 
         foreach (KeyValuePair<string, object> voData in config)
         {
             vo = MoreUtil.getVoById(voData.Key);
             // Count and bind are looked up by the key paths "<id>.count" and "<id>.bind" in the
             // same config.
             vo.counts = JsonUtil.getInt(config, voData.Key + ".count");
             vo.bind = JsonUtil.getInt(config, voData.Key + ".bind");

             // Each entry is placed 109 units right of the previous one, starting at x 150; the
             // entry with index 2 sits at 368.
             grid = UICreate.createImageGrid(content, 150 + index * 109, -450);
             grid.depth=1;
             grid.name = "grid" + index;


               equipLockGO = new GameObject();
               equipLockImage = equipLockGO.AddComponent<LockImage>();
               equipLockGO.name = "equipImage";
               equipLockGO.layer = content.layer;
               equipLockGO.transform.parent = content.transform;

               equipLockImage.setSize(PackUtil.packImageWidth - (0 * 2), PackUtil.packImageHeight - (0 * 2));
                equipLockImage.setLocation(150 + index * 109, -450,-0.1f);
                equipLockImage.cellType = 12;
               rewardList.Add(equipLockImage);
               equipLockImage.Value= vo;
                equipLockImage.setPackImageDepth(2);

             index++;
         }

         #endregion

         rewardBtn = UICreate.createButton(content, "button",0, 0, 125, 60, 24);
         rewardBtn.setLocation(809, -450,-10);
         rewardBtn.name = "rewardBtn";
         rewardBtn.setDepth(1);
         rewardBtn.setText(LanUtil.getValue("105019"));
         rewardBtn.onClick = onRewardClickHandler;
         // Starts disabled. It becomes enabled only once the download is over and the reward state
         // is 1.
         rewardBtn.enable = false;

         proText = UICreate.createLabel(gameObject,"", 380, -400, 100, 30, 20);

         proText.name = "proText";
         proText.effectStyle = UILabel.Effect.None;
         proText.effectDistance = new Vector2(1, 1);
         proText.pivot = UIWidget.Pivot.Left;
        proText.alignment = NGUIText.Alignment.Left;
         proText.depth = 1;
         proText.color = new Color(0x15 / 255f, 0x54 / 255f, 0x15 / 255f);
         proText.text=LanUtil.getValue("105020");
         proText.transform.localPosition = new Vector3(540, -400, 0);

         tipText = UICreate.createLabel(gameObject,"", 380, -400, 100, 30, 20);

         tipText.name = "tipText";
         tipText.effectStyle = UILabel.Effect.None;
         tipText.effectDistance = new Vector2(1, 1);
        tipText.pivot = UIWidget.Pivot.Left;
        tipText.alignment = NGUIText.Alignment.Left;
         tipText.depth = 1;
         tipText.color = new Color(0x15 / 255f, 0x54 / 255f, 0x15 / 255f);
         tipText.text=LanUtil.getValue(105030);
         tipText.transform.localPosition = new Vector3(165, -400, 0);

        FrameTimerManager.getInstance().add(5, 0, onFrame);
        TimeManager.add(new TimeVo.TimeFunc(onTime));

        // The reward state arrives later in rInfo, through the mediator's rResourceRewardState
        // handling.
        AppFacade.getInstance().SendNotification(MsgType.sResourceRewardState);
    }
    private void onTime()
    {
        // Example: if currentSize was 300 at the last call and is 420 now, downSpeed becomes 120
        // and 420 is stored for the next call.
        downSpeed = (int)(UpdateResourceBackground.currentSize - currentLoaderSize);
        this.currentLoaderSize = UpdateResourceBackground.currentSize;
    }
    private void onRewardClickHandler(GameObject go)
    {
        // Disabled before the request is sent so it cannot be clicked again while waiting.
        rewardBtn.enable = false;
        if (rewardBtn != null) rewardBtn.setText(LanUtil.getValue(100354));
        AppFacade.getInstance().SendNotification(MsgType.sResourceRewardGet);
    }

    private void onPauseClickHandler(GameObject go)
    {

        // Acts as a toggle: it pauses a running background update and otherwise resumes it, then
        // refreshState relabels the button.
        if (AutoUpdateUtil.isUpdatingBg)
        {
            UpdateResourceBackground.pauseToUpdate();
        }
        else
        {
            UpdateResourceBackground.continueToUpdate(true);
        }

        refreshState();
    }

    public void refreshState()
    {
        if (pauseBtn == null) return;

        // Once the download is over, pause is no longer possible and the bar is pinned to 100.
        // rewardBtn is enabled if a reward is claimable; if not, the tip label is hidden.
        if (AutoUpdateUtil.isUpdatingBgOver)
        {

            pauseBtn.enable = false;
            pauseBtn.setText(LanUtil.getValue("105021"));
            if (isCanReward) rewardBtn.enable = true;
           else
            {
                if (tipText != null) tipText.gameObject.SetActive(false);
            }


            bar.setValue(100);
        }
        else
        {
            pauseBtn.enable = true;
            if (AutoUpdateUtil.isUpdatingBg)
            {
                pauseBtn.setText(LanUtil.getValue("105022"));
            }
            else
            {
                pauseBtn.setText(LanUtil.getValue("105023"));
            }


            // The download is not over in this branch, so the progress label is shown.
            if (proText != null) proText.gameObject.SetActive(!AutoUpdateUtil.isUpdatingBgOver);
        }
    }

    public void rInfo(int state)
    {
        isCanReward = state == 1;


        // Example: state 1 arriving before the download ends only sets isCanReward; refreshState
        // later enables the button when the download is over.
        if (rewardBtn != null) rewardBtn.enable = state == 1 && AutoUpdateUtil.isUpdatingBgOver;
    }

    private void onFrame()
    {

        bar.setValue((int)UpdateResourceBackground.currentProgress);
        bar.setText("");
        // Uses exact equality with 100. The label text below clamps any value above 100 down to
        // 100.
        if (UpdateResourceBackground.currentProgress == 100)
        {
            downSpeed = 0;
            refreshState();
            //移除定时
            FrameTimerManager.getInstance().remove(onFrame);
            // Both callbacks stop here once the download is complete, so refreshState runs from
            // here only once.
            TimeManager.remove(new TimeVo.TimeFunc(onTime));
        }

        // Example: downSpeed 120 and progress 57.8 render the key 110474 text followed by "120KB/S
        // (57%)", because the cast truncates 57.8 to 57.
        proText.text = LanUtil.getValue(110474) + downSpeed + "KB/S (" + (int)(UpdateResourceBackground.currentProgress > 100 ? 100 : UpdateResourceBackground.currentProgress) + "%)";
    }

    public override void destroy()
    {

        base.destroy();

        AppFacade.getInstance().RemoveMediator(UpdateReBgMediaor.NAME);
        //移除定时器
        FrameTimerManager.getInstance().remove(onFrame);
        // Removes the callbacks again in case progress never reached 100, so onFrame and onTime
        // stop touching this window after it is destroyed.
        TimeManager.remove(new TimeVo.TimeFunc(onTime));
    }
}
