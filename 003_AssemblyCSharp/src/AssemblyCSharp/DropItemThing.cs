/*
 * Shows a dropped item on the ground and handles picking it up. When the item enters view,
 * initEffect builds a name label, a background, a pickup icon and a shine effect under one
 * GameObject at the item's position. On each frame-timer tick, frameScript picks the item up once
 * the local role is within 60 units and the pack has room, except while hooking holds back items
 * whose color is at or below the auto-pickup level. A click calls onPickup, which walks the role
 * to the item instead. pickup sends the request while isCanPickup holds; otherwise play flies the
 * avatar to the player and sets waitDispose, which holds off dispose until onFinished or finish
 * clears it.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class DropItemThing : ThingPlayer
    {
        /// <summary>
        /// Incremented in initEffect for every avatar built.
        /// </summary>
        public static int Count = 0;
        public long pickupRoleId = 0;
        /// <summary>
        /// Item color read from the item config. It is raised to 999 when pickupType is below 2, so
        /// frameScript's hooking skip catches that item only if HookUtil.autoPickUp is 999 or more.
        /// </summary>
        public int color;

        UISprite itemNameBg;
        UILabel lblItemName;
        /// <summary>
        /// True while the fly-to-player tween runs. It blocks both dispose and isCanPickup.
        /// </summary>
        bool waitDispose = false;
        /// <summary>
        /// Scene the avatar was built in; finish compares it with the current scene to dispose of
        /// items left over from an earlier scene.
        /// </summary>
        int sceneId = 0;
        public DropItemThing()
        {

        }

        private void initEffect()
        {
            Transform _parent = DataUtils.getThingGo ? DataUtils.getThingGo.transform : null;
            sceneId = PlayerData.getInstance().data.sceneId;
            _avatar = new GameObject();
            _avatar.name = data.roleId.ToString();
            _avatar.transform.parent = _parent;
            string amount = "";
            int pickupType = 0;
            string name = "";
            // int.Parse throws if cid is not an integer string. A cid below 4 is replaced by the
            // fixed id at that index, and its amount becomes the name prefix: cid "1" with amount
            // 50 gives the second id and a name of "50" followed by the config name. Other items
            // get dropItemType 1, which makes play use the second sound.
            int cid = int.Parse(itemData.cid);
            if (cid < 4)
            {
                string[] ids = { "207000001", "207000002", "205910003", "205910004" };
                itemData.cid = ids[cid];
                amount = "" + itemData.amount;
            }
            else
            {
                itemData.dropItemType = 1;
                //使用类型1银两2金币0其他
                pickupType = ToolUtil.GetItemPickUpType(itemData.cid);
            }
            //名称
            object obj = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("item"), itemData.cid);
            name = amount + JsonUtil.getString(obj, "name");
            itemNameBg = UICreate.createUISprite(_avatar, "shadowBG", 0, 30);
            itemNameBg.color = new Color(1, 1, 1, 0.549019623f);
            itemNameBg.depth = 2;

            color = JsonUtil.getInt(obj, "color");
            lblItemName = UICreate.createLabel(_avatar, name, 0, 0);
            lblItemName.color = ToolUtil.getPropsColor(color);
            lblItemName.pivot = UIWidget.Pivot.Center;
            lblItemName.depth = 3;
            lblItemName.transform.localPosition = new Vector3(0, 30, 0);

            // The background is sized to the label plus 30 by 10 of padding, so the label has to
            // exist first.
            itemNameBg.SetDimensions(lblItemName.width + 30, lblItemName.height + 10);
            if (SettingData.getInstance().VoData.isShieldToolName)
            {
                shieldMonsterName(false);
            }

            if (pickupType < 2)
                color = 999;
            //拾取
            UISprite item = UICreate.createUISprite(_avatar, "pickup_" + pickupType, 0, 0);
            item.depth = 1;

            // Adds a collider fitted to the child widgets so the avatar can receive NGUI input.
            NGUITools.AddWidgetCollider(_avatar);
            //添加特效
            UIEffect effect = UICreate.createEffect(_avatar, UrlManager.ModelPath("propShine", "effects/fight"));
            effect.transform.localEulerAngles = new Vector3(320, 0, 0);
            _avatar.transform.eulerAngles = Vector3.zero;
            _avatar.transform.Rotate(new Vector3(-40, 180, 180));
            // The data point maps to world x and z, and the height is fixed at -45.
            _avatar.transform.position = new Vector3(data.px, -45, data.py);
            Count++;
            HookControl.Instance.minProtectedTime = -1;
        }

        public bool isCanPickup
        {
            get
            {
                // Pickup needs a built avatar, a current tick past protectTime, and no fly tween
                // still pending.
                return _avatar != null && GlobalVar.cur_tick > itemData.protectTime && !waitDispose;
            }
        }

        public override void frameScript()
        {
            if (!isCanPickup) return;
            // While hooking is running and not paused, items at or below the auto-pickup color
            // level are left alone here.
            if (color <= HookUtil.autoPickUp && GlobalVar.hooking && !HookControl.Instance.isPause) return;
            Vector2 currentPlayPoint = RolePlayer.getInstance().currentPoint;
            // Once the pickup fires, the frame script is taken off the timer so the request is not
            // sent again.
            if (Vector2.Distance(currentPlayPoint, currentPoint) < 60 && PackListUtil.getInstance().canPutInto(itemData.cid))
            {
                pickup();
                FrameTimerManager.getInstance("default").remove(frameScript);
            }
        }

        public void onPickup(GameObject g)
        {
            // A full pack and a still-protected item each show an alert and do nothing else. Only
            // an item that is free to pick up makes the role walk to it.
            if (!PackListUtil.getInstance().canPutInto(itemData.cid))
            {
                OperateAlert.getInstance().show(LanUtil.getValue(101818));
                return;
            }
            if (itemData.protectTime > GlobalVar.cur_tick)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(101819));
            }
            else
            {
                //执行走到拾取点协议
                RolePlayer.getInstance().moveToObject(this);
            }
        }

        public void pickup()
        {
            // Id 0 is ignored.
            if (itemData.id == 0) return;
            // If pickup is not allowed yet (avatar not built, still protected, or already flying),
            // the fly-away animation plays instead of the request being sent.
            if (isCanPickup)
                PlayerConnect.pickUp(itemData.id);
            else
                play();
        }

        public void play()
        {
            if (_avatar == null)
            {
                DebugManager.Log("avatar is null");
                return;
            }
            waitDispose = true;
            UserPlayer userPlayer = ThingUtil.getUserPlayerById(PlayerData.getInstance().data.roleId);
            // The tween target is the user player's local position, lowered to y -100. The sound
            // is picked by dropItemType: 0 is the coin sound, 1 the goods sound.
            Vector3 pos = userPlayer.avatar.transform.localPosition;
            pos.y = -100;
            TweenPosition tp = TweenPosition.Begin(_avatar, 0.5f, pos);
            tp.method = UITweener.Method.EaseIn;
            tp.AddOnFinished(onFinished);
            string[] sounds = { "pick_coin", "pick_goods" };
            AudioManager.play(sounds[itemData.dropItemType]);

        }

        public void finish()
        {
            waitDispose = false;
            // Clears the tween hold, then disposes only if the scene has changed since the avatar
            // was built.
            if (sceneId != PlayerData.getInstance().data.sceneId)
                dispose();
        }
        void onFinished()
        {
            waitDispose = false;
            dispose();
        }

        public override void shieldMonsterName(bool isVisible)
        {
            if (lblItemName != null && lblItemName.gameObject.active != isVisible)
            {
                lblItemName.gameObject.SetActive(isVisible);
                if (itemNameBg != null)
                {
                    itemNameBg.gameObject.SetActive(isVisible);
                }
            }
        }
        public override void dispose()
        {
            // Returns while the tween is pending. onFinished clears the flag first, so the
            // disposal goes ahead once the tween ends.
            if (waitDispose) return;
            GameObject.Destroy(_avatar);
            _avatar = null;
            base.dispose();
            ThingUtil.remove(this);
        }

        public DropItemData itemData
        {
            get
            {
                return data as DropItemData;
            }
        }

        /// <summary>
        /// On first entry the avatar is built, unless a load is in progress. On later entries a
        /// hidden avatar is shown again.
        /// </summary>
        protected override void onEnterView()
        {
            if (_avatar == null && !isLoading)
            {
                initEffect();
                return;
            }

            if (_avatar != null && !_avatar.activeSelf)
            {
                _avatar.SetActive(true);
            }
        }
    }
}
