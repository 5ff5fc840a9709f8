/*
 * Static store for the shared fonts and atlases used when building NGUI widgets. Most properties
 * are plain accessors whose values are assigned elsewhere, so reading one before that returns
 * null. Only assetFont loads itself, lazily from Resources, and unloadAssetFont drops it again.
 */
using UnityEngine;
using AssemblyCSharp;
/// <summary>
/// 用于UIWidget的Resource,临时用来统一换字体的东西
/// </summary>
public class MyUISettings
{
    static private UIFont yaheiFont;
    static private UIFont heitiFont;
    static private UIFont massetFont;
    static private UIAtlas mAtlas;
    static private UIAtlas mAtlas2;
    static private UIAtlas mAtlas3;
    static private UIAtlas mAtlas4;
    static private UIAtlas mAutoUpdate;
    static private UIAtlas mNumber;
    static private bool mLoaded = false;
    static private TextAsset yaheiFontData;
    static private Texture2D yaheiFontTexture;
    static private Object GetObject(string name)
    {
        int id = PlayerPrefs.GetInt(name, -1);
        return null;
    }
    static private void Load()
    {}
    static private void Save()
    {}
    static private string yaheiFontName = "New Font";
    static private string mAtlasName = "New Atlas";
    static private bool mPreview = true;

    /// <summary>
    /// Atlas font.
    /// </summary>
    static public UIFont font
    {
        // Returns heitiFont, the same value as HeitiFont.
        get
        {
            return heitiFont;
        }
        set
        {
            yaheiFont = value;
        }
    }
    /// <summary>
    /// 细节表描述字体
    /// </summary>
    static public UIFont HeitiFont
    {
        get
        {
            return heitiFont;
        }
        set
        {
            heitiFont = value;
        }
    }
    /// <summary>
    /// Asset font
    /// </summary>
    static public UIFont assetFont
    {
        get
        {
            // Loads on first access and caches the result. After unloadAssetFont clears the cache,
            // the next read loads the font again.
            if (massetFont == null)
                massetFont = Resources.Load("font/asset_font", typeof(UIFont)) as UIFont;
            return massetFont;
        }
    }

    /// <summary>
    /// Unloads the asset font.
    /// </summary>
    static public void unloadAssetFont()
    {
        if (massetFont != null)
        {
            // Only the material is unloaded through Resources.UnloadAsset. Clearing the field is
            // what makes the getter reload the font.
            Resources.UnloadAsset(massetFont.material);
            massetFont = null;
        }
    }

    /// <summary>
    /// Currently selected atlas, usually assigned externally.
    /// </summary>
    static public UIAtlas number
    {
        // NumberImage copies this reference into its own field when a component is created, so
        // later assignments do not reach existing instances.
        get
        {
            return mNumber;
        }
        set
        {
            mNumber = value;
        }
    }

	static public UIAtlas atlas
	{
		get
		{
			// NumTextInput reads this when it builds its background sprite.
			return mAtlas;
		}
		set
		{
			mAtlas = value;
		}
	}

    static public UIAtlas atlasAutoUpdate
    {
        get
        {
            return mAutoUpdate;
        }
        set
        {
            mAutoUpdate = value;
        }
    }

    static public UIAtlas atlas2
    {
        get
        {
            return mAtlas2;
        }
        set
        {
            mAtlas2 = value;
        }
    }

    static public UIAtlas atlas3
    {
        get
        {
            return mAtlas3;
        }
        set
        {
            mAtlas3 = value;
        }
    }

    static public UIAtlas atlas4
    {
        get
        {
            return mAtlas4;
        }
        set
        {
            mAtlas4 = value;
        }
    }

}
