using UnityEngine;

public class TestLabel : MonoBehaviour
{

    public string str = "55555";
    public UILabel label;
    public int count = 0;
    // Use this for initialization
    void Start()
    {
        // Needs an object named Label0 in the scene, or GetComponent is called on null.
        label = GameObject.Find("Label0").GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Each click shows the current count and then increments it, so the first click shows
    /// "clicked0".
    /// </summary>
    void OnClick()
    {
        label.text = "clicked" + count;
        count++;
    }
}
