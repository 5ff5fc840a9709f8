/*
 * Shows one reward row of a serving activity: a condition line with an optional clickable player
 * name, a progress mark, a vertical drag list of reward items (or two text columns for type 1028)
 * and an action button. setData first reads the current activity type and config from the
 * ServingActivity helpers, then fills the button, the name line, the reward list and the mark in
 * that order. The button either sends an award request or opens the module named by the config's
 * "link" entry. A countdown held in a static field is shared by every row, so a row that is bound
 * while it runs picks it up again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
    public class SAAwardListItem : DragListCell
    {
        /// <summary>
        /// Used as the height of the condition and mark widgets; the cooldown itself starts from a
        /// separate 30f literal in coolDown.
        /// </summary>
        private const int CD = 30;
        /// <summary>
        /// Static, so the remaining cooldown seconds are shared by all rows; cd writes it on each
        /// tick and setData restarts the countdown on a freshly bound row while it is above zero.
        /// </summary>
        private static float time = 0f;
        private int type;
        private UIEffect effect;
        private List<UIEffect> effectList;
        private PRewardItem data;
        private UIAtlasSimpleBg bg;
        private UILabel lblMark;
        private UIAtlasSimpleBg getAwardConditionBg;
        private UILabel lblGetAwardCondition;
        private DragList dragList;
        private Button btnOperate;
        private List<ToolImage> imageList;
        private Dictionary<string, object> config;
        private List<object> lightItemIdList;
        /// <summary>
        /// Per-row working copy of the countdown that cd decrements and then copies back into the
        /// shared time.
        /// </summary>
        private float time0;
        /// <summary>
        /// Button caption saved before the countdown so cd can append the seconds to it and restore
        /// it when time runs out.
        /// </summary>
        private string btnText;
        /// <summary>
        /// Indexed by cond[0] - 1 in setActivityId, so the order of the entries matters.
        /// </summary>
        private List<int> activityIdList;

        void OnEnable()
        {
            // Runs the spring-back 0.1 s after the row is enabled rather than in the same frame.
            Invoke("springpanel", 0.1f);
        }

        void springpanel()
        {
            // Springs the reward list's panel back to the origin with strength 10, so a row that
            // is shown again does not keep an old scroll offset.
            if (dragList != null) SpringPanel.Begin(dragList.uiDPanel.gameObject, Vector3.zero, 10);
        }

        public SAAwardListItem()
        {
            effectList = new List<UIEffect>();
            imageList = new List<ToolImage>();
            time0 = 0f;
            activityIdList = new List<int> { 100000007, 100000034, 100000004, 100000002, 100000030 };
        }

        protected override void createChildren()
        {
            base.createChildren();
            bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "bb1", "uiatlas"), 0, 0, 760, 125);
            getAwardConditionBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "bb2", "uiatlas"), -157, 42, 446, CD);
            getAwardConditionBg.depth = 1;
            lblGetAwardCondition = UICreate.createLabel(gameObject, "", -351, 42, 100, CD);
            lblGetAwardCondition.depth = 2;
            lblGetAwardCondition.name = "lblGeAwardCondition";
            lblGetAwardCondition.effectStyle = UILabel.Effect.None;

            lblMark = UICreate.createLabel(gameObject, "", 0, 0, 100, CD);
            lblMark.pivot = UIWidget.Pivot.Center;
            lblMark.transform.localPosition = new Vector3(292, 42);
            lblMark.depth = 2;
            btnOperate = UICreate.createButton(gameObject, "", 289, 0, 125, 60);
            btnOperate.setSize(155, 58);
            btnOperate.setDepth(2);
            btnOperate.styleName = "Button_yellow";
            btnOperate.onClick = onBtnClick;

            // The reward list sits inside the row below the condition line, with its bar hidden
            // and its effects shown and hidden automatically as cells scroll.
            dragList = new DragList(gameObject, new Vector4(268, 0, 544, 82), DragList.Vertical, "dragList");
            dragList.setCell<SAAwardListCell>(75, 100, 1, 1, 38);
            dragList.setLocation(-346, -19);
            dragList.depth = 50;
            dragList.setBarVisible(false);
            dragList.autoShowAndHideEffect(50, 40);
        }

        public void coolDown()
        {
            btnText = btnOperate.getText();

            // Resumes from the shared remaining time, or starts a fresh 30 seconds when none is
            // left.
            time0 = time <= 0f ? 30f : time;


            // Registers cd on the "default" frame timer; it keeps firing until cd removes itself
            // once time reaches zero.
            FrameTimerManager.getInstance("default").add(0, int.MaxValue, cd, null, -1);
        }

        void cd()
        {
            // Each tick subtracts a fixed step of about 1/30, so a full 30-second countdown takes
            // about 900 ticks; both the row copy and the shared value are updated.
            time = time0 = time0 - 0.0333333500325f;
            if (ServingActivityUtil.getType() == 10004 &&btnOperate!=null)
            {
                // Only type 10004 shows and locks the countdown; (int)(time + 1) rounds up for
                // display, so 29.97 shows "30s" and 0.4 shows "1s".
                btnOperate.setText(btnText + "(" + (int)(time + 1) + "s" + ")");
                btnOperate.enable = false;
            }
            // On expiry the caption is restored, the button is enabled again and cd is
            // unregistered, which ends the countdown for every row.
            if (time <= 0f)
            {
                if (btnOperate != null)
                {
                    btnOperate.setText(btnText);
                    btnOperate.enable = true;
                }
                FrameTimerManager.getInstance("default").remove(cd);
            }
        }

        private void onBtnClick(GameObject go)
        {
            // draw_flag 0 means the award can be claimed: the request carries the activity index,
            // reward index and reward count, and setButtonText runs 0.1 s later to read the flag
            // again.
            if (data.draw_flag == 0)
            {
                Hashtable ht = new Hashtable();
                ht["act_index"] = ServingActivityUtil.currActivityData.act_index;
                ht["reward_index"] = data.index;
                ht["reward_count"] = data.reward_set.Count;
                AppFacade.getInstance().SendNotification("sGetActivityAward", ht);
                Invoke("setButtonText", 0.1f);
            }
            else if (data.draw_flag == 2 || ServingActivityUtil.isRepeated())
            {
                // This branch is reached when draw_flag is 2 or the activity is repeatable; the
                // config "link" then decides where the button leads.
                if (config["link"].ToString() == "force" || config["link"].ToString() == "level")
                {
                    // A "level" link needs BossMainWindow to be open; otherwise an alert is shown
                    // and nothing else happens.
                    if (config["link"].ToString().Equals("level") && !MainWinUtil.IsOpenedFunction("BossMainWindow", false))
                    {
                        OperateAlert.getInstance().show(LanUtil.getValue(108210));
                        return;
                    }

                    // Both "force" and "level" links end in the guide window for the current
                    // activity type.
                    SAGuideWindow.getInstance().showWindow(type);
                    return;
                }
                if (config["link"].ToString() == "askFlower")
                {
                    askFlower();
                    return;
                }
                if (config["link"].ToString() == "factionListWindow")
                {
                    if (PlayerData.getInstance().data.factionVo.hasFaction)
                    {
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", 0, 1, null));
                    }else
                    {
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionListWindow", 0, 1, null));
                    }
             
                    return;
                }

                // Any other link is treated as a module path for "menuOpen".
                string path = config["link"] as string;
                if (path == "consume")
                {
                    // "consume" picks by the parity of the elapsed milliseconds: at Time.time
                    // 12.345 the value is 12345, which is odd, so Mall is chosen; Treasure falls
                    // back to Mall when that function is not open.
                    path = (int)(Time.time * 1000) % 2 == 0 ? "Treasure" : "Mall";
                    if (path == "Treasure" && !MainWinUtil.IsOpenedFunction(path, false))
                    {
                        path = "Mall";
                    }
                }   
                // The path must be non-empty and pass the opened-function check (second argument
                // true); "PayWindow" skips that check.
                if (!string.IsNullOrEmpty(path) && (MainWinUtil.IsOpenedFunction(path, true) || path == "PayWindow" ))
                {
                    // The pet activity types set the pack flags and the pet panel index, then also
                    // need their own sub-function to be open, or the click ends without opening
                    // anything.
                    switch (type)
                    {
                        case 1022:
                            PackUtil.isPackUse = true;
                            PackUtil.PetPanelIndex = 1;
                            if (!MainWinUtil.IsOpenedFunction("PetGrowUp", true)) return;
                            break;
                        case 1023:
                            PackUtil.isPackUse = true;
                            PackUtil.PetPanelIndex = 2;
                            if (!MainWinUtil.IsOpenedFunction("PetForgeSoul", true)) return;
                            break;
                        case 1029:
                            PackUtil.isPackUse = true;
                            PackUtil.PetPanelIndex = 3;
                            if (!MainWinUtil.IsOpenedFunction("PetFuse", true)) return;
                            break;
                        case 1030:
                            PackUtil.isPackUse = true;
                            PackUtil.PetPanelIndex = 5;
                            if (!MainWinUtil.IsOpenedFunction("PetSkillPanel", true)) return;
                            break;
                    }
                    // "activity" first sets which activity to show; "PayWindow" opens over the
                    // current windows, and every other path closes all windows first.
                    if (path == "activity")
                        setActivityId();
                    else if (path != "PayWindow")
                        NewBieUtil.closeAllWin();
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(path, 0, 0, null));
                }
            }
        }

        void askFlower()
        {
            ServingActivityUtil.setAskFlowerWinType();
            ChatSendVO vo = new ChatSendVO();
            vo.channel = 1;
            vo.chatType = 1;
            vo.wcontent = LanUtil.getValue(108211);
            AppFacade.getInstance().SendNotification("sSendMsgPublic", vo);
            AppFacade.getInstance().SendNotification("askFlower");
        }

        private void setActivityId()
        {
            // cond[0] is a 1-based position in activityIdList: cond[0] = 2 selects the second
            // entry; a value outside 1–5 throws.
            ActivityWindow.activityId = activityIdList[(int)data.cond[0] - 1];
        }

        protected override void setData(object v)
        {
            // Type and config must be read before the helpers below, which all use them.
            data = v as PRewardItem;
            type = ServingActivityUtil.getType();
            config = ServingActivityConfig.getActivity();
            // Read from config only on the first bind and kept for the row's lifetime.
            if (lightItemIdList == null) lightItemIdList = ServingActivityConfig.getLightItemIdList();
            setButtonText();
            showRankName();
            setListData();
            showMark();
             
            // Puts a row bound while the shared countdown is running back into the countdown.
            if(time>0f)
              coolDown();
        }

        private void showMark()
        {
            // Hidden by default; each block below can only show the label, and when several config
            // keys match, the last one's text wins.
            lblMark.gameObject.SetActive(false);
            long costMoney;
            long sub_value;
            if (config.ContainsKey("day_progress") && data.cond.Count > 1)
            {
                sub_value = ServingActivityUtil.currActivityData.second_sub;
                costMoney = data.cond[1];
                // "day_progress" needs at least two cond values and is formatted with second_sub
                // and cond[1].
                lblMark.text = string.Format(config["day_progress"] as string, sub_value, costMoney);
                lblMark.gameObject.SetActive(true);
            }
           
            if (config.ContainsKey("left_gold") && data.cond.Count != 0)
            {
                costMoney = data.cond[0];
                sub_value = ServingActivityUtil.currActivityData.sub_value;
                // Shows what is still missing, cond[0] - sub_value: a cost of 500 with 320 done
                // gives 180, and the label turns on only while sub_value is below the cost.
                lblMark.text = string.Format(config["left_gold"] as string, costMoney - sub_value);
                if (sub_value < costMoney)
                    lblMark.gameObject.SetActive(true);
            }
            if (config.ContainsKey("treasure_left") && data.cond.Count != 0)
            {
                costMoney = data.cond[0];
                sub_value = ServingActivityUtil.currActivityData.sub_value;
                // Same rule as "left_gold", using the "treasure_left" format.
                lblMark.text = string.Format(config["treasure_left"] as string, costMoney - sub_value);
                if (sub_value < costMoney)
                    lblMark.gameObject.SetActive(true);
            }
        }

        private UILabel lblNxAward1;
        private UILabel lblNxAward2;

        private void setListData()
        {
            List<object> vec = new List<object>();
            // Type 1028 lists its rewards as numbered text in two labels and gives the drag list
            // an empty list.
            if (type == 1028)
            {
                setLblNxAwardVisible(true);
                nxAward();
                dragList.setListData(vec);
            }
            else
            {
                setLblNxAwardVisible(false);
                for (int i = 0; i < data.reward_set.Count; i++)
                {
                    ProtoItem pitem = data.reward_set[i];
                    ToolVO item = new ToolVO();
                    item.id = pitem.id.ToString();
                    // PackVo returns a new item for the id, so index, amount and bind are copied
                    // onto it afterwards.
                    item = MoreUtil.PackVo(item.id);

                    item.index = pitem.index;
                    item.counts = pitem.amount;
                    item.bind = pitem.bind;
                    vec.Add(item);
                }
                for (int i = 0; i < imageList.Count; i++)
                {
                    imageList[i].Clean();
                    GameObject.Destroy(imageList[i].gameObject);
                }
                dragList.setListData(vec);
                // Dragging is enabled only for more than four rewards: with 5 the list scrolls,
                // with 4 it stays fixed.
                this.dragList.uiDPanel.enabled = vec.Count > 4;
            }
        }

        public void setLblNxAwardVisible(bool v)
        {
            // The labels are made on the first true call only; a later true call takes the else
            // branch and reactivates them, and false before they exist does nothing.
            if (v && lblNxAward1 == null)
            {
                lblNxAward1 = UICreate.createLabel(gameObject, "", 0, 0, 100, CD, 20);
                lblNxAward1.effectStyle = UILabel.Effect.None;
                lblNxAward1.depth = 3;
                lblNxAward1.pivot = UIWidget.Pivot.TopLeft;
                lblNxAward1.transform.localPosition = new Vector3(-348, 18);
                lblNxAward1.overflowMethod = UILabel.Overflow.ClampContent;
                lblNxAward1.SetDimensions(167,67);

                lblNxAward2 = UICreate.createLabel(gameObject, "", 0, 0, 100, CD, 20);
                lblNxAward2.effectStyle = UILabel.Effect.None;
                lblNxAward2.depth = 3;
                lblNxAward2.pivot = UIWidget.Pivot.TopLeft;
                lblNxAward2.transform.localPosition = new Vector3(-150, 18);
                lblNxAward2.overflowMethod = UILabel.Overflow.ShrinkContent;
                lblNxAward2.SetDimensions(167, 76);
            }else if (lblNxAward1 != null)
            {
                lblNxAward1.gameObject.SetActive(v);
                lblNxAward2.gameObject.SetActive(v);
            }
        }

        /// <summary>
        /// Expects the labels to exist, which setListData ensures by calling
        /// setLblNxAwardVisible(true) first.
        /// </summary>
        private void nxAward()
        {
            lblNxAward1.text = "";
            lblNxAward2.text = "";
            UILabel tmp;
            List<string> list = ServingActivityConfig.getNxAwardConfig();
            for (int i = 0; i < data.reward_set.Count; i++)
            {
                tmp = i < 3 ? lblNxAward1 : lblNxAward2;
                // A reward id is a 1-based index into the configured names: id 2 reads list[1].
                tmp.text += (i + 1) + "." + list[data.reward_set[i].id - 1];
                // A newline follows every entry except the very last, so with more than three
                // rewards the left label also ends in a newline.
                if (i < data.reward_set.Count - 1)
                    tmp.text += "\n";
            }
        }

        private void showRankName()
        {
            lblGetAwardCondition.text = data.content;
            string link = config["link"].ToString();
            // The name section appears when the first name entry has text, or when the link is
            // "friend" or "askFlower" even without a name.
            if ((data.role_id_name.Count > 0 && !string.IsNullOrEmpty(data.role_id_name[0].data_string)) || link == "friend" || link=="askFlower")
            {
                string txt = "";
                int byteLen = 0;
                if (type == 6 && data.role_id_name.Count > 0 && !string.IsNullOrEmpty(data.role_id_name[0].league))
                {
                    txt += string.Format(LanUtil.getValue(110069), data.role_id_name[0].league);
                    // byteLen is the name's length in bytes under the platform default encoding
                    // plus 5; it shifts the click area to the right to make room for the league
                    // text.
                    byteLen = System.Text.Encoding.Default.GetBytes(data.role_id_name[0].data_string).Length + 5;
                }
                if (link == "friend" || link=="askFlower")
                {
                    txt += LanUtil.getValue(108204);
                    if (data.role_id_name.Count > 0)
                        txt += "[u]" + data.role_id_name[0].data_string + "[/u]" + LanUtil.getValue(108215) + data.role_id_name[0].league;
                }
                else
                    txt += (type == 6 ? LanUtil.getValue(108205) : LanUtil.getValue(108204)) + "[u]" + data.role_id_name[0].data_string + "[/u]";
                lblGetAwardCondition.text += txt;
                BoxCollider box = lblGetAwardCondition.gameObject.GetComponent<BoxCollider>();
                if (box == null) box = lblGetAwardCondition.gameObject.AddComponent<BoxCollider>();
                // The click area's centre x is 400 + 10 * byteLen: 400 without a league, 510 for a
                // 6-byte name (6 + 5 = 11).
                box.center = new Vector3(400 + 10 * byteLen, 0);
                box.size = new Vector3(250, 30);

                UIEventListener listener = UIEventListener.Get(box.gameObject);
                // onClick is assigned rather than added, so rebinding the row replaces the
                // handler; the lambda reads data at click time, not at bind time.
                listener.onClick = (GameObject go) =>
                        {
                            if (data.role_id_name.Count == 0) return;
                            OtherPlayerData.currentWantLookRoleID = data.role_id_name[0].data_int64;
                            OtherPlayerData.lookType = 2;
                            // The other player's info window opens only from player level 2
                            // upward.
                            if (PlayerData.getInstance().data.lvl >= 2)
                            {
                                NewBieUtil.closeAllWin();

                                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0, null));
                            }
                        };
            }
        }


        public override void clean()
        {
            // Only the background is released here; the labels, button and list are left alone.
            if (bg != null)
            {
                bg.Clean();
                bg = null;
            }
        }

        private void setButtonText()
        {
            if (data == null) return;
            // In navigate mode the button is always enabled and shows the config's "getway" text;
            // type 1027 hides it.
            if (data.draw_flag == 2 || (ServingActivityUtil.isRepeated() && data.draw_flag == 1))
            {
                btnOperate.enable = true;

                btnOperate.gameObject.SetActive(type != 1027);
                btnOperate.setText(config["getway"] as string);
            }
            else
            {
                // Otherwise the caption is keyed by 110060 + draw_flag (0 gives 110060, 1 gives
                // 110061), and draw_flag 1 disables the button.
                btnOperate.enable = data.draw_flag != 1;
                btnOperate.gameObject.SetActive(true);
                btnOperate.setText(LanUtil.getValue(110060 + data.draw_flag));
            }
        }

        public override void showEffect(bool show)
        {
            // Shows or hides this row's own effects, then passes the same flag to every reward
            // cell through showTogether.
            for (int i = 0; i < effectList.Count; i++)
            {
                effectList[i].gameObject.SetActive(show);
            }
            if (dragList == null || dragList.getTileList == null) return;
            List<ListCell> cells = dragList.getTileList.cellList;
            for (int i = 0; i < cells.Count; i++)
            {(cells[i]as SAAwardListCell).showTogether = show;}
        }
    }
}
