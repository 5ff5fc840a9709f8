/*
 * Draws one faction skill cell in a drag list: an icon, a name with level, a cost text and a learn
 * button. updateData works out the next level from the current one and reads that level's cost and
 * requirements from FactionUtil.skillConfig into the FactionSkillItemVO. It then redraws through
 * setData. Clicking the cell, or a learn that passes its checks, sends clickFactionSkill with the
 * VO. The learn button first checks the level cap, money, contribution and faction level, then
 * sends sLearnFactionSkill. A static counter shared by all cells tracks updateData calls, and
 * clean resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;


    public class FactionSkillListItem : DragListCell
    {
        /// <summary>
        /// Shared by every cell. Each completed updateData adds one, and any cell's clean resets it
        /// to 0. Once it reaches the window's length (the 5th update with length 5, and every
        /// update after that), the updating cell selects itself.
        /// </summary>
        public static int count = 0;

        public FactionSkillListItem() { }


        private UIAtlasSimpleBg itemImage;
        private UILabel itemNameText;
        private UILabel materialText;
        private Button learnBtn;

        private ToolVO toolData;
        private FactionSkillItemVO itemData;
        private UISprite bg;
        private UISprite geBg;
        /// <summary>
        /// Set by updateData at the top level, and nothing in this class clears it.
        /// </summary>
        private bool isTopLv = false;

        /// <summary>
        /// True while the data comes from an upgrade, so setData skips the initFactionSkillItem
        /// notification.
        /// </summary>
        bool _isUpgrageData = false;

        public bool is_first = true;


        protected override void createChildren()
        {

            // The whole cell is clickable, and learnBtn has its own handler.
            onClick = onAllClick;


            // Each child takes the next free depth, so creation order sets draw order: background,
            // grid, icon, name, cost text, button.
            if (bg == null)
            {
               bg = UICreate.createUISprite(gameObject, "defaultBaseboard5", 85, -35);
               bg.SetDimensions(290, 140);
                bg.depth =NGUITools.CalculateNextDepth(gameObject); 
            }

        geBg = UICreate.createUISprite(gameObject, "single_grid", 2, -35);
        geBg.depth =NGUITools.CalculateNextDepth(gameObject); 
        geBg.SetDimensions(80, 80);

            itemImage = UICreate.createUIAtlasSimpleBg(this.gameObject, "", 337, 0, 75, 75, 0f);
            itemImage.setLocation(4, -35, 0f);
            itemImage.setDepth(NGUITools.CalculateNextDepth(gameObject));

            itemNameText = UICreate.createLabel(gameObject, "", 60, 6, 100, 30,20);
            itemNameText.name = "itemNameText";
            itemNameText.color = new Color(1, 1, 1, 255);
            itemNameText.transform.localScale = new Vector3(1, 1, 1);

            itemNameText.depth =NGUITools.CalculateNextDepth(gameObject); 
            itemNameText.effectStyle = UILabel.Effect.None;

            materialText = UICreate.createLabel(gameObject, "", 60, -26, 100, 30,20);
            materialText.name = "materialText";
            materialText.multiLine = true;
            materialText.lineWidth = 140;
            materialText.transform.localScale = new Vector3(1, 1, 1);
            materialText.overflowMethod = UILabel.Overflow.ShrinkContent;
            materialText.SetDimensions(140, 42);
            materialText.depth = NGUITools.CalculateNextDepth(gameObject);
            materialText.transform.localPosition = new Vector3(60, -26, 0);
            materialText.effectStyle = UILabel.Effect.None;

            learnBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60,24);
            learnBtn.setText(LanUtil.getValue(100659));
            learnBtn.name = "learnBtn";
            learnBtn.setLocation(94, -69, -10);
            learnBtn.setSize(76,43);
            learnBtn.onClick = onLearnClick;
            learnBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
            learnBtn.effectStyle(UILabel.Effect.None,new Color(0.3764706f,0.14117648f,0.0f,1.0f));
            learnBtn.FontSize = 20;
            base.createChildren();





        }


        protected override void setData(object v)
        {
            itemData = v as FactionSkillItemVO;
            // Unless the data comes from an upgrade, the id is sent as initFactionSkillItem, which
            // FactionSkillMediator passes to the window's returnInitItem.
            if(!_isUpgrageData)
            AppFacade.getInstance().SendNotification("initFactionSkillItem", itemData.id);
            itemImage.Url = UrlManager.ModuleAtlasPath("faction", "skill" + itemData.id, "uiatlas");

            // itemData.lv is one above the learned level, so names show lv-1. With factionMaxLv
            // 10, a learned level of 20 gives lv 21, which is over 20, so text 10 replaces the
            // costs.
            if (itemData.lv > Convert.ToInt32(FactionUtil.config["factionMaxLv"]) * 2)
            {
                itemNameText.text = itemData.name + " " + (itemData.lv-1) + LanUtil.getValue(100660);
                materialText.text = LanUtil.getValue(10);
            }
            else
            {

                itemNameText.text = itemData.name + " " + (itemData.lv - 1) + LanUtil.getValue(100660);
                materialText.text = "";
                // A negative moneyType means there is no money cost, and that line is left out.
                // Otherwise moneyType indexes MoneyConfig.MONEY_TYPE_ARR.
                if (itemData.moneyType >= 0)
                    materialText.text += LanUtil.getValue(100661) + MoneyConfig.MONEY_TYPE_ARR[itemData.moneyType] + ":" + itemData.price;
                materialText.text += "\n";
                materialText.text += LanUtil.getValue(100662) + itemData.donateCost;

            }
        }


        /// <summary>
        /// go is not used, which lets updateData pass null.
        /// </summary>
        private void onAllClick(GameObject go)
        {
            FriendUtil.showLightBg(this.gameObject, true, 0, 301, 86, 150, -36, NGUITools.CalculateNextDepth(gameObject));
            AppFacade.getInstance().SendNotification("clickFactionSkill", itemData);
        }








        /// <summary>
        /// lv is the learned level. itemData.lv becomes lv+1, capped at 2*factionMaxLv+1. With
        /// isSetData false, the VO is updated without a redraw.
        /// </summary>
        public void updateData(int lv,bool isSetData=true,bool isUpgrageData=false)
        {
            _isUpgrageData = isUpgrageData;
            Dictionary<string, object> tempDict = null;
            if (lv >= Convert.ToInt32(FactionUtil.config["factionMaxLv"])*2)
            {
                isTopLv = true;
                itemData.lv = Convert.ToInt32(FactionUtil.config["factionMaxLv"]) * 2 + 1;
            }
            else
            {
                itemData.lv = lv + 1;
            }

            // At the top level the config key is '<id>.<lv-1>', the highest learned level (for
            // example '<id>.20' when factionMaxLv is 10). Otherwise it is the next level.
            try
            {
                if (isTopLv)
                {
                    tempDict = JsonUtil.getMiniObject(FactionUtil.skillConfig, itemData.id  + "." + (itemData.lv-1)) as Dictionary<string, object>;
                }
                else
                {
                    tempDict = JsonUtil.getMiniObject(FactionUtil.skillConfig, itemData.id + "." + (itemData.lv)) as Dictionary<string, object>;
                }
                

            }
            catch(Exception)
            {
                // If the lookup throws, the VO keeps its old costs, and nothing is redrawn,
                // selected or counted.
                return;
            }

            // 'price' is a [moneyType, amount] list. Values pass through ToInt16, so they must fit
            // in a short.
            List<object> costList = tempDict["price"] as List<object>;
            itemData.moneyType = Convert.ToInt16(costList[0]);
            itemData.price = Convert.ToInt16(costList[1]);

            itemData.donateCost = Convert.ToInt16(tempDict["donateCost"]);

            itemData.factionLv = Convert.ToInt16(tempDict["factionLv"]);
            itemData.desc =  tempDict["desc"].ToString();

            // The current description is read only once something has been learned, from the
            // '<id>.<lv-1>' entry.
            if (itemData.lv > 1)
            {
                itemData.currDesc = (JsonUtil.getMiniObject(FactionUtil.skillConfig, itemData.id + "."+ (itemData.lv -1)) as Dictionary<string, object>)["currentDesc"].ToString();
              
            }

            if(isSetData)
            setData(itemData);
            // The cell named cell000 highlights itself and sends clickFactionSkill after each of
            // its updates.
            if(this.gameObject.name=="cell000")
            {
                FriendUtil.showLightBg(this.gameObject, true, 0, 301, 86, 150, -36, NGUITools.CalculateNextDepth(gameObject));
                AppFacade.getInstance().SendNotification("clickFactionSkill", itemData);
            }
            count++;
            if (count +1 > FactionSkillWindow.getInstance().length)
            {
                onAllClick(null);
            }
        }


        /// <summary>
        /// Compares with the config id string. Returns false before any data is set.
        /// </summary>
        public bool isThisId(String id)
        {
            if (this.itemData == null) return false;
            return this.itemData.id == id;
        }

          

        /// <summary>
        /// Checks run in order and only the first failure is shown: level cap, money (skipped when
        /// moneyType is negative), faction contribution, then faction level.
        /// </summary>
        private void onLearnClick(GameObject go)
        {
            if (itemData.lv > Convert.ToInt32(FactionUtil.config["factionMaxLv"]) * 2)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(LanUtil.getValue(10)));
            }
            else if (itemData.moneyType >= 0 && !MoneyConfig.isEnoughMoney(itemData.price, itemData.moneyType))
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100656));
            }
            else if (FactionUtil.currentDonate < itemData.donateCost)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100663));
                //公会贡献不足
            }
            else if (PlayerData.getInstance().data.factionVo.lvl < itemData.factionLv)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100664));
                //需等级不足判断
            }
            else
            {
                // If all checks pass, the learn request is sent and this cell is selected again.
                // Results come back as rLearnFactionSkill, which the mediator passes to
                // returnUpgradeSkills.
                AppFacade.getInstance().SendNotification("sLearnFactionSkill",itemData.id);
                FriendUtil.showLightBg(this.gameObject, true, 0, 301, 86, 150, -36, NGUITools.CalculateNextDepth(gameObject));
                AppFacade.getInstance().SendNotification("clickFactionSkill", itemData);
            }
            
        }

        public override void clean()
        {
            if (bg != null)
            {
                bg = null;
            }
            if (itemImage != null)
            {
                itemImage.Clean();
                itemImage = null;
            }

            itemNameText = null;
            materialText = null;
            learnBtn = null;
            // Resets the shared static count, so the next round of updateData calls starts from
            // zero.
            count = 0;
        }
    }
