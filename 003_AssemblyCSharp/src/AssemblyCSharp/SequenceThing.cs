/*
 * Shows a sprite-sheet animation on a flat plane; the constructor takes its frameScript off the
 * default frame timer. onEnterView builds the plane when there is no avatar and nothing is
 * loading, and later only reactivates a hidden one. initEffect textures the plane from Resources
 * by srcCid and hands the sheet layout from SquenceData to a SequenceFrame component.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SequenceThing : ThingPlayer
    {
        public SequenceThing()
        {
            FrameTimerManager.getInstance("default").remove(frameScript);
        }

        void initEffect()
        {
            Material material = new Material(Shader.Find("Unlit/Transparent"));

            UnityEngine.Object b = Resources.Load(this.data.srcCid);
            material.mainTexture = Resources.Load(this.data.srcCid) as Texture2D;

            //创建1个平面
            this._avatar = GameObject.CreatePrimitive(PrimitiveType.Plane);
            this._avatar.layer = 2;
            this._avatar.name = data.roleId.ToString();
            this._avatar.renderer.material = material;

            // Plane size is one frame's pixel size over 10 in integer division, e.g. a 512 px wide
            // sheet with 4 columns gives 512 / 4 / 10 = 12.
            this._avatar.transform.localScale = new Vector3(material.mainTexture.width / this.sqData.col / 10, 1, material.mainTexture.height / this.sqData.row / 10);

            Quaternion qt = new Quaternion();
            Quaternion qt1 = Quaternion.AngleAxis(90, Vector3.right);
            Quaternion qt2 = Quaternion.AngleAxis(0, Vector3.up);
            Quaternion qt3 = Quaternion.AngleAxis(180, Vector3.forward);
            // qt2 is a zero rotation, so the plane turns 90 degrees about x and then 180 degrees
            // about z.
            Quaternion qt4 = qt3 * qt2 * qt1;
            _avatar.transform.localRotation = qt4;

            this._avatar.transform.position = new Vector3(this.sqData.px, this.sqData.py, 0);

            SequenceFrame animate = this._avatar.AddComponent<SequenceFrame>();
            animate.rowCount = this.sqData.row;
            animate.colCount = this.sqData.col;
            animate.fps = this.sqData.fps;
            animate.animationDic = this.sqData.animationDic;

        }

        SquenceData sqData
        {
            get { return this.data as SquenceData; }
        }

        protected override void onEnterView()
        {
            if (this._avatar == null && !isLoading)
            {
                this.initEffect();
            }
            else if (this._avatar != null && !this._avatar.activeSelf)
            {
                this._avatar.SetActive(true);
            }

        }

    }
}
