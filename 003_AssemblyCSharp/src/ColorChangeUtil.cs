/*
 * Swaps NGUI sprites between their atlas and a gray copy of it. ToGray builds the copy once per
 * atlas, with a duplicated material using the "ty/Transparent Gray" shader, and caches the pair in
 * atlasMap. ToColor reads that pair back to restore the original atlas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorChangeUtil : MonoBehaviour
{
    private static Dictionary<string, UIAtlas[]> atlasMap = new Dictionary<string, UIAtlas[]>();
    private static Dictionary<string, UIAtlas[]> atlasOtherMap = new Dictionary<string, UIAtlas[]>();

    public static void ToGray(UISprite[] sprites)
    {
        if (sprites == null || sprites.Length == 0) return;

        // Only the first sprite's atlas is checked, and every sprite in the array then gets the
        // gray copy of that atlas.
        UIAtlas atlas = sprites[0].atlas;
        // The copy is named with a trailing '@', so trimming maps a gray atlas back to the same
        // key: "Icons@" and "Icons" both look up "Icons".
        string atlasName = atlas.name.TrimEnd('@');
        UIAtlas atlasGray = null;
        UIAtlas[] atlasArr = null;

        if (!atlasMap.TryGetValue(atlasName, out atlasArr))
        {
            atlasGray = Instantiate(atlas) as UIAtlas;

            atlasGray.name = string.Format("{0}@", atlasName);
            Material mat = Instantiate(atlasGray.spriteMaterial) as Material;

            mat.shader = Shader.Find("ty/Transparent Gray");

            atlasGray.spriteMaterial = mat;

            atlasArr = new UIAtlas[2] { atlas, atlasGray };
            atlasMap[atlasName] = atlasArr;
        }

        atlasGray = atlasArr[1];

        foreach (UISprite sprite in sprites)
        {
            sprite.atlas = atlasGray;
        }


    }

    public static void ToColor(UISprite[] sprites)
    {
        if (sprites == null || sprites.Length == 0) return;

        UIAtlas atlas = sprites[0].atlas;
        string atlasName = atlas.name.TrimEnd('@');
        UIAtlas[] atlasArr = null;

        if (!atlasMap.TryGetValue(atlasName, out atlasArr))
        {
            // Sprites whose atlas was never grayed here are left unchanged.
            return;
        }

        atlas = atlasArr[0];
        UIAtlas atlasGray = atlasArr[1];


        foreach (UISprite sprite in sprites)
        {
            sprite.atlas = atlas;
        }


    }
}
