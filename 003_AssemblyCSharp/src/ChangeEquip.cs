/*
 * Builds a player avatar from a base prefab and dresses it from four static slot arrays. A hand
 * item is instantiated under the matching hand bone, a skin is applied as a material on the
 * "baseMale" renderer, and a cloth prefab is merged into that renderer as a combined skinned mesh.
 * initPlayer is the entry point: it replaces any earlier player and runs the current configuration
 * through setModel. The static fields player, tempBone, tempEquip and MA1 are scratch state shared
 * by the methods, so the calls act on the player from the latest initPlayer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**  
 * @file ChangeEquip.cs
 * @brief Avatar合成器
 */

/**
 * 1. 通过gameObject.Find(name);获取到合成骨骼,
 * 2. 收集骨骼的所有子骨骼
 * 3. 定义一个SkinnedMeshRenderer实例引用base Target
 * 4. 拼接子骨骼到base target
 * */
public class ChangeEquip : MonoBehaviour
{
    public const string LEFTHAND = "leftHand";
    public const string RIGHT_HAND = "rightHand";
    public const string SKIN = "skin";
    public const string CLOTH = "cloth";
    static GameObject player;
    /// <summary>
    /// Keys are the cloth prefab's skinned renderers, each mapped to its bone names in bones-array
    /// order; getBoneData rebuilds this before every merge.
    /// </summary>
    static Dictionary<SkinnedMeshRenderer, List<string>> subBones = new Dictionary<SkinnedMeshRenderer, List<string>>();
    /// <summary>
    /// Slot names in the same order as currConfigtion, so index i of one matches index i of the
    /// other.
    /// </summary>
    static string[] partConst = {LEFTHAND, RIGHT_HAND, SKIN, CLOTH};
    public static string[] lefthandModelArr = { "", "prefab_shield", "shield" };
    public static int lefthandIndex = 0;

    public static string[] righthandModelArr = { "", "prefab_sword", "prefab_sword2", "sword" };
    public static int righthandIndex = 0;

    public static string[] skinModelArr = { "baseMaleBlack", "baseMaleWhite" };
    public static int skinIndex = 0;

    public static string[] clothModelArr = { "", "adventurerArmor" };
    public static int clothIndex = 0;
    //当前装备配置
    public static string[] currConfigtion = {  lefthandModelArr[lefthandIndex], righthandModelArr[righthandIndex],
			skinModelArr[skinIndex], clothModelArr[clothIndex]  };
    public static GameObject initPlayer()
    {
        // Destroys the previous avatar first so that repeated calls leave one player in the scene.
        if (player != null) UnityEngine.Object.Destroy(player);
        player = Instantiate(Resources.Load("baseMalePrefab")) as GameObject;
        setModel();
        return player;
    }

    //设置装配的模型 lefthand->right hand->skin->cloth
    static void setModel()
    {
        // With the default configuration only index 2 is non-empty, so this runs
        // loadModel("baseMaleBlack", SKIN) and nothing else; the last slot, cloth, goes to
        // combineModel instead of loadModel.
        for (int i = 0; i < currConfigtion.Length; i++)
        {
            if (currConfigtion[i] == "") continue;
            if (i < currConfigtion.Length-1)
                loadModel(currConfigtion[i], partConst[i]);
            else {
                combineModel();
            }
        }

    }

    /// <summary>
    /// For a hand slot, parents a fresh instance of the resource to the hand bone and names it
    /// after the slot so removeModel can find it; for the skin slot, swaps the body material.
    /// </summary>
    public static void loadModel(string modelID, string part)
    {
        if (modelID == "" || modelID == null) return;
        if (part != SKIN)
        {
            switch (part)
            {
                case LEFTHAND:
                    tempBone = findPlayerBone("Bip01 L Hand");
                    break;
                case RIGHT_HAND:
                    tempBone = findPlayerBone("Bip01 R Hand");
                    break;
                default:
                    break;
            }

            // tempBone is static and keeps its value from earlier calls, so a part matching no
            // case uses the old bone.
            if (tempBone != null)
            {
                tempEquip = Instantiate(Resources.Load(modelID)) as GameObject;
                tempEquip.name = part;
                tempEquip.transform.parent = tempBone.transform;
                tempEquip.transform.position = tempBone.transform.position;
            }
        }
        else
        {
            // A skin material is applied only when no cloth is selected.
            if (clothModelArr[clothIndex] != "") return;
            MA1 = Resources.Load(modelID) as Material;

            if (MA1) player.transform.Find("baseMale").GetComponent<SkinnedMeshRenderer>().renderer.sharedMaterial = MA1;

        }
    }

    public static void removeModel(string part)
    {
        // GameObject.Find searches active objects by name across the scene and returns the first
        // match.
        tempEquip = GameObject.Find(part);
        if (tempEquip) Destroy(tempEquip);
    }

    static void getBoneData()
    {
        subBones = new Dictionary<SkinnedMeshRenderer, List<string>>();

        tempBone = Resources.Load(clothModelArr[clothIndex]) as GameObject;

        // Loads the prefab asset, not an instance; the true argument includes inactive children.
        // Bone names follow each renderer's bones array, which the mesh's bone weights index into.
        foreach (SkinnedMeshRenderer element in tempBone.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            List<string> names =new List<string>();
            foreach (Transform bone in element.bones)
            {
                names.Add(bone.name);
            }
            subBones.Add(element, names);
        }
    }

    //拼接模型
    public static void combineModel()
    {
        // Each submesh of every cloth renderer becomes one CombineInstance and its materials are
        // appended. Each bone name maps to the first player transform with that name, so the bone
        // list lines up with the combined mesh's weights. A name with no match adds no entry.
        getBoneData();
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();

        Transform[] temptransforms = player.GetComponentsInChildren<Transform>();
        int itransforms = 0;
        int ntransforms = temptransforms.Length;
        Transform temptransform; 

        foreach (SkinnedMeshRenderer item in subBones.Keys)
        {
            SkinnedMeshRenderer smr = GetSkinnedMeshRenderer(item);

            for (int sub = 0; sub < smr.sharedMesh.subMeshCount; sub++)
            {
                CombineInstance candidate = new CombineInstance();
                candidate.mesh = smr.sharedMesh;
                candidate.subMeshIndex = sub;
                combineInstances.Add(candidate);
            }

            materials.AddRange(smr.materials);

            foreach (string name in subBones[item])
            {
                itransforms = 0;

                // Linear scan per bone name; the break keeps only the first match.
                for (; itransforms < ntransforms; itransforms++)
                {
                    temptransform = temptransforms[itransforms];

                    if (temptransform.name != name)
                    {
                        continue;
                    }

                    bones.Add(temptransform);
                    break;
                }

            }

        }

        SkinnedMeshRenderer newSMR = player.transform.Find("baseMale").GetComponent<SkinnedMeshRenderer>();
        if (newSMR == null)
            newSMR = player.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
        newSMR.sharedMesh = new Mesh();
        // mergeSubMeshes is true and useMatrices false, so vertices keep their source-space
        // positions.
        newSMR.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);
        newSMR.bones = bones.ToArray();
        newSMR.materials = materials.ToArray();
    }

    static GameObject tempBone;
    static GameObject tempEquip;
    static Material MA1;

    // Looks up an active bone by name within the current player's hierarchy.
    private static GameObject findPlayerBone(string boneName)
    {
        // Falls back to a scene-wide search when no player exists yet.
        if (player == null) return GameObject.Find(boneName);
        foreach (Transform t in player.GetComponentsInChildren<Transform>())
        {
            if (t.name == boneName) return t.gameObject;
        }
        return null;
    }
    static SkinnedMeshRenderer GetSkinnedMeshRenderer(SkinnedMeshRenderer element)
    {
        // Loads a fixed material, assigns it to the renderer, and returns the same renderer.
        MA1= Resources.Load("adventurerArmorMA") as Material;
        element.renderer.material = MA1; 

        return element;
    }


}
