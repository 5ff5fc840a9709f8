/*
 * Shows a fullscreen effect with a model of the local player wearing the wing given by wingID. The
 * model copies career, ids, category, fashion, equipment and wing level from the player's data.
 * While the effect runs, GlobalVar.isMovingCam is set and the player is stopped; the flag is
 * cleared only after the base stop has run.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class FirstEquipWingEffect:FullscreenEffect
    {
        ModelPlayer modelPlayer;
        Vector3 dir;
        
        public FirstEquipWingEffect(string effectUrl, int duration, int wingID):base(effectUrl,duration)
        {
            // The model data is a copy of the player's appearance with only the wing swapped, so a
            // wing the player has not equipped can still be previewed.
            UsData data = new UsData();
            data.career = PlayerData.getInstance().data.career;
            data.cid = PlayerData.getInstance().data.cid;
            data.srcCid = PlayerData.getInstance().data.srcCid;
            data.category = PlayerData.getInstance().data.category;
            data.nickname = "";
            data.hp = 1;
            data.kind = AnKind.USER;
            data.fashionList = PlayerData.getInstance().data.fashionList;
            data.equipList = PlayerData.getInstance().data.equipList;
            data.wingId = wingID;
            data.wingLvl = PlayerData.getInstance().data.wingLvl;
            data.IsUI = true;
            data.dir = 0;
            modelPlayer = new ModelPlayer();
            // The model is attached to the effect's content node, at the origin with no rotation,
            // and scaled by 1.5.
            modelPlayer.init(content, UnityEngine.Vector3.zero,UnityEngine.Vector3.zero, data, null, 1.5f);
        }

        protected override void OnStart()
        {
            GlobalVar.isMovingCam = true;
            GlobalVar.player.stopMove();
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
            GlobalVar.isMovingCam = false;
        }
    }
}
