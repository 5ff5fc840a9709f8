/*
 * On-screen editor for a GameObject's scale, local position and rotation. OnGUI shows text fields,
 * Update parses them and applies them to the transform every frame, and Ctrl with the left mouse
 * button drags the position. Start saves the starting values so the reset button can restore them.
 * get attaches the component if missing and returns it disabled, so it stays inactive until a
 * caller enables it.
 */
using UnityEngine;

public class TestModel : MonoBehaviour
{
    /// <summary>
    /// Pixel offset of the whole GUI block from the top-left corner of the screen.
    /// </summary>
    int startX = 700;
    int startY = 180;
    void Start()
    {
        scale = transform.localScale.x;
        setPosition(transform.localPosition);
        scale2 = scale.ToString();
        x2 = x;
        y2 = y;
        z2 = z;
        // The rotation copies hold whatever setRotation filled in before Start, and empty strings
        // otherwise.
        rx2 = rx;
        ry2 = ry;
        rz2 = rz;
    }
    public void setPosition(Vector3 v)
    {
        x = v.x.ToString();
        y = v.y.ToString();
        z = v.z.ToString();
    }
    public void setRotation(Vector3 r)
    {
        rx = r.x.ToString();
        ry = r.y.ToString();
        rz = r.z.ToString();
    }
    float scale = 1;

    string x = "";
    string y = "";
    string z = "";
    string rx = "";
    string ry = "";
    string rz = "";

    string scale2;

    string x2;
    string y2;
    string z2;
    string rx2;
    string ry2;
    string rz2;

    void OnGUI()
    {
        GUI.Label(new Rect(startX + 70, startY + 50, 60, 30), "缩放");
        GUI.Label(new Rect(startX + 70, startY + 78, 200, 30), "ctrl + 鼠标左键移动位置");
        GUI.Label(new Rect(startX + 70, startY + 95, 60, 30), "坐标");
        GUI.Label(new Rect(startX + 70, startY + 140, 60, 30), "旋转");


        scale2 = GUI.TextField(new Rect(startX + 100, startY + 50, 60, 30), scale2);
        x = GUI.TextField(new Rect(startX + 100, startY + 95, 45, 25), x);
        y = GUI.TextField(new Rect(startX + 150, startY + 95, 45, 25), y);
        z = GUI.TextField(new Rect(startX + 200, startY + 95, 45, 25), z);
        rx = GUI.TextField(new Rect(startX + 100, startY + 135, 45, 25), rx);
        ry = GUI.TextField(new Rect(startX + 150, startY + 135, 45, 25), ry);
        rz = GUI.TextField(new Rect(startX + 200, startY + 135, 45, 25), rz);

        if (GUI.Button(new Rect(startX + 100, startY + 180, 60, 30), "重置"))
        {
            scale2 = scale.ToString();
            x = x2;
            y = y2;
            z = z2;
            rx = rx2;
            ry = ry2;
            rz = rz2;
        }

    }


    public static TestModel get(GameObject g)
    {
        if (g.GetComponent<TestModel>() == null) g.AddComponent<TestModel>();
        g.GetComponent<TestModel>().enabled = false;
        return g.GetComponent<TestModel>();
    }

    Vector3 p = Vector3.zero;
    void Update()
    {
        // Scale is uniform: all three axes take the single value typed in the scale field.
        gameObject.transform.localScale = Vector3.one * float.Parse(scale2);

        // Position and rotation are parsed as floats, so a fractional value such as "1.5"
        // is accepted.
        if (x != "" && y != "" && z != "")
            gameObject.transform.localPosition = new Vector3(float.Parse(x), float.Parse(y), float.Parse(z));
        if (rx != "" && ry != "" && rz != "")
        {
            gameObject.transform.localRotation = new Quaternion();
            gameObject.transform.Rotate(new Vector3(float.Parse(rx), float.Parse(ry), float.Parse(rz)));
        }
        if (Input.GetMouseButton(0) && Input.GetKey(KeyCode.LeftControl))
        {
            // p equal to zero means no drag is under way. The first frame with Ctrl and the left
            // button held records the start point.
            if (p == Vector3.zero) p = Input.mousePosition;
        }
        else
        {
            p = Vector3.zero;
        }
        if (p != Vector3.zero)
        {
            // Each frame adds the mouse movement since the last frame to x and y, so a move from
            // (100,200) to (110,195) adds 10 to x and -5 to y. The new position is applied at the
            // start of the next Update.
            x = (float.Parse(x) + (Input.mousePosition - p).x).ToString();
            y = (float.Parse(y) + (Input.mousePosition - p).y).ToString();
            p = Input.mousePosition;
        }
    }
}
