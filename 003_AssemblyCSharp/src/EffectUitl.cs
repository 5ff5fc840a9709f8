/*
 * In the Windows editor only, walks every descendant of t and reassigns each renderer material's
 * shader to the one Shader.Find returns for the same name. On other platforms it returns at once.
 */
using UnityEngine;

public class EffectUitl
{
    public static void resetShader(Transform t)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor)
            return;

        if (t == null)
            return;

        // t's own renderer is not touched; only its children and, through the recursive call,
        // their descendants are.
        int count = t.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform item = t.GetChild(i);
            if (item.renderer != null && item.renderer.material != null)
            {
                for (int j = 0; j < item.renderer.materials.Length; j++)
                {
                    item.renderer.materials[j].shader = Shader.Find(item.renderer.materials[j].shader.name);
                }
            }
            resetShader(item);
        }
    }
}
