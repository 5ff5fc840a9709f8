/*
 * Fills one drag-list row with either a knockout-round entry or a single game result, depending on
 * whether the row dictionary has a "promot_turns" key. createChildren builds a divider and four
 * labels once, and setData only rewrites their text, colour and visibility, so a reused cell keeps
 * whatever the previous row left on fields the new branch does not touch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class RoundListCell : DragListCell
    {
        private UILabel lblRound;
        private UILabel lblResult1;
        private UILabel lblResult2;
        private UILabel lblState;

        protected override void createChildren()
        {
            base.createChildren();
            UISprite line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 0, -23, 1, 1);
            line.alpha = .5f;
            line.SetDimensions(615, 2);

            lblRound = UICreate.createNormalLabel(gameObject, "", -284, 8, 100, 30, 20);
            lblResult1 = UICreate.createNormalLabel(gameObject, "", -167, 8, 100, 30, 20);
            // The state label starts hidden with placeholder text; setData decides when it
            // appears.
            lblState = UICreate.createNormalLabel(gameObject, "比赛中...", -36, 8, 100, 30, 20);
            lblState.gameObject.SetActive(false);
            lblResult2 = UICreate.createNormalLabel(gameObject, "", 185, 8, 100, 30, 20);
        }

        void onInfo(GameObject g)
        {
        }

        protected override void setData(object obj)
        {
            Dictionary<string, object> dic = obj as Dictionary<string, object>;
            // Knockout rows clear both result labels and always show the state label; a
            // promot_turns of 2 gets its own caption, and any other value is substituted into the
            // round caption.
            if (dic.ContainsKey("promot_turns"))
            {
                lblState.gameObject.SetActive(true);
                lblResult1.text = lblResult2.text = "";
                if (Convert.ToInt32(dic["promot_turns"]) == 2)
                    lblRound.text = "冠军赛";
                else
                    lblRound.text = string.Format("{0}强", dic["promot_turns"]);
                // fight_result values 0 to 3 each pick a status text; any other value leaves the
                // label's previous text.
                int state = Convert.ToInt32(dic["fight_result"]);
                if (state == 0)
                    lblState.text = "未开始";
                if (state == 1)
                    lblState.text = "进行中";
                if (state == 2)
                    lblState.text = "比赛结束";
                if (state == 3)
                    lblState.text = "等待比赛结果";
            }
            else
            {
                lblRound.text = string.Format("第{0}局", dic["turns"]);
                // Both labels come from the same leftResult flag, so they always show opposite
                // outcomes, and each colour is chosen by comparing the label's text.
                lblResult1.text = Convert.ToBoolean(dic["leftResult"]) ? "胜" : "负";
                lblResult2.text = Convert.ToBoolean(dic["leftResult"]) ? "负" : "胜";
                lblResult1.color = lblResult1.text == "胜" ? Color.green : Color.red;
                lblResult2.color = lblResult2.text == "胜" ? Color.green : Color.red;
                // A result of 0 means the game is still running, so the state label replaces the
                // two outcome labels.
                if (Convert.ToInt64(dic["result"]) == 0)
                {
                    lblResult1.gameObject.SetActive(false);
                    lblResult2.gameObject.SetActive(false);
                    lblState.gameObject.SetActive(true);
                    lblState.text = "进行中";
                }
                else
                {
                    lblResult1.gameObject.SetActive(true);
                    lblResult2.gameObject.SetActive(true);
                    lblState.gameObject.SetActive(false);
                }
            }
        }
    }
}
