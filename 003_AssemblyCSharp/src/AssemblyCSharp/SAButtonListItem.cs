/*
 * Draws one tab button in the activity list with its title and a tips dot when rewards are
 * waiting. The selection highlight and its effect are static, so one pair is shared by all
 * buttons; a click moves them under the clicked button and asks for that activity by index.
 */
using AssemblyCSharp;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
    public class SAButtonListItem : DragListCell
    {
        private UISprite tipsSprite;
        public PActPanelInfo data;
        private UIAtlasSimpleBg buttonPic;
        private UILabel activityName;
        private static UIAtlasSimpleBg selectPic;
        private static UIAtlasSimpleBg selectEffect;

        protected override void createChildren()
        {
            onClick = onBtnClick;
            // The first button created makes the shared highlight pair; later buttons reuse it.
            if (selectEffect == null)
            {
                selectEffect = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "select_effect", "uiatlas"), 0,0,1,1 );
                selectPic = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "button_light", "uiatlas"), 0,0,1,1  );
                selectPic.depth = 2;
            }

            activityName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
            activityName.pivot = UIWidget.Pivot.Center;
            activityName.transform.localPosition = Vector3.zero;
            activityName.depth = 3;

            buttonPic = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "button_normal", "uiatlas"), 0,0,1,1);
            buttonPic.depth = 1;
             
            
            // The base setup runs last, after the widgets above exist.
            base.createChildren();
        }

        private void baseCreateChildren()
        {
            base.createChildren();
        }

        private void onBtnClick(GameObject go)
        {
            AudioUtil.playClickBtnSound();
            // Moving the shared highlight under this button takes it off the button that was
            // selected before.
            selectEffect.transform.parent = this.transform;
            selectEffect.transform.localPosition = Vector3.zero;
            selectPic.transform.parent = this.transform;
            selectPic.transform.localPosition = Vector3.zero;
            
            AppFacade.getInstance().SendNotification("sOpenActivity", data.act_index);
        }

        protected override void setData(object v)
        {
            data = v as PActPanelInfo;
            activityName.text = data.title;
            // The tips dot is shown while reward_count is above zero.
            ShowTips(data.reward_count > 0);
        }

        public override void clean()
        {
        }

        public void ShowTips(bool show)
        {
            if (show)
            {
                // Made only once and destroyed when hidden, so a button never holds more than one
                // dot; it sits near the top-right corner.
                if (null == tipsSprite)
                {
                    tipsSprite = UICreate.createUISprite(gameObject, "tipsIcon", width / 2 - 15, height / 2 - 10, null, null);
                    tipsSprite.name = "tipsSprite";
                    tipsSprite.depth = 4;
                    tipsSprite.SetDimensions(15,15);
                }
            }
            else
            {

                if (tipsSprite != null)
                {
                    GameObject.Destroy(tipsSprite.gameObject);
                    tipsSprite = null;
                }
            }
        }
    }
}
