/*
 * Spawns a scripted companion user for a drama step. start builds a UsData with the opposite
 * gender to the local player, plus a localized nickname, a fixed position, direction and hit
 * points, and a gender-specific cloth and weapon. It adds the user through ThingUtil.addUser and
 * polls each tick for its avatar. check colours the title, plays a lie-down clip, shifts the name
 * label, reports completion and starts check2. check2 restores the label once the wait clip plays
 * or the avatar disappears. dispose only removes the two polling timers.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeAddUser : IExeAction {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private ThingPlayer thing;

    public void start() {
        DramaControl2.currentExe = this;
        var uvo = new UsData();
        uvo.roleId = data.thingId;
        // A local player of gender 1 yields a gender 2 companion; any other value yields gender 1.
        if (PlayerData.getInstance().data.gender == 1) {
            uvo.gender = 2;
            uvo.nickname = LanUtil.getValue("100103");

        } else {
            uvo.gender = 1;
            uvo.nickname = LanUtil.getValue("100104");

        }
        uvo.hp = uvo.maxHp = 5;
        uvo.px = 3435;
        uvo.py = 3890;
        uvo.dir = -135;
        uvo.category = "roles";
        uvo.kind = AnKind.USER;
        uvo.space_id = PlayerData.getInstance().data.space_id;
        uvo.srcCid = AnUtil.getUserCId(1, uvo.gender);
        uvo.equipList[ToolUtil.PART_CLOTH] = new EquipVO();
        uvo.equipList[ToolUtil.PART_WEAPON] = new EquipVO();
        if (uvo.gender == 1) {
            uvo.equipList[ToolUtil.PART_CLOTH].id = "103021005";
            uvo.equipList[ToolUtil.PART_CLOTH].srcCid = "10004";
            uvo.equipList[ToolUtil.PART_WEAPON].id = "100111004";
            uvo.equipList[ToolUtil.PART_WEAPON].srcCid = "weapon_11004";
        } else {
            uvo.equipList[ToolUtil.PART_CLOTH].id = "103022005";
            uvo.equipList[ToolUtil.PART_CLOTH].srcCid = "20004";
            uvo.equipList[ToolUtil.PART_WEAPON].id = "100112004";
            uvo.equipList[ToolUtil.PART_WEAPON].srcCid = "weapon_21004";
        }
        thing = ThingUtil.addUser(uvo);
        thing.performancePriority = 1;
        thing.updateInView();
        FrameTimerManager.getInstance().add(1, 0, check);
    }

    private void check() {
        if (thing.avatar != null) {
            if (thing.data.gender == 1) {
                thing.changeTitleColor(new Color(0f, 216f / 255, 1), true);
                thing.avatar.animation.Play("b_liedown");
            } else {
                thing.changeTitleColor(new Color(253f / 255, 118f / 255, 232f / 255), true);
                thing.avatar.animation.Play("g_liedown");
            }
            // The label path must exist in the avatar prefab, because Transform.Find returns null
            // otherwise and setting localPosition would throw.
            thing.avatar.transform.Find("root/root_zhixing/name/Label").localPosition = new Vector3(-2.02f, 1.15f, 0);
            FrameTimerManager.getInstance().remove(check);
            // Completion is reported as soon as the avatar is posed; check2 keeps running
            // afterwards, independently of the drama.
            onOver(null);
            FrameTimerManager.getInstance().add(1, 0, check2);
        }
    }

    private void check2() {
        if (thing.avatar == null) {
            FrameTimerManager.getInstance().remove(check2);
        } else if (thing.avatar.animation.IsPlaying("wait")) {
            // Resetting to zero undoes the offset applied for the lying pose.
            thing.avatar.transform.Find("root/root_zhixing/name/Label").localPosition = Vector3.zero;
            FrameTimerManager.getInstance().remove(check2);
        }
    }

    public void dispose() {
        FrameTimerManager.getInstance().remove(check);
        FrameTimerManager.getInstance().remove(check2);
    }
}
