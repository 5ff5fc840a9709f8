/*
 * Plays the player avatar's fall2 clip, then bobs the avatar down and up by 100 units in
 * 0.6-second ease-in tweens with z set to 0. play and onFinished restart each other through the
 * tween finish callbacks, so the motion repeats indefinitely and nothing here stops it.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeBodySwing {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;

    public void start() {
        GlobalVar.player.avatar.animation.Play("fall2");
        play();
    }

    public void play() {
        GameObject body = GlobalVar.player.avatar;
        TweenPosition tp = TweenPosition.Begin(body, 0.6f, new Vector3(body.transform.localPosition.x, body.transform.localPosition.y-100, 0));
        tp.method = UITweener.Method.EaseIn;
        tp.AddOnFinished(onFinished);
    }

    public void onFinished() {
        GameObject body = GlobalVar.player.avatar;
        TweenPosition tp = TweenPosition.Begin(body, 0.6f, new Vector3(body.transform.localPosition.x, body.transform.localPosition.y + 100, 0));
        tp.method = UITweener.Method.EaseIn;
        tp.AddOnFinished(play);
    }
}
