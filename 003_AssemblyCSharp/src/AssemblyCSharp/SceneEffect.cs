/*
 * Shows a static scene effect once its asset bundle loads and removes it on dispose; the
 * constructor takes its frameScript off the default frame timer.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    //场景特效操作器
    public class SceneEffect : ThingPlayer
    {
        public SceneEffect()
        {
            FrameTimerManager.getInstance("default").remove(frameScript);
        }

        public override void loadBodyComplete(LoadParam param)
        {
            // A late or repeated completion is ignored; clearing isLoading lets only the first one
            // build the object.
            if (!isLoading)
                return;

            isLoading = false;
            //创建对象
            GameObject obj = UnityEngine.Object.Instantiate(param.assetbundle.Load(data.srcCid, typeof(GameObject))) as GameObject;
            //设置大小,方向 位置 名称
            if (data.isModel)
                obj.transform.Rotate(new Vector3(-25, 0, 180)); //如果为模型数据，则调正其方向
            else if (data.rotation != Vector3.zero)
                obj.transform.Rotate(data.rotation);
            else
                obj.transform.Rotate(new Vector3(0, 0, 180));

            _avatar = obj;
            obj.transform.localScale = data.scale;
            // The effect sits at a fixed height of -35, with px and py as its x and z.
            obj.transform.position = new Vector3(data.px, -35, data.py);
            _avatar.name = data.roleId.ToString();

            EffectUitl.resetShader(_avatar.transform);
        }

        public override void dispose()
        {
            // The instance is destroyed before base.dispose, after which the model resource is
            // unloaded by its category path.
            UnityEngine.Object.Destroy(_avatar);
            base.dispose();
            //加载一次卸载
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcCid, data.category));
        }

    }
}
