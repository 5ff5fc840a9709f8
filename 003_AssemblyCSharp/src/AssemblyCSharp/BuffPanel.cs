/*
 * Shows a row of 40x40 buff icons inside one container, with one icon per buff id. Icons are
 * reused across setData calls through the allImage map. setData hides every cached icon, then
 * shows one per list entry, placed 45 units apart in list order, with its picture taken from the
 * "buff" config. Clicking an icon looks up its id in the stored list and opens an IntroduceWindow
 * with the formatted "<id>.tip" text and the buff's end time. Clicks and HasBuff read the list
 * that setData stores, so setData has to run first.
 */
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
    public class BuffPanel
    {
        private int px;
        private int py;
        private int pz;

        private GameObject content;
        /// <summary>
        /// Entries are only ever hidden, never removed, so an id that has appeared once keeps its
        /// Image object.
        /// </summary>
        private Dictionary<int, Image> allImage;
        private Dictionary<string, object> config;
        private List<BuffVo> data;
        private bool isEnable = true;


        public BuffPanel(GameObject parent)
        {
            content = UICreate.createGameObject(parent, 0, 0, 0);
            content.name = "buffPanel";
            content.gameObject.transform.localScale = new Vector3(1, 1, 1);
            allImage = new Dictionary<int, Image>();
            config = ConfigManager.getInstance().getMiniJson("buff") as Dictionary<string, object>;
        }

        /// <summary>
        /// Loads the config again if it was still null when the constructor ran, and caches the
        /// result in the field.
        /// </summary>
        private Dictionary<string, object> getConfig()
        {
            if (config == null)
            {
                config = ConfigManager.getInstance().getMiniJson("buff") as Dictionary<string, object>;
            }
            return config;
        }

        private Image addImage(string url)
        {
            // The 58,-45 placement is replaced at once by the setLocation below; setData then
            // moves the icon to its slot.
            Image img = UICreate.createImage(content, url, 58, -45, 40, 40);
            img.setLocation(0, 0, 0);
            img.onClick = onHeadImageClick;           
            img.enable = true;
            return img;
        }

        private Vector2 getNextPos(int index)
        {
            // Index 3 gives x = 135, y = 0.
            return new Vector2(index * 45, 0);
        }

        /// <summary>
        /// Orders icons by dictionary enumeration, not by list order as setData does.
        /// </summary>
        private void refreshPos()
        {
            int index = 0;
            foreach (KeyValuePair<int, Image> kvp in allImage)
            {              
                Vector2 result = getNextPos(index);
                kvp.Value.setLocation(result.x, result.y, 0);
                index++;
            }
        }

        private void onHeadImageClick(GameObject go)
        {
            foreach (KeyValuePair<int, Image> kvp in allImage)
            {
                // The handler only receives the clicked GameObject, so the matching cached icon is
                // found by comparison.
                if (kvp.Value.gameObject == go)
                {
                    string text = JsonUtil.getString(getConfig(), kvp.Key.ToString() + ".tip");

                    BuffVo vo = getVoById(kvp.Key);
                    if (vo == null) continue;

                    // The buff's values fill the tip's placeholders in order: the tip "Attack
                    // +{0}" with valueList [5] becomes "Attack +5". With no values the tip is used
                    // unformatted.
                    object[] args = new object[vo.valueList.Count];
                    for (int i = 0; i < vo.valueList.Count; i++)
                    {
                        args[i] = vo.valueList[i];
                    }
                    if (args.Length > 0) text = string.Format(text, args);

                    // Appends a localized suffix only when endTime is not -1.
                    if (vo.endTime != -1) text += LanUtil.getValue(100754);
                    long time = vo.endTime;

                    IntroduceWindow.getInstance(text, time).show();
                    break;
                }
            }
        }

        private BuffVo getVoById(int id)
        {
            BuffVo result = null;
            // Returns the first entry with the id, or null when none matches.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].buffId == id)
                {
                    result = data[i];
                    break;
                }
            }
            return result;
        }

        public void setData(List<BuffVo> datalist)
        {
            // A null list changes nothing; the current icons stay as they are.
            if (datalist == null) return;
            // Hides every icon first, so buffs missing from the new list disappear and only listed
            // ids are shown again below.
            foreach (KeyValuePair<int, Image> kvp in allImage)
            {
                kvp.Value.gameObject.SetActive(false);
            }
            data = datalist;
            for (int i = 0; i < datalist.Count; i++)
            {
                BuffVo vo = datalist[i];
                string pic = JsonUtil.getString(getConfig(), LanUtil.StringProfile(new string[] { vo.buffId.ToString(), ".pic" })) + ".png";
                string url = UrlManager.GetImagesPath(LanUtil.StringProfile(new string[] { "buff/", pic }));
                Image img = null;
                if (allImage.TryGetValue(vo.buffId, out img))
                {
                    img.Url = url;
                }
                else
                {
                    img = addImage(url);
                    allImage.Add(vo.buffId, img);
                }
                // Position follows the list index, so the order of datalist is the order on
                // screen.
                img.setLocation(getNextPos(i).x, getNextPos(i).y, 0);
                img.gameObject.SetActive(true);
            }
        }

        private void onSec()
        {
            for (int i = 0; i < data.Count; i++)
            {
                data[i].endTime--;
                if (data[i].endTime < 0) data[i].endTime = 0;
            }
        }

        public void setLocation(int x, int y, int z = 0)
        {
            px = x;
            py = y;
            pz = z;
            content.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        //---------------公共接口---------------
        public bool HasBuff(int id)
        {
            // True when the list from the last setData call has an entry with this id.
            return getVoById(id) != null;
        }
    }
}
