/*
 * A singleton popup whose whole layout is built in Start. It holds background sprites, an atlas
 * image from the "revival" module, two localized labels and a close button. The close button stays
 * hidden for three seconds. Closing it unloads the revival resource, clears the singleton and
 * sends a newbie guide to the Pack tab. getInstance only adds the component to a new GameObject,
 * and Unity runs Start later to build the UI.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class PkTipsPopup : Popup
    {
        static PkTipsPopup instance;

        Button btnClose;

        void Start()
        {
            updateReaderQ(3410);

            this.transform.localScale = Vector3.one;
            // A z of -400 places the popup in front of UI at depth 0.
            this.transform.localPosition = new Vector3(0, 0, -400);

            UISprite spBg = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 15);
            spBg.depth = -1;
            spBg.SetDimensions(653, 270);

            UIAtlasSimpleBg atlasSp = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("revival", "bg1", "uiatlas"), -277, 32);
            atlasSp.depth = 1;

            UISprite spBg1 = UICreate.createUISprite(gameObject, "defaultBaseboard5", 0, 1);
            spBg1.SetDimensions(625, 200);

            UILabel labTip = UICreate.createNormalLabel(gameObject, LanUtil.getValue(110217), -123, 80, 420, 200, 20, 1);
            labTip.spacingY = 3;

            UISprite spBg2 = UICreate.createUISprite(gameObject, "titleBg2", 62, 122);
            spBg2.SetDimensions(315, 33);

            UILabel labTip1 = UICreate.createNormalLabel(gameObject, LanUtil.getValue(110218), 8, 135, 180, 30, 20, 1);
            labTip1.fontSize = 24;

            btnClose = UICreate.createButton(gameObject, "", 316, 114, 84, 128, 24);
            btnClose.styleName = "closeButton";
            btnClose.onClick = onClose;
            btnClose.gameObject.SetActive(false);
            // Invoke finds delayShow by its string name, so renaming that method stops the close
            // button from ever appearing.
            Invoke("delayShow", 3);
            
        }

        void delayShow()
        {
            btnClose.gameObject.SetActive(true);
        }
        void onClose(GameObject go)
        {
            destroy();
        }

        /// <summary>
        /// The singleton is cleared after base.destroy, so a later getInstance builds a fresh
        /// popup.
        /// </summary>
        public override void destroy()
        {
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("revival", "uiatlas"));
            base.destroy();
            instance = null;
            NewBieUtil.GuideToTab("201201016", "Pack",null,true);
        }
        public static PkTipsPopup getInstance()
        {
            if (instance == null)
            {
                GameObject gameObject = new GameObject();
                instance = gameObject.AddComponent<PkTipsPopup>();

            }
            return instance;
        }
    }

}
