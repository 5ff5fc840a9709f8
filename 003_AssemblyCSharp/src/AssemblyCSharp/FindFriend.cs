/*
 * Builds and runs a two-sided friend panel. The left side holds a horizontal drag list of
 * recommended players with add and refresh buttons. The right side holds a name search with a
 * single result card and its own add button. init must run first, because InitUI creates every
 * widget that setData and setFindFriendData write to; init then requests recommendations with
 * "sFriendPushInfo" and marks the find window as current in FriendUtil. Clicking a recommended
 * FriendItem stores its record in FriendUtil.currentFriendPushInfo, which onAddBtnClick and
 * refreshDataAfterAdd read, while a search result arrives through setFindFriendData and is kept in
 * currentFindFriendVo for onFindAddBtnClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace AssemblyCSharp
{
    /// <summary>
    /// Tab content: init, isCreated, getTitle, getEnglishTitle and dispose are its ITabbed entry
    /// points, and requests to the rest of the game leave as AppFacade notifications.
    /// </summary>
    public class FindFriend : MonoBehaviour, ITabbed
    {

        private Button addBtn;

        private Button changeBtn;

        private TextInput nameInput;

        private Button findBtn;

        private Button findAddBtn;

        //查找结果
        private UILabel playerNameLabel;
        private UILabel lvLabel;
        private UISprite headImage;

        //帮派
        private UILabel factionLabel;

        /// <summary>
        /// Last search result. It stays null until setFindFriendData receives a FriendVO, and
        /// neither a search that returns no FriendVO nor refreshDataAfterAdd clears it.
        /// </summary>
        private FriendVO currentFindFriendVo;

        private GameObject viewUIObject;

        private DragList dragList;

        private UISprite leftTitleBg;

        private UILabel leftTitle;

        private UISprite rightTitleBg;

        private UILabel rightTitle;

        private UISprite findBg;

        private UISprite findGrid;

        private UILabel tipLabel;

        private UISprite bgSprite;

        private UISprite bgSprite2;

        /// <summary>
        /// Only names the host object and resets its scale; the panel offset is set later, in
        /// InitUI.
        /// </summary>
        void Start()
        {
            gameObject.name = "FindFriend";
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Each widget is created only while its field is null, so calling init again reuses the
        /// existing widgets instead of building new ones.
        /// </summary>
        protected void InitUI()
        {
            transform.localPosition = new Vector3(-20f, 50f, 0);
            if (tipLabel == null)
            {
                // The empty-list tip starts hidden; setData turns it on only when the
                // recommendation list has zero entries.
                tipLabel = UICreate.CreateTipLabel(gameObject, LanUtil.getValue(100026), 255, -235);
                tipLabel.fontSize = 30;
                tipLabel.depth = 5;
                tipLabel.gameObject.SetActive(false);
            }

            if (leftTitleBg == null)
            {
                leftTitleBg = UICreate.createUISprite(gameObject, "titleBg2", 240, -85);
                leftTitleBg.name = "leftTitleBg";
                leftTitleBg.SetDimensions(330, 35);
                leftTitleBg.depth = 1;
            }

            if (bgSprite == null)
            {
                bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard3", 250, -225);
                bgSprite.SetDimensions(462, 328);
                bgSprite.depth = 0;
            }

            if (leftTitle == null)
            {
                leftTitle = UICreate.createColorLabel(gameObject, LanUtil.getValue(100027), 195, -85, 100, 30, fontSize: 20);
                leftTitle.fontSize = 22;
                leftTitle.name = "leftTitle";
                leftTitle.depth = 2;
            }

            if (bgSprite2 == null)
            {
                bgSprite2 = UICreate.createUISprite(gameObject, "defaultBaseboard3", 710, -225);
                bgSprite2.SetDimensions(443, 326);
                bgSprite2.depth = 0;
            }

            if (rightTitleBg == null)
            {
                rightTitleBg = UICreate.createUISprite(gameObject, "titleBg2", 710, -85);
                rightTitleBg.name = "rightTitleBg";
                rightTitleBg.depth = 1;
                rightTitleBg.SetDimensions(330, 35);
            }

            if (rightTitle == null)
            {
                rightTitle = UICreate.createColorLabel(gameObject, LanUtil.getValue(100003), 660, -85, 100, 30, fontSize: 20);
                rightTitle.fontSize = 22;
                rightTitle.name = "rightTitle";
                rightTitle.depth = 2;
            }

            if (findBg == null)
            {
                findBg = UICreate.createUISprite(gameObject, "defaultBaseboard8", 711, -260);
                findBg.SetDimensions(406, 100);
                findBg.name = "findBg";
                findBg.depth = 1;
            }

            if (dragList == null)
            {
                // Must be set before the list creates its cells, because FriendItem.createChildren
                // reads this static flag while building each cell; recommendation rows therefore
                // get no flower button.
                FriendItem.showSendFlowerButton = false;
                dragList = new DragList(gameObject, new Vector4(178, -87, 446, 276), DragList.Horizontal, "dragList");
                dragList.setCell<FriendItem>(105, 438, 1, 1, 183);
                dragList.setLocation(70, -157, 0);
                dragList.setBarVisible(false);
                dragList.depth = PopupUtil.getNewDepth();
            }

            if (findGrid == null)
            {
                findGrid = UICreate.createUISprite(gameObject, "single_grid", 565, -261);
                findGrid.SetDimensions(PackUtil.packBgSize, PackUtil.packBgSize);
                findGrid.name = "findGrid";
                findGrid.depth = 2;
            }

            //头像生成
            if (headImage == null)
            {
                // The head image sits on the same spot as findGrid and is drawn above it, because
                // CalculateNextDepth returns a depth higher than the existing children.
                headImage = UICreate.createUISprite(gameObject, "u1_f", 565, -261);
                headImage.SetDimensions(78, 78);
                headImage.name = "HeadImage";
                // The placeholder sprite is cleared so the result card shows no face until
                // setFindFriendData sets one.
                headImage.spriteName = "";
                headImage.depth = NGUITools.CalculateNextDepth(gameObject);
            }

            //用户名
            if (playerNameLabel == null)
            {
                playerNameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                playerNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                playerNameLabel.name = "find_playerNameLabel";
                playerNameLabel.transform.localPosition = new Vector3(640f, -235f);
                playerNameLabel.text = "";
                playerNameLabel.SetDimensions(170, 30);
            }

            //等级
            if (lvLabel == null)
            {
                lvLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                lvLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                lvLabel.name = "find_lvLabel";
                lvLabel.transform.localPosition = new Vector3(640, -260);
                lvLabel.text = "";
                lvLabel.SetDimensions(170, 30);
            }

            //帮派
            if (factionLabel == null)
            {
                factionLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, fontSize: 20);
                factionLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                factionLabel.name = "factionLabel";
                factionLabel.transform.localPosition = new Vector3(569, -285);
                factionLabel.text = "";
                factionLabel.SetDimensions(170, 30);
            }

			//添加好友
			if (addBtn == null)
            {
                addBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, fontSize: 24);
                addBtn.setText(LanUtil.getValue("100006"));
                addBtn.setLocation(88, -432, -10);
                addBtn.setDepth(3);
                addBtn.setSize(125, 60);
                addBtn.name = "addBtn";
                // The add button works on whichever recommendation was last clicked, not on the
                // search result; findAddBtn covers that case.
                addBtn.onClick = onAddBtnClick;
            }

			//换一批
			if (changeBtn == null)
            {
                changeBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, fontSize: 24);
                changeBtn.setText(LanUtil.getValue("100007"));
                changeBtn.setLocation(260, -432, -10);
                changeBtn.setSize(125, 60);
                changeBtn.name = "changeBtn";
                changeBtn.setDepth(3);
                changeBtn.onClick = onChangeBtnClick;
            }

            if (nameInput == null)
            {
                nameInput = UICreate.createInput(gameObject, 0, 0, 100, 30);
                nameInput.setLocation(510, -125, 0);
                nameInput.setSize(260, 35);
                nameInput.name = "nameInput";
                nameInput.setDepth(1);
            }

			//查找
			if (findBtn == null)
            {
                findBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, fontSize: 24);
                findBtn.setText(LanUtil.getValue("100008"));
                findBtn.setLocation(855, -143, -10);
                findBtn.setDepth(3);
                findBtn.setSize(125, 60);
                findBtn.name = "findBtn";
                findBtn.onClick = onFindBtnClick;
            }

			//添加查询到的好友
			if (findAddBtn == null)
            {
                findAddBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, fontSize: 24);
                findAddBtn.setText(LanUtil.getValue("100009"));
                findAddBtn.setLocation(855, -432, -10);
                findAddBtn.setDepth(3);
                findAddBtn.setSize(125, 60);
                findAddBtn.name = "findAddBtn";
                findAddBtn.onClick = onFindAddBtnClick;
            }
        }

        private void onAddBtnClick(GameObject btn)
        {
            // Adding needs a selected recommendation. currentFriendPushInfo is set only when a
            // FriendItem is clicked while the find window is current, and refreshDataAfterAdd
            // clears it again.
            if (FriendUtil.currentFriendPushInfo == null)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100028));
                return;
            }
            List<long> list = new List<long>();
            list.Add(FriendUtil.currentFriendPushInfo.id);
            // The payload is a list with exactly one id, plus the fixed type value 1.
            Hashtable data = new Hashtable();
            data.Add("list", list);
            data.Add("type", 1);//类型废弃了只用1
            AppFacade.getInstance().SendNotification("sAddFriendToList", data);
        }

        private void onChangeBtnClick(GameObject btn)
        {
            // Asks for a new batch of recommendations, which comes back through setData.
            AppFacade.getInstance().SendNotification("sFriendPushInfo");
        }

        private void onFindBtnClick(GameObject btn)
        {
            //搜索好友
            string value = nameInput.getText().Trim();
            // Because the text is trimmed first, input made only of spaces counts as empty and
            // shows the warning instead of sending a search.
            if (value.Length > 0)
            {
                AppFacade.getInstance().SendNotification("sFindFriend", value);
            }
            else
            {
                OperateAlert.getInstance().show(LanUtil.getValue("100010"));
            }
        }



        /// <summary>
        /// Sends the add request for the search result. It runs directly, or as the confirm
        /// callback of the blacklist dialog, and it relies on currentFindFriendVo being set, which
        /// onFindAddBtnClick checks before reaching here.
        /// </summary>
        private void onInBlackCallback()
        {
            List<long> list = new List<long>();
            list.Add(currentFindFriendVo.id);
            Hashtable data = new Hashtable();
            data.Add("list", list);
            data.Add("type", 1);//类型废弃了只用1
            AppFacade.getInstance().SendNotification("sAddFriendToList", data);
        }
        
        private void onFindAddBtnClick(GameObject btn)
        {
            if (currentFindFriendVo == null)
            {
                OperateAlert.getInstance().show(LanUtil.getValue("100011"));
            }
            if (currentFindFriendVo == null) return;
            // A blacklisted player is added only after the MyAlert dialog is confirmed; any other
            // player is added at once.
            if (FriendUtil.isBlack(currentFindFriendVo.id))
            {
                MyAlert.getInstance().showWindow(LanUtil.getValue(100029), onInBlackCallback, LanUtil.getValue(100030));
            }
            else
                onInBlackCallback();
        }

        /// <summary>
        /// Expects a List&lt;object&gt; of FriendVO records, which feeds the drag list. The tip
        /// label is shown only for a list with zero entries. InitUI must have run, because dragList
        /// and tipLabel are created there.
        /// </summary>
        public void setData(System.Object data)
        {
            dragList.setListData(data as List<object>);            // 推荐列表显示
            if ((data as List<object>).Count == 0)
            {
                tipLabel.gameObject.SetActive(true);
            }
            else
            {
                tipLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs after a recommended player was added. It removes that player's entry, rebuilds the
        /// list through setData, then clicks the cell of the first remaining entry so the selection
        /// moves on. For example, with recommendations A, B and C and A just added, B and C remain
        /// and B becomes the new currentFriendPushInfo.
        /// </summary>
        public void refreshDataAfterAdd()
        {
            List<object> objects = new List<object>();
            objects = dragList.list.items; // 推荐列表数据

            foreach (object obj in objects)
            {
                // Reads currentFriendPushInfo.id on every item, so it must be set whenever the
                // list is not empty. The break right after Remove stops the enumeration before the
                // changed list is read again.
                if ((obj as FriendVO).id == FriendUtil.currentFriendPushInfo.id)
                {//在本条中删除
                    objects.Remove(obj);
                    break;
                }
            }
            // Cleared so that pressing add again does not resend the same id until another row is
            // clicked.
            FriendUtil.currentFriendPushInfo = null;
            setData(objects);
            if (objects.Count > 0)
            {
                // Searches the visible cells for the one bound to the first entry and calls its
                // onAllClick, which plays the click sound, highlights it and sets
                // currentFriendPushInfo again.
                object objectTemp = objects[0];
                List<ListCell> listTemp = dragList.list.cellList;
                int count = listTemp.Count;
                for (int i = 0; i < count; i ++ )
                {
                    ListCell cell = listTemp[i];
                    if ((cell as FriendItem).GetId() == (objectTemp as FriendVO).id)
                    {
						(cell as FriendItem).onAllClick(null);
						break;
                    }
                }

            }
        }

        /// <summary>
        /// 查找好友结果
        /// </summary>
        /// <param name="data"></param>
        public void setFindFriendData(System.Object data)
        {
            // Data that is not a FriendVO leaves the previous result and currentFindFriendVo
            // unchanged.
            FriendVO friendVo = data as FriendVO;
            if (friendVo != null)
            {
                currentFindFriendVo = friendVo;
                playerNameLabel.text = friendVo.name;
                // Levels above 1000 are split into two format arguments. For example, 2015 gives
                // 2015 / 1000 = 2 and 2015 % 1000 = 15. Levels of 1000 or less are shown as the
                // number followed by text 100363.
                if (friendVo.lvl > 1000)
                    lvLabel.text = string.Format(LanUtil.getValue(100362), friendVo.lvl / 1000, friendVo.lvl % 1000);
                else
                    lvLabel.text = friendVo.lvl + LanUtil.getValue(100363);
                factionLabel.text = friendVo.factionName;
                // The sprite name is built from career minus one, so career 2 selects "u1_f".
                headImage.spriteName = "u" + (friendVo.career - 1) + "_f";
            }
        }

        public void init()
        {
            // InitUI runs before the request, so the widgets exist when the reply reaches setData.
            InitUI();

            //好友推荐信息
            AppFacade.getInstance().SendNotification("sFriendPushInfo");

            //关系面板的当前标签
            FriendUtil.currentWinIndex = FriendUtil.TYPE_FIND_FRIEND_WINDOW;
            // Reserves a new depth for friend menus opened from this tab.
            FriendUtil.friendMenuDepth = PopupUtil.getNewDepth();
        }

        public bool isCreated()
        {
            // Returns true whether or not InitUI has run.
            return true;
        }

        public string getTitle()
        {
			return LanUtil.getValue(100003);
        }

        public string getEnglishTitle()
        {
            return "FindFriend";
        }

        /// <summary>
        /// Drops the widget references so a later InitUI builds them again. dragList is the only
        /// member with its own dispose call, and the two titles also have their text emptied.
        /// </summary>
        public void dispose()
        {
            if (headImage != null)
            {
                headImage = null;
            }
            if (leftTitleBg != null)
            {
                leftTitleBg = null;
            }
            if (leftTitle != null)
            {
                leftTitle.text = "";
                leftTitle = null;
            }
            if (rightTitleBg != null)
                rightTitleBg = null;
            if (rightTitle != null)
            {
                rightTitle.text = "";
                rightTitle = null;
            }
            if (findGrid != null)
                findGrid = null;
            if (findBg != null)
                findBg = null;

            if (dragList != null)
            {
                dragList.dispose();
                dragList = null;
            }

            if (bgSprite != null)
            {
                bgSprite = null;
            }
            if (bgSprite2 != null)
            {
                bgSprite2 = null;
            }
        }
    }
}
