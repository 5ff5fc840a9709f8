/*
 * Shows the results of a mop-up run. OnStart sizes the window and creates a scroll container, and
 * initUI builds the labels and buttons once that container completes. show registers the mediator
 * and sends sFubenMopup with selectedId. The reply reaches setData through the mediator. setData
 * counts three totals up over 60 frame-timer ticks and lays the reward items out five per row,
 * fading them in one after another in Update. destroy unregisters the mediator, releases the atlas
 * and opens a follow-up menu chosen by selectedId.
 */
using UnityEngine;
using Proto;
using PureMVC.Patterns;

namespace AssemblyCSharp {
    public class FuBenMopupWindow : Window {
        /// <summary>
        /// A static value shared by every instance and set from outside this class; it is sent with
        /// each sFubenMopup request and chooses the menu opened by destroy.
        /// </summary>
        public static int selectedId = 0;
        ScrollContainer container;
        private UILabel lblExp;
        private UILabel lblCopper;
        private UILabel lblWuxing;
        private Button btnExit;
        private Button btnContinue;


        private bool isAlphaChange = false;
        private int alphaIndex = 0;
        private GameObject awardContainer;
        private UIPanel[] alphaControl;
        private bool isCreate = false;
        private FuBenMopupMediator mediator;
        private Proto51401201 data;
        protected override void OnStart() {
            setSize(520, 475);
            container = UICreate.createScrollContainer(content);
            container.dragable = true;
            container.setSize(600, 160);
            container.setLocation(81, -190, 0);
            container.setDepth(getParentDepth()+1);
            // initUI runs only when the container reports completion, so the labels do not exist
            // until then.
            container.onComplete = initUI;
        }

        private void initUI(GameObject gameobjec)
        {
            UICreate.createUISprite(content, "defaultBaseboard3", 265, -37).SetDimensions(395, 43);
            UICreate.createUISprite(content, "defaultBaseboard3", 262, -99).SetDimensions(475, 50);
            UICreate.createUISprite(content, "defaultBaseboard2", 263, -230).SetDimensions(473, 182);

            UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("fubenMopup","exp","uiatlas"),56,-95,1,1,0).setDepth(1);
            UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("fubenMopup","copper","uiatlas"),223,-95,1,1,0).setDepth(1);
            UICreate.createUISprite(content, "lingli", 370, -95).SetDimensions(38, 33);
            UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("fubenMopup", "title", "uiatlas"), 255, 46, 1, 1, 0);
            UICreate.createLabel(content, LanUtil.getValue("102313"), 177, -38, 100, 30).fontSize = 22;
            lblExp = UICreate.createLabel(content, "0", 87, -100, 100, 30);
            lblExp.fontSize = 30;
            lblExp.color = Color.white;
            lblExp.effectStyle = UILabel.Effect.Outline;
            lblExp.effectColor = new Color(67f / 255, 9f / 255, 139f / 255);
            lblExp.effectDistance = new Vector2(2, 1);
            lblExp.fontSize = 24;
            lblCopper = UICreate.createLabel(content, "0", 248, -100, 100, 30);
            lblCopper.fontSize = 30;
            lblCopper.color = Color.white;
            lblCopper.effectStyle = UILabel.Effect.Outline;
            lblCopper.effectColor = new Color(67f / 255, 9f / 255, 139f / 255);
            lblCopper.effectDistance = new Vector2(2, 1);
            lblCopper.fontSize = 24;
            lblWuxing= UICreate.createLabel(content, "0", 393, -100, 100, 30);
            lblWuxing.fontSize = 30;
            lblWuxing.color = Color.white;
            lblWuxing.effectStyle = UILabel.Effect.Outline;
            lblWuxing.effectColor = new Color(67f / 255, 9f / 255, 139f / 255);
            lblWuxing.effectDistance = new Vector2(2, 1);
            lblWuxing.fontSize = 24;

            btnExit = UICreate.createButton(content, LanUtil.getValue("102314"), 151, -365, 135, 60, 24);
            btnExit.onClick = onExit;

            btnContinue= UICreate.createButton(content, LanUtil.getValue("102315"), 377, -365, 135, 60, 24);
            btnContinue.onClick = onContinue;

            // Data that came in before the UI existed was only stored by setData, and it is
            // applied here.
            isCreate = true;
            if (data != null) setData(data);
        }

        private void setClip() {
            // Runs through Invoke 0.1 s after a long item list is placed in the scroll container,
            // to offset its clip.
            container.content.clipOffset = new Vector2(-36, 33);
        }

        private void onClick(GameObject g) {
        }

        /// <summary>
        /// Fades one item panel at a time by 0.06 per frame, so each takes 17 frames to reach full
        /// alpha, and the next item starts on the frame after that.
        /// </summary>
        private void Update() {
            if (this.isAlphaChange) {
                if (this.alphaIndex < this.alphaControl.Length) {
                    this.alphaControl[this.alphaIndex].alpha += 0.06f;
                    if (this.alphaControl[this.alphaIndex].alpha >= 1) {
                        this.alphaIndex++;
                    }
                } else {
                    this.isAlphaChange = false;
                }
            }
        }

        /// <summary>
        /// Per-tick increments, each equal to its total divided by 60.
        /// </summary>
        private float step1 = 1;
        private float step2 = 1;
        private float step3 = 1;
        private float curExp = 0;
        private float curCopper = 0;
        private float curWuxing = 0;
        /// <summary>
        /// The frame timer calls this on each tick. With exp 300 the step is 5, so the label shows
        /// 5, 10, … 300; overCal then writes the exact integer totals over any float drift.
        /// </summary>
        void cal() {
            curExp+=step1;
            curCopper+=step2;
            curWuxing+=step3;
            lblExp.text = curExp.ToString();
            lblCopper.text = curCopper.ToString();
            lblWuxing.text = curWuxing.ToString();
        }
        void overCal() {
            lblExp.text = data.exp.ToString();
            lblCopper.text = data.money.bind_copper.ToString();
            lblWuxing.text = data.savvy.ToString();
        }
        public void setData(Proto51401201 data) {
            this.data = data;
            if (!isCreate) return;
            // The float cast keeps the fractions: exp 90 gives 1.5 per tick instead of 1.
            step1 = (float)data.exp / 60;
            step2 = (float)data.money.bind_copper/60;
            step3 = (float)data.savvy/60;
            curExp = 0;
            curCopper = 0;
            curWuxing = 0;
            // The 60 passed here is the same count the steps were divided by.
            FrameTimerManager.getInstance("default").add(1, 60, cal,overCal,-1);
            // The earlier reward container is removed, so a repeated setData, as after Continue,
            // does not stack the icons.
            if (awardContainer != null) {
                Destroy(awardContainer);
            }
            // More than 10 items go into the scrollable container; up to 10 are placed straight on
            // content at the container's own location.
            if (data.item_list.Count > 10) {
                awardContainer = UICreate.createGameObject(container.content.gameObject, 0, 0);
                Invoke("setClip", 0.1f);
            } else awardContainer = UICreate.createGameObject(content, 81, -190);
            alphaControl = new UIPanel[data.item_list.Count];
            isAlphaChange = true;
            alphaIndex = 0;
            for (int i = 0; i < data.item_list.Count; i++)
            {
                ToolVO vo = new ToolVO();
                vo = MoreUtil.PackVo(data.item_list[i].id.ToString());
                // A bind of 0 stays 0, and any other value becomes 2.
                vo.bind = data.item_list[i].bind == 0 ? 0 : 2;
                vo.counts = data.item_list[i].amount;

                ToolImage image = UICreate.create<ToolImage>(awardContainer, 0, 0);
                image.Value = vo;
                image.cellType = CellType.PACK;
                image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                // Five per row, 90 apart across and 82 down: item 7 is in column 2 of row 1, at
                // (180, -82).
                image.setLocation(i % 5 * 90, -(i / 5) * 82);

                // Each icon gets its own panel so its alpha can fade separately; it starts at 0,
                // and depth parent+2 draws it above the container at +1.
                alphaControl[i] = image.gameObject.AddComponent<UIPanel>();
                alphaControl[i].alpha = 0;
                alphaControl[i].depth = getParentDepth()+2;
            }
        }
        private void onExit(GameObject g) {
            this.destroy();
        }
        private void onContinue(GameObject g) {
            // Sends the same request again; the reply runs setData once more and restarts the
            // count-up and fade.
            AppFacade.getInstance().SendNotification("sFubenMopup", selectedId);
        }

        public override void show()
        {
            base.show();
            // The mediator is created once per window and reused on later shows.
            if (mediator == null) mediator = new FuBenMopupMediator("FuBenMopupMediator", this);
            AppFacade.getInstance().RegisterMediator(mediator);
            AppFacade.getInstance().SendNotification("sFubenMopup", selectedId);
        }

        public override void destroy()
        {
            base.destroy();
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenMopup", "uiatlas"));
            AppFacade.getInstance().RemoveMediator("FuBenMopupMediator");
            // After closing, 20300 reopens the fuBenZhanYao menu and any other id reopens
            // fuBenList.
            if(selectedId==20300) AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenZhanYao"));
            else  AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
        }
    }
}
