/*
 * Draws one player row for the friend panels' drag lists and turns clicks on it into selection and
 * notifications. createChildren builds the widgets once per cell. setData fills them from a
 * FriendVO, then adapts the row to FriendUtil.currentWinIndex: a checkbox in the manage window, a
 * distance text in the near window, and scene text, a colored name and hidden intimacy in the foes
 * window. onAllClick either toggles the checkbox or publishes the row's record through
 * "sClickMainFriendItem" and moves the highlight, tracked in FriendWindow.instance.currentSelect,
 * to this row.
 */
using System;
using UnityEngine;


namespace AssemblyCSharp
{
    public class FriendItem : DragListCell
    {
        //名称
        private UILabel playerNameLabel;

        //等级
        private UILabel lvLabel;

        //头像
        private UISprite headImage;

        //复选框
        private CheckBox checkBox;

        private UISprite itemBg;

        //位置
        private UILabel posLabel;

        private UIAtlasSimpleBg intimacyimg = null;


        private UILabel intimacylvl = null;

        //发送花
        private Button flowerBnt = null;

        /// <summary>
        /// One static flag shared by every cell. It is read only inside createChildren, so changing
        /// it affects only cells created afterwards.
        /// </summary>
        public static bool showSendFlowerButton = false;

        /// <summary>
        /// Replaced in createChildren by the name label's starting color, so setData can restore it
        /// after a foes row recolors the name.
        /// </summary>
        private Color defaultNameColor = Color.white;

        protected override void createChildren()
        {
            // A click on the row and a click on the head image both end in onAllClick.
            onClick = onAllClick;

            if (itemBg == null)
            {
                itemBg = UICreate.createUISprite(gameObject, "defaultBaseboard8", 182f, 0f, null, null, 0);
                itemBg.SetDimensions(428, 95);
                itemBg.depth = NGUITools.CalculateNextDepth(gameObject);
                itemBg.name = "itemBg";
            }

            //头像
            if (headImage == null)
            {
                headImage = UICreate.createUISprite(gameObject, "u1_f", 13f, 0f, null, null, 0);
                headImage.SetDimensions(PackUtil.packImageWidth + 8, PackUtil.packImageHeight + 8);
                headImage.name = "HeadImage";
                // The head image has its own listener, which plays the click sound and then
                // forwards to onAllClick.
                headImage.gameObject.AddComponent<UIEventListener>().onClick = onHeadImageClick;
                headImage.depth = NGUITools.CalculateNextDepth(gameObject);
            }

            //用户名
            if (playerNameLabel == null)
            {
                playerNameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                playerNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                playerNameLabel.name = "playerNameLabel";
                playerNameLabel.fontSize = 22;
                playerNameLabel.transform.localPosition = new Vector3(61.3f, 15f, 0f);
                playerNameLabel.SetDimensions(220, 30);
                defaultNameColor = playerNameLabel.color;
            }

            //等级
            if (lvLabel == null)
            {
                lvLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                lvLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                lvLabel.name = "lvLabel";
                lvLabel.fontSize = 20;
                lvLabel.transform.localPosition = new Vector3(68, -18f, 0f);
                lvLabel.SetDimensions(150, 30);
            }


            //好友发表在线
            if (posLabel == null)
            {
                posLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                posLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                posLabel.name = "posLabel";
                posLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                posLabel.SetDimensions(190, 20);
                posLabel.transform.localPosition = new Vector3(275, 0f, 0f);
                // Hidden at creation; setData shows it only in the near and foes windows.
                posLabel.gameObject.SetActive(false);
            }

            //亲密度图片
            if (intimacyimg == null)
            {
                intimacyimg = UICreate.createUIAtlasSimpleBg(gameObject,
                    UrlManager.ModuleAtlasPath("wedding", "red", "uiatlas"), 222, 0, 72, 60);
                // Set up as a horizontally filled sprite whose image SetIntimacy swaps by sprite
                // name.
                intimacyimg.type = UISprite.Type.Filled;
                intimacyimg.fillDirection = UISprite.FillDirection.Horizontal;
                intimacyimg.depth = NGUITools.CalculateNextDepth(gameObject);
                // The collider matches the 72 by 60 sprite and resizes with it, so the UIButton
                // added below receives clicks and opens the intimacy tip.
                intimacyimg.gameObject.AddComponent<BoxCollider>().size = new Vector3(72f, 60f);
                intimacyimg.autoResizeBoxCollider = true;
                intimacyimg.name = "intimacyimg";

                var button=intimacyimg.gameObject.AddComponent<UIButton>();
                button.onClick.Add(
                    new EventDelegate(() => { TipsPanel.getInstance().ShowWindow(LanUtil.getValue(107900), "", 425, 325,
                        18); }));
               }

            //亲密度等级
            if (intimacylvl == null)
            {
                intimacylvl = UICreate.createLabel(gameObject, "0", 190, 0, 100, 30);
                intimacylvl.SetDimensions(58, 18);
                intimacylvl.overflowMethod = UILabel.Overflow.ClampContent;
                intimacylvl.alignment = NGUIText.Alignment.Left;
                // The chained assignment also moves playerNameLabel up to this same new depth.
                intimacylvl.depth = playerNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                intimacylvl.name = "intimacylvl";
            }

			//送花
			if (showSendFlowerButton)
			{
				if (flowerBnt == null)
				{
					flowerBnt = UICreate.createButton(gameObject, LanUtil.getValue(110295), 325, 0, 125, 60);
					flowerBnt.setDepth(NGUITools.CalculateNextDepth(gameObject));
					flowerBnt.onClick = OnClickFlowerButton;
					flowerBnt.name = "flowerBnt";
				}	
			}

            //zOrder
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, -10);

            // The base class runs only after this row's own widgets exist.
            base.createChildren();
        }

        //设置亲密度图片
        public void SetIntimacy(string spriteName)
        {
            this.intimacyimg.spriteName = spriteName;
        }

        private void onHeadImageClick(GameObject go)
        {
            AudioUtil.biaoqianClickBtnSound();
            onAllClick(go);
        }

        public void onAllClick(GameObject go)
        {
            AudioUtil.biaoqianClickBtnSound();

            // checkBox exists only if setData ran while the manage window was current. In that
            // case a click toggles the checkbox and clears the highlight instead of selecting the
            // row.
            if (checkBox != null)
            {
                Selected = !Selected;
                SetSelected(false);
            }
            else
            {
                if (FriendUtil.currentWinIndex == FriendUtil.TYPE_FIND_FRIEND_WINDOW)
                {
                    // In the find window the clicked record becomes the target of
                    // FindFriend.onAddBtnClick. The priority of 4 is written onto that same
                    // record.
                    FriendUtil.currentFriendPushInfo = data as FriendVO;
                    FriendUtil.currentFriendPushInfo.priority = 4;
                }
                AppFacade.getInstance().SendNotification("sClickMainFriendItem", data);

                // Only one row in the friend window stays highlighted: the previous selection is
                // cleared before this row takes its place.
                if (FriendWindow.instance.currentSelect != null)
                    FriendWindow.instance.currentSelect.SetSelected(false);

                FriendWindow.instance.currentSelect = this;
                SetSelected(true);
            }
        }

        /// <summary>
        /// Data that is not a FriendVO returns at once, before any widget or window-specific
        /// change.
        /// </summary>
        protected override void setData(System.Object v)
        {
            FriendVO friendVo = v as FriendVO;
            if (friendVo != null)
            {
                data = friendVo;

                if (playerNameLabel != null)
                    playerNameLabel.text = friendVo.name;


                if (lvLabel != null)
                {
                    if (friendVo.lvl > 1000)
                        lvLabel.text = string.Format(LanUtil.getValue(100362), friendVo.lvl / 1000, friendVo.lvl % 1000);
                    else
                        lvLabel.text = friendVo.lvl + LanUtil.getValue(100363);
                }

                if (headImage != null)
                {
                    headImage.spriteName = "u" + (friendVo.career - 1) + "_f";
                    // Online players get a white head image and offline ones a tint with red at
                    // zero; SetBgGray below also grays the background of offline rows.
                    headImage.color = friendVo.isOnline ? Color.white : new Color(0, 1, 1, 1);
                }

                if (intimacylvl != null)
                    intimacylvl.text = friendVo.intimacy.ToString();



                SetBgGray(!friendVo.isOnline);
            }
            else
            {
                return;
            }

            // The checkbox is created only the first time the row is bound in the manage window
            // and is unchecked on every bind. In other windows it is unchecked and hidden.
            if (FriendUtil.currentWinIndex == FriendUtil.TYPE_FRIEND_MANAGE_WINDOW)
            {
                //复选框
                if (checkBox == null)
                {
                    checkBox = UICreate.createCheckBox(gameObject, "checkbox", 0, 0);
                    checkBox.setLocation(280, 0, 0);
                    checkBox.setText("");
                    checkBox.gameObject.SetActive(true);
                }
                checkBox.Selected = false;
            }
            else
            {
                if (checkBox != null)
                {
                    checkBox.Selected = false;
                    checkBox.gameObject.SetActive(false);
                }
            }

            //附近的距离
            if (FriendUtil.currentWinIndex == FriendUtil.TYPE_NEAR_WINDOW)
            {
                if (posLabel != null)
                {
                    posLabel.gameObject.SetActive(true);
                    //在该场景区域内
                    if (SceneRange.isInView(friendVo.posX, friendVo.posY) || getDistance(GlobalVar.player._currentPoint, new Vector3(friendVo.posX, friendVo.posY)) == 0)
                        posLabel.text = LanUtil.getValue("100076");
                    else
                        posLabel.text = string.Format(LanUtil.getValue("100077"), getDistance(GlobalVar.player._currentPoint, new Vector3(friendVo.posX, friendVo.posY)));
                }
            }

            if (FriendUtil.currentWinIndex == FriendUtil.TYPE_FOES_WINDOW)
            {
                intimacyimg.gameObject.SetActive(false);
                intimacylvl.gameObject.SetActive(false);

                posLabel.transform.localPosition = new Vector3(200f, 0f, 0f);
                posLabel.gameObject.SetActive(true);
                if (friendVo.isOnline)
                    posLabel.text = LanUtil.getValue("100075") + JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), friendVo.sceneId + ".name");
                else
                    posLabel.text = "";
                // name_color is offset by 98 to index the color table, so a value of 99 picks
                // entry 1.
                playerNameLabel.color = ToolUtil.nameColor[friendVo.name_color - 98];
            }
            else
            {
                intimacyimg.gameObject.SetActive(true);
                intimacylvl.gameObject.SetActive(true);

                posLabel.transform.localPosition = new Vector3(275f, 0f, 0f);
                // The near window keeps the distance text shown above; every other window empties
                // and hides posLabel.
                if (FriendUtil.currentWinIndex != FriendUtil.TYPE_NEAR_WINDOW)
                {
                    posLabel.text = "";
                    posLabel.gameObject.SetActive(false);
                }
                playerNameLabel.color = defaultNameColor;
            }

        }

        /// <summary>
        /// The setter does nothing when there is no checkbox; the getter reads the checkbox
        /// directly.
        /// </summary>
        public bool Selected
        {
            get
            {
                return checkBox.Selected;
            }
            set
            {
                if (checkBox != null)
                    checkBox.Selected = value;
            }
        }

        /// <summary>
        /// Casts the bound data to FriendVO, which setData stores once a valid record arrives.
        /// </summary>
        public long GetId()
        {
            return (data as FriendVO).id;
        }

        /// <summary>
        /// Only drops the head image and background references.
        /// </summary>
        public override void clean()
        {
            if (headImage != null)
            {
                headImage = null;
            }
            if (itemBg != null)
            {
                itemBg = null;
            }
        }

        private void SetBgGray(bool isGray)
        {
            // Gray marks offline rows, and white marks online rows.
            itemBg.color = isGray ? Color.gray : Color.white;
        }

        //设置选中
        private void SetSelected(bool isSelected)
        {
            // Highlighting swaps the background sprite; this does not change the gray or white
            // tint set by SetBgGray.
            if (isSelected)
                itemBg.spriteName = "cellSelect";
            else
                itemBg.spriteName = "defaultBaseboard6";

        }

        //发送玫瑰花
        private void OnClickFlowerButton(GameObject go)
        {
            // The selected id is stored in MarryUtil before the flower chooser window opens
            // through "menuOpen".
            MarryUtil.selectedUserId = (data as FriendVO).id;

            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseFlowerWindow", 0, 0, null));
        }

        private int getDistance(Vector3 v0, Vector3 v1)
        {
            // The result is whole screen widths, cut down by the int cast; a distance of 1.9
            // widths becomes 1.
            return (int)(Vector3.Distance(v0, v1) / GlobalVar.fullScreenWidth);
        }
    }
}
