/*
 * Lets the user turn the object about its Y axis by dragging. Start adds a collider and finds the
 * main camera, a press casts a ray from that camera, and while the button stays down after a hit,
 * each frame with horizontal mouse movement turns the object 5 degrees.
 */
using UnityEngine;

public class ModelRotation : MonoBehaviour
{
    int rotationY = 0;

    private bool hitPlayer;
    private Camera camera;
    private RaycastHit hit;

    void Start()
    {
        BoxCollider bc = NGUITools.AddWidgetCollider(gameObject);
        bc.center = new Vector3(0f, 0f,-10);
        bc.size = new Vector3(100f, 200f,0f);

        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    void RayControl()
    {
        var ray = camera.ScreenPointToRay(Input.mousePosition);
        hitPlayer = false;
        if (Physics.Raycast(ray, out hit))
        {
            // hitPlayer is cleared first, so a press where the ray hits nothing allows no drag.
            if (hit.collider != null) hitPlayer = true;
            else hitPlayer = false;
        }
    }

    public void reset()
    {
        rotationY = 0;
        transform.localEulerAngles = new Vector3(0f, 180, 0f);
    }


    float newx;
    Touch tTouch;

    void Update()
    {

        #region
        if (Input.GetMouseButtonDown(0)) RayControl();
        if (hitPlayer && Input.GetMouseButton(0))
        {
            float temprotation = Input.GetAxis("Mouse X");
            if (temprotation > 0)
            {
                rotationY -= 5;
                // The angle wraps within 0..360: one step below 0 gives -5, which is reset to 360.
                if (rotationY < 0) rotationY = 360;
            }
            else if (temprotation < 0)
            {
                rotationY += 5;
                if (rotationY > 360) rotationY = 0;
            }
            // The 180 offset matches reset, so rotationY 0 gives the same facing as reset.
            transform.localEulerAngles = new Vector3(0f, rotationY + 180, 0f);
        }
        #endregion
    }
}
