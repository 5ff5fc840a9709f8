/*
 * Shows a small singleton tip panel under the main UI with a countdown, a boss name, a
 * remaining-monster line, a difficulty line and a fixed red tip. getInstance creates the panel
 * once and caches it. If setData runs before Unity calls Start, it keeps its arguments in fields,
 * and initUI replays them through setData once the labels exist. Each setData call restarts a
 * once-per-second onTimeFrame repeat that counts the stored seconds down to zero and rewrites the
 * time label. destroy stops that repeat, clears the cached instance and the static isShow flag,
 * and destroys the GameObject.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class FactionProtectTipPanel : MonoBehaviour
    {
        /// <summary>
        /// 时间文本信息
        /// </summary>
        private UILabel timeTxt;
        /// <summary>
        /// boss名字文本显示
        /// </summary>
        private UILabel boTxt;
        /// <summary>
        /// 怪物剩余数量信息
        /// </summary>
        private UILabel monsterTxt;
        /// <summary>
        /// 提示文本
        /// </summary>
        private UILabel tipLabel;

        /// <summary>
        /// Cached panel returned by getInstance; destroy sets it back to null so the next
        /// getInstance builds a new panel.
        /// </summary>
        private static FactionProtectTipPanel instance;

        private UISprite bg;

        /// <summary>
        /// Set true by setData and false by destroy; destroy does nothing while it is false, so a
        /// second destroy call is skipped.
        /// </summary>
        public static bool isShow = false;
        
        private UILabel type;

        /// <summary>
        /// These four values are kept so initUI can replay the last setData call and so onTimeFrame
        /// can count down from the stored seconds.
        /// </summary>
        private int _leftSeconds = 0;      // 时间
        private string _bossName = "";  // boss名
        private string _monsterInfo = "";  // 怪物信息
        private int _mode = 0;      // 模版

        public static FactionProtectTipPanel getInstance()
        {
            if (instance == null)
            {
                // The panel is created under DataUtils.getMainUIGo at local position (25, 396, 0).
                instance = UICreate.create<FactionProtectTipPanel>(DataUtils.getMainUIGo, 25f, 396f, 0f);
                instance.gameObject.name = "FactionProtectTipPanel";
            }
            return instance;
        }

        void Start() {
            initUI();
        }

        private void initUI() {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            this.bg = UICreate.createUISprite(this.gameObject, "task_cell_bg", 0f, 0f, null, null, 0);
            // The background gets its size from its transform scale (300 x 140), not from widget
            // dimensions.
            this.bg.transform.localScale = new Vector3(300, 140, 0);
            this.bg.transform.localPosition = new Vector3(190f, -145f, 2f);
            // Each label is built only while its field is null, so an existing label is reused
            // rather than created again.
            if (this.timeTxt == null)
            {
                this.timeTxt = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
                // CalculateNextDepth returns a depth above every widget already under the panel,
                // so each new label draws over the background and the earlier labels.
                this.timeTxt.depth = NGUITools.CalculateNextDepth(gameObject);
                this.timeTxt.name = "timeTxt";
                this.timeTxt.transform.localPosition = new Vector3(74f, -103f, 0);
                this.timeTxt.text = "";
                this.timeTxt.color = Color.white;
            }

            if (this.boTxt == null)
            {
                this.boTxt = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
                this.boTxt.depth = NGUITools.CalculateNextDepth(gameObject);
                this.boTxt.name = "boTxt";
                this.boTxt.transform.localPosition = new Vector3(74f, -130f, 0);
                this.boTxt.text = "";
                this.boTxt.color = Color.white;
            }

            if (this.monsterTxt == null)
            {
                this.monsterTxt = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
                this.monsterTxt.depth = NGUITools.CalculateNextDepth(gameObject);
                this.monsterTxt.name = "monsterTxt";
                this.monsterTxt.transform.localPosition = new Vector3(74f, -158f, 0);
                this.monsterTxt.text = "";
                this.monsterTxt.color = Color.white;

            }

            if (this.tipLabel == null)
            {
                this.tipLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
                this.tipLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                this.tipLabel.name = "tipLabel";
                this.tipLabel.transform.localPosition = new Vector3(42, -203, 0);
                // The tip text is fixed when the label is created and shown in red; setData never
                // changes it, unlike the other four labels.
                this.tipLabel.text = LanUtil.getValue("104805");
                this.tipLabel.color = Color.red;
            }
            if (type == null)
            {
                this.type = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
                this.type.depth = NGUITools.CalculateNextDepth(gameObject);
                this.type.name = "type";
                this.type.transform.localPosition = new Vector3(74, -182, 0);
                this.type.text = "";
                this.type.color = Color.white;

            }
            // Replays the values stored by any earlier setData call; with none, it shows 0
            // seconds, empty names and mode 0, and still starts the countdown.
            setData(_leftSeconds, _bossName, _monsterInfo,_mode);
        }

        /// <summary>
        /// 设置各个模块值
        /// </summary>
        public void setData(int leftSeconds, string nameStr, string valueStr, int mode)
        {
            // Values are stored before any label is touched, so they survive until initUI can
            // replay them while the labels are still null.
            isShow = true;
            _leftSeconds = leftSeconds;
            _bossName = nameStr;
            _monsterInfo = valueStr;
            _mode = mode;
            if (this.type != null)
            {
                // The mode number is turned into its display word by getValue before it is
                // formatted into the type label.
                type.text = string.Format(LanUtil.getValue("110561"), getValue(mode));
            }
            if (this.timeTxt != null)
            {
                this.timeTxt.text = string.Format(LanUtil.getValue("104806"), TimeTransform.getInstance().transSeconds5(_leftSeconds));
                // Cancelling before InvokeRepeating keeps a single countdown running when setData
                // is called again, and the first tick comes one second later. If timeTxt is still
                // null, no countdown starts here; the replay from initUI starts it.
                CancelInvoke("onTimeFrame");
                InvokeRepeating("onTimeFrame", 1, 1);
            }

            if (this.boTxt != null)
            {
                this.boTxt.text = string.Format(LanUtil.getValue("104807"), nameStr);
            }

            if (this.monsterTxt != null)
            {
                this.monsterTxt.text = string.Format(LanUtil.getValue("104808"), valueStr);
            }

        }

        /// <summary>
        /// Maps mode 0, 1 and 2 to their language strings; any other value gives an empty string,
        /// so the type label shows its format with a blank.
        /// </summary>
        private string getValue(int i) {
            string val = "";
            switch (i) {
                case 0:
                    val = LanUtil.getValue(110253);
                    break;
                case 1:
                    val = LanUtil.getValue(110254);
                    break;
                case 2:
                    val = LanUtil.getValue(110255);
                    break;
            }
            return val;
        }


        /// <summary>
        /// Runs once a second through InvokeRepeating. For example, 2 becomes 1 and then 0, and
        /// later ticks keep it at 0 while still rewriting the label.
        /// </summary>
        void onTimeFrame() {
            _leftSeconds--;
            if (_leftSeconds <= 0)
            {
                _leftSeconds = 0;
            }
            this.timeTxt.text = string.Format(LanUtil.getValue("104806"), TimeTransform.getInstance().transSeconds5(_leftSeconds));
        }

        /// <summary>
        /// 设置空间位置
        /// </summary>
        public void setLocation(float x, float y, float z = 0)
        {
            // Sets the position relative to the panel's parent, with z defaulting to 0.
            this.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        public void destroy()
        {
            if (!isShow) return;
            CancelInvoke("onTimeFrame");
            isShow = false;
            if (this.bg != null)
            {
                this.bg = null;
            }
            // The cache is cleared before the object is destroyed, so the next getInstance builds
            // a fresh panel instead of returning a destroyed one.
            instance = null;
            UnityEngine.Object.Destroy(this.gameObject);
        }



    }
}
