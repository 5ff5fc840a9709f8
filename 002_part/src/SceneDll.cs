// Scene-side launcher helper: makes the plain, blank GameObjects the *Dll classes point their fields at.
using UnityEngine;

public static class SceneDll
{
    public static GameObject child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static T child<T>(GameObject parent, string name) where T : Component
    {
        return child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// A clickable sprite: NGUI finds the clicked object by its collider.
    /// </summary>
    public static UISprite button(GameObject parent, string name)
    {
        UISprite sprite = child<UISprite>(parent, name);
        sprite.gameObject.AddComponent<BoxCollider>();
        return sprite;
    }
}
