/*
 * SwithOutEnd stops any iTween on this object and destroys it, also destroying its parent when
 * that parent is named GiftsPanel.
 */
using UnityEngine;

public class VipItemFly : MonoBehaviour
{

    /// <summary>
    ///  切册结束
    /// </summary>
    private void SwithOutEnd()
    {
        if (this.gameObject == null)
        {
            return;
        }

        iTween.Stop(this.gameObject);
        GameObject.Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so the parent can still be read after the
        // call above.
        if (this.gameObject.transform.parent  && this.gameObject.transform.parent.name == "GiftsPanel")
            GameObject.Destroy(this.gameObject.transform.parent.gameObject);
    }

}
