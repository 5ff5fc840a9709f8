/*
 * Draws one day of the check-in calendar: background, day label, check mark, optional VIP badges
 * and the reward item. Each is styled by comparing SignVo.index with the shared
 * WelfareUtil.currentIndex and WelfareUtil.award. _data must be set before Start, because Start
 * calls createChildren, which builds any missing widgets and then calls setData. Past days get the
 * selected background and a check mark. Today's cell, when award is 1, also gets a collider, a
 * click handler and a highlight effect. Clicking today's claimable cell claims the reward,
 * directly or after a VIP dialog; other cells open the item's detail.
 */
using System;
using Proto;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class SignItem : MonoBehaviour
    {
        public static string currentUrl = "awardBg";
        public static string choosenUrl = "checkincellBg_selected1";
        public static string normalUrl = "awardBg";

        public SignVo _data;
        public LockImage itemImage;
        public UIAtlasSimpleBg cellBgImage;
        public UILabel numImage;
        public UISprite checkInImage;

        bool isStartUIFinish = false;
        /// <summary>
        /// Highlight effect that loadEffectsCompleted places under itemImage. It is destroyed by
        /// dispose or when the reward is requested.
        /// </summary>
        private GameObject currentItemEffect;

        //vip标志
        private UILabel vipLvlLabel;
        private UILabel vipNumLabel;

        private UIAtlasSimpleBg myBg;
        private UIAtlasSimpleBg vipLvlSprite;
        private UIAtlasSimpleBg vipCountSprite;

        /// <summary>
        /// Frees only the highlight effect and the background's resources; the other child widgets
        /// are not touched here.
        /// </summary>
        public void dispose()
        {
            if (currentItemEffect != null)
            {
                GameObject.Destroy(currentItemEffect);
            }

            if (cellBgImage != null)
            {
                cellBgImage.Clean();
            }
        }

        public void Start()
        {
            createChildren();
        }

        /// <summary>
        /// Each widget is created only while its field is null, so calling this again adds no
        /// duplicates. The background URL picked here is set once more by setData, which runs at
        /// the end.
        /// </summary>
        public void createChildren()
        {
            if (cellBgImage == null)
            {
                cellBgImage = UICreate.createUIAtlasSimpleBg(this.gameObject, 
                                                             UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas"), 
                                                             0, 0, 120, 145);
                // Days before currentIndex use the selected background, and the current and later
                // days use the plain one. With currentIndex 3, indexes 0–2 are selected and 3
                // onward are plain.
                if (_data.index < WelfareUtil.currentIndex)
                    cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg_select", "uiatlas");

                if (_data.index == WelfareUtil.currentIndex)
                {
                    if (WelfareUtil.award == 1)
                    {
                        cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                    }
                    else
                    {
                        cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                    }
                }
                    
                if (_data.index > WelfareUtil.currentIndex)
                    cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                    
                cellBgImage.depth = 1;
            }

            if (vipLvlLabel == null)
            {
                vipLvlLabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
                vipLvlLabel.gameObject.name = "vipLvlLabel";
                vipLvlLabel.gameObject.transform.localPosition = new Vector3(-45, -55, 0);
                vipLvlLabel.fontSize = 22;
                vipLvlLabel.color = Color.yellow;
                vipLvlLabel.depth = 3;
            }
            
            if (vipNumLabel == null)
            {
                vipNumLabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
                vipNumLabel.gameObject.name = "vipNumLabel";
                vipNumLabel.gameObject.transform.localPosition = new Vector3(25, -55, 0);
                vipNumLabel.fontSize = 20;
                vipNumLabel.color = Color.yellow;
                vipNumLabel.depth = 3;
            }
            
            if (numImage == null)
            {
                numImage = UICreate.createLabel(this.gameObject, "", -28, -58, 14, 18, 20);
                numImage.color = new Color32(255, 235, 156, 255);
                numImage.effectStyle = UILabel.Effect.Outline;
                numImage.effectColor = new Color32(105,38,12,255);
                numImage.depth = 2;
            }
                
            if (checkInImage == null)
            {
                // The check mark starts hidden; setData shows it only for past days.
                checkInImage = UICreate.createUISprite(this.gameObject, "pinarello", -3, -31);
                checkInImage.SetDimensions(52, 47);
                checkInImage.depth = 7;
                checkInImage.gameObject.SetActive(false);
            }
            
            // The three VIP badge parts are created empty and hidden. setData gives them images
            // and shows them only when vipLvl is not -1.
            if (myBg == null)
            {
                myBg = UICreate.createUIAtlasSimpleBg(this.gameObject, "", -26, 39, 74, 72);
                myBg.setDepth(7);
                myBg.gameObject.SetActive(false);
            }
            
            if (vipLvlSprite == null)
            {
                vipLvlSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, "", -47, 36, 25, 22);
                vipLvlSprite.setDepth(8);
                vipLvlSprite.gameObject.SetActive(false);
            }
            
            if (vipCountSprite == null)
            {
                vipCountSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, "", -25, 54, 30, 29);
                vipCountSprite.setDepth(8);
                vipCountSprite.gameObject.SetActive(false);
            }

            // Clicks on the reward image go to onAllClick, the same handler the current-day
            // collider uses.
            if (itemImage == null)
            {
                GameObject imageParent = new GameObject();
                itemImage = imageParent.AddComponent<LockImage>();
                imageParent.name = "itemImage";
                imageParent.layer = this.gameObject.layer;
                imageParent.transform.parent = this.gameObject.transform;
                
                itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                itemImage.setLocation(0, 0, -1);
                itemImage.setPackImageDepth(2);
                itemImage.onClick = onAllClick;
            }

            // setData runs last because it reads every widget created above.
            setData();
        }

        /// <summary>
        /// Callback for the asynchronous effect load started in setData. The null checks keep a
        /// second callback from stacking another effect and skip the work when there is no image to
        /// attach to. After instantiating, it removes the loaded resource from LoadManager by its
        /// url and resets shaders on the new object.
        /// </summary>
        private void loadEffectsCompleted(LoadParam param)
        {
            if (currentItemEffect == null && itemImage != null)
            {
                currentItemEffect = GameObject.Instantiate(param.assetbundle.Load("GUI_zhanbu_select")) as GameObject;
                currentItemEffect.transform.parent = itemImage.transform;
                currentItemEffect.transform.localScale = new Vector3(1.1f, 1.4f, 0);
                currentItemEffect.transform.localPosition = Vector3.zero;
                currentItemEffect.name = "currentItemEffect";
                LoadManager.getInstance().removeResource(param.url);

                EffectUitl.resetShader(currentItemEffect.transform);
            }
        }

        /// <summary>
        /// The three index comparisons with WelfareUtil.currentIndex are mutually exclusive.
        /// Earlier days show the check mark, while the current and later days hide it. On the
        /// current day with award 1, a 95×130 BoxCollider and a click listener make the whole cell
        /// clickable, and the highlight effect is loaded asynchronously.
        /// </summary>
        public void setData()
        {
            if (_data.index < WelfareUtil.currentIndex)
            {
                cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg_select", "uiatlas");
                checkInImage.gameObject.SetActive(true);
            }
                
            if (_data.index == WelfareUtil.currentIndex)
            {
                if (WelfareUtil.award == 1)
                {
                    BoxCollider bc = gameObject.AddComponent<BoxCollider>();
                    bc.size = new Vector3(95, 130, 0);
                    bc.center = new Vector3(0, 0, 0);
                    UIEventListener el = UIEventListener.Get(this.gameObject);
                    el.onClick = onAllClick;
                    
                    cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu_select", "effects"), loadEffectsCompleted, null, null, null, 2);
                }
                else
                {
                    cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                }
                checkInImage.gameObject.SetActive(false);
            }
            
            if (_data.index > WelfareUtil.currentIndex)
            {
                cellBgImage.Url = UrlManager.ModuleAtlasPath("checkin", "itemBg", "uiatlas");
                checkInImage.gameObject.SetActive(false);
            }
                
            // The label is formatted from a language string with the 1-based day, so index 0 shows
            // day 1.
            if ((_data.index + 1) < 10)
            {
                numImage.text = String.Format(LanUtil.getValue("101337"), (_data.index + 1));
            }
            else
            {
                numImage.text = String.Format(LanUtil.getValue("101337"), (_data.index + 1));
            }

            // A vipLvl of -1, the SignVo default, means no VIP badge. Otherwise sprite names are
            // built from the numbers, so vipLvl 3 and countNum 2 give "v3" and "p2" in the checkin
            // atlas, each sized to its image.
            if (_data.vipLvl != -1)
            {
                vipLvlSprite.gameObject.SetActive(true);

                vipCountSprite.gameObject.SetActive(true);
                
                myBg.gameObject.SetActive(true);

                vipCountSprite.Url = UrlManager.ModuleAtlasPath("checkin", "p" + _data.countNum, "uiatlas");
                vipCountSprite.MakePixelPerfect();

                vipLvlSprite.Url = UrlManager.ModuleAtlasPath("checkin", "v" + _data.vipLvl, "uiatlas");
                vipLvlSprite.MakePixelPerfect();

                vipCountSprite.transform.localPosition = new Vector3(-25, 54, 0);

                myBg.Url = UrlManager.ModuleAtlasPath("checkin", "myBg", "uiatlas");
                myBg.MakePixelPerfect();
            }
            
            itemImage.Value = _data.toolVo;
        }

        /// <summary>
        /// Turns a player vipType into the number shown in the dialog. Values of 100 and above
        /// become type − 99, so 100 gives 1 and 105 gives 6; every value below 100 gives 0.
        /// </summary>
        private int VipTypeToNum(int type)
        {
            if (type == 0)
                return 0;
            if (type >= 100)
                return (type  - 100 + 1);

            return 0;
        }
        
        /// <summary>
        /// Only the current day with a nonzero award claims. Any other click opens the tool's
        /// detail with cell type 12, except for one tool id, which opens nothing. When needShowLvl
        /// is set and equals the player's vipType, a two-button dialog is shown with
        /// ShowRechargeWindow and GetAward as its callbacks. Otherwise the highlight is removed and
        /// "sGetWelfareIndex" is sent directly.
        /// </summary>
        private void onAllClick(GameObject go)
        {
            if (_data.index == WelfareUtil.currentIndex && WelfareUtil.award != 0)
            {
                if ((_data.needShowLvl != -1)
                        && (PlayerData.getInstance().data.vipType == _data.needShowLvl))
                {
                    MyAlert.cancelEnable = true;
                    MyAlert.OK_STR = LanUtil.getValue(110426);
                    MyAlert.CANCEL_STR = LanUtil.getValue(110436);
                    
                    MyAlert.getInstance().showWindow(String.Format(LanUtil.getValue(110437), VipTypeToNum(PlayerData.getInstance().data.vipType), _data.vipLvl),ShowRechargeWindow, "", GetAward);
                }
                else
                {
                    if (currentItemEffect != null)
                    {
                        GameObject.Destroy(currentItemEffect);
                    }
			
				    AppFacade.getInstance().SendNotification("sGetWelfareIndex");
                }
            }
            else
            {
                if (_data.toolVo.id != "205900004")
                {
                    ItemDetailUtil.openDetail(12,_data.toolVo);
                }
            }
        }

        /// <summary>
        /// Opens the pay window through "menuOpen" when MainWinUtil.isOpenCharge is set; otherwise
        /// it shows a notice text.
        /// </summary>
        private void ShowRechargeWindow()
        {
            if (MainWinUtil.isOpenCharge)
                AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow", 0,0));
            else
                OperateAlert.getInstance().show(LanUtil.getValue(105709));
            
            
        }
        
        /// <summary>
        /// Same claim path as the direct branch of onAllClick: remove the highlight, then ask for
        /// the reward.
        /// </summary>
        private void GetAward()
        {
            if (currentItemEffect != null)
            {
                GameObject.Destroy(currentItemEffect);
            }
            
            AppFacade.getInstance().SendNotification("sGetWelfareIndex");
        }
        
        /// <summary>
        /// Places the cell in its parent's local space; z defaults to 0.
        /// </summary>
        public void setLocation(int x,int y,int z=0)
        {
            gameObject.transform.localPosition = new Vector3(x,y,z);
        }
    }
}
