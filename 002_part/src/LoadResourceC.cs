/*
 * Loads a fixed list of shared UI atlases and one font into the MyUISettings slots, one at a time.
 * Each loadAtlas run handles the head of lst, removes it and starts the next run, so the chain
 * stops once the list is empty. Names whose slot is already filled, and failed or empty downloads,
 * are dropped without stopping the chain. Start launches the chain only while MyUISettings.atlas4
 * is unset.
 */
using System.Collections.Generic;

public class LoadResourceC : UnityEngine.MonoBehaviour
{
    List<string> lst;
    static System.Collections.Generic.Dictionary<string, int> at;
    public LoadResourceC()
    {
        // Load order follows this list; each name is both the bundle name in the URL and the key
        // getObject and the branches below match on.
        lst = new System.Collections.Generic.List<string>() { "iconantlas3", "font", "number", "iconantlas1", "iconantlas2", "iconantlas4" };
    }
    void Start()
    {
        if (MyUISettings.atlas4 == null)
        {
            StartCoroutine(loadAtlas(lst[0]));
        }
    }

    System.Collections.IEnumerator loadAtlas(string name)
    {
        if (getObject(name) != null)
        {
            lst.RemoveAt(0);
            if (lst.Count > 0)
                StartCoroutine(loadAtlas(lst[0]));
            yield break;
        }
        string url = UrlManagerC.ModelPath(name, "uiatlas");
        // With serverRes set, the module atlas URL is used with every "?" removed.
        if (UrlManagerC.serverRes) url = UrlManagerC.ModuleAtlasPath(name, string.Empty, "uiatlas").Replace("?", string.Empty);
        UnityEngine.WWW download = new UnityEngine.WWW(url);
        download.threadPriority = UnityEngine.ThreadPriority.High;
        yield return download;
        if (download.error != null || download.assetBundle == null)
        {
            lst.RemoveAt(0);
            if (lst.Count > 0)
                StartCoroutine(loadAtlas(lst[0]));
            yield break;
        }
        if (name == "font")
        {
            // The font bundle is named "font" but its asset is loaded as "MyDanicFont".
            MyUISettings.font = download.assetBundle.Load("MyDanicFont", typeof(UIFont)) as UIFont;
        }
        if (name == "number")
        {
            MyUISettings.number = download.assetBundle.Load("number", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas1")
        {
            MyUISettings.atlas = download.assetBundle.Load("iconantlas1", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas2")
        {
            MyUISettings.atlas2 = download.assetBundle.Load("iconantlas2", typeof(UIAtlas)) as UIAtlas;

        }
        if (name == "iconantlas3")
        {
            MyUISettings.atlas3 = download.assetBundle.Load("iconantlas3", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas4")
        {
            MyUISettings.atlas4 = download.assetBundle.Load("iconantlas4", typeof(UIAtlas)) as UIAtlas;
        }
        // A failed download has already moved the chain on above, so the bundle is present
        // here.
        download.assetBundle.Unload(false);

        // Dropping the head before chaining keeps lst[0] equal to the name the next run handles.
        lst.RemoveAt(0);
        if (lst.Count > 0)
            StartCoroutine(loadAtlas(lst[0]));
    }
    /// <summary>
    /// Maps each list name to its shared MyUISettings slot, with null for unknown names. This lets
    /// loadAtlas skip assets that are already loaded.
    /// </summary>
    UnityEngine.Object getObject(string name)
    {
        switch (name)
        {
            case "font":
                return MyUISettings.font;
            case "number":
                return MyUISettings.number;
            case "iconantlas1":
                return MyUISettings.atlas;
            case "iconantlas2":
                return MyUISettings.atlas2;
            case "iconantlas3":
                return MyUISettings.atlas3;
            case "iconantlas4":
                return MyUISettings.atlas4;
            default:
                return null;
        }
    }
}
