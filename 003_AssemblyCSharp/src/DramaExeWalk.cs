/*
 * Walks the local player to data.point. checkStart waits each tick until the player exists and is
 * not attacking, then issues the move and starts checkMove. checkMove reissues the move every 10
 * ticks whenever the player has stopped. check compares the avatar position with data.point each
 * tick and calls end, which stops the checks and calls onOver.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeWalk : IExeAction {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;

    public void start() {
        DramaExeFuben0.currentExe = this;
        FrameTimerManager.getTimer().add(1, 0, checkStart);
        FrameTimerManager.getTimer().add(1, 0, check);
    }

    private void checkStart() {
        if (GlobalVar.player != null && !GlobalVar.player.IsAttacking()) {
            GlobalVar.player.moveToObject(new Vector2(data.point.x, data.point.y), RolePlayer.SCENE);
            FrameTimerManager.getInstance().add(10, 0, checkMove);
            FrameTimerManager.getTimer().remove(checkStart);
        }
    }

    private void check() {
        // The 2D point's y is matched against the avatar's z, and both sides are truncated to int,
        // so for example 120.9 matches 120.
        if (GlobalVar.player != null && GlobalVar.player.avatar != null && (int)GlobalVar.player.avatar.transform.localPosition.x == (int)data.point.x && (int)GlobalVar.player.avatar.transform.localPosition.z == (int)data.point.y) {
            end();
        }
    }

    private void checkMove() {
        if (!GlobalVar.player.isMove()) GlobalVar.player.moveToObject(new Vector2(data.point.x, data.point.y), RolePlayer.SCENE);
    }

    public void end() {
        FrameTimerManager.getInstance().remove(checkMove);
        FrameTimerManager.getTimer().remove(check);
        onOver(null);
    }

    public void dispose() {
        FrameTimerManager.getTimer().remove(checkStart);
        FrameTimerManager.getInstance().remove(checkMove);
        FrameTimerManager.getTimer().remove(check);
    }
}
