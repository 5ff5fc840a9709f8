// Scene-side launcher: CodeUpdateC hands on with AddComponent<SDKLogoDLL>(); this adds the game's SDKLogo beside it.
using UnityEngine;

public class SDKLogoDLL : MonoBehaviour
{
    void Start()
    {
        gameObject.AddComponent<SDKLogo>();
    }
}
