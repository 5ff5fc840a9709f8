/*
 * A ThingPlayer variant. Once its asset bundle loads, it instantiates the body prefab under root,
 * places root from data and gives root a fixed-size box collider.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class JumpEffect : ThingPlayer
    {
        public JumpEffect() : base()
        {
            // Takes frameScript off the "default" frame timer right after the base constructor has
            // run.
            FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(frameScript));
        }

        public override void loadBodyComplete(LoadParam param)
        {
            _avatar = UnityEngine.Object.Instantiate(param.assetbundle.Load(data.srcCid)) as GameObject;
            _avatar.transform.parent = root.transform;
            // Height is pinned at -35, while data.px and data.py go to the x and z axes.
            root.transform.localPosition = new Vector3(data.px, -35, data.py);
            _avatar.transform.localPosition = Vector3.zero;
            _avatar.transform.localScale = Vector3.one;
            _avatar.transform.localEulerAngles = Vector3.zero;
            _avatar.name = data.roleId.ToString();
            EffectUitl.resetShader(_avatar.transform);
            initBoxCollider();
        }

        protected override void initBoxCollider()
        {
            boxCollider = root.AddComponent<BoxCollider>();

            boxCollider.center = ThingUtil.getBodilyCenter(data.srcCid);
            boxCollider.size = new Vector3(150, 150, 1);
        }
    }
}
