/*
 * Tears down collections of UI items and GameObjects in bulk. Most methods ignore a null
 * collection and run any per-item teardown such as dispose, Clean or DestroySubviews. They then
 * hand the item or its GameObject to UnityEngine.Object.Destroy and finally clear the collection,
 * so the caller's list or dictionary ends up empty. Unity carries out Destroy at the end of the
 * current frame, so destroyed objects can still be touched until then.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using System;

public class DestoryUtil
{
    public static void disposeGo(List<GameObject> goList, bool stopTween = false)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = goList[i];
            // With stopTween, iTween animations on the object are stopped before it is destroyed.
            if (stopTween)
            {
                iTween.Stop(go);
            }
            UnityEngine.Object.Destroy(go);
            // Nulling the local leaves the list slot alone; the Clear call below is what empties
            // the list.
            go = null;
        }
        goList.Clear();
    }

    public static void disposeCustomButton(List<CustomInlayButton> dataList)
    {
        if (dataList == null)
            return;

        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            CustomInlayButton item = dataList[i];
            // dispose runs first so the item tears itself down while it is still alive; a null
            // entry throws NullReferenceException here.
            item.dispose();
            // Destroying the component only removes the CustomInlayButton from its GameObject, and
            // the GameObject itself remains.
            UnityEngine.Object.Destroy(item);
            item = null;
        }
        dataList.Clear();
    }
    public static void disposeAIFuBenInlayButton(List<InlayButtonForAIFuBen> dataList)
    {
        if (dataList == null)
            return;

        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            InlayButtonForAIFuBen item = dataList[i];
            item.dispose();
            UnityEngine.Object.Destroy(item);
            item = null;
        }
        dataList.Clear();
    }

    public static void disposeUILabel(List<UILabel> dataList)
    {
        if (dataList == null)
            return;

        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            UILabel item = dataList[i];
            // Labels are removed together with their whole GameObject, unlike the component-only
            // Destroy used for buttons and images.
            UnityEngine.Object.Destroy(item.gameObject);
            item = null;
        }
        dataList.Clear();
    }

    public static void disposeUILabel(Dictionary<string, UILabel> dataDict)
    {
        if (dataDict == null)
            return;

        // Keys are copied first, so the dictionary is only read during the loop and is cleared
        // after it.
        List<string> keyList = new List<string>(dataDict.Keys);
        int count = keyList.Count;
        for (int i = 0; i < count; i++)
        {
            UILabel item = dataDict[keyList[i]];
            UnityEngine.Object.Destroy(item.gameObject);
            item = null;
        }
        dataDict.Clear();
    }

    public static void disposeUIAtlasSimpleBg(Dictionary<string, UIAtlasSimpleBg> dataDict)
    {
        if (dataDict == null)
            return;

        List<string> keyList = new List<string>(dataDict.Keys);
        int count = keyList.Count;
        for (int i = 0; i < count; i++)
        {
            UIAtlasSimpleBg item = dataDict[keyList[i]];
            item.Clean();
            UnityEngine.Object.Destroy(item);
            item = null;
        }
        dataDict.Clear();
    }

    public static void disposeUIAtlasSimpleBg(List<UIAtlasSimpleBg> dataList)
    {
        if (dataList == null)
            return;

        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            UIAtlasSimpleBg item = dataList[i];
            item.Clean();
            UnityEngine.Object.Destroy(item);
            item = null;
        }
        dataList.Clear();
    }

    public static void disposePackImage(List<PackImage> dataList)
        {
            if (dataList == null)
                return;

            int count = dataList.Count;
            for (int i = 0; i < count; i++)
            {
                PackImage item = dataList[i];
                item.Clean();
                // PackImage follows the same order as UIAtlasSimpleBg: Clean first, then destroy
                // only the component.
                UnityEngine.Object.Destroy(item);
                item = null;
            }
            dataList.Clear();
        }

    public static void disposeEquipImage(List<EquipImage> dataList)
        {
            if (dataList == null)
                return;

            int count = dataList.Count;
            for (int i = 0; i < count; i++)
            {
                EquipImage item = dataList[i];
                item.Clean();
                UnityEngine.Object.Destroy(item);
                item = null;
            }
            dataList.Clear();
        }

    public static void disposePetSkillCell(List<PetSkillCell> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            PetSkillCell go = goList[i];
            // dispose runs before Destroy, as for the inlay buttons, and only the PetSkillCell
            // component is removed.
            go.dispose();
            UnityEngine.Object.Destroy(go);
            go = null;
        }
        goList.Clear();
    }

    public static void disposePetSkillCell2(List<PetSkillCell2> goList)
    {
    }

    public static void disposeUISprite(List<UISprite> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            UISprite go = goList[i];
            // As with labels, the sprite's whole GameObject is destroyed.
            UnityEngine.Object.Destroy(go.gameObject);
            go = null;
        }
        goList.Clear();
    }

    public static void disposeLockImage(List<LockImage> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            LockImage go = goList[i];
            // Clean runs first, then only the LockImage component is destroyed.
            go.Clean();
            UnityEngine.Object.Destroy(go);
            go = null;
        }
        goList.Clear();
    }

    public static void disposeButton(List<Button> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            Button go = goList[i];
            // Only the Button component is destroyed, and its GameObject stays.
            UnityEngine.Object.Destroy(go);
            go = null;
        }
        goList.Clear();
    }

    public static void disposeMonoBehaviour(List<MonoBehaviour> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            MonoBehaviour go = goList[i];
            // Destroys each behaviour's GameObject, which takes any other components on it too.
            UnityEngine.Object.Destroy(go.gameObject);
            go = null;
        }
        goList.Clear();
    }

    #region foruplift relative
    public static void disposeDragonBoatCellItem(List<DragonBoatCellItem> goList)
    {
        if (goList == null)
            return;

        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            DragonBoatCellItem go = goList[i];
            // Only dispose is called here; no Destroy call follows in this method.
            go.dispose();
            go = null;
        }
        goList.Clear();
    }
    #endregion

	
	public static void DestroyFECarMapIcon(Dictionary<string, FECarMapIcon> dataDict)
    {
        if (dataDict == null)
            return;

        List<string> keyList = new List<string>(dataDict.Keys);
        int count = keyList.Count;
        for (int i = 0; i < count; i++)
        {
            FECarMapIcon item = dataDict[keyList[i]];
			// DestroySubviews runs before the icon's GameObject is destroyed.
			item.DestroySubviews();
            UnityEngine.Object.Destroy(item.gameObject);
            item = null;
        }
        dataDict.Clear();
    }
}
