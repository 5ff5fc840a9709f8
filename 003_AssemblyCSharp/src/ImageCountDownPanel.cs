/*
 * Attaches a NumberImage with 20 px digits and sprite prefix b under the name label of the player
 * whose id is ID; SetData updates the digits and Clean removes the attached object.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Name:文字倒计时。类似于转炉的复活时间倒计时。
/// </summary>
public class ImageCountDownPanel
{
    public long ID = 0L;

    private GameObject targetObj;
    private NumberImage image;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        ThingPlayer thing = ThingUtil.getThingById(ID);
        // If the player model is not ready, Init leaves image null and SetData then does nothing.
        if (!thing.isInitComplete)
            return;

        targetObj = UICreate.createGameObject(thing.self.transform.Find("root/root_zhixing/name/Label").gameObject, -10f, 63f); ;
        image = UICreate.create<NumberImage>(targetObj, 0, 0, 0);
        image.numWidth = 20;
        image.prefix = "b";
    }

    public void SetData(int num)
    {
        if(image != null)
            image.setNum(num);
    }

    public void Clean()
    {
        if(targetObj != null)
        GameObject.Destroy(targetObj);
    }
}
