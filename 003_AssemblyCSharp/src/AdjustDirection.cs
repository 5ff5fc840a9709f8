/*
 * Holds its object's world rotation fixed at 180 degrees about Z after each frame's updates.
 */
using UnityEngine;

public class AdjustDirection : MonoBehaviour {
    private Transform t;
    // Use this for initialization
    void Start () {
        t = transform;
    }

    void LateUpdate()
    {
        t.eulerAngles = new Vector3(0f, 0f, 180f);
    }
}
